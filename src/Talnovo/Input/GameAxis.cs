namespace Talnovo.Input {
    /// <summary>
    /// The game's axes, each read as a value from -1 to 1.
    /// </summary>
    public enum GameAxis { MoveHorizontal, MoveVertical, LookHorizontal, LookVertical };
}
