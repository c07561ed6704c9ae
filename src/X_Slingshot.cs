/*
 * Drives a slingshot's rubber band and the item waiting on it. StartCharging pins both band ends
 * to the asset about to be shot. Shoot releases that asset and keeps the band on it for 0.15 s,
 * after which UpdateChild eases the ends back to the first muzzle. Items from
 * slingshotStackingHolder reach the muzzle after a 0.3 s delay, start at zero scale and grow back
 * each update. They stay held there whenever no charge is in progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class X_Slingshot : X_FractionAsset
{
    /// <summary>
    /// InitializationChild aliases these to the anatomy's hand transforms, so moving a band end
    /// moves that hand.
    /// </summary>
    Transform rubberbandLeftEnd;
    Transform rubberbandRightEnd;
    /// <summary>
    /// This is true from StartCharging until Shoot, and while it is set UpdateChild leaves
    /// firstStack where it is.
    /// </summary>
    bool charging = false;
    X_Asset assetToShoot = null;
    /// <summary>
    /// This stays true for 0.15 s after Shoot through SlingBack, so the band briefly keeps
    /// following the launched asset.
    /// </summary>
    bool shooting = false;

    public GameObject slingshotShootingBox;
    public EquipmentHolder slingshotStackingHolder;

    public X_Asset firstStack { get; set; }

    protected override void InitializationChild()
    {
        rubberbandLeftEnd = anatomy.leftHand;
        rubberbandRightEnd = anatomy.rightHand;
    }

    protected override void UpdateChild()
    {
        if(assetToShoot && shooting)
        {
            rubberbandLeftEnd.position = assetToShoot.anatomy.bodyCenter.position;
            rubberbandRightEnd.position = assetToShoot.anatomy.bodyCenter.position;
        }
        else
        {
            // Each frame closes a 15 × deltaTime fraction of the remaining gap. At 60 fps that is
            // a quarter per frame, so the ends settle within a few frames.
            rubberbandLeftEnd.position = Vector3.Lerp(rubberbandLeftEnd.position, anatomy.muzzles[0].position, 15 * Time.deltaTime);
            rubberbandRightEnd.position = Vector3.Lerp(rubberbandRightEnd.position, anatomy.muzzles[0].position, 15 * Time.deltaTime);
        }

        if(firstStack && !charging)
        {
            // Adding the offset from the body center to the transform places the item's body
            // center, not its pivot, on the muzzle.
            firstStack.transform.position = anatomy.muzzles[0].position + (firstStack.transform.position - firstStack.anatomy.bodyCenter.position);
            // This faces the waiting item along the slingshot's local negative X axis.
            firstStack.transform.rotation = Quaternion.LookRotation(transform.TransformDirection(-1f, 0f, 0f));
            // This grows the item from the zero scale set in SetFirstStackOnTop toward startScale.
            firstStack.transform.localScale = Vector3.Lerp(firstStack.transform.localScale, firstStack.startScale, 10 * Time.deltaTime);
        }
    }

    public override void OnRemove()
    {
        base.OnRemove();
        firstStack = null;
    }

    /// <summary>
    /// Must be called before Shoot, which dereferences assetToShoot without a check.
    /// </summary>
    public void StartCharging(X_Asset assetToShoot)
    {
        shooting = true;
        charging = true;
        this.assetToShoot = assetToShoot;
    }

    public void Shoot()
    {
        firstStack = null;
        charging = false;
        StartCoroutine(SlingBack());
        assetToShoot.isInStack = false;
        if (slingshotStackingHolder.stackedItems.Count > 0)
        {
            // StopCoroutine by name only cancels coroutines that were started by name, so both
            // starts use the string form.
            StopCoroutine("SetFirstStackOnTop");
            StartCoroutine("SetFirstStackOnTop", slingshotStackingHolder.stackedItems[0]);
            SetFirstStackOnTop(slingshotStackingHolder.stackedItems[0]);
        }
    }

    IEnumerator SlingBack()
    {
        yield return new WaitForSeconds(0.15f);
        shooting = false;
    }

    public override void Equip(X_Asset equipment)
    {
        // An item is scheduled only when the holder has exactly one, so later items wait until
        // Shoot promotes stackedItems[0].
        if (slingshotStackingHolder.stackedItems.Count == 1)
        {
            StopCoroutine("SetFirstStackOnTop");
            StartCoroutine("SetFirstStackOnTop", equipment);
        }
    }

    IEnumerator SetFirstStackOnTop(X_Asset firstStack)
    {
        yield return new WaitForSeconds(0.3f);
        // The parameter shadows the property, so this.firstStack is needed to store it.
        this.firstStack = firstStack;
        // Making the item kinematic and disabling its collider keeps physics from moving it off
        // the muzzle while it waits.
        firstStack._rigidbody.isKinematic = true;
        firstStack.Collider.enabled = false;
        firstStack.transform.position = anatomy.muzzles[0].position + (firstStack.transform.position - firstStack.anatomy.bodyCenter.position);
        firstStack.transform.localScale = Vector3.zero;
        firstStack.targetScale = firstStack.createdScale;
        firstStack.gameObject.SetActive(true);
    }
}
