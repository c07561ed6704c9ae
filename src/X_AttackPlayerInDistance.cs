/*
 * Adds each other asset that is alive, active and of an opposing faction to this character's
 * attack targets. It does nothing when the asset is not a character or is the current player.
 */
using UnityEngine;

public class X_AttackPlayerInDistance : X_AttackTarget
{

    public override void AddIndividualTargets()
    {
        if (asset.characterAsset == null)
        {
            //Wrong type
            return;
        }

        // Game object instance IDs are compared to detect the current player.
        if (game.assets.currentPlayerAsset.gameObject.GetInstanceID() == asset.gameObject.GetInstanceID())
        {
            //That's me!
            return;
        }

        // The asset itself has the same faction, so the faction check skips it.
        foreach (X_Asset other in game.assets.assets)
        {
            X_CharacterAsset otherCharacterAsset = other.CharacterAsset;
            X_FractionAsset fractionAsset = other.FractionAsset;
            if (fractionAsset == null)
            {
                continue;
            }
            if (fractionAsset.isDead)
            {
                continue;
            }
            if (fractionAsset.gameObject.activeInHierarchy == false)
            {
                continue;
            }
            // Assets of no team (None) neither attack nor are attacked, and same-faction assets are
            // skipped.
            if (fractionAsset.Fraction == asset.characterAsset.Fraction || fractionAsset.Fraction == Fraction.None || asset.characterAsset.Fraction == Fraction.None)
            {
                //Wrong Fraction
                continue;
            }

            // The asset itself is added as a target, not its faction component.
            asset.characterAsset.Behavior.AddTargetToAttack(other);
        }
    }

}
