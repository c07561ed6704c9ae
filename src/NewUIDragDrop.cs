/*
 * A drag-and-drop panel that links each drag item back to itself. It scores with a point value and
 * marks correct and wrong answers with colours. Reset returns the items to a starting drop slot.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class NewUIDragDrop : NewUICanvasGroup {

	public NewUIImage dragHelper;
	public Text dragHelperLabel;

	public NewUIDragItem[] dragItems;
	public NewUIDropItem[] dropItems;

	public Color correctColor;
	public Color wrongColor;

	public NewUIDropItem initalDropItem;

	public int pointValue = 10;

	/// <summary>
	/// Copies made during dragging; Reset destroys them all.
	/// </summary>
	private List<NewUIDragItem> dragItemClones = new List<NewUIDragItem>();

	protected override void Awake () {
		base.Awake ();
		UpdateDragItems ();
	}

	/// <summary>
	/// Also call this again after replacing dragItems, so new items get their dragDrop reference.
	/// </summary>
	public void UpdateDragItems() {
		foreach (NewUIDragItem i in dragItems) {
			i.dragDrop = this;
		}
	}

	/// <summary>
	/// Moves every drag item under initalDropItem and clears its parent link. It zeroes each drop
	/// slot's count, then destroys the tracked clones.
	/// </summary>
	public void Reset() {
		foreach (NewUIDragItem i in dragItems) {
			i.transform.SetParent (initalDropItem.transform);
			i.parentDropItem = null;
		}
		foreach (NewUIDropItem i in dropItems) {
			i.dragItemCount = 0;
		}
		foreach (NewUIDragItem i in dragItemClones) {
			Destroy (i.gameObject);
		}
		dragItemClones.Clear ();
	}
}
