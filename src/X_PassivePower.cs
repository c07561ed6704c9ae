/*
 * Abstract power type that adds no members to the base power.
 */
using UnityEngine;

public abstract class X_PassivePower : X_Power
{

}
