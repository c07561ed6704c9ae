/// <summary>
/// Canvas group subclass with no members; loading panels and buttons rotate its rect.
/// </summary>
public class LoadingSpinner : NewUICanvasGroup {
}
