using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// InventoryItems are parents of specific asset item types within the asset inventory panel that
/// are responsible for instantiating certain prefabs, types, and amounts of what is what asset
/// or item type in the in-game overlay.
/// </summary>
public class InventoryItems : MonoBehaviour {
    /// <summary>
    /// Item drags that turn out to be scrolls are forwarded to this rect.
    /// </summary>
    public ScrollRect scrollRect;

    /// <summary>
    /// Forwarding hooks so a child's gestures can still scroll the shared rect.
    /// </summary>
    public virtual void OnBeginDrag(PointerEventData eventData) {
        scrollRect.OnBeginDrag(eventData);
    }

    public virtual void OnDrag(PointerEventData eventData) {
        scrollRect.OnDrag(eventData);
    }

    public virtual void OnEndDrag(PointerEventData eventData) {
        scrollRect.OnEndDrag(eventData);
    }
}
