/*
 * Pixie style with no members; all behavior comes from X_Style.
 */
using UnityEngine;
using UnityEngine.UI;

public class X_Style_Pixie : X_Style
{
}
