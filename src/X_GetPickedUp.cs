/*
 * Lets an asset be collected by a nearby fraction asset. Every 0.1 s it scans a sphere for
 * candidates, takes the first valid one, then animates the asset shrinking into the picker's body
 * before handing it over and killing it. For the first 1.7 s after initialization the scan radius
 * is 0.5 instead of 1.5, so only very close assets can collect it. The picked flag stops a second
 * pickup from starting, and Recycle resets it along with scale and colliders. Only the client that
 * owns the picker disables the colliders and sends the pickup over the network.
 */
using System.Collections;
using System.Collections.Generic;
using Talnovo.Multiplayer;
using UnityEngine;

public class X_GetPickedUp : X_Power
{
    protected const float PICKUP_CHECK_INTERVAL = 0.1f;
    private static readonly WaitForSeconds WAIT_FOR_PICKUP_DELAY = new WaitForSeconds(1.7f);
    private bool picked = false;
    protected float pickupDistance = 1.5f;
    protected float minDistance = 0.5f;
    private bool waitToPickUp = true;
    /// <summary>
    /// Fixed buffer for the non-allocating overlap query; with more than 20 colliders in range, the
    /// extras are not examined.
    /// </summary>
    private readonly Collider[] hitColliders = new Collider[20];

    public override void Initialization(Game game, X_Asset asset)
    {
        base.Initialization(game, asset);

        // Runs on the game's coroutine host rather than on this component.
        game.StartCoroutine(GetReadyToGetPickedUp());
        InvokeRepeating("CheckPicking", PICKUP_CHECK_INTERVAL, PICKUP_CHECK_INTERVAL);
    }

    private IEnumerator GetReadyToGetPickedUp()
    {
        yield return WAIT_FOR_PICKUP_DELAY;
        waitToPickUp = false;
    }

	public override void Recycle() 
	{
		picked = false;
        waitToPickUp = true;

        // Undoes the squash and shrink done by the pickup animation and re-enables colliders the
        // owner disabled.
        asset.transform.localScale = asset.createdScale;

        foreach (var collider in asset.colliders)
        {
            collider.enabled = true;
        }
	}

	private void CheckPicking()
	{
        // Waits until the match is running and this asset's networking is initialized; the == true
        // comparison treats missing networking as not ready.
        if (!PhotonGame.IsGameRunning || asset.networking?.isInit != true) return;
        if (picked) return;

        Fraction currentPlayerFraction = game.assets.CurrentPlayerFraction;
        var pickupRadius = waitToPickUp ? minDistance : pickupDistance;

        var nearbyHitCount = Physics.OverlapSphereNonAlloc(asset.transform.position, pickupRadius, hitColliders);

        for (var i = 0; i < nearbyHitCount; i++)
        {
            var nearbyFractionAsset = hitColliders[i].gameObject.GetComponent<X_FractionAsset>();

            if (!nearbyFractionAsset) continue;

            // With at most one fraction in play, only members of the local player's fraction may
            // pick up; with two or more, any fraction can.
            var onlyOneFractionHasPlayers = PhotonGame.playedFractionsCount <= 1;
            var fractionIsAlly = nearbyFractionAsset.Fraction == currentPlayerFraction;
            var pickerIsEnemy = onlyOneFractionHasPlayers && !fractionIsAlly;
            var invalidAsset = nearbyFractionAsset.isDead || !nearbyFractionAsset.networking.isInit;

            if (pickerIsEnemy || invalidAsset) continue;

            // Every client that sees the overlap runs the local animation; only the picker's owner
            // disables colliders and syncs the pickup.
            PickUp(nearbyFractionAsset);

            if (nearbyFractionAsset.networking?.isMine == true)
            {
                foreach (var collider in asset.colliders)
                {
                    collider.enabled = false;
                }

                asset.networking.syncPickup.PickedUp(nearbyFractionAsset);
            }

            // At most one pickup is started per scan: the first valid collider in the buffer wins.
            break;
        }
	}

	public void PickUp (X_FractionAsset picker) 
	{
		if (picked) {
			return;
		}

		picked = true;

		game.StartCoroutine(PickupRoutine(picker));
	}

	private IEnumerator PickupRoutine (X_FractionAsset picker)
	{
		Vector3 stretch = asset.transform.localScale;
		// Squashes width and height to 70% and stretches depth threefold, e.g. scale (1,1,1)
		// becomes (0.7,0.7,3), before shrinking.
		stretch = new Vector3(stretch.x * 0.7f, stretch.y * 0.7f, stretch.z * 3f);
		asset.transform.localScale = stretch;

		// Runs for about 0.3 s of frames. Each frame faces the picker's body centre and eases
		// position and scale toward it at frame-rate-scaled rates.
		for (float time = 0f; time < 0.3f; time += Time.deltaTime)
		{
			asset.transform.LookAt(picker.anatomy.bodyCenter.position);
			asset.transform.position = Vector3.Lerp(asset.transform.position, picker.anatomy.bodyCenter.position, Time.deltaTime * 10f);
			asset.transform.localScale = Vector3.Lerp(asset.transform.localScale, Vector3.zero, Time.deltaTime * 20f);
			yield return null;
		}

		FinishPickUp(picker);
	}

	public virtual void FinishPickUp (X_FractionAsset picker)
	{
        // Hands the asset to the picker first, then kills it; subclasses may override this ending.
        asset.GetPickedUp(picker);
        asset.Kill();
	}

}
