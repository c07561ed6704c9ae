/*
 * X_Asset subtype with empty InitializationChild and UpdateChild overrides.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;


public class X_Street : X_Asset
{
    protected override void InitializationChild()
    {

    }

    protected override void UpdateChild()
    {

    }
}
