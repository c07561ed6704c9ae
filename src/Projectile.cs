/*
 * Handles a reusable shot that ProjectilePool creates and sets up once with Initialization. Each
 * shot then calls InitProjectile, which sets scale, power and facing and advances the start point
 * by the network time that has passed. It hits at once any asset overlapping the start point, and
 * for non-physical shots it resolves the hit with a single raycast. Update moves physical shots
 * forward and returns them to the pool after a time or distance limit. Trigger hits and raycast
 * hits both go through HitAsset, which uses the shared hit, hitPosition and hitNormal fields to
 * place effects and to fill the Hit event.
 */
using System;
using UnityEngine;

public class Projectile : MonoBehaviour
{
    public event EventHandler<ProjectileHitEventArgs> Hit;

    private Game game;
    private const string DEFAULT_IMPACT_PARTICLE_SYSTEM_PATH = "impact_particles_DRINBLEIBEN/generic";
    private X_FractionAsset fractionAsset;
    private ProjectilePool projectilePool;
    /// <summary>
    /// OverlapSphereNonAlloc writes at most five colliders here, so any extra overlaps at the start
    /// point are not seen.
    /// </summary>
    private Collider[] overlapResultsBuffer = new Collider[5];
    private TrailRenderer trailRenderer;
    private Vector3 startScale;
    private Vector3 startPosition;
    private Vector3 hitPosition;
    private Vector3 hitNormal;
    private float startTime;
    private float currentDistance;

    //Settings
    [SerializeField, Tooltip("In seconds")] private float removeAfterTime = 5f;
    [SerializeField] private float removeAfterDistance = 10f;
    [SerializeField] private float attackPower;
    [SerializeField] private float force = 2000f;
    [SerializeField, Tooltip("Is the projectile physical or not? Non-physical projectiles apply damage instantly via Raycasting.")] private bool physical = true;
    [SerializeField, Tooltip("The layer mask to use when raycasting (only applies to non-physical projectiles).")] private LayerMask layerMask = 769;
    private float characterAssetAttackPower;
    [SerializeField] private float speed;
    [SerializeField] private ParticleSystem impactParticleSystem;

    [SerializeField] private SoundBundle[] soundBundles;

    /// <summary>
    /// The non-physical raycast fills this struct. A trigger hit overwrites only its point, and the
    /// whole struct is passed to Hit subscribers.
    /// </summary>
    private RaycastHit hit;

    public float AttackPower
    {
        get
        {
            // The power is the shot's own value plus the shooter's character power. For example,
            // 10 + 5 gives 15, and HitAsset deals half of that, 7.5.
            return attackPower + characterAssetAttackPower;
        }
    }

    /// <summary>
    /// The pool calls this once when it creates the object. Later shots reuse the cached
    /// startScale, so repeated scale multipliers do not compound.
    /// </summary>
    public void Initialization(Game game, ProjectilePool projectilePool)
    {
        this.projectilePool = projectilePool;
        this.game = game;
        gameObject.layer = Controls.ProjectileLayer;
        startScale = transform.localScale;
        startPosition = transform.position;
        if (trailRenderer == null)
        {
            trailRenderer = GetComponentInChildren<TrailRenderer>();
        }
        if (impactParticleSystem == null)
        {
            // If the resource is missing, the null-conditional leaves this null, and HitAsset then
            // skips the pooled impact effect.
            impactParticleSystem = Resources.Load<GameObject>(DEFAULT_IMPACT_PARTICLE_SYSTEM_PATH)?.GetComponent<ParticleSystem>();
        }
    }

    public void InitProjectile(Vector3 startPos, Quaternion forwardRotation, float startTime, float scaleMultiplier, X_FractionAsset shooter, Transform target = null, bool invertFace = false)
    {
        // Scaling from the cached startScale means a multiplier of 2 always gives twice the prefab
        // scale, whatever earlier shots used.
        this.transform.localScale = startScale * scaleMultiplier;
        transform.position = startPos;
        this.fractionAsset = shooter;

        X_CharacterAsset characterAsset = shooter as X_CharacterAsset;
        if (characterAsset)
        {
            // Only character shooters add power; for others no extra power is added.
            characterAssetAttackPower = characterAsset.AttackPower;
        }
        else
        {
            characterAssetAttackPower = 0f;
        }

        bool firstPerson = shooter.IsFirstPerson();
        // When invertFace is set, the facing is turned 180 degrees about the up axis.
        forwardRotation = invertFace ? forwardRotation * Quaternion.AngleAxis(180, Vector3.up) : forwardRotation;

        if (target != null)
        {
            // A target overrides the facing, but the third-person ray below still uses
            // forwardRotation.
            this.transform.LookAt(target.position);
        }
        else
        {
            this.transform.rotation = forwardRotation;
        }

        // This must come after the rotation is set, because the catch-up movement follows
        // transform.forward.
        GoForwardInTime(startPos, startTime);
        shooter.PlaySound("shoot", soundBundles);
        // This clears trail points left from this object's previous use in the pool.
        trailRenderer?.Clear();

        //Find asset overlaps
        int numOverlaps = Physics.OverlapSphereNonAlloc(startPos, float.Epsilon, overlapResultsBuffer, layerMask);
        for (int i = 0; i < numOverlaps; i++)
        {
            X_Asset overlapAsset = overlapResultsBuffer[i].transform.GetComponent<X_Asset>();
            if (overlapAsset == null)
            {
                continue;
            }
            if (overlapAsset != shooter)
            {
                HitAsset(overlapAsset);
                // The first overlapping asset that is not the shooter takes the hit, and the
                // raycast below is then skipped.
                return;
            }
        }

        //Don't handle the projectile physically, use a raycast and handle if marked as such
        if (physical == false)
        {
            // In first person the ray goes through the center of the active camera's screen.
            // Otherwise it starts at the projectile and follows forwardRotation.
            Ray ray = firstPerson
                ? game.controls.cameras.activeCamera.ScreenPointToRay(new Vector2(Screen.width * 0.5f, Screen.height * 0.5f))
                : new Ray(transform.position, forwardRotation * Vector3.forward);
            if (Physics.Raycast(ray, out hit, removeAfterDistance, layerMask))
            {
                //Hit something
                X_Asset hitAsset = hit.transform.GetComponent<X_Asset>();
                X_CharacterAsset characterAssetHitAsset = hit.transform.GetComponent<X_CharacterAsset>();
                hitPosition = hit.point;
                hitNormal = hit.normal;
                if (hitAsset != shooter)
                {
                    // Character assets are hit even through trigger colliders, while trigger
                    // colliders of other assets are passed through.
                    if (characterAssetHitAsset || !hit.collider.isTrigger)
                    {
                        HitAsset(hitAsset);
                    }
                    //Else flew through other asset
                }
            }
        }
    }

    private void GoForwardInTime(Vector3 startPos, float startTime)
    {
        this.startTime = startTime;
        // The elapsed time is network time minus the shot's start time. For example, at speed 2
        // with 0.5 s elapsed, the shot starts 1 unit further along and currentDistance is 1.
        float speedTime = (float)PhotonNetwork.time - startTime;
        startPosition = startPos;
        Vector3 movement = speed * this.transform.forward * speedTime;
        startPosition += movement;
        currentDistance = movement.magnitude;
        this.transform.position = startPosition;
    }

    public virtual void Update()
    {
        // Each frame moves speed × 40 × deltaTime. At speed 0.5 and 60 fps that is about 0.33
        // units per frame.
        float distMoved = speed * 40f * Time.deltaTime;
        transform.Translate(0, 0, distMoved);
        currentDistance += Mathf.Abs(distMoved);

        if (Time.time - startTime > removeAfterTime || currentDistance > removeAfterDistance)
        {
            // Reaching either limit deactivates the shot through the pool instead of destroying
            // it.
            projectilePool.AddObjectToPool(this);
        }
    }

    public void OnTriggerEnter(Collider hit)
    {
        X_Asset asset = hit.transform.GetComponent<X_Asset>();
        // Non-asset colliders and the shooter itself are ignored.
        if (asset == null || asset == fractionAsset)
        {
            return;
        }

        if (physical)
        {
            hitPosition = transform.position;
            this.hit.point = hitPosition;
            // The normal points from the current position back toward the start, so impact effects
            // face back along the flight path.
            hitNormal = startPosition - transform.position;
            HitAsset(asset);
        }

        // Without a Rigidbody the shot goes back to the pool here. Non-physical shots have already
        // dealt their damage through the raycast.
        if (GetComponent<Rigidbody>() == null)
        {
            projectilePool.AddObjectToPool(this);
        }
    }

    public virtual void HitAsset(X_Asset hitAsset)
    {
        // Without a shooter there is no damage, sound, effect or Hit event.
        if (fractionAsset == null)
        {
            return;
        }

        // Damage is applied only where the shooter's networking reports isMine. Other clients
        // still play the sound and the effects.
        if (fractionAsset.networking.isMine)
        {
            float damageFactor = 0.5f;
            float damage = damageFactor * AttackPower;
            fractionAsset.DealDamage(hitAsset, damage, transform.forward, projectile: true, force);
        }

        fractionAsset.PlaySound("impact", soundBundles);

        // For ground hits the style's ground effect is used; otherwise the hit asset's own effect.
        // hit holds the last raycast's collider only.
        ParticleSystem groundImpactParticles = hit.transform?.GetComponent<Ground>() != null ? game.assets.styleAsset?.groundImpctParticleSystem : hitAsset?.impactParticleSystem;
        ParticleSystem particles = null;
        if (impactParticleSystem != null)
        {
            // A pooled instance is played, not the assigned system itself.
            particles = ParticleSystemPools.GetPooledImpactParticleSystem(impactParticleSystem);
        }

        if (particles != null)
        {
            PlayImpactParticleEffect(particles);
        }

        if (groundImpactParticles != null)
        {
            PlayImpactParticleEffect(groundImpactParticles);
        }


        Hit?.Invoke(this, new ProjectileHitEventArgs(hit));

        if (physical)
        {
            // A physical shot is destroyed, not returned to the pool. GetPooledObject's null check
            // then skips its list entry.
            Destroy(gameObject);
        }
    }

    private void PlayImpactParticleEffect(ParticleSystem particleEffect)
    {
        particleEffect.transform.position = hitPosition;
        // A zero normal has no direction, so the effect keeps its current forward in that case.
        particleEffect.transform.forward = hitNormal == Vector3.zero ? particleEffect.transform.forward : hitNormal;
        // A random roll between -360 and 360 degrees about the local z axis varies each impact's
        // look.
        particleEffect.transform.localEulerAngles += new Vector3(0, 0, UnityEngine.Random.Range(-360f, 360f));

        if (particleEffect.isPlaying)
        {
            // Stopping first restarts an effect that is reused while it is still playing.
            particleEffect.Stop();
        }

        particleEffect.Play();
    }
}
