/*
 * Draws screen-space gizmos around the selected asset and turns drags on them into scaling,
 * rotation and lifting. Each Update drops the asset if it has become disabled, projects six bound
 * extremes into screen space, applies whichever drag is active, and ends drags once the mouse
 * button is released or no touch remains. It then sizes the frame and computes the corner
 * positions. UI events start drags through the public BeginDrag methods, and OnAssetSelected
 * chooses the asset and which gizmos show. Initialization must run before Update, since game and
 * the screen-scaled spacing come from it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TouchGizmos : MonoBehaviour
{
    private Game game;
	private X_Asset asset;
    private bool isOn;

	[TooltipAttribute("minimal distance between scaling gizmos")]
    public float minSpacingDistance = 5f;
    /// <summary>
    /// Copy of minSpacingDistance multiplied by the screen scale in Initialization;
    /// GetGizmoPosition uses this copy.
    /// </summary>
    private float _minSpacingDistance;

    public Image scaler, lifter, frame, rotationGizmo;

    private Vector3 topLeftCorner, topRightCorner, bottomLeftCorner;

    public Vector3 targetScale { get; set; }
    public Vector3 assetPosition { get; set; }
    public Vector3 assetTopLeftBound { get; set; }
    public Vector3 assetTopRightBound { get; set; }
    public Vector3 assetBottomLeftBound { get; set; }
    public Vector3 assetBottomRightBound { get; set; }

	private Vector3[]				assetOuterPoints;

    private bool scaling, rotating, lifting;
    /// <summary>
    /// Half the scaler image's size, scaled to the screen, used as the gizmo's clearance from the
    /// asset centre.
    /// </summary>
    private Vector2 touchImageExtents;

    //get drag movement
    private Vector2 startDragRatio;
    /// <summary>
    /// Mouse position at the previous scaling frame; Scaling resets it every frame, so each delta
    /// covers one frame.
    /// </summary>
    private Vector3 startDragMousePos;
    /// <summary>
    /// Sign per axis of the dragged corner, for example (-1, 1) for top-left.
    /// </summary>
    private Vector2 dragAlignment;

    //rotate
    private float mousePosX;

    //lift
    private float mousePosY;
    private float oldMousePosY;
	private float oldMousePosX;

    public void Initialization(Game game)
    {
        this.game = game;

        // Starts with no asset, which hides every gizmo.
        OnAssetSelected(null);

		// Example: on a 1920 by 1080 screen the scale is 3000/900 ≈ 3.33, so a 60-pixel-wide
		// scaler gives extents.x = 100 and a spacing of 5 becomes about 16.7.
		float screenScale = (Screen.height + Screen.width) / 900f;
		touchImageExtents.x = scaler.rectTransform.rect.width * 0.5f * screenScale;
		touchImageExtents.y = scaler.rectTransform.rect.height * 0.5f * screenScale;

		_minSpacingDistance = minSpacingDistance * screenScale;
    }

    private void Inputs()
    {
		// Ends any drag when the left mouse button is released in mouse mode, or when no touch
		// remains in touch mode.
		if(game.switchMouseTouch.useMouse)
		{
			if (Input.GetMouseButtonUp(0))
				StopDrag();
		}
        else if (Input.touchCount < 1)
            StopDrag();
    }

    private void Update()
    {
		// Outer points are refreshed before ScaleGizmosPosition reads them, and Inputs runs after
		// the drag steps, so the frame in which input ends still applies its movement.
		CheckAsset();
		UpdateOuterPoints();

		Scaling();
		Rotating();
		Lifting();

		Inputs();

		ScaleGizmosPosition();
		// With no asset selected, assetPosition keeps its last value, so the frame stays where it
		// was.
		frame.rectTransform.position = assetPosition;
    }

	private void CheckAsset()
	{
		// Acts only while the gizmos are on; an asset that is missing or disabled then hides them
		// and is dropped.
		if( !isOn || (asset != null && asset.enabled))
			return;
		
		Enable (false);
		asset = null;
	}

    private void ScaleGizmosPosition()
    {
        // Without a collider, the layout keeps the previous frame's values.
        if (asset == null || !(asset.Collider))
            return;

        assetPosition = GetAssetPosition();
		assetTopLeftBound = GetAssetTopLeftPoint();
		assetTopRightBound = GetAssetTopRightPoint();
		assetBottomLeftBound = GetAssetBottomLeftPoint();
        assetBottomRightBound = GetAssetBottomRightPoint();

		topLeftCorner = GetGizmoPosition(assetTopLeftBound, new Vector2(-1f, 1f));
        topRightCorner = GetGizmoPosition(assetTopRightBound, new Vector2(1f, 1f));
		bottomLeftCorner = GetGizmoPosition (assetBottomLeftBound, new Vector2 (-1, -1));

		// Uses the screen-pixel width of the top edge and the height of the left edge, divided by
		// the canvas scale factor to get canvas units for sizeDelta.
		frame.rectTransform.sizeDelta = new Vector2 ((topRightCorner - topLeftCorner).x, (topLeftCorner - bottomLeftCorner).y)/game.gui.GetCanvasScaleFactor();
    }



    /// <summary>
    /// Pushes a corner outward so it sits at least touchImageExtents plus _minSpacingDistance from
    /// the asset centre on each axis, on the side given by the sign of alignment. Example: centre x
    /// 500, extents 100, spacing 16.7, alignment x 1 and corner x 550 give max(550, 616.7) = 616.7.
    /// </summary>
    public Vector3 GetGizmoPosition(Vector3 originalPos, Vector2 alignment)
    {

        //x
        originalPos.x = (alignment.x > 0) ? Mathf.Max(originalPos.x, assetPosition.x + touchImageExtents.x + _minSpacingDistance)
            : Mathf.Min(originalPos.x, assetPosition.x - touchImageExtents.x - _minSpacingDistance);

        //y
        originalPos.y = (alignment.y > 0) ? Mathf.Max(originalPos.y, assetPosition.y + touchImageExtents.y + _minSpacingDistance)
            : Mathf.Min(originalPos.y, assetPosition.y - touchImageExtents.y - _minSpacingDistance);

        return originalPos;
    }

    private void Enable(bool onOff)
    {
        // Switches all four gizmo images together and records the state that CheckAsset reads.
        isOn = onOff;
        rotationGizmo.enabled = onOff;
        scaler.enabled = onOff;
        lifter.enabled = onOff;
        frame.enabled = onOff;
    }

	public void OnAssetSelected(X_Asset asset)
    {
		this.asset = asset;
        Enable(asset != null);

		if( asset == null )
			return;
		
        // Per asset, the rotation gizmo shows only if the asset is rotatable, the lifter only if
        // it is not moveable, and the scaler only if it is scaleable; raycastTarget is also turned
        // off so a hidden scaler receives no pointer events.
        rotationGizmo.enabled = asset.rotatable;
        lifter.enabled = !asset.moveable;
        scaler.enabled = asset.scaleable;
        scaler.raycastTarget = asset.scaleable;
    }

	private Camera mainCam;
	public Vector3 GetAssetPosition()
    {
		// Re-reads Camera.main when the cached camera is gone or its object is inactive, so camera
		// switches are followed.
		if (mainCam == null || !mainCam.gameObject.activeSelf) {
			mainCam = Camera.main;
		}
		return mainCam.WorldToScreenPoint(asset.anatomy.bodyCenter.position);

    }

    /// <summary>
    /// Takes the highest y and the leftmost x among the projected outer points, then adds an
    /// outward margin of a fiftieth of the screen; on a 1920-wide screen that is 38.4 pixels to the
    /// left.
    /// </summary>
    public Vector3 GetAssetTopLeftPoint()
	{
		float highestY = 0;
		float leftestX = float.PositiveInfinity;
		foreach (var point in assetOuterPoints) {
			if (point.y > highestY)
				highestY = point.y;
		
			if (point.x < leftestX)
				leftestX = point.x;
		}
		return new Vector3(leftestX, highestY, 0) + new Vector3(-Screen.width/50f, Screen.height/50f, 0);
	}

    /// <summary>
    /// Same as the top-left point, but with the rightmost x and the margin added to the right.
    /// </summary>
    public Vector3 GetAssetTopRightPoint()
    {
		float highestY = 0;
		float rightestX = 0;
		foreach (var point in assetOuterPoints) {
			if (point.y > highestY)
				highestY = point.y;
		
			if (point.x > rightestX)
				rightestX = point.x;
		}
		return new Vector3(rightestX, highestY, 0) + new Vector3(Screen.width/50f, Screen.height/50f, 0);
	}

    /// <summary>
    /// Lowest y and leftmost x, with the margin pushed down and to the left.
    /// </summary>
    public Vector3 GetAssetBottomLeftPoint()
    {
		float lowestY = float.PositiveInfinity;
		float leftestX = float.PositiveInfinity;
		foreach (var point in assetOuterPoints) {
			if (point.y < lowestY)
				lowestY = point.y;
		
			if (point.x < leftestX)
				leftestX = point.x;
		}
		return new Vector3(leftestX, lowestY, 0) + new Vector3(-Screen.width/50f, -Screen.height/50f, 0);
	}

	/// <summary>
	/// Lowest y and rightmost x, with the margin pushed down and to the right.
	/// </summary>
	public Vector3 GetAssetBottomRightPoint()
	{
		float lowestY = float.PositiveInfinity;
		float rightestX = 0;
		foreach (var point in assetOuterPoints) {
			if (point.y < lowestY)
				lowestY = point.y;
		
			if (point.x > rightestX)
				rightestX = point.x;
		}
		return new Vector3(rightestX, lowestY, 0) + new Vector3(Screen.width/50f, -Screen.height/50f, 0);
	}

	private void UpdateOuterPoints()
	{
		// Needs an asset with anatomy; otherwise the previous points are kept.
		if (!asset || !asset.anatomy)
			return;

		// The centre plus and minus the extents along each world axis gives six extreme points, so
		// the projected screen box also accounts for the depth axis.
		Vector3[] outerPoints = new Vector3[]
		{
			asset.anatomy.GetBoundCenter() + new Vector3(asset.anatomy.GetExtents().x, 0f, 0f),
			asset.anatomy.GetBoundCenter() + new Vector3(-asset.anatomy.GetExtents().x, 0f, 0f),
			asset.anatomy.GetBoundCenter() + new Vector3(0f, asset.anatomy.GetExtents().y, 0f),
			asset.anatomy.GetBoundCenter() + new Vector3(0f, -asset.anatomy.GetExtents().y, 0f),
			asset.anatomy.GetBoundCenter() + new Vector3(0f, 0f, asset.anatomy.GetExtents().z),
			asset.anatomy.GetBoundCenter() + new Vector3(0f, 0f, -asset.anatomy.GetExtents().z)
		};
		 
		assetOuterPoints = new Vector3[]
		{
			Camera.main.WorldToScreenPoint (outerPoints[0]),
			Camera.main.WorldToScreenPoint (outerPoints[1]),
			Camera.main.WorldToScreenPoint (outerPoints[2]),
			Camera.main.WorldToScreenPoint (outerPoints[3]),
			Camera.main.WorldToScreenPoint (outerPoints[4]),
			Camera.main.WorldToScreenPoint (outerPoints[5])
		};
	}

	private void StopDrag()
    {
        scaling = rotating = lifting = false;
    }

	/// <summary>
	/// Each corner passes its outward direction as alignment, which sets the sign of the drag in
	/// Scaling.
	/// </summary>
	public void BeginDragBottomLeft()
    {
        BeginDragScaleGizmos(-Vector2.one);
    }

    public void BeginDragBottomRight()
    {
        BeginDragScaleGizmos(new Vector2(1f, -1f));
    }

    public void BeginDragTopLeft()
    {
        BeginDragScaleGizmos(new Vector2(-1f, 1f));
    }

    public void BeginDragTopRight()
    {
        BeginDragScaleGizmos(Vector2.one);
    }

    /// <summary>
    /// turns off gizmos because asset has been dragged into trash
    /// </summary>
    public void PointerEnterTrash()
    {
        Enable(false);
    }

    /// <summary>
    /// turns gizmos back on because no longer over the trash
    /// </summary>
    public void PointerExitTrash()
    {
        Enable(true);
    }

    //SCALE
    /// <summary>
    /// activated by the scaleGizmos on beginDrag event
    /// </summary>
    private void BeginDragScaleGizmos(Vector2 alignment)
    {
        scaling = true;
        dragAlignment = alignment;
        startDragMousePos = Input.mousePosition;

        // Width and height become shares of their sum. Example: width 300 and height 100 give a
        // ratio of (0.75, 0.25), so horizontal movement counts three times as much as vertical.
        float width = Mathf.Abs(GetAssetTopLeftPoint().x - GetAssetTopRightPoint().x);
        float height = Mathf.Abs(GetAssetTopLeftPoint().y - GetAssetBottomLeftPoint().y);
        float overallDistance = width + height;

        startDragRatio.x = width / overallDistance;
        startDragRatio.y = height / overallDistance;
    }

    public void BeginDragLift()
    {
        lifting = true;
    }

    /// <summary>
    /// activated by the rotation gizmo on beginDrag event
    /// </summary>
    public void BeginDragRotateGizmos()
    {
        rotating = true;
    }

    public void Scaling()
    {
        if (!scaling || !asset)
            return;

        // Example: a frame delta of (20, 10) with ratio (0.75, 0.25) on the top-right corner (1,
        // 1) gives 15 + 2.5 = 17.5; at deltaTime 0.02 the change is 17.5 × 0.02 × 0.5 = 0.175.
        // Dragging away from the centre gives a positive value for every corner, because alignment
        // flips the sign.
        Vector2 mouseDelta = Input.mousePosition - startDragMousePos;
        mouseDelta.Scale(startDragRatio);
        float offsetDrag = mouseDelta.x * dragAlignment.x + mouseDelta.y * dragAlignment.y;

        asset.ScaleRelatively(offsetDrag * Time.deltaTime * 0.5f);

        // Other assets in the additional selection get the same change; the main asset is skipped
        // because it was already scaled.
        foreach (var item in game.controls.selectAndDrag.additionallySelected)
        {
            if (item == asset)
                continue;
            item.ScaleRelatively(offsetDrag * Time.deltaTime * 0.5f);
        }

        startDragMousePos = Input.mousePosition;
    }
    public void Rotating()
    {
        // Mouse x is tracked every frame, even when not rotating, so the first rotating frame uses
        // a one-frame delta rather than a jump from an old position; moving right by 10 pixels
        // rotates by -10.
        mousePosX = Input.mousePosition.x;

        if (rotating && asset != null)
        {
            float offsetDrag = mousePosX - oldMousePosX;
            asset.RotateRelatively(-offsetDrag);
        }

        oldMousePosX = mousePosX;
	}

    private void Lifting()
    {
        // As with rotation, y is tracked every frame; 100 pixels of upward movement lift the asset
        // 1 unit along its own up axis.
        mousePosY = Input.mousePosition.y;

        if (lifting && asset != null)
        {
            float offsetDrag = mousePosY - oldMousePosY;

            asset.transform.Translate(0f, offsetDrag * 0.01f, 0f, Space.Self);

            // Keeps the asset at or above world y 0.
            if (asset.transform.position.y < 0f)
            {
                Vector3 newPos = asset.transform.position;
                newPos.y = 0f;
                asset.transform.position = newPos;
            }

            // Records the height after clamping, so this value is never below 0.
            asset.minY = asset.transform.position.y;

        }

        oldMousePosY = mousePosY;
    }
}
