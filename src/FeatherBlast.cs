/*
 * Pushes and spins every asset that has a rigidbody, starting from this object's position. It
 * tints the child particles with the given asset's main color and destroys itself five seconds
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FeatherBlast : MonoBehaviour
{
    private ParticleSystem[] particles;

    public float force = 600;
    public float torque = 8;
    public float radius = 0.1f;

    public void Initialization(Game game, X_Asset asset)
    {
     
            foreach (X_Asset currentAsset in game.assets.assets)

            {
                if (currentAsset._rigidbody != null)
                {
                    // AddExplosionForce gives no push to bodies farther away than radius, so with
                    // the default of 0.1 only very close assets move, yet every one of them still
                    // gets the torque below.
                    currentAsset._rigidbody.AddExplosionForce(force, transform.position, radius, 1.9f);
                    currentAsset._rigidbody.AddRelativeTorque(Random.Range(-torque, torque), Random.Range(-torque, torque), Random.Range(-torque, torque));
                }
            }


            particles = GetComponentsInChildren<ParticleSystem>();
            foreach (ParticleSystem particle in particles)
            {
                var ma = particle.main;
                ma.startColor = asset.mainColor;
            }

            Remove();
    
    }

    public void Remove()
    {
        StartCoroutine(RemoveRoutine());
    }

    IEnumerator RemoveRoutine()
    {
        yield return new WaitForSeconds(5f);
        Destroy(this.gameObject);
    }
}
