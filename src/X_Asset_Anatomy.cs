/*
 * Holds the transform points of an asset's body and answers questions about its size, motion and
 * ground contact. Initialization must run first: it stores the game and asset, moves bodyCenter to
 * the centre of the collider bounds, gathers EquipmentHolders and sizes the first-person muzzle
 * array. Each frame, Update compares the position with the previous frame's to keep the moving
 * flag. All bound helpers derive from GetBounds, which merges the asset's colliders. Ground
 * contact is counted through trigger enter and exit calls and passed on to each of the asset's
 * powers.
 */
using UnityEngine;

public class X_Asset_Anatomy: MonoBehaviour
{
    private Game game;
    private X_Asset asset;

    public Transform bodyCenter;

    public Transform rotationBody;
    public Transform head;
    public Transform face;
    public Transform eyes;

    public Transform mount;
    public Transform backBone;
    public Transform dismount;

    public Transform leftHand;
    public Transform rightHand;

    public Transform spawnPosition;
    public Transform lootReleasePosition;

    public Transform[] muzzles;
    public Transform[] muzzlesFirstperson;

    [HideInInspector] public Vector3[] muzzlesFirstpersonPositions;

    private bool grounded = false;
    /// <summary>
    /// Number of triggers currently overlapping; grounded stays true while this is above zero.
    /// </summary>
    private int triggersColliding = 0;

    public EquipmentHolder[] allEquipmentHolders { get; set; }

    [HideInInspector] public Material defaultMaterial;

    [HideInInspector] public bool moving = false;
    /// <summary>
    /// Seconds left before moving turns off; refilled to 0.5 on each frame the asset moves.
    /// </summary>
    private float moved = 0;

    private float assetMovementDelta;
    private Vector3 oldPosition;

    /// <summary>
    /// Filled only by SetCachedMaxWidthBounds; stays zero until then, so GetBoundsDistance treats
    /// this asset as having no width.
    /// </summary>
    private float cachedMaxWidthBounds;

    public void Initialization(Game game, X_Asset asset)
    {
        this.game = game;
        this.asset = asset;
        // GetBounds reads asset, so this must stay after the assignment above.
        bodyCenter.transform.position = GetBoundCenter();
        
        // Keeps a list that is already set; otherwise collects every EquipmentHolder under the
        // asset.
        allEquipmentHolders = allEquipmentHolders ?? asset.GetComponentsInChildren<EquipmentHolder>();
        foreach (var holder in allEquipmentHolders)
        {
            holder.Initialization(game, asset);
        }

        muzzlesFirstpersonPositions = new Vector3[muzzlesFirstperson.Length];
    }

    void Update()
    {
        MovementDelta();
    }

    void MovementDelta()
    {
        // On the first frame oldPosition is still the zero vector, so the delta is the distance
        // from the world origin.
        assetMovementDelta = (oldPosition - transform.position).magnitude;
        oldPosition = transform.position;
        
        // A step above 0.01 units keeps the flag on for half a second, so short pauses don't
        // flicker it. Example: at 60 fps, moved drops by about 0.0167 per frame and moving turns
        // off about 30 frames after the last step.
        if (assetMovementDelta > 0.01f)
        {
            moved = 0.5f;
            moving = true;
        }

        if (moved > 0)
        {
            moved -= Time.deltaTime;
        }

        // moving turns false only once the countdown has gone below zero, which is then clamped
        // back to zero.
        if(moved < 0)
        {
            moving = false;
            moved = 0;
        }
    }

    public void Recycle()
    {
        foreach (var holder in allEquipmentHolders)
        {
            holder.Recycle();
        }
        
        // The muzzle flash lives on the animation component and is hidden too if one is set.
        if (asset._animation.muzzleFlash)
        {
            asset._animation.muzzleFlash.Hide();
        }
    }

    public void StartDragging()
    {
        // Clears any chosen holder before showing every place the asset could be equipped.
        game.assets.SetActivatedEquipmentHolder(null);
        game.assets.DisplayAllEquipmentPossibilities(asset);
    }

    public void StopDragging()
    {
        StopDraggingAndTryToEquip();
        game.assets.HideAllEquipmentPossibilities();
    }

    /// <summary>
    /// Equips onto the holder that game.assets marks as activated; with none, dragging ends without
    /// equipping.
    /// </summary>
    public void StopDraggingAndTryToEquip()
    {
        EquipmentHolder activeEquipmentHolder = game.assets.activatedEquipmentHolder;
        if (activeEquipmentHolder == null)
        {
            return;
        }
        activeEquipmentHolder.Equip(asset);
    }

    public Vector3 GetUpperCenterBound(float offset = 0)
    {
        // Top centre of the merged bounds plus offset; GetLowerCenterBound mirrors this downward,
        // still adding offset upward.
        return GetBoundCenter() + new Vector3(0, GetHeightExtents() + offset, 0);
    }

    public Vector3 GetLowerCenterBound(float offset = 0)
    {
        return GetBoundCenter() + new Vector3(0, -GetHeightExtents() + offset, 0);
    }

    public Bounds GetBounds(bool includeTriggers = false)
    {
        // The previous active state is restored afterwards, so measuring an inactive asset leaves
        // it inactive.
        bool wasActive = asset.gameObject.activeSelf;
        asset.gameObject.SetActive(true); // needed for collider.bounds to work correctly

        // Starts from the main collider's bounds and grows them to cover each collider in
        // asset.colliders.
        var bounds = asset.Collider.bounds;
        foreach (var collider in asset.colliders)
        {
            var isTrigger = collider.isTrigger;
            // Each collider's isTrigger flag is put back after its bounds are merged, whether or
            // not it was changed.
            if (isTrigger && includeTriggers)
            {
                collider.isTrigger = false;
            }

            bounds.Encapsulate(collider.bounds);
            collider.isTrigger = isTrigger;
        }

        asset.gameObject.SetActive(wasActive);

        return bounds;
    }

    public Vector3 GetBoundCenter()
    {
        return GetBounds().center;
    }

    public Vector3 GetExtents()
    {
        return GetBounds().extents;
    }

    public float GetMaxExtents()
    {
        Vector3 extents = GetExtents();
        // Largest half-size on any axis; GetMaxBoundsSize returns the full size, twice this value.
        return Mathf.Max(Mathf.Max(extents.x, extents.y), extents.z);
    }

    public float GetMaxBoundsSize()
    {
        Bounds bounds = GetBounds();
        return Mathf.Max(Mathf.Max(bounds.size.x, bounds.size.y), bounds.size.z);
    }

    public float GetHeightExtents()
    {
        return GetExtents().y;
    }

    /// <summary>
    /// Horizontal half-width only, from bounds built with triggers included.
    /// </summary>
    public float GetMaxWidthExtents()
    {
        Vector3 extents = GetBounds(true).extents;
        return Mathf.Max(extents.x, extents.z);
    }

    public float GetBoundsDistance(X_Asset other)
    {
        // Centre distance minus both cached half-widths gives the gap between edges. Example: 5
        // units apart with half-widths 1 and 0.5 gives 3.5; overlapping assets give a negative
        // result.
        float distance = Vector3.Distance(transform.position, other.transform.position);
        return distance - GetCachedMaxWidthBounds() - other.anatomy.GetCachedMaxWidthBounds();
    }

    public void SetCachedMaxWidthBounds()
    {
        cachedMaxWidthBounds = GetMaxWidthExtents();
    }

    public float GetCachedMaxWidthBounds()
    {
        return cachedMaxWidthBounds;
    }

    public Vector2 GetScreenPosition()
    {
        return game.controls.cameras.activeCamera.WorldToScreenPoint(bodyCenter.position);
    }

    /// <summary>
    /// The count is raised before the check, so every enter sets grounded true, again on each
    /// further overlapping trigger.
    /// </summary>
    public void OnTriggerEnter()
    {
        triggersColliding++;

        if (triggersColliding > 0)
        {
            SetGrounded(true);
        }
    }

    public void OnTriggerExit()
    {
        triggersColliding--;

        // Grounded turns false only when the last overlapping trigger leaves.
        if (triggersColliding == 0)
        {
            SetGrounded(false);
        }
    }

    public bool IsUprightGrounded()
    {
        Vector3 start = transform.position;
        var end = transform.position + new Vector3(0, -1, 0);
        Debug.DrawLine(start, end);
        return Physics.Linecast(start, end);
    }

    public void SetGrounded(bool grounded)
    {
        this.grounded = grounded;
        // Every power is notified on each call, even when the value hasn't changed.
        foreach (X_Power power in asset.powers.powers)
        {
            power.OnGrounded(grounded);
        }
    }

    public bool IsGrounded()
    {
        return grounded;
    }

}
