/*
 * Attachment point on an asset where other assets are equipped, with an equipment circle created
 * for it under the editor's equipment-circle container. CheckEquipmentMatchWithOther decides
 * whether a candidate fits this holder's type. Equip attaches it and fires the owner's onEquip and
 * the item's onBeingEquippedToHolder hooks, and Unequip or OnRemove detach items. A handgrab
 * holder carries one docked item whose powers the owning asset references, while spawner and
 * slingshot holders stack hidden items. Initialization must run first, since it sets the game and
 * owner asset the other methods use.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class EquipmentHolder : MonoBehaviour
{
    #region Publics

    private Game game;
    public X_Asset.EquipType equipHolderType;

    [HideInInspector] public int spawnIndex;
    public List<X_Asset> stackedItems = new List<X_Asset>();

    #endregion

    #region Propertys

    public X_Asset asset { get; set; }

    public EquipmentCircle equipmentCircle { get; set; }

    public X_Asset handgrabItem { get; set; }

    public Renderer _renderer { get; set; }

    #endregion

    #region Init / Unequip

    /// <summary>
    /// The renderer is disabled here, so the holder's own mesh is hidden once initialized.
    /// </summary>
    public void Initialization(Game game, X_Asset asset)
    {
        this.game = game;
        this.asset = asset;

        CreateEquipmentCircle();

        _renderer = GetComponent<Renderer>();
        _renderer.enabled = false;
    }

    public void OnRemove()
    {
        foreach (X_Asset equippedItem in stackedItems)
        {
            // Equipped flags are cleared only in the editor. Outside it, items are still removed
            // from the game's assets but keep their flag.
            if (game.gui.guiSubState == GuiSubState.editorActive)
            {
                equippedItem.isEquipped = false;
            }

            game.assets.RemoveAsset(equippedItem);
        }
        stackedItems = new List<X_Asset>();
    }

    /// <summary>
    /// Drops the stack without touching the items, unlike OnRemove.
    /// </summary>
    public void Recycle()
    {
        stackedItems = new List<X_Asset>();
    }

    private void CreateEquipmentCircle()
    {
        // Loads the circle prefab from Resources and spawns it at the holder's position before
        // reparenting it under the editor's circle container.
        GameObject go = (GameObject)Resources.Load("EquipmentCirclePrefab");
        GameObject goOut = Instantiate(go, this.transform.position, Quaternion.identity);
        equipmentCircle = goOut.GetComponent<EquipmentCircle>();
        equipmentCircle.transform.SetParent(game.gui.GetGuiEditor().editorButtons.equipmentCircles.transform);
        equipmentCircle.Initialization(game, asset, this);
    }

    #endregion

    #region Decide

    /// <summary>
    /// Returns this holder's type when any of the candidate's equip types equals it, else None; an
    /// occupied handgrab holder also returns None. Example: a Spawner holder and a candidate with
    /// [Handgrab, Spawner] gives Spawner, while a Handgrab holder with handgrabItem set gives None
    /// whatever the candidate lists.
    /// </summary>
    public X_Asset.EquipType CheckEquipmentMatchWithOther(X_Asset other)
    {
        X_Asset.EquipType matchType = X_Asset.EquipType.None;
        if (other.equipTypes.Length > 0)
            foreach (X_Asset.EquipType otherEquipType in other.equipTypes)
            {
                if (otherEquipType == equipHolderType)
                {
                    matchType = equipHolderType;
                }
            }

        //The behaviour for handgrab is different, only one item per equippable position...
        if (matchType == X_Asset.EquipType.Handgrab && (handgrabItem != null)) matchType = X_Asset.EquipType.None;

        return matchType;
    }

    #endregion



    #region OnOff EquipmentHolder

    public void ShowEquipmentCircleOnOff(bool onOff)
    {
        equipmentCircle.SwitchOnOff(onOff);
    }

    #endregion

    #region Equip / Unequip

    public void Equip(X_Asset equipment)
    {
        game.controls.selectAndDrag.LastDraggedAsset = null;

        switch (equipHolderType)
        {
            case X_Asset.EquipType.Handgrab:
                handgrabItem = equipment;

                // The handgrab item is made kinematic and collider-free so physics no longer moves
                // it, and each of its powers is referenced by the owning asset.
                equipment._rigidbody.isKinematic = true;
                equipment.Collider.enabled = false;
                equipment.transform.localEulerAngles = Vector3.zero;
                equipment.transform.localPosition = Vector3.zero;
                equipment.DockAtEquipmentHolder(this);
                foreach (X_Power power in equipment.powers.powers)
                {
                    asset.powers.ReferencePower(power);
                }
                break;
            // Spawner and slingshot items are stacked, reset to their created scale, flagged as
            // equipped and deactivated. Other holder types only get the shared steps below the
            // switch.
            case X_Asset.EquipType.Spawner:
            case X_Asset.EquipType.Slingshot:

                stackedItems.Add(equipment);

                equipment.transform.localScale = equipment.createdScale;
                equipment.targetScale = equipment.createdScale;

                equipment.isEquipped = true;
                // A fraction asset carried by the item is made unplayable when equipped.
                if (equipment.FractionAsset)
                {
                    SetUnplayableOnEquip(equipment.FractionAsset);
                }

                equipment.gameObject.SetActive(false);
                break;
        }

        asset.Equip(equipment);

        equipment.OnEquip();

        // Selection and the activated holder are cleared after every equip.
        game.controls.selectAndDrag.SelectAsset(null);
        game.assets.SetActivatedEquipmentHolder(null);

        // Owner hooks fire before item hooks, each receiving the other party as argument.
        Core.TriggerHooks(asset.onEquip, asset, equipment);
        Core.TriggerHooks(equipment.onBeingEquippedToHolder, equipment, asset);

        // No snapshot is taken while a snapshot is being restored, so restoring records no new
        // ones. None is taken outside the editor either.
        if (!game.sceneController.isRestoringSnapshot && game.gui.guiSubState == GuiSubState.editorActive)
        {
            // Save state, so that each asset at least has one state inside body
            game.saveGameController.CreateSnapshot(false);
        }


    }

    /// <summary>
    /// A playable fraction asset is switched off through the game's assets; one already unplayable
    /// only has its selection circle refreshed.
    /// </summary>
    private void SetUnplayableOnEquip(X_FractionAsset equipment)
    {
        if (equipment.FractionAsset.isPlayable)
        {
            Game.game.assets.SetPlayable(equipment.FractionAsset, false);
        }
        else
        {
            equipment.UpdateSelectionCircle();
        }
    }

    public void Unequip(X_Asset unequipAsset)
    {
        unequipAsset.isEquipped = false;
        unequipAsset.OnUnequip();

        // Removal does nothing when the item was not stacked, and the handgrab slot is cleared
        // only when it holds this item, so one method serves both holder kinds.
        stackedItems.Remove(unequipAsset);
        if (handgrabItem == unequipAsset) handgrabItem = null;

        Core.TriggerHooks(asset.onUnequip, asset, unequipAsset);
    }

    #endregion
}
