using UnityEngine;

/// <summary>
/// Despite its name it derives from X_Asset, not X_Slingshot.
/// </summary>
public class X_SlingshotChair : X_Asset
{
    //This runs in Initialize() in the base class X_Asset at the end.
    protected override void InitializationChild()
    {

    }

    //This runs in Update() in the base class X_Asset at the end.
    protected override void UpdateChild()
    {

    }
}
