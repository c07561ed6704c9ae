/*
 * Button whose click flips isOn through the virtual ToggleOn and ToggleOff, so subclasses can add
 * work for each state.
 */
using UnityEngine;

public class ToggleButton : TalnovoButton
{
    /// <summary>
    /// Starts false, so the first click calls ToggleOn.
    /// </summary>
    protected bool isOn;

    public override void OnClick()
    {
        base.OnClick();

        ToggleOnOff();
    }

    public virtual void ToggleOnOff()
    {
        if ( !isOn )
        {
            ToggleOn();
        }
        else
        {
            ToggleOff();
        }
    }

    public virtual ToggleButton ToggleOn()
    {
        this.isOn = true;

        return this;
    }

    public virtual ToggleButton ToggleOff()
    {
        this.isOn = false;

        return this;
    }
}
