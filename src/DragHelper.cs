using UnityEngine;

/// <summary>
/// Icon that follows the pointer while an inventory item is dragged. It is reparented out of the
/// scrolling inventory so it can move over the whole editor.
/// </summary>
public class DragHelper : NewUIImage
{
    private Game game;
    private InventoryItem inventoryItem;

    public void Initialization(Game game, InventoryItem inventoryItem)
    {
        this.game = game;
        this.inventoryItem = inventoryItem;
    }

    public void Reparent(Transform parent)
    {
        transform.SetParent(parent);
    }
}
