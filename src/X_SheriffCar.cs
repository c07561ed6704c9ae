/*
 * Derives from X_VehicleAsset unchanged, declaring and overriding no members.
 */
using UnityEngine;

public class X_SheriffCar : X_VehicleAsset
{

}
