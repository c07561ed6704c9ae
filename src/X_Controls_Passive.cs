/*
 * Declares no members, so it behaves exactly as X_Controls.
 */
using UnityEngine;

public class X_Controls_Passive : X_Controls
{

}
