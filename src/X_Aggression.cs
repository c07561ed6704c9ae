using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class X_Aggression : X_Attack
{
    /// <summary>
    /// When set, this overrides the slug search entirely; Recycle clears it so a reused instance
    /// does not keep chasing an old target.
    /// </summary>
    X_Asset                 specificTarget;
    /// <summary>
    /// A set, so adding the same slug twice has no effect; an empty set means no target is ever
    /// found unless a specific one is set.
    /// </summary>
    HashSet<string>         targetTypes = new HashSet<string>();

    public X_Aggression()
    {

    }

    protected override void OnNoEnemyFound()
    {

    }


    // Recycle this object to be used again
    public override void Recycle()
    {
        base.Recycle();
        targetTypes.Clear();
        specificTarget = null;
    }


    /// <summary>
    /// slug: The slug of an X_TaggedAssetGroup such as "animals" or "buildings" or "enemies" or "player"
    /// </summary>
    /// <param name="slug">Slug.</param>
    public void AddTargetType(string slug)
    {
        targetTypes.Add (slug);
    }


    protected override X_Asset GetClosestTarget()
    {
        // Init
        float shortestDistance = Mathf.Infinity;
        float currentDistance = 0;
        // A set because one asset can belong to several slugs and should be measured only once.
        HashSet<X_Asset> potentialAssetsToAttack = new HashSet<X_Asset> ();
        X_Asset targetAttack = null;

        if (specificTarget == null) {

            // Get the list of potential assets we could attack
            foreach (string slug in targetTypes) {
                potentialAssetsToAttack.UnionWith (game.assets.GetAssetsBySlug (slug));
            }

            // remove the own asset
            potentialAssetsToAttack.Remove(asset);
                            
            // Find the closest one
            foreach (X_Asset potentialAssetToAttack in potentialAssetsToAttack) {
                // Null entries and dead assets are skipped; if none remain, null is returned.
                if (potentialAssetToAttack != null && !potentialAssetToAttack.isDead) {

                    currentDistance = Vector3.Distance (this.asset.transform.position, potentialAssetToAttack.gameObject.transform.position);

                    // Found a closer one
                    if (shortestDistance > currentDistance) {
                        shortestDistance = currentDistance;
                        targetAttack = potentialAssetToAttack;
                    }
                }
            }

        } else {
            // The specific target is returned even if it is dead, with no distance check.
            targetAttack = specificTarget;
        }

        return targetAttack;
    }


    // A specific target shall be attacked
    public void SetTarget(X_Asset target)
    {
        specificTarget = target;
    }
}
