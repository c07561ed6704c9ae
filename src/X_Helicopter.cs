/*
 * A subtype of X_Chopper that adds no members.
 */
using UnityEngine;


public class X_Helicopter : X_Chopper
{
}
