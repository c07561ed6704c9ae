namespace Talnovo.Input {
    /// <summary>
    /// The game's buttons, whichever input device raises them.
    /// </summary>
    public enum GameButton { Jump, Attack, Mount, CreatorClone, CreatorRandomize, CreatorDelete, OpenPauseMenu, TakeScreenshot, PublishSingleplayer, PublishMultiplayer };
}
