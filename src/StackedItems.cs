/*
 * Keeps one icon entry per added asset inside a layout container. The remove methods destroy
 * entries and return this for chaining.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StackedItems : MonoBehaviour
{
	public LayoutGroup stackedItemsContainer;
	public StackedItem stackedItemPrefab;

	List<StackedItem> stackedItems = new List<StackedItem>();

	public StackedItem AddStackedItem(X_Asset asset)
	{
		StackedItem stackedItem = Instantiate(stackedItemPrefab);
		stackedItem.correspondingAsset = asset;
		// SetParent keeps world position here, which can change local scale, so scale is reset to
		// one after it.
		stackedItem.transform.SetParent(stackedItemsContainer.transform);
		stackedItem.transform.localScale = Vector3.one;
		stackedItem.image.sprite = asset.icon;
		stackedItems.Add(stackedItem);
		return stackedItem;
	}

	public StackedItems RemoveStackedItem(X_Asset asset)
	{
		// Only the first matching entry is removed; the break matters because modifying the list
		// inside foreach makes the next iteration throw.
		foreach (StackedItem stackedItem in stackedItems)
		{
			if (stackedItem.correspondingAsset == asset)
			{
				Destroy(stackedItem.gameObject);
				stackedItems.Remove(stackedItem);
				break;
			}
		}
		return this;
	}

	public StackedItems RemoveAllStackedItems()
	{
		foreach (StackedItem stackedItem in stackedItems)
		{
			Destroy(stackedItem.gameObject);
		}
		stackedItems.Clear();
		return this;
	}
}
