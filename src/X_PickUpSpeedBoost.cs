using UnityEngine;
using System.Collections;

/// <summary>
/// This is a level 2 asset with custom methods.
/// </summary>
public class X_PickUpSpeedBoost : X_PickupAsset {

	//This runs in Initialize() in the base class X_Asset at the end.
	protected override void InitializationChild(){
        base.InitializationChild();
	}

    /// <summary>
    /// Starts the boost on the game object, so it goes on after this pickup is gone.
    /// </summary>
    public override void GetPickedUp(X_FractionAsset picker)
    {
        base.GetPickedUp(picker);
        game.StartCoroutine(SpeedBoostAsset(picker));
    }

    /// <summary>
    /// Only character pickers get the boost; any other picker is ignored.
    /// </summary>
    IEnumerator SpeedBoostAsset(X_Asset picker) {

	    if (picker.characterAsset)
	    {
	        // Sets the boost to 3 for 2 seconds, then resets it to 1 rather than to its earlier
	        // value.
	        picker.characterAsset.SpeedBoost = 3;
            yield return new WaitForSeconds(2);
	        picker.characterAsset.SpeedBoost = 1;
        } 

        yield return 0;
    }
}
