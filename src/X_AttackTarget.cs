/// <summary>
/// A power whose AddIndividualTargets hook does nothing unless a subclass overrides it.
/// </summary>
public class X_AttackTarget : X_Power
{
    public override void Initialization(Game game, X_Asset asset)
    {
        base.Initialization(game, asset);
    }

    public virtual void AddIndividualTargets()
    {
    }
}
