/*
 * Lets the player pick, select and drag scene assets in the level editor with either mouse or
 * touch input, chosen once from the controls settings. Each frame Update clamps any dragged asset
 * to its minY and then runs one input path. That path raycasts from the pointer, records the
 * touched asset and grab offsets on press, turns a press that moves past a DPI-scaled threshold
 * into a drag, and on release treats a short move as a select or deselect. While dragging,
 * DragPositioning moves the asset and every additionally selected asset by the same grid-snapped
 * delta. Coroutines time long presses and a 0.2 second double-click window, and a double click
 * clones the selection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Talnovo.Input;
using UnityEngine.SceneManagement;

public class SelectAndDrag : MonoBehaviour
{
    /// <summary>
    /// Length limit shared by every raycast in this class.
    /// </summary>
    private const float MAX_RAYCAST_DISTANCE = 20000;
    /// <summary>
    /// Base pointer travel for the select-versus-drag threshold, computed as this value times
    /// Screen.width / 250, divided by the DPI ratio; at width 1000 and ratio 1 that is 2 * 1000 /
    /// 250 = 8 pixels, and at ratio 2 it drops to 4.
    /// </summary>
    private const float MAX_TOUCH_DELTA_TO_SELECT = 2;
    /// <summary>
    /// Button releases are ignored unless the active scene's name matches this exactly.
    /// </summary>
    private const string CREATOR_SCENE_NAME = "TalnovoCreator";
    private Game game;
    private TouchGizmos touchGizmos;

    /// <summary>
    /// World point where the press ray hit the touched asset.
    /// </summary>
    private Vector3 touchpointOnAsset;
    /// <summary>
    /// Latest point where the pointer ray meets the ground layer; DragPositioning and inventory
    /// spawns build the target position from it.
    /// </summary>
    private Vector3 touchpointOnGround;
    /// <summary>
    /// Screen position at press time, reset to zero on release; the distance from it decides
    /// between drag and click.
    /// </summary>
    private Vector3 touchpointOnScreenDown;
    private Vector3 touchpointOnScreen;

    /// <summary>
    /// Set when a touch starts over a UI element, so the following release is not treated as a tap
    /// on the scene.
    /// </summary>
    private bool touchingOverButton;
    private bool useDesktopControls;
    /// <summary>
    /// True only during the 0.2 second window opened by ClickRoutine; a press inside it counts as a
    /// double click.
    /// </summary>
    private bool ableToDoubleClick;
    private bool isDoubleClick;

    /// <summary>
    /// Asset currently being moved, null when no drag is active; set through SetDraggedAsset so the
    /// height line follows it.
    /// </summary>
    private X_Asset draggedAsset;
    private X_Asset selectedAsset;

    /// <summary>
    /// Height of the grab point, used to project the ground point back up the camera ray; zero for
    /// assets spawned from the inventory.
    /// </summary>
    public float TouchpointOnAssetGroundHeight { get; set; }
    /// <summary>
    /// Offset from the asset pivot to the grab point, subtracted so the pivot keeps its distance
    /// from the pointer instead of jumping to it.
    /// </summary>
    public Vector3 TouchpointToPivotOffset { get; set; }
    public X_Asset TouchedAsset { get; set; }
    public X_Asset LastDraggedAsset { get; set; }
    public bool TransformationMode { get; set; }

    /// <summary>
    /// Hook lists run through Core.TriggerHooks; within this class only onSelectAsset, with the
    /// asset, and onDragAsset, without arguments, are triggered.
    /// </summary>
    [HideInInspector]
    public List<ActionHook> onSelectAsset = new List<ActionHook>();

    [HideInInspector]
    public List<ActionHook> onDragAsset = new List<ActionHook>();

    [HideInInspector]
    public List<ActionHook> onRotateAsset = new List<ActionHook>();

    [HideInInspector]
    public List<ActionHook> onScaleAsset = new List<ActionHook>();

    [HideInInspector]
    public List<ActionHook> onElevateAsset = new List<ActionHook>();

    [HideInInspector]
    public bool anySlingshotCharging;

    [HideInInspector]
    public bool isLongClick;

    /// <summary>
    /// Extra assets that start, follow and stop each drag together with the dragged asset; the
    /// dragged asset itself is skipped if it is also listed.
    /// </summary>
    public List<X_Asset> additionallySelected = new List<X_Asset>();

    public AssetEvent onStartDrag = new AssetEvent();

    public AssetEvent onStopDrag = new AssetEvent();

    /// <summary>
    /// Invoked with the selected asset after a double click clones it.
    /// </summary>
    public AssetEvent onDoubleTap = new AssetEvent();

    /// <summary>
    /// True while left Control, left Command or left Alt is held; mouse dragging is suspended then
    /// so keyboard navigation does not move assets.
    /// </summary>
    public bool KeyboardNavigationMode { get { return Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.LeftCommand)|| Input.GetKey(KeyCode.LeftAlt); } }

    /// <summary>
    /// Must be called before the first Update, since Update and OnDestroy dereference game; it also
    /// caches the control scheme and subscribes to button releases.
    /// </summary>
    public void Initialization(Game game)
    {
        this.game = game;
        useDesktopControls = game.controls.useDesktopControls;
        
        touchGizmos = game.gui.GetGuiEditor().editorButtons.touchGizmos;

        game.controls.inputController.SubscribeButtonReleased(OnReleasedButton);
    }

    private void OnDestroy()
    {
        // Pairs with the subscription made in Initialization.
        game.controls.inputController.UnsubscribeButtonReleased(OnReleasedButton);
    }

    private void OnReleasedButton(GameButton button)
    {
        // Ordinal comparison: any scene other than the creator scene ignores these buttons.
        if (string.CompareOrdinal(SceneManager.GetActiveScene().name, CREATOR_SCENE_NAME) != 0)
        {
            return;
        }

        // Clone and delete only act while the editor is open and active; screenshots only during
        // editor play mode.
        if (game.gui.guiState == GuiState.editor && game.gui.guiSubState == GuiSubState.editorActive)
        {
            switch (button)
            {
                case GameButton.CreatorClone:
                    OnCreatorClone();
                    break;
                case GameButton.CreatorDelete:
                    OnCreatorDelete();
                    break;
            }
        }
        else if (game.gui.guiState == GuiState.play && game.gui.guiSubState == GuiSubState.editorPlay)
        {
            switch (button)
            {
                case GameButton.TakeScreenshot:
                    // ManualScreenshot is a coroutine, so it is started on the Game instance
                    // rather than called directly.
                    Game.game.StartCoroutine(Game.game.saveGameController.ManualScreenshot());
                    break;
            }
        }
    }

    private void Update()
    {
        if (draggedAsset != null)
        {
            // Runs before input handling so the dragged asset is not left below its minY for the
            // frame.
            if (draggedAsset.transform.position.y < draggedAsset.minY)
            {
                Vector3 newPos = draggedAsset.transform.position;
                newPos.y = draggedAsset.minY;
                draggedAsset.transform.position = newPos;
            }
        }
        // The scheme is read once in Initialization, so only one of the two input paths runs.
        if (useDesktopControls)
        {
            DragAndDropMouse();
        }
        else
        {
            DragAndDropTouch();
        }
    }

    public void SelectAssetAfterInstantiation(X_Asset asset)
    {
        StartCoroutine(SelectAssetAfterInstantiationDelay(asset));
    }

    /// <summary>
    /// Waits one frame before selecting the asset.
    /// </summary>
    private IEnumerator SelectAssetAfterInstantiationDelay(X_Asset asset)
    {
        yield return null;
        SelectAsset(asset);
    }

    public X_Asset GetSelectedAsset() => selectedAsset;

    public void SetSelectedAsset(X_Asset selectedAsset) => this.selectedAsset = selectedAsset;

    /// <summary>
    /// Selecting a selectable asset deselects the previous one, marks this one and refreshes the
    /// gizmos and context menu; null or an unselectable asset clears the selection and hides the
    /// menu instead. Selecting the already selected asset still re-runs SetSelected(true) and the
    /// menu refresh.
    /// </summary>
    public void SelectAsset(X_Asset asset)
    {
        if (asset != null && asset.selectable)
        {
            if (selectedAsset != asset)
            {
                if (selectedAsset)
                {
                    selectedAsset.SetSelected(false);
                }
            }

            asset.SetSelected(true);
            selectedAsset = asset;
            game.gui.GetGuiEditor().editorButtons.touchGizmos.OnAssetSelected(selectedAsset);

            // The context menu is shown only for assets not for sale or already on this device;
            // otherwise Show is not called.
            if (!TalnovoShop.IsAssetForSale(selectedAsset.slug) || TalnovoShop.IsAssetOnThisDevice(selectedAsset.slug))
            {
                game.gui.GetContextMenu().Show();
            }

            // The menu is reset first when its styles panel is open, then its contents are
            // refreshed.
            if (game.gui.GetContextMenu().GetMenuStyles().gameObject.activeSelf)
            {
                game.gui.GetContextMenu().ResetMenu();
            }
            game.gui.GetContextMenu().UpdateMenu();

            Core.TriggerHooks(onSelectAsset, asset);
        }
        else
        {
            if (selectedAsset)
            {
                selectedAsset.SetSelected(false);
            }
            selectedAsset = null;
            game.gui.GetGuiEditor().editorButtons.touchGizmos.OnAssetSelected(null);
            game.gui.GetContextMenu().ResetMenu();
            game.gui.GetContextMenu().Hide();
        }
    }

    /// <summary>
    /// Touch input path; does nothing outside the editor state.
    /// </summary>
    public void DragAndDropTouch()
    {
        if (game.gui.guiState != GuiState.editor)
            return;
        int touchCount = Input.touchCount;

        // Any finger over a UI element while nothing is being dragged makes the whole frame count
        // as UI input.
        for (int i = 0; i < touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            if (draggedAsset == null && game.eventSystem.IsPointerOverGameObject(touch.fingerId))
            {
                touchingOverButton = true;
                return;
            }
        }

        if (touchCount > 0)
        {
            // Only the first touch's phase drives clicks and drags; a second finger just keeps
            // DragPositioning running.
            TouchPhase phase = Input.GetTouch(0).phase;

            if (touchCount == 1)
            {
                if (phase == TouchPhase.Stationary || phase == TouchPhase.Moved || phase == TouchPhase.Began)
                {
                    Vector2 touchpointOfTouch = Input.GetTouch(0).position + new Vector2(0, 0 * Screen.height / 15);
                    Ray touchOffsetRay = Camera.main.ScreenPointToRay(touchpointOfTouch);

                    if (Physics.Raycast(touchOffsetRay, out RaycastHit hit, MAX_RAYCAST_DISTANCE, Controls.GroundLayerMask))
                    {
                        touchpointOnGround = hit.point;
                    }

                    if (TouchedAsset)
                    {
                        touchpointOnScreen = Input.GetTouch(0).position;

                        // Press-and-move past the threshold starts a drag, but only on an asset
                        // that was already selected, so a first tap selects and a later
                        // press-and-move drags.
                        if (Vector3.Distance(touchpointOnScreen, touchpointOnScreenDown) > (MAX_TOUCH_DELTA_TO_SELECT * Screen.width / 250) / game.GetRatioToReferenceDPI())
                        {
                            if (draggedAsset == null)
                            {
                                if (TouchedAsset.isSelected && TouchedAsset.selectable)
                                {
                                    StartDragging(TouchedAsset);
                                    StopLongClick();
                                }
                            }
                        }
                    }
                }

                if (phase == TouchPhase.Began)
                {
                    // This raycast has no layer mask, so any collider can be hit; the hit's
                    // transform must carry an X_Asset to count as touched.
                    Ray ray = game.controls.cameras.editorCamera.mainCamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);

                    if (Physics.Raycast(ray, out RaycastHit hit, MAX_RAYCAST_DISTANCE))
                    {
                        // With no inventory item picked, the press targets an existing asset; with
                        // one picked, a new copy is spawned at the hit point and dragged at once.
                        if (game.gui.guiEditor.editorButtons.inventory.SelectedItem == null)
                        {
                            TouchedAsset = hit.transform.GetComponent<X_Asset>();
                            if (TouchedAsset != null)
                            {
                                touchpointOnAsset = hit.point;
                                TouchpointOnAssetGroundHeight = hit.point.y;
                                // Worked case: a hit at (3, 2, 5) on an asset pivoted at (3, 0, 4)
                                // gives ground height 2 and offset (0, 2, 1).
                                TouchpointToPivotOffset = touchpointOnAsset - TouchedAsset.transform.position;
                                touchpointOnScreenDown = Input.mousePosition;

                                isLongClick = false;

                                // Starts both the long-press timer and the double-click window for
                                // this press.
                                StartLongClick();
                                StartClick();
                            }
                        }
                        else
                        {
                            X_Asset x_Asset = game.gui.guiEditor.editorButtons.inventory.SelectedItem.item as X_Asset;
                            if (x_Asset != null)
                            {
                                // A spawned asset is gripped at its pivot at ground level, so the
                                // projection and the pivot offset both drop out.
                                TouchpointOnAssetGroundHeight = 0;
                                TouchpointToPivotOffset = Vector3.zero;
                                X_Asset x_AssetClone = game.assets.AddAsset(x_Asset, hit.point, x_Asset.slug);
                                x_AssetClone.transform.position += new Vector3(0, HeightLine.FindHoverDragHeight(x_AssetClone), 0);
                                // Flagged as from the inventory, so StartDragging skips
                                // CreateSnapshot.
                                StartDragging(x_AssetClone, true);
                            }
                        }
                    }
                    else
                    {
                        TouchedAsset = null;
                    }
                }

                if (phase == TouchPhase.Ended)
                {
                    StopLongClick();

                    if (isDoubleClick)
                    {
                        ResetDoubleClick();
                    }

                    // A release after a long press ends handling here, so it neither selects nor
                    // deselects.
                    if (isLongClick)
                    {
                        return;
                    }
                    if (!touchingOverButton)
                    {
                        if (draggedAsset == null)
                        {
                            if (TouchedAsset)
                            {
                                TouchedAsset.OnClick();

                                // Click/Unclick
                                if (Vector3.Distance(touchpointOnScreen, touchpointOnScreenDown) < (MAX_TOUCH_DELTA_TO_SELECT * Screen.width / 250) / game.GetRatioToReferenceDPI())
                                {
                                    // Selection happens only if the pointer moved less than the
                                    // threshold; touchpointOnScreen holds the last position seen
                                    // while the finger was down.
                                    SelectAsset(TouchedAsset);
                                }
                            }
                            else
                            {
                                // A tap that hit no asset clears the selection.
                                SelectAsset(null);
                            }
                        }
                        if (TouchedAsset)
                        {
                            TouchedAsset = null;
                        }
                        touchpointOnScreenDown = Vector3.zero;
                    }
                    else
                    {
                        // The release of a touch that began over UI only clears the flag.
                        touchingOverButton = false;
                    }
                }
            }

            // One or two fingers keep the dragged asset following touchpointOnGround.
            if (touchCount == 1 || touchCount == 2)
            {
                DragPositioning();
            }
        }

        // On touch the drag ends only when every finger has lifted, not on the Ended phase.
        if (touchCount == 0)
        {
            TouchedAsset = null;
            touchingOverButton = false;
            touchpointOnScreenDown = Vector3.zero;

            if (draggedAsset != null)
            {
                StopDragging();
            }
        }
    }

    public void DragAndDropMouse()
    {
        if (game.gui.guiState != GuiState.editor)
            return;

        // With no drag active, a pointer over UI blocks all scene input; once dragging, the drag
        // continues over UI.
        if (draggedAsset == null && game.eventSystem.IsPointerOverGameObject())
        {
            return;
        }

        if(KeyboardNavigationMode) // Trick to Avoid Dragging when Keyboard Arrow is active
            return;

        // The held-button block runs before the press block, so on the press frame
        // touchpointOnGround is already updated when an inventory asset is spawned from it.
        if (Input.GetMouseButton(0))
        {
            Ray adjustedMouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(adjustedMouseRay, out RaycastHit hit, MAX_RAYCAST_DISTANCE, Controls.GroundLayerMask))
            {
                Debug.DrawLine(Camera.main.transform.position, hit.point, Color.red);
                touchpointOnGround = hit.point;
            }

            if (TouchedAsset)
            {
                touchpointOnScreen = Input.mousePosition;

                // Same drag threshold as the touch path; the asset must already be selected.
                if (Vector3.Distance(touchpointOnScreen, touchpointOnScreenDown) > (MAX_TOUCH_DELTA_TO_SELECT * Screen.width / 250) / game.GetRatioToReferenceDPI())
                {
                    if (draggedAsset == null)
                    {
                        if (TouchedAsset.isSelected && TouchedAsset.selectable)
                        {
                            StartDragging(TouchedAsset);
                            StopLongClick();
                        }
                    }
                }
            }

            DragPositioning();
        }
        
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = game.controls.cameras.editorCamera.mainCamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out RaycastHit hit, MAX_RAYCAST_DISTANCE))
            {
                if (game.gui.guiEditor.editorButtons.inventory.SelectedItem == null)
                {
                    TouchedAsset = hit.transform.GetComponent<X_Asset>();
                    if (TouchedAsset != null)
                    {
                        touchpointOnAsset = hit.point;
                        TouchpointOnAssetGroundHeight = hit.point.y;
                        TouchpointToPivotOffset = touchpointOnAsset - TouchedAsset.transform.position;
                        touchpointOnScreenDown = Input.mousePosition;

                        isLongClick = false;

                        StartLongClick();
                        StartClick();
                    }
                }
                else
                {
                    X_Asset x_Asset = game.gui.guiEditor.editorButtons.inventory.SelectedItem.item as X_Asset;
                    if (x_Asset != null)
                    {
                        TouchpointOnAssetGroundHeight = 0;
                        TouchpointToPivotOffset = Vector3.zero;
                        // With ground height and pivot offset zero, adjustedMousePos equals
                        // touchpointOnGround, so the clone lands on the grid-snapped ground point.
                        X_Asset x_AssetClone = game.assets.AddAsset(x_Asset, touchpointOnGround, x_Asset.slug);
                        Vector3 direction = Camera.main.transform.position - touchpointOnGround;
                        Vector3 adjustedMousePos = touchpointOnGround + direction / game.controls.cameras.editorCamera.mainCamera.transform.position.y * TouchpointOnAssetGroundHeight;
                        Vector3 newPos = game.controls.grid.GridPosition(adjustedMousePos - TouchpointToPivotOffset);
                        x_AssetClone.transform.position = newPos;
                        // Raised to its hover height, then passed through GridPosition again.
                        x_AssetClone.transform.position = new Vector3(newPos.x, x_AssetClone.FindHoverDragHeight(), newPos.z);
                        x_AssetClone.transform.position = game.controls.grid.GridPosition(x_AssetClone.transform.position);
                        StartDragging(x_AssetClone, true);
                    }
                }
            }
            else
            {
                TouchedAsset = null;
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            StopLongClick();

            if (isDoubleClick)
            {
                ResetDoubleClick();
            }

            if (isLongClick) 
            {
                return;
            }
            // Without a drag, the release is a click judged by pointer travel since the press;
            // with one, the release drops the asset.
            if (draggedAsset == null)
            {
                touchpointOnScreen = Input.mousePosition;

                if (TouchedAsset)
                {
                    TouchedAsset.OnClick();

                    // Click/Unclick
                    if (Vector3.Distance(touchpointOnScreen, touchpointOnScreenDown) < (MAX_TOUCH_DELTA_TO_SELECT * Screen.width / 250) / game.GetRatioToReferenceDPI())
                    {
                        SelectAsset(TouchedAsset);
                    }
                }
                else
                {
                    SelectAsset(null);
                }
            }
            else
            {
                StopDragging();
            }

            if (TouchedAsset)
            {
                TouchedAsset = null;
            }

            // Clears the press position so the next press starts from a fresh reference.
            touchpointOnScreenDown = Vector3.zero;
        }
    }

    /// <summary>
    /// Projects the ground point up the camera ray to the grab height: with the camera at y = 10,
    /// ground hit at y = 0 and ground height 2, direction / 10 * 2 covers one fifth of the way and
    /// gives y = 2. Subtracting the pivot offset and grid-snapping gives the target, sent as a
    /// delta whose y is the distance to the hover height.
    /// </summary>
    private void DragPositioning()
    {
        if (!draggedAsset || !draggedAsset.draggable)
            return;

        float height = draggedAsset.FindHoverDragHeight() - draggedAsset.transform.position.y;
        Vector3 direction = Camera.main.transform.position - touchpointOnGround;
        Vector3 adjustedMousePos = touchpointOnGround + direction / game.controls.cameras.editorCamera.mainCamera.transform.position.y * TouchpointOnAssetGroundHeight;
        Vector3 newPos = game.controls.grid.GridPosition(adjustedMousePos - TouchpointToPivotOffset);
        Vector3 dragTowards = newPos - draggedAsset.transform.position;
        dragTowards = new Vector3(dragTowards.x, height, dragTowards.z);
        
        draggedAsset.DragTowards(dragTowards);

        // Extras receive the same delta, so the group keeps its relative layout.
        foreach (var item in additionallySelected)
        {
            if(item != draggedAsset)
                item.DragTowards(dragTowards);
        }
    }


    /// <summary>
    /// The asset is stored as dragged, the GUI and onStartDrag are notified and grid dragging
    /// starts even if it is not draggable; only draggable assets then start dragging, get selected,
    /// trigger onDragAsset and, unless spawned from the inventory, lead to CreateSnapshot.
    /// </summary>
    public void StartDragging(X_Asset draggedAsset, bool startedFromInventory = false)
    {
        SetDraggedAsset(draggedAsset);
        game.gui.StartDragging();
        onStartDrag.Invoke(draggedAsset);
        LastDraggedAsset = this.draggedAsset;

        game.controls.grid.StartDrag();
        if (!this.draggedAsset.draggable)
            return;
        this.draggedAsset.StartDragging();

        foreach (var item in additionallySelected)
        {
            if (item != this.draggedAsset)
                item.StartDragging();
        }

        SelectAsset(this.draggedAsset);

        Core.TriggerHooks(onDragAsset);

        if (startedFromInventory)
            return;

        game.saveGameController.CreateSnapshot();
    }

    /// <summary>
    /// Requires an active dragged asset; onStopDrag fires before the reference is cleared, so
    /// listeners still receive the asset, and the context menu is refreshed afterwards.
    /// </summary>
    private void StopDragging()
    {
        game.controls.grid.StopDrag();
        draggedAsset.StopDragging();
        onStopDrag.Invoke(draggedAsset);

        foreach (var item in additionallySelected)
        {
            if (item != draggedAsset)
                item.StopDragging();
        }

        game.gui.StopDragging();
        SetDraggedAsset(null);
        game.gui.GetContextMenu().UpdateMenu();
    }

    /// <summary>
    /// Returns this so calls can be chained.
    /// </summary>
    public SelectAndDrag StartLongClick()
    {
        StopCoroutine(LongClickRoutine());
        StartCoroutine(LongClickRoutine());
        return this;
    }

    public SelectAndDrag StopLongClick()
    {
        StopCoroutine(LongClickRoutine());
        return this;
    }

    public SelectAndDrag ResetLongClick()
    {
        isLongClick = false;
        return this;
    }

    private IEnumerator LongClickRoutine()
    {
        yield return new WaitForSeconds(.75f);
        isLongClick = true;
        ResetLongClick();
    }

    /// <summary>
    /// A press while the window is open resets the state and fires OnDoubleClick; otherwise it
    /// opens a new 0.2 second window.
    /// </summary>
    private void StartClick()
    {
        if (!ableToDoubleClick)
        {
            StopCoroutine(ClickRoutine());
            StartCoroutine(ClickRoutine());
        }
        else
        {
            ResetDoubleClick();
            OnDoubleClick();
        }
    }

    /// <summary>
    /// Sums frame time, so the window closes on the first frame after 0.2 seconds have passed.
    /// </summary>
    private IEnumerator ClickRoutine()
    {
        float counter = 0;
        ableToDoubleClick = true;
        while (counter < 0.2f)
        {
            counter += Time.deltaTime;
            yield return null;
        }
        ableToDoubleClick = false;
    }

    /// <summary>
    /// isDoubleClick stays set until the next release, even when nothing is selected.
    /// </summary>
    private void OnDoubleClick()
    {
        isDoubleClick = true;
        if (selectedAsset == null)
            return;

        selectedAsset.Clone();
        onDoubleTap.Invoke(selectedAsset);
    }

    public X_Asset DraggedAsset()
    {
        return draggedAsset;
    }

    /// <summary>
    /// Keeps the height line on the same asset as the drag; null is passed on to it as well.
    /// </summary>
    public void SetDraggedAsset(X_Asset draggedAsset) 
    { 
        this.draggedAsset = draggedAsset;
        game.assets.heightLine.SetAsset(draggedAsset);
    }


    /// <summary>
    /// Deletes the selection by wrapping RemoveAsset in a drag start and stop, with the trash
    /// gizmo's pointer enter and exit around it.
    /// </summary>
    private void OnCreatorDelete()
    {
        if (selectedAsset == null)
            return;

        StartDragging(selectedAsset);
        touchGizmos?.PointerEnterTrash();
        game?.assets?.RemoveAsset(selectedAsset);
        touchGizmos?.PointerExitTrash();
        StopDragging();
    }

    /// <summary>
    /// Clones the selection, then places the selected asset at ground level under the mouse if the
    /// ray hits the ground, or raises it to its hover height otherwise.
    /// </summary>
    private void OnCreatorClone()
    {
        if (selectedAsset == null)
            return;

        selectedAsset.Clone();

        Ray ray = game.controls.cameras.activeCamera.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(ray, out RaycastHit hit, MAX_RAYCAST_DISTANCE, Controls.GroundLayerMask))
        {
            selectedAsset.transform.position = new Vector3(hit.point.x, 0, hit.point.z);
            StopDragging();
        }
        else
        {
            selectedAsset.transform.position = new Vector3(selectedAsset.transform.position.x,
                                                           HeightLine.FindHoverDragHeight(selectedAsset),
                                                           selectedAsset.transform.position.z);
        }
    }

    /// <summary>
    /// Closes the double-click window and clears the double-click flag together.
    /// </summary>
    private void ResetDoubleClick()
    {
        ableToDoubleClick = false;
        isDoubleClick = false;
    }
}

/// <summary>
/// UnityEvent carrying the affected asset, used for the drag and double-tap events.
/// </summary>
public class AssetEvent : UnityEvent<X_Asset> { }
