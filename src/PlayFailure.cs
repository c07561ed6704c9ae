/// <summary>
/// Failure screen of play mode.
/// </summary>
public class PlayFailure : GameStatus
{
}
