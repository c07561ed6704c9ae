using UnityEngine;

/// <summary>
/// Overrides DoPower with an empty body, so triggering it sends nothing over the network.
/// </summary>
public class X_ReleaseLoot : X_Power
{
    public override void DoPower()
    {
    }
}
