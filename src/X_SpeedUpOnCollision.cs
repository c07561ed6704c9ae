using UnityEngine;

/// <summary>
/// Acts exactly like the pickup power; its initialization only calls the base.
/// </summary>
public class X_SpeedUpOnCollision : X_GetPickedUp
{
    public override void Initialization(Game game, X_Asset asset)
    {
        base.Initialization(game, asset);
    }
}
