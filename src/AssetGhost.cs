/*
 * Turns a copy of an asset into a translucent placement target. ConvertToGhost strips controllers,
 * physics, the X_Asset component and lights, makes colliders triggers and gives every material
 * slot the shared "Ghost" material. Update then pulses its alpha and wobbles it. When an X_Asset
 * with the same slug enters the trigger, the ghost hides and a coroutine on game waits until
 * nothing is dragged. If the asset is still inside, it is snapped onto the ghost's pose,
 * "createAsset" is reported to the blueprint and the ghost destroys itself. Exiting shows the
 * ghost again and stops that coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AssetGhost : MonoBehaviour
{

    private Game game;
    float counter = 1;
    X_Blueprint blueprint;
    string slug;
    /// <summary>
    /// Filled by ConvertToGhost; DisplayHide and Pulsate iterate it, so Initialization must run
    /// before the first Update.
    /// </summary>
    Renderer[] renderers;
    /// <summary>
    /// Starts false and changes only in DisplayHide; still false when the coroutine ends means no
    /// matching exit happened since the enter.
    /// </summary>
    bool visible;
    Quaternion startRotation;
    Coroutine settleRoutine;


    public void Initialization(Game game, X_Blueprint blueprint, string slug)
    {
        this.game = game;
        this.blueprint = blueprint;
        this.slug = slug;

        ConvertToGhost();
    }

    public void DisplayHide(bool onOff)
    {
        visible = onOff;
        foreach (Renderer r in renderers)
        {
            // Destroy is deferred, so the array can hold renderers of children destroyed during
            // conversion; Unity's null check skips them.
            if (r)
            {
                r.enabled = onOff;
            }
        }
    }

    public void ConvertToGhost()
    {
        //delete animation and equipment holder scripts, disable visible meshes and set all
        //colliders as trigger to get a present for the asset we are looking at:

        foreach (Transform t in GetComponentsInChildren<Transform>())
        {
            // Only direct children are handled; the root, also returned by
            // GetComponentsInChildren, fails this test. Children with X_Asset_Animation lose that
            // component and their EquipmentHolder object, and all other children are destroyed.
            if (t.parent == transform)
            {
                if (t.GetComponent<X_Asset_Animation>())
                {
                    Destroy(t.GetComponent<X_Asset_Animation>());

                    if (t.GetComponentInChildren<EquipmentHolder>())
                    {
                        Destroy(t.GetComponentInChildren<EquipmentHolder>().gameObject);
                    }
                }
                else
                {
                    Destroy(t.gameObject);
                }
            }
        }

        if (GetComponent<CharacterController>())
        {
            Destroy(GetComponent<CharacterController>());
        }

        if (GetComponent<RCC_CarControllerV3>())
        {
            Destroy(GetComponent<RCC_CarControllerV3>());
        }

        Destroy(GetComponent<Rigidbody>());

        Destroy(GetComponent<X_Asset>());

        foreach (Collider c in GetComponentsInChildren<Collider>())
        {
            // CharacterController is skipped because it is destroyed separately. Unity rejects
            // triggers on non-convex mesh colliders, so those stay solid.
            if (!(c is CharacterController))
            {
                if (!(c is MeshCollider) || (c as MeshCollider).convex)
                {
                    c.isTrigger = true;
                }
            }
        }

        foreach (Light l in GetComponentsInChildren<Light>())
        {
            Destroy(l.gameObject);
        }


        //modify renderers
        renderers = GetComponentsInChildren<Renderer>();
        Material ghostMat = (Material)Resources.Load("Ghost");
        foreach (Renderer r in renderers)
        {
            Material[] mats = new Material[r.materials.Length];
            for (int i = 0; i < r.materials.Length; i++)
            {
                mats[i] = ghostMat;
            }
            r.materials = mats;
            r.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }




        foreach (Transform t in GetComponentsInChildren<Transform>())
        {
            t.gameObject.layer = LayerMask.NameToLayer("AssetGhost"); ;
        }

        startRotation = transform.rotation;
    }

    // Update is called once per frame
    void Update()
    {
        Pulsate();
    }

    public void SnapRightAssetPlaced(X_Asset asset)
    {
        game.assets.GetComponent<AudioSource>().Play();
        asset.transform.position = transform.position;
        asset.transform.rotation = transform.rotation;
        asset.createdScale = transform.localScale;
        asset.targetScale = transform.localScale;
    }

    void OnTriggerEnter(Collider other)
    {
        X_Asset assetFound = other.GetComponent<X_Asset>();

        if (assetFound == null)
        {
            return;
        }

        if (assetFound.slug != slug)
        {
            return;
        }

        DisplayHide(false);

        // Runs on game, so the Destroy at its end does not cut it off, and OnTriggerExit must stop
        // it through game too.
        settleRoutine = game.StartCoroutine(WaitForRightAssetSettled(assetFound));
    }

    void OnTriggerExit(Collider other)
    {
        X_Asset assetFound = other.GetComponent<X_Asset>();

        if (assetFound == null)
        {
            return;
        }

        if (assetFound.slug != slug)
        {
            return;
        }

        DisplayHide(true);

        // Stops the coroutine started on enter, using the handle saved there.
        if (settleRoutine != null)
        {
            game.StopCoroutine(settleRoutine);
            settleRoutine = null;
        }
    }

    IEnumerator WaitForRightAssetSettled(X_Asset otherAsset)
    {
        // Checked once per frame, so the snap waits until the drag is released.
        while (game.controls.selectAndDrag.DraggedAsset() != null)
        {
            yield return 0;
        }

        if (!visible)
        {
            SnapRightAssetPlaced(otherAsset);
            // The blueprint stores this only if its current step is waiting for "createAsset".
            blueprint.GetHook("createAsset");
            blueprint.lastCreatedAsset = otherAsset;
            Destroy(gameObject);
        }
    }

    void Pulsate()
    {
        Color c = Color.white;
        // PingPong goes 0→1→0 every 2 seconds and is halved, so alpha runs 0 to 0.5. At t = 1.5 it
        // is 0.5, giving 0.25.
        c.a = Mathf.PingPong(Time.time, 1) / 2f;

        foreach (Renderer r in renderers)
        {
            if (r)
            {
                for (int i = 0; i < r.materials.Length; i++)
                {
                    r.materials[i].SetColor("_TintColor", c);
                }
            }
        }
        

        // Shakes during each whole second divisible by 5, for example t from 10.0 to 10.99. At
        // 11.0 the stored rotation is restored.
        if ((int)Time.time % 5 == 0)
        {
            Shake();
        }
        else
        {
            transform.rotation = startRotation;
        }

    }

    public void Shake()
    {
        // Relative turn of sin(40t) degrees per frame, at most ±1, which adds up until Pulsate
        // resets it.
        transform.Rotate(0, 0, Mathf.Sin(Time.time * 40));
    }

}
