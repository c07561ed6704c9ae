/*
 * Vehicle anatomy that adds rotor blade transforms to the base anatomy.
 */
using UnityEngine;

public class X_Asset_Anatomy_Vehicle : X_Asset_Anatomy
{
    public Transform[] rotorBlades;
}
