/*
 * Derives from X_GroundAsset unchanged, declaring and overriding no members.
 */
using UnityEngine;

public class X_SnowRoadGates : X_GroundAsset
{
}
