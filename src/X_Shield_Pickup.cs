/*
 * When a character picks it up, sets that character's invincible flag for powerupTime seconds and
 * then clears it. The coroutine runs on game, and its handle is kept in the character's
 * shieldPowerupRoutine. A repeat pickup stops that running coroutine first, so the timer restarts
 * from zero. Pickers that are not X_CharacterAsset get only the base pickup handling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class X_Shield_Pickup : X_Powerup_Pickup 
{
    public override void GetPickedUp(X_FractionAsset picker)
    {
        base.GetPickedUp(picker);
        X_CharacterAsset character = picker as X_CharacterAsset;
        if(character)
        {
            // Without this, an earlier coroutine would clear invincible before the new duration
            // ends.
            StopOtherPowerupRoutine(character);
            character.shieldPowerupRoutine = game.StartCoroutine(ShieldPickupBoost(character));
        }
    }

    IEnumerator ShieldPickupBoost(X_FractionAsset picker)
    {
        picker.invincible = true;
        yield return new WaitForSeconds(powerupTime);
        picker.invincible = false;
    }

    void StopOtherPowerupRoutine(X_CharacterAsset characterPicker)
    {
        if(characterPicker.shieldPowerupRoutine != null)
        {
            game.StopCoroutine(characterPicker.shieldPowerupRoutine);
            characterPicker.shieldPowerupRoutine = null;
        }
    }
}
