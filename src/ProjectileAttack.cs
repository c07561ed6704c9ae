/*
 * Spawns the projectile prefab as a child and places this object at the attacker's body center,
 * aimed at the target and tilted upward. Each frame it steers toward the target's current body
 * center through the Rigidbody, turning more strongly the closer it gets. A collision with the
 * target's own object calls Impact, and the launch sound plays from the required AudioSource.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class ProjectileAttack : Attack
{
    protected Rigidbody thisRigidbody;
    protected float initialDistance;
    protected Vector3 targetPoint;
    protected GameObject projectile;
    public GameObject projectilePrefab;
    public AudioSource launchSource;
    public float speed = 5f;
    public float maxRotationLerp = 2f;

    public List<AudioClip> launchClips = new List<AudioClip>();

    public override void Initialization(X_Attack attack, X_Asset target, float damage, float duration)
    {
        base.Initialization(attack, target, damage, duration);
        projectile = Instantiate(projectilePrefab, this.transform.position, Quaternion.identity);
        projectile.transform.parent = this.transform;
        this.transform.position = attack.asset.anatomy.bodyCenter.transform.position;
        // Adding up tilts the aim upward, and halving leaves the direction unchanged. For a target
        // 4 units ahead, (0,1,4) and (0,0.5,2) point the same way.
        this.transform.forward = ((target.transform.position - attack.transform.position) + Vector3.up) / 2;
        // This keeps the attack from colliding with the attacker's own collider at launch.
        Physics.IgnoreCollision(GetComponent<Collider>(), attack.asset.Collider);
        thisRigidbody = GetComponent<Rigidbody>();
        // This distance is the reference for the steering proportion in Update.
        initialDistance = Vector3.Distance(attack.transform.position, target.transform.position);
        PlayLaunchSound();
    }

    private void Update()
    {
        if (target != null)
        {
            targetPoint = this.target.anatomy.bodyCenter.transform.position;
        }
        else
        {
            // Once the target is gone, the attack object removes itself.
            Destroy(gameObject);
            return;
        }
        float distance = Vector3.Distance(this.transform.position, targetPoint);

        // The proportion is the share of the initial distance already covered. With 20 initially
        // and 10 left, it is 0.5, so rotationLerp is 2 × 0.25 = 0.5. At launch it is 0, so there
        // is no turning.
        float proportion = (initialDistance - distance) / initialDistance;
        float rotationLerp = maxRotationLerp * proportion * proportion;

        //If the projectile is not close to the target, adjust the trajectory
        if (distance > 5f)
        {
            this.transform.forward = Vector3.Lerp(this.transform.forward, (targetPoint - this.transform.position), rotationLerp);
            thisRigidbody.MovePosition(this.transform.position + this.transform.forward * (this.speed) * Time.deltaTime);
        }
        else
        {
            thisRigidbody.MovePosition(Vector3.MoveTowards(this.transform.position, this.target.anatomy.bodyCenter.transform.position, this.speed * Time.deltaTime));
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Collisions with any object other than the target's own GameObject are ignored.
        if (collision.gameObject.Equals(target.gameObject))
        {
            X_Asset currentTarget = collision.gameObject.GetComponent<X_Asset>();
            Impact(currentTarget);
        }
    }

    private void PlayLaunchSound()
    {
        // Integer Random.Range excludes its upper bound, so each clip index from 0 to Count - 1
        // can be chosen.
        launchSource.clip = launchClips[UnityEngine.Random.Range(0, launchClips.Count)];
        launchSource.Play();
    }
}
