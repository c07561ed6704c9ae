using UnityEngine;
using UnityEngine.EventSystems;
using Talnovo.UI.Localization;

/// <summary>
/// Adds no behaviour of its own beyond TalnovoButton.
/// </summary>
public class CancelButton : TalnovoButton
{
    public CancelButton()
    { 
    }

    public override void OnClick()
    {
        base.OnClick();
    }
}
