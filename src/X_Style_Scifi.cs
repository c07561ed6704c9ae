using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Class name differs from the file name; Unity needs them to match to attach it as a component.
/// </summary>
public class X_Style_Scifi : X_Style
{
}
