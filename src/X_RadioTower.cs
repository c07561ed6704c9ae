/*
 * Derives from X_FractionAsset unchanged, declaring and overriding no members.
 */
using UnityEngine;

public class X_RadioTower : X_FractionAsset
{
}
