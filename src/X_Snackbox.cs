using UnityEngine;
using System;

/// <summary>
/// This is a level 2 asset with custom methods.
/// </summary>
public class X_Snackbox : X_Asset {

	//This runs in Update() in the base class X_Asset at the end.
	protected override void UpdateChild(){
		
	}

	public X_Asset boxContent;
	/// <summary>
	/// A blast breaks the box after the base blast handling.
	/// </summary>
	public override void OnBlast()
	{
		base.OnBlast();
		Break();
	}

	public void Break(bool triggeredByButton = false)
	{
		// Clears selection first so the editor does not keep a box being replaced.
		if (isSelected) game.controls.selectAndDrag.SelectAsset(null);

		//Replace Box by loose items
		for (int i = 0; i < 10; i++)
		{
			// Always spawns ten copies of boxContent at the box position, each with a random
			// rotation.
			var itemGo = game.assets.AddAsset(boxContent, transform.position, boxContent.slug);
			itemGo.gameObject.transform.Rotate(UnityEngine.Random.Range(-360f, 360f),
												UnityEngine.Random.Range(-360f, 360f),
												UnityEngine.Random.Range(-360f, 360f));
		}
	}
}
