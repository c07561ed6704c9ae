using UnityEngine;
using System.Collections;

/// <summary>
/// Pickup that multiplies a character's movement speed by SpeedBoost for powerupTime seconds.
/// </summary>
public class X_Speed_Pickup : X_Powerup_Pickup
{
    /// <summary>
    /// Multiplier applied to the character while the powerup lasts. 1 means no change.
    /// </summary>
    public float SpeedBoost = 1.75f;
    
    public X_Speed_Pickup()
    {
    }
    
    public override void GetPickedUp(X_FractionAsset picker)
    {
        base.GetPickedUp(picker);

        X_CharacterAsset characterPicker = picker as X_CharacterAsset; 
        
        //Like the take damage function this is for character assets only.
        //It boost the players movement speed for a time based on the powerupTime.
        if (characterPicker)
        {
            // Stop any running boost first, so its timer cannot reset the speed to 1 partway
            // through this new boost.
            StopOtherPowerupRoutine(characterPicker);
            // Started on game rather than on this pickup. The handle is stored on the character so
            // a later pickup can stop it.
            characterPicker.speedPowerupRoutine = game.StartCoroutine(SpeedBoostAsset(characterPicker));
        }
    }
    
    IEnumerator SpeedBoostAsset (X_CharacterAsset picker)
    {
        // This sets the value rather than multiplying it, so repeated pickups never stack above
        // SpeedBoost.
        picker.SpeedBoost = SpeedBoost;

        yield return new WaitForSeconds (powerupTime);
        // Back to the neutral multiplier once powerupTime has passed.
        picker.SpeedBoost = 1f;
    }
    
    //Simple function to end the coroutine incase the player picks up powerups again within the time limit.
    //Prevents stacking issues.
    private void StopOtherPowerupRoutine(X_CharacterAsset characterPicker)
    {
        if (characterPicker.speedPowerupRoutine != null)
        {
            game.StopCoroutine(characterPicker.speedPowerupRoutine);
            characterPicker.speedPowerupRoutine = null;
        }
    }
}
