/*
 * An inventory button that tells a pointer gesture apart as a click, a scroll of the parent list,
 * or an item drag. Drag events go to the parent holder's ScrollRect until OnDrag commits to an
 * item drag. After that, stopScrollRect stops the forwarding and the drag helper follows the
 * pointer. OnEndDrag resets the flags and calls Drop only when the gesture was not a scroll.
 * Subclasses customise Dragging, Drop, EndDrag and GetPointerPositionCondition.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Any kind of item that exists within the inventory screen in-game to display assets or items, gets this
/// prefab instantiated with custom inventory-based callbacks and settings.
/// </summary>
public class InventoryItem : TalnovoButton, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerUpHandler
{
    #region Events

    /// <summary>
    /// Raised on pointer-up only when the gesture was neither a scroll nor a drag.
    /// </summary>
    public event Action<InventoryItem> ClickedOnItem;

    #endregion

    private const float RESET_SPEED = 3f;

    private Vector3 startPosition;

    private Vector3 dragStartPosition = Vector3.zero;

    public bool dragEnabled = true;
    private bool isScrolling;
    private bool alreadyLogged;
    private bool stopScrollRect;
    protected bool dragging;
    protected bool itemDragSetup;

    public X_Asset draggingAsset;

    [HideInInspector]
    public X_Item item;

    public string slug;
    public Text label;
    public Color iconColor = Color.white;
    public Color dragHelperIconColor = Color.white;

    public InventoryItems parentInventoryHolder;
    public Image backgroundCircle;

    public DragHelper dragHelper;

    /// <summary>
    /// The icon is copied to the button and the drag helper only when the item has one; the helper
    /// is hidden either way.
    /// </summary>
    public virtual void Initialize(X_Item item, Game game, InventoryItems parentInventoryHolder) {
        Initialization(game);
        this.game = game;
        this.item = item;
        if (item.icon)
        {
            image.sprite = item.icon;
            image.color = iconColor;
            if (dragHelper != null)
            {
                dragHelper.image.sprite = image.sprite;
                dragHelper.image.color = dragHelperIconColor;
                dragHelper.Initialization(game, this);
            }
        }
        if (dragHelper != null)
            dragHelper.Hide();
        slug = item.slug;
        this.parentInventoryHolder = parentInventoryHolder;
    }

    public override void OnPointerUp(PointerEventData eventData) {
        base.OnPointerUp(eventData);

        if (ClickedOnItem != null && !isScrolling && !isBeingDragged)
            ClickedOnItem(this);
    }

    public virtual InventoryItem Drop() {
        return this;
    }

    public virtual void EndDrag(PointerEventData eventData) {
        dragging = false;
    }

    public virtual void Dragging() { }

    public override void OnBeginDrag(PointerEventData eventData) {
        base.OnBeginDrag(eventData);
        parentInventoryHolder.scrollRect.OnBeginDrag(eventData);
    }

    /// <summary>
    /// Commits to an item drag when the first motion is large and mostly vertical, scaled by screen
    /// size and DPI ratio, or when it is already committed, or when GetPointerPositionCondition
    /// holds. Example: with a ratio of 1 and a height of 1000, delta.y must exceed 750 pixels. The
    /// base condition is always true, so base items always drag.
    /// </summary>
    public override void OnDrag(PointerEventData eventData) {
        //If user performs vertical motion on first frame they are dragging OR they move left/right we want to trigger a scroll
        if ((eventData.delta.y / Screen.height > 0.75f / game.GetRatioToReferenceDPI() && eventData.delta.x / Screen.width < 0.1f / game.GetRatioToReferenceDPI() && !isScrolling) ||
            stopScrollRect || GetPointerPositionCondition(eventData.position))
        {
            if (!alreadyLogged)
            {
                alreadyLogged = true;
            }

            // Setup runs once per gesture; the stopScrollRect flag then keeps later frames on the
            // drag path.
            if (!itemDragSetup)
            {
                SetupItemDrag();
                stopScrollRect = true;
            }
        }
        else if (!stopScrollRect)
            isScrolling = true;

        if (itemDragSetup)
        {
            Dragging();
            if (dragEnabled && parentInventoryHolder != null && dragHelper != null)
            {
                dragHelper.transform.position = Input.mousePosition;
            }
        }

        //If we are not dragging the asset, we are scrolling, so update the scroll rect on our parent holder
        if (!stopScrollRect && parentInventoryHolder != null)
        {
            parentInventoryHolder.scrollRect.OnDrag(eventData);
        }
    }

    /// <summary>
    /// The subclass EndDrag and the ScrollRect's end run before the flags reset. A scroll gesture
    /// returns before Drop; otherwise draggable items get full alpha back.
    /// </summary>
    public override void OnEndDrag(PointerEventData eventData) {
        base.OnEndDrag(eventData);

        EndDrag(eventData);
        parentInventoryHolder.scrollRect.OnEndDrag(eventData);
        stopScrollRect = false;
        itemDragSetup = false;
        alreadyLogged = false;

        if (isScrolling)
        {
            isScrolling = false;
            return;
        }
        Drop();

        if (dragEnabled)
        {
            SetAlpha(1f);
            ResetPosition();
        }
    }

    /// <summary>
    /// Clears isScrolling so the gesture counts as a drag. Draggable items move their helper under
    /// the GUI editor, record start positions and fade out.
    /// </summary>
    private void SetupItemDrag() {
        itemDragSetup = true;
        isScrolling = false;
        if (!dragEnabled)
            return;

        if (dragHelper != null)
            dragHelper.Reparent(game.gui.GetGuiEditor().transform);

        dragStartPosition = transform.position;
        
        if (dragHelper != null)
        {
            dragHelper.transform.position = transform.position;
            startPosition = dragHelper.transform.position;
        }
        FadeOut(0.3f);
    }

    private void ResetPosition() {
    }
    
    protected virtual bool GetPointerPositionCondition(Vector2 pointerPosition) {
        return true;
    }

    /// <summary>
    /// A long click without a drag opens the info overlay for this item with no action button.
    /// </summary>
    public override void OnClick() {
        base.OnClick();

        if (isBeingDragged)
            return;
        
        if (isLongClick) {
            game.gui.assetInfoOverlay.ShowItemInfoOverlay(null, item.icon, item.name, item.description, string.Empty, string.Empty, item.slug);
        }
    }
}
