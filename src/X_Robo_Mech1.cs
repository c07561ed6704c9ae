using UnityEngine;

/// <summary>
/// This is a level 2 character asset with custom methods.
/// </summary>
public class X_Robo_Mech1 : X_CharacterAsset {


}
