using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sci-fi level style; it adds nothing to X_Style.
/// </summary>
public class X_Style_Scifi : X_Style
{
}
