using UnityEngine;

/// <summary>
/// This is a non-movable level 2 character asset with custom methods.
/// </summary>
public class X_Butterfly : X_CharacterAsset
{
    //This runs in Initialize() in the base class X_Asset at the end.
    protected override void InitializationChild()
    {

    }

    //This runs in Update() in the base class X_Asset at the end.
    protected override void UpdateChild()
    {
    }

    public Transform keepAnimationModelInPlace;
    /// <summary>
    /// Runs after animation each frame, pinning the model to its parent so animation cannot move it
    /// away.
    /// </summary>
    void LateUpdate()
    {
        keepAnimationModelInPlace.localPosition = Vector3.zero;
    }
}
