/*
 * A ground asset type with no members beyond X_GroundAsset.
 */
using UnityEngine;

public class X_Manhole : X_GroundAsset {

}
