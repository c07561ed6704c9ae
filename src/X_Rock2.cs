/*
 * Derives from X_Asset unchanged, declaring and overriding no members.
 */
using UnityEngine;

public class X_Rock2 : X_Asset
{
}
