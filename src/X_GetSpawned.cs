/*
 * Passive power whose Spawn method has an empty body.
 */
using UnityEngine;

public class X_GetSpawned : X_PassivePower
{
    public X_GetSpawned ()
    {
    }


    public void Spawn()
    {
    }
}
