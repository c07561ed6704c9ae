namespace Talnovo.Ai
{
    /// <summary>
    /// Behaviour a character gets from AiCharacterBehavior.Create. The int values are stored in save
    /// games, so the order must not change.
    /// </summary>
    public enum AiBehaviorType { Default, StandGuard, AutoDefendPlayer, Patrolling };
}
