/// <summary>
/// Failure screen of the editor's test play.
/// </summary>
public class EditorFailure : GameStatus
{
}
