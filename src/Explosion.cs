/*
 * Blows up a power's asset. It moves the effect onto the asset, kills the asset and plays the
 * child particles. It then damages, pushes and spins every asset near it, and destroys itself 1.5
 * seconds later. Call Initialization, then SetSize, then Explode. Without SetSize the multiplier
 * stays 0, so the force, push radius and torque all become zero while damage still applies.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Explosion : MonoBehaviour
{
    private ParticleSystem[] particleSystems;
    private float sizeMultiplier;

    private X_Asset asset;

    public float initialLightIntensity = 5f;

    public void Initialization(X_Power power)
    {
        asset = power.asset;

        particleSystems = GetComponentsInChildren<ParticleSystem>();
    }

    public void SetSize(float sizeMultiplier)
    {
        this.sizeMultiplier = sizeMultiplier;
    }

    public void Explode(float force, float torque, float radius, float damage)
    {
        transform.position = asset.transform.position + new Vector3(0f, 0.05f, 0f);

        asset.Kill();

        foreach (ParticleSystem pSystem in particleSystems)
            pSystem.Play();

        StartCoroutine(DestroyAfterwards());

        // Distance is measured from the killed asset. Damage uses the unscaled radius, while the
        // push uses the radius times the multiplier: with radius 2 and multiplier 1.5, damage
        // reaches 2 units and the push reaches 3.
        foreach (X_Asset currentAsset in Game.game.assets.assets)
        {
            if (asset._rigidbody != null)
            {
                float distance = Vector3.Distance(currentAsset.transform.position, asset.transform.position);
           
                    if (distance < radius)
                    {
                        currentAsset.TakeDamage(damage, "none", null);
                        
                        if (currentAsset.GetComponent<CharacterController>() == null && !currentAsset.invincible && currentAsset._rigidbody)

                        {
                            currentAsset._rigidbody.AddExplosionForce(force * sizeMultiplier, asset.transform.position, radius * sizeMultiplier, 1.9f);
                            currentAsset._rigidbody.AddRelativeTorque(Random.Range(-torque, torque) * sizeMultiplier, Random.Range(-torque, torque) * sizeMultiplier, Random.Range(-torque, torque) * sizeMultiplier);
                        }
                    }
                
            }
        }
    }

    IEnumerator DestroyAfterwards()
    {
        yield return new WaitForSeconds(1.5f);

        foreach (ParticleSystem pSystem in particleSystems)
            pSystem.Stop();



        Destroy(this.gameObject);
    }
}
