/*
 * When a character picks it up, sets that character's AdditionalAttackPower to AdditionalDamage
 * for powerupTime seconds and then back to zero. A repeat pickup stops the character's running
 * rage coroutine first, so the timer restarts rather than overlapping. Pickers that are not
 * X_CharacterAsset get only the base pickup handling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class X_Rage_Pickup : X_Powerup_Pickup 
{
    public int AdditionalDamage = 5;

    public override void GetPickedUp(X_FractionAsset picker)
    {
        base.GetPickedUp(picker);
        X_CharacterAsset character = picker as X_CharacterAsset;
        if(character)
        {
            // Without this, an earlier coroutine's reset to zero would cut the new boost short.
            StopOtherPowerupRoutine(character);
            character.ragePowerupRoutine = game.StartCoroutine(RagePickupBoost(character));
        }
    }

    IEnumerator RagePickupBoost(X_CharacterAsset picker)
    {
        picker.AdditionalAttackPower = AdditionalDamage;
        yield return new WaitForSeconds(powerupTime);
        picker.AdditionalAttackPower = 0;
    }

    void StopOtherPowerupRoutine(X_CharacterAsset characterPicker)
    {
        if(characterPicker.ragePowerupRoutine != null)
        {
            game.StopCoroutine(characterPicker.ragePowerupRoutine);
            characterPicker.ragePowerupRoutine = null;
        }
    }
}
