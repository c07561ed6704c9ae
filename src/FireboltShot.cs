/*
 * A firebolt shot that marks its target point, strikes lightning, flashes the scene and hits
 * everything near the impact. The target marker is hidden after Initialization and after a
 * snapshot restore, and it is shown when a shot is fired. Shoot calls Impact, which restarts the
 * impact particles and pushes, spins and damages assets within 1.5 units. OnRemove destroys the
 * lightning source.
 */
using UnityEngine;

public class FireboltShot : Shot
{
    public LightningSource lightningSource;
    public GameObject impactEffect;
    public Transform crater;

    public Transform target;

    public AudioSource burningSound;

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

    public override void Shoot(ShotInPipeline shotInPipeline,float cooldown, Vector3 targetPoint, Transform origin)
    {
        base.Shoot(shotInPipeline,cooldown, targetPoint, origin);

        EnableTarget(true);
        target.transform.position = targetPoint;

        lightningSource.StrikeOnce();
        Impact(target.position);
        game.scene.FlashEffect(lightningSource.transform.position, target.position, flashColor,8f);

        if (burningSound)
            burningSound.Play();

        game.controls.gameMechanics.DoPoinzSmall(-10, origin);
    }



    public virtual void Impact(Vector3 impactPosition)
    {
        base.Impact();

        crater.position = new Vector3(crater.position.x, 0, crater.position.z);

        // Stopping before playing restarts particle systems that are still running from an earlier
        // shot.
        foreach (ParticleSystem pSystem in impactEffect.GetComponentsInChildren<ParticleSystem>())
        {
            pSystem.Stop();
            pSystem.Play();
        }

        

        // Each collider found is handled on its own, so an asset with several colliders is pushed
        // and damaged once per collider.
        Collider[] searchAssets = Physics.OverlapSphere(impactPosition, 1.5f);
        foreach (Collider searchCol in searchAssets)
        {
            X_Asset searchAsset = searchCol.GetComponent<X_Asset>();

            if (searchAsset != null && searchAsset._rigidbody!=null)
            {
                searchAsset._rigidbody.AddExplosionForce(3000, impactPosition, 5, 2);
                // This uses the integer overload, so each torque component is a whole number from
                // -10 to 9.
                searchAsset._rigidbody.AddRelativeTorque(Random.Range(-10, 10), Random.Range(-10, 10), Random.Range(-10, 10));

                if (searchAsset.GetComponent<X_Banner>() == null)
                {
                    searchAsset.TakeDamage(80f, "fireboltShot", asset);
                }

            }
        }

    }

  
    public override void OnRemove()
    {

        Destroy(lightningSource.gameObject);

    }
}
