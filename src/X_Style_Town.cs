/*
 * Style subclass whose overrides only forward to the base InitializationChild and Stylize
 * implementations.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;


public class X_Style_Town : X_Style
{
    protected override void InitializationChild()
    {
        base.InitializationChild();
    }


    protected override void Stylize()
    {
        base.Stylize();
    }
}
