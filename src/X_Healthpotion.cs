/*
 * A pickup type adding no members to X_PickupAsset.
 */
using UnityEngine;

public class X_Healthpotion : X_PickupAsset {


}
