/*
 * Pickup that only character assets can collect, carrying a powerup time in seconds.
 */
using UnityEngine;

public class X_Powerup_Pickup : X_PickupAsset {

    [Tooltip("In seconds")]
    public int powerupTime = 10;

    public X_Powerup_Pickup() {

    }

    public override bool IsPickable(X_FractionAsset picker) {

        return picker is X_CharacterAsset;

    }

}
