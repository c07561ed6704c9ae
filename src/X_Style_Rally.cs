/*
 * Both overrides only call the base, so this style behaves like X_Style.
 */
using UnityEngine;

public class X_Style_Rally : X_Style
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
