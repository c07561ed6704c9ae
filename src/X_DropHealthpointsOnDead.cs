/*
 * Holds a health-point goodie prefab, but the death handler is empty, so a death spawns nothing.
 */
using UnityEngine;

public class X_DropHealthpointsOnDead : X_Power
{
    public X_Goodie healthPointsPrefab;

    public X_DropHealthpointsOnDead ()
    {
    }


    public override void Initialization (Game game, X_Asset asset)
    {
        base.Initialization (game, asset);
    }


    public override void OnDead()
    {
    }
}
