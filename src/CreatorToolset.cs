/*
 * Applies a random relative rotation within plus or minus randomizeRotationRange and a random
 * relative scale within plus or minus randomizeScaleRange to the asset selected by selectAndDrag,
 * and does nothing when no asset is selected.
 */
using System;
using UnityEngine;

public class CreatorToolset : MonoBehaviour
{
    public float randomizeScaleRange = 2;
    public float randomizeRotationRange = 10;

    public void RandomizeAsset()
	{
		if (Game.game.controls.selectAndDrag.GetSelectedAsset () != null) 
		{
            Game.game.controls.selectAndDrag.GetSelectedAsset ().RotateRelatively (UnityEngine.Random.Range (-randomizeRotationRange, randomizeRotationRange));
            Game.game.controls.selectAndDrag.GetSelectedAsset ().ScaleRelatively (UnityEngine.Random.Range (-randomizeScaleRange, randomizeScaleRange));
		}
	}
}
