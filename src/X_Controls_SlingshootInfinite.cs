/*
 * Slingshot whose stack never runs out: each shot spawns and equips a fresh copy of the fired
 * projectile's slug, and the missed-shots failure check does nothing.
 */
using UnityEngine;

public class X_Controls_SlingshootInfinite : X_Controls_Slingshoot {


    public override void Initialization(Game game, X_Asset asset) {
        base.Initialization(game,asset);
    }

    public override void CallFailureWhenAllShotsAreMissed()
    {
        
    }

    public override void Shoot() {
        base.Shoot();

        X_Asset originalAsset = (X_Asset)(game.assets.talnovoAssetBundles.GetLoadedItemBySlug(assetToShoot.slug));

        // Spawned far off at 1000,1000,1000 before it is equipped into the first holder.
        X_Asset newToEquip = game.assets.AddAsset(originalAsset, new Vector3(1000, 1000, 1000),assetToShoot.slug, -1, -1);

        asset.anatomy.allEquipmentHolders[0].Equip(newToEquip);
    }
}
