/*
 * Reuses X_Slingshot's band and stacking behaviour unchanged and adds no members.
 */
using UnityEngine;

public class X_SlingshotSnow : X_Slingshot
{
}
