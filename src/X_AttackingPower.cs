/// <summary>
/// A power subclass that adds no members of its own to X_Power.
/// </summary>
public class X_AttackingPower : X_Power
{
}
