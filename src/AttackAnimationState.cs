/// <summary>
/// Phase of X_Attack's lunge: Passive at rest, Retreat while backing away from the target, Engage
/// while moving onto it.
/// </summary>
public enum AttackAnimationState { Passive, Engage, Retreat };
