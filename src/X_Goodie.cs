/*
 * A pickup that pulses its tint every frame, can be timed to shrink away, and can be taken only by
 * a wounded picker. RemoveAfterXSeconds arms a countdown that UpdateChild runs down, and snapshot
 * restore and Recycle disarm it and put back createdScale.
 */
using UnityEngine;
using System.Collections;

public class X_Goodie : X_PickupAsset
{

    Color color;
    float removeCounter;


	protected override void InitializationChild ()
	{
        base.InitializationChild();
        SetColor(this.mainColor);
	}


    public void SetColor(Color color)
    {
        this.color = color;
    }
    
    public override void OnRestoreSnapshot()
    {
        base.OnRestoreSnapshot();
        removeCounter = 0;
        SetScale(createdScale, createdScale, createdScale);
    }

    public override void Recycle()
    {
        base.Recycle();
        removeCounter = 0;
        SetScale(createdScale, createdScale, createdScale);
    }

    public void RemoveAfterXSeconds(float seconds)
    {
        removeCounter = seconds;
    }

	protected override void UpdateChild () 
    {
        base.UpdateChild();
        // color change
        float f = Mathf.Abs(Mathf.Sin((Time.time+randomValue01)*5));
        // f swings between 0 and 1 every π/5 ≈ 0.63 s; for red (1,0,0,1) the mixed colour is
        // (3,2,1,4)/4 = (0.75, 0.5, 0.25, 1).
        Color c = Color.Lerp(color,  (color + color + Color.green + Color.white)/4, f);
        foreach (Renderer item in this.GetComponentsInChildren<Renderer>())
        {
            item.material.SetColor("_Color", c);
        }

        if (removeCounter > 0)
        {
            removeCounter -= Time.deltaTime;
            if (removeCounter < 0)
            {
                // Zeroing the counter first means the coroutine is started once; Disappear sets
                // targetScale to zero, then calls Kill one second later.
                removeCounter = 0; 
                game.StartCoroutine(Disappear());

            }
        }
    }

    IEnumerator Disappear()
    {
        targetScale = Vector3.zero;
        yield return new WaitForSeconds(1);
        Kill();
    }

    public override bool IsPickable(X_FractionAsset picker)
    {
        return picker.CurrentHitpoints < picker.MaxHitpoints;
    }

}
