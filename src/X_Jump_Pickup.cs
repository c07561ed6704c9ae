/*
 * A power-up pickup that, when a character picks it up, sets that character's AdditionalJumpPower
 * for powerupTime seconds, then resets it to 0. Any jump boost coroutine already stored on the
 * character is stopped first, so a second pickup restarts the timer instead of the older coroutine
 * zeroing the bonus early. A picker that is not a character gets only the base pickup behaviour.
 */
using UnityEngine;
using System.Collections;

public class X_Jump_Pickup : X_Powerup_Pickup
{
    public int AdditionalJumpPower = 5;

    public override void GetPickedUp(X_FractionAsset picker)
    {
        base.GetPickedUp(picker);
        X_CharacterAsset c = picker as X_CharacterAsset;
        if (c)
        {
            StopOtherPowerupRoutine(c);
            c.jumpPowerupRoutine = game.StartCoroutine(JumpPickupBoost(c));
        }
    }

    IEnumerator JumpPickupBoost(X_CharacterAsset picker)
    {
        picker.AdditionalJumpPower = AdditionalJumpPower;
        yield return new WaitForSeconds(powerupTime);
        picker.AdditionalJumpPower = 0;
    }

    void StopOtherPowerupRoutine(X_CharacterAsset characterPicker)
    {
        if (characterPicker.jumpPowerupRoutine!=null)
        {
            game.StopCoroutine(characterPicker.jumpPowerupRoutine);
            characterPicker.jumpPowerupRoutine = null;
        }

    }
}
