/// <summary>
/// UI panel: a NewUICanvasGroup under the name the panels and Gui use, so Show, Hide, FadeIn and
/// FadeOut set its CanvasGroup's alpha over time the same way.
/// </summary>
public class Panel : NewUICanvasGroup
{
}
