/*
 * Adds nothing to X_VehicleAsset; it only gives wheeled vehicles their own type.
 */
using UnityEngine;

public class X_WheeledVehicle : X_VehicleAsset
{
    public X_WheeledVehicle()
    {

    }
}
