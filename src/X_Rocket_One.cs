/*
 * On death, runs the base death handling first and then calls Kill.
 */
using UnityEngine;

public class X_Rocket_One : X_Asset
{
    public override void OnDead()
    {
        base.OnDead();
        Kill();
    }
}
