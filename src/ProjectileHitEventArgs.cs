/*
 * Carries a projectile hit's RaycastHit to Hit event subscribers.
 */
using System;
using UnityEngine;

public class ProjectileHitEventArgs : EventArgs
{
    public ProjectileHitEventArgs(RaycastHit raycastHit)
        : base()
    {
        this.RaycastHit = raycastHit;
    }

    public RaycastHit RaycastHit { get; }
}
