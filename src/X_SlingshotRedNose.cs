/*
 * Slingshot type with no members; it behaves exactly like X_Slingshot.
 */
using UnityEngine;

public class X_SlingshotRedNose : X_Slingshot
{

}
