/*
 * Power type that adds no members to the base power.
 */
using UnityEngine;

public class X_GetAttacked : X_Power
{

}
