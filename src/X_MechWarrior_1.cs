using UnityEngine;

/// <summary>
/// This is a level 2 asset with custom methods.
/// </summary>
public class X_MechWarrior_1 : X_Asset {


}
