using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ground that carries other assets while it is dragged. Overlapping non-ground assets are made
/// kinematic and snapped onto its surface each frame, then restored when dragging stops.
/// </summary>
public class X_GroundAsset : X_Asset
{

    private float heightAboveGround;
    
    //This list contains all assets that are currently resting on this ground. Specifically these are akinematic
    //Helps to prevent gravity bouncing issues around the ground
    private HashSet<X_Asset> registeredAssets = new HashSet<X_Asset>();
    public X_GroundAsset()
    {

    }

    public override void Initialization(Game game, int id = -1)
    {
        base.Initialization(game, id);

        // Distance from the pivot up to the nearest point on the collider bounds. It is measured
        // once here, so later scale changes are not reflected.
        heightAboveGround = Collider.ClosestPointOnBounds(transform.position).y - transform.position.y;
    }
    public override float FindFlatBelowHeight()
    {
        return heightAboveGround;
    }

    public override float FindHoverDragHeight()
    {
        return heightAboveGround;
    }

    public override void Update() {

        base.Update();

        // Only runs while dragging and only if the ground has at least one non-trigger collider to
        // raycast against.
        if (isDragging && colliders.Count > 0)
        {
            foreach (X_Asset a in game.assets.assets)
            {
                //Skip other ground assets
                if (a is X_GroundAsset) { continue; }

                //If the bounds of this ground asset and the other asset intersect
                if (this.anatomy.GetBounds(false).Intersects(a.anatomy.GetBounds(false)))
                {
                    //Set a to be akinematic forptimization reasons, so it does not interfere with the ground collider
                    a._rigidbody.isKinematic = true;

                    // Only y changes. The asset keeps its x/z and sits on the highest ground
                    // surface below it.
                    a.transform.position = new Vector3(a.transform.position.x, FindAssetPosOnGround(a), a.transform.position.z);

                    // Remembered so that StopDragging can restore the kinematic state. The set
                    // ignores duplicates, so an asset overlapped every frame is stored once.
                    registeredAssets.Add(a);
                }
            }
        }
    }

    /// <summary>
    /// Returns the larger of the asset's own hover height and the highest hit on this ground's
    /// colliders. If no ray hits, the hover height is returned unchanged.
    /// </summary>
    private float FindAssetPosOnGround(X_Asset asset)
    {
        //Calculate the asset's position using its bounds so that the logic works for egg singles and stacks
        float bestPos = asset.FindHoverDragHeight();
        Ray r = new Ray();
        // The ray starts 10 units above the asset, so it still finds the surface when the asset
        // has sunk below it.
        r.origin = asset.transform.position + 10f * Vector3.up;
        r.direction = Vector3.down;
        foreach (Collider col in colliders)
        {
            RaycastHit raycastHit;
            if (col.Raycast(r, out raycastHit, 2000f))
            {
                bestPos = Mathf.Max(raycastHit.point.y, bestPos);
            }
        }

        return bestPos;
    }

    public override void StopDragging()
    {
        base.StopDragging();

        /* Set back to previous kinematic state */
        foreach(X_Asset a in registeredAssets) {
            // Restores the state from the moveable flag rather than a saved value, so assets that
            // were kinematic for other reasons end up non-kinematic if moveable.
            a._rigidbody.isKinematic = !a.moveable;
        }

        registeredAssets.Clear();
    }
}
