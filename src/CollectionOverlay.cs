using System.Collections;
using System.Collections.Generic;
using Talnovo.Data;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Loads the game elements picked in the collection into the editor's inventory: their bundles
/// are loaded and each element not yet in the inventory gets an entry.
/// </summary>
public class CollectionOverlay : MonoBehaviour
{
    private Game game;

    public UnityEvent onLoadGameElementsComplete;

    public void Initialization(Game game)
    {
        this.game = game;
    }

    public void LoadGameElements(CollectionGameElements collectionGameElements)
    {
        game.StartCoroutine(LoadGameElementsRoutine(collectionGameElements.elements));
    }

    private IEnumerator LoadGameElementsRoutine(string[] slugs)
    {
        Inventory inventory = game.gui.GetGuiEditor().editorButtons.inventory;

        List<PackItem> packItems = new List<PackItem>();
        foreach (string slug in slugs)
        {
            if (inventory.GetInventoryItemBySlug(slug) == null)
            {
                packItems.Add(game.assets.talnovoAssetBundles.CreatePackItemFromSlug(slug));
            }
        }

        yield return game.StartCoroutine(game.assets.talnovoAssetBundles.LoadListOfAssets(packItems, packItems.ToArray()));

        // New entries get their click handlers only through RefreshInventory.
        inventory.RefreshInventory();

        onLoadGameElementsComplete.Invoke();
    }
}
