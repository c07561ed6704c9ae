/*
 * A Shot that resolves a lightning strike at once: Shoot shows a target marker at the aim point,
 * fires one strike, applies the impact, draws a flash from the source to the target and takes ten
 * points through game mechanics. Impact restarts the impact particles, makes the flickering source
 * strike at random, and pushes, spins and damages each asset with a rigidbody within five units.
 * The marker is hidden at initialization and on snapshot restore, so it shows only after a shot.
 */
using System;
using UnityEngine;

public class LightningShot : Shot
{
    public LightningSource lightningSource;
    public LightningSource flickeringSource;
    public GameObject impactEffect;
    public Transform crater;
    public Transform target;
    public Color flashColor;

    public override void Initialization(Game game, X_FractionAsset asset)
    {
        base.Initialization(game, asset);
        
        EnableTarget(false);
    }

    private void EnableTarget(bool onOff)
    {
        target.gameObject.SetActive(onOff);
    }

    public override void OnRestoreSnapshot()
    {
        EnableTarget(false);
    }

    public override void Shoot(ShotInPipeline shotInPipeline, float cooldown, Vector3 targetPoint, Transform origin)
    {
        base.Shoot(shotInPipeline, cooldown, targetPoint, origin);

        EnableTarget(true);

        // Impact and the flash both read target.position, so the marker must be placed first.
        target.transform.position = targetPoint;

        lightningSource.StrikeOnce();

        Impact(target.position);

        game.scene.FlashEffect(lightningSource.transform.position, target.position, flashColor, 4);


        game.controls.gameMechanics.DoPoinzSmall(-10, origin);

    }

    public virtual void Impact(Vector3 impactPosition)
    {
        base.Impact();

        // Only the crater's height is set to zero; its x and z stay where they were and do not
        // follow the impact point.
        crater.position = new Vector3(crater.position.x, 0, crater.position.z);

        foreach (var effect in impactEffect.GetComponentsInChildren<ParticleSystem>())
        {
            // Stop and then Play restarts each particle system, even one still playing from an
            // earlier impact.
            effect.Stop();
            effect.Play();
        }

        flickeringSource.strikeRandomly = true;
        flickeringSource.strikeRandomlyRate = 50;


        Collider[] colliders = Physics.OverlapSphere(impactPosition, 5);
        foreach (var col in colliders)
        {
            X_Asset asset = col.GetComponent<X_Asset>();

            if (asset && asset._rigidbody)
            {

                // The force of 2000 falls off over the same 5-unit radius as the overlap, and the
                // upward modifier of 2 lifts the bodies.
                asset._rigidbody.AddExplosionForce(2000, impactPosition, 5, 2);
                asset._rigidbody.AddRelativeTorque(UnityEngine.Random.Range(-10f, 10f), UnityEngine.Random.Range(-10f, 10f), UnityEngine.Random.Range(-10f, 10f));

                // Banners are pushed and spun but take no damage.
                if (asset.GetComponent<X_Banner>() == null)
                {
                    // this.asset is the shooter stored in Initialization, not the asset that was
                    // hit.
                    asset.TakeDamage(50, "lightningShot", this.asset);
                }

            }
        }
    }

    public override void OnRemove()
    {
        Destroy(lightningSource.gameObject);
    }
}
