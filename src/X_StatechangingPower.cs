using UnityEngine;

/// <summary>
/// Power whose DoPower flips isActive on and off; Recycle turns it off.
/// </summary>
public class X_StatechangingPower : X_Power
{
	public bool isActive;
    
    public override void Recycle() 
	{
		base.Recycle ();
		isActive = false;
	}

    public override void DoPower()
    {
        isActive = !isActive;
    }
}
