using UnityEngine;

/// <summary>
/// Banner. Lightning and firebolt shots push it but never damage it; otherwise it has no behaviour
/// of its own.
/// </summary>
public class X_Banner : X_Asset
{

    protected override void InitializationChild()
    {

    }


    protected override void UpdateChild()
    {

    }
}
