using UnityEngine;

/// <summary>
/// This is a level 2 asset with custom methods.
/// </summary>
public class X_LaserGun : X_Asset {


}
