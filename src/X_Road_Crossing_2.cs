/*
 * Derives from X_GroundAsset unchanged, declaring and overriding no members.
 */
using UnityEngine;

public class X_Road_Crossing_2 : X_GroundAsset
{
}
