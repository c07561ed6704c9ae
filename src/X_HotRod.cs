/*
 * A vehicle asset type declaring no members beyond its base.
 */
using UnityEngine;


public class X_HotRod : X_VehicleAsset
{

}
