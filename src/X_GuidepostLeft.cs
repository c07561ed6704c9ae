/*
 * An X_Asset subtype whose InitializationChild and UpdateChild overrides do nothing.
 */
using UnityEngine;

public class X_GuidepostLeft : X_Asset {

    protected override void InitializationChild()
    {

    }


    protected override void UpdateChild()
    {

    }
}
