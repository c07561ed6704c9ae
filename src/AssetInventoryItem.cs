/*
 * Turns dragging an item out of the inventory into placing a new asset in the scene. The first
 * Dragging call takes a snapshot and creates the asset. Later calls raycast against the ground
 * until a hit places the asset on the grid and hands it to selectAndDrag. Drop resets both flags
 * for the next drag.
 */
using UnityEngine;

public class AssetInventoryItem : InventoryItem
{
	public AssetInventoryItem()
	{
	}

	public override void Initialize(X_Item item, Game game, InventoryItems parentInventoryItemsHolder)
	{
		base.Initialize(item, game, parentInventoryItemsHolder);
	}

	public override InventoryItem Drop()
	{
		if (draggingAsset)
		{
			DropAsset();
		}

		return this;
	}

	bool draggingAssetCreated;
	bool draggingAssetPlaced;

	void DropAsset()
	{
		draggingAssetCreated = false;
		draggingAssetPlaced = false;
	}

	protected override bool GetPointerPositionCondition(Vector2 pointerPosition)
	{
		base.GetPointerPositionCondition(pointerPosition);

		// True only above the inventory bar. For example, a bar 200 units high at scale factor 1.5
		// needs a pointer y above 300 pixels.
		return pointerPosition.y >
		       game.gui.GetGuiEditor().editorButtons.inventory.rect.sizeDelta.y * game.gui.GetCanvasScaleFactor();
	}

	public override void Dragging()
	{
		if (!draggingAssetCreated)
		{
			game.saveGameController.CreateSnapshot(false);
			draggingAsset = game.assets.AddAsset((X_Asset)item, Vector3.zero, item.slug);
			draggingAssetCreated = true;
		}

		if (!draggingAssetPlaced && draggingAssetCreated)
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 20000f, (int)Controls.GroundLayerMask))
			{
				draggingAssetPlaced = true;
				game.controls.selectAndDrag.TouchpointOnAssetGroundHeight = 0;
				game.controls.selectAndDrag.TouchpointToPivotOffset = Vector3.zero;

				draggingAsset.gameObject.transform.position = game.controls.grid.GridPosition(hit.point);
				draggingAsset.SetActiveAfterOutOfInventory();
				
				game.controls.selectAndDrag.StartDragging(draggingAsset, true);
			}
		}
	}
}
