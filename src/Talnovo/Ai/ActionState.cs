namespace Talnovo.Ai
{
    /// <summary>
    /// What an AI character is doing this frame; AiCharacterBehavior runs the matching action.
    /// </summary>
    public enum ActionState { Idle, Walk, Charge, Attack, Talking, Patrol, PatrolPause, FaceEnemyWithoutMoving, Follow, Other };
}
