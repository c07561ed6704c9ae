using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

using Talnovo.Input;
using Talnovo.UI;

/// <summary>
/// Drivable vehicle that fires pooled projectiles from every muzzle. Each hit pushes and damages
/// nearby assets with falloff by distance.
/// </summary>
public class X_Tank : X_VehicleAsset
{
    // CONSTANT VARS ************************

    /// <summary>
    /// The explosion force applied to all colliders within the radius of a projectile hit.
    /// </summary>
    private const float EXPLOSION_FORCE = 200f;

    /// <summary>
    /// The radius at which the explosionForce is applied to colliders.
    /// </summary>
    private const float EXPLOSION_RADIUS = 7.5f;

    /// <summary>
    /// A const WaitForSeconds for the Coroutine DoubleTap, for a little bit of garbage memory saving.
    /// </summary>
    private static readonly WaitForSeconds DOUBLE_TAP_INTERVAL = new WaitForSeconds(0.2f);
    // **************************************

    /// <summary>
    /// The cooldown between each shot of a projectile.
    /// </summary>
    [SerializeField]
    private float attackCooldown = 0.3f;

    /// <summary>
    /// Unity UI elements for aiming and reload feedback.
    /// </summary>
    public Canvas crosshair;

    public Image hitPreview;
    public Image reloadIndicator;

    /// <summary>
    /// Required prefab. InitializationChild throws without it.
    /// </summary>
    [SerializeField] private Projectile projectile;
    private ProjectilePool projectilePool;

    // So we know when we can shoot again.
    private float _attackCooldown;

    [SerializeField]
    private Canvas mobileUiCanvas;

    [SerializeField]
    private TankMobileUI mobileUi;

    // The collider array for OverlapSphereNonAlloc around an explosion.
    Collider[] hitColliders = new Collider[30];

    // If we are allowed to shoot the double tap at all.
    bool shootCoax;
    // If we have tapped with 0.2 seconds again to shoot coax.
    bool ableToDoubleTap;

    // If the player is currently touching any part of the HUD.
    bool pointerDown;

    // Temporary pooled bullet.
    Projectile pooledProjectile;

    public GameObject WheelColliders { get; private set; }

    /// <summary>
    /// Sets up the wheel colliders, the projectile pool and the optional mobile UI.
    /// </summary>
    protected override void InitializationChild()
    {
        base.InitializationChild();

        WheelColliders = transform.Find("Wheel Colliders").gameObject;

        if (!WheelColliders)
        {
            throw new MissingComponentException("'Wheel Colliders' child game object not found on Tank!");
        }

        if (!projectile)
        {
            throw new MissingComponentException("Projectile prefab must be set on Tank!");
        }

        // Built only after the prefab check, so the pool always has a valid prefab.
        projectilePool = new ProjectilePool(projectile, game);

        if (mobileUi != null)
        {
            // Mobile UI is optional. Without it, touch input is never bound.
            mobileUi.Initialization(game.controls.inputController.GetComponent<Touchscreen>());
        }

        // The on-screen controls start hidden until StartControls is called.
        StopControls();

        WheelColliders.SetActive(true);
    }


	/// <summary>
	/// Shows the touch controls only on mobile platforms. On desktop the canvas stays disabled.
	/// </summary>
	public void StartControls()
	{
        if (mobileUiCanvas)
        {
            mobileUiCanvas.enabled = Application.isMobilePlatform;
        }
    }

	public void StopControls()
	{
        if (mobileUiCanvas)
        {
            mobileUiCanvas.enabled = false;
        }
    }

    /// <summary>
    /// A snapshot restore drops every pooled projectile.
    /// </summary>
    public override void OnRestoreSnapshot()
    {
        base.OnRestoreSnapshot();

        // The restore can arrive before InitializationChild has created the pool.
        if (projectilePool == null)
        {
            return;
        }

        projectilePool.ClearPool();
    }

    /// <summary>
    /// Call once per frame while fire is held. The first call fires at once, because the cooldown
    /// starts at 0. At 60 fps, a cooldown of 0.3 means about one shot every 18 frames.
    /// </summary>
    public void Attacking()
    {
        // If we can't shoot yet, return.
        _attackCooldown -= Time.deltaTime;
        // Still cooling down.
        if (_attackCooldown > 0f)
        {
            return;
        }
        // If we can shoot.
        Shoot();
        // Reset attack cooldown.
        _attackCooldown = attackCooldown;
    }

    /// <summary>
    /// Fires one projectile per muzzle. With no muzzles, nothing is fired.
    /// </summary>
    public void Shoot()
    {
        // Shoot a pooled bullet from each muzzle.
        foreach (var muzzle in anatomy.muzzles)
        {
            // Get a pooled bullet and shoot it from the given muzzle.
            pooledProjectile = projectilePool.GetPooledObject();
            // Scales the projectile with the tank. For example, createdScale.x 2 over startScale.x
            // 1 gives 2.
            float scaleMultiplier = createdScale.x / startScale.x;
            // Subscribed once per shot. The handler unsubscribes itself after a hit, so a reused
            // projectile does not call it twice.
            pooledProjectile.Hit += PooledProjectile_Hit;
            // The network time is passed so every client can place the projectile along the same
            // timeline.
            pooledProjectile.InitProjectile(muzzle.position, muzzle.rotation, (float)PhotonNetwork.time,
                scaleMultiplier, this);
        }
    }

    // This requires setting the attack power on the projectile itself.
    private void PooledProjectile_Hit(object sender, ProjectileHitEventArgs e)
    {
        // Get all colliders within a radius of the explosion, apply the explosion force
        // to their rigidbodies and damage their assets by proximity to the hit point.

        int numColliders = Physics.OverlapSphereNonAlloc(e.RaycastHit.point, EXPLOSION_RADIUS, hitColliders);
        Projectile hitProjectile = (Projectile)sender;

        // numColliders never exceeds the 30 slots of hitColliders. Colliders beyond that in the
        // radius are ignored.
        for (int c = 0; c < numColliders; c++)
        {
            Rigidbody rb = hitColliders[c].attachedRigidbody;

            // Colliders without a rigidbody get neither push nor damage.
            if (rb == null)
            {
                continue;
            }

            // A rigidbody with several colliders is handled only once.
            if (hitColliders.Take(c).Any(h => h.attachedRigidbody == rb))
            {
                continue;
            }

            rb.AddExplosionForce(EXPLOSION_FORCE, e.RaycastHit.point, EXPLOSION_RADIUS);

            // Only objects with an X_Asset on the rigidbody take damage. Other bodies are only
            // pushed.
            X_Asset asset = rb.GetComponent<X_Asset>();

            if (asset == null)
            {
                continue;
            }

            // Linear falloff from the asset's position. A distance of 3 within a radius of 7.5
            // gives 1 - 0.4 = 0.6 of AttackPower.
            float proximity = 1 - (Vector3.Distance(e.RaycastHit.point, asset.transform.position) / EXPLOSION_RADIUS);
            asset.TakeDamage(hitProjectile.AttackPower * proximity, "none", null);
        }

        hitProjectile.Hit -= PooledProjectile_Hit;
    }

    /// <summary>
    /// Opens a double-tap window of 0.2 seconds.
    /// </summary>
    public void Tap()
    {
        ableToDoubleTap = true;
        StartCoroutine(DoubleTapRoutine());
    }

    /// <summary>
    /// Records whether the HUD is being touched. A press inside the tap window fires the coax.
    /// </summary>
    public void PointerDown(bool pointerDown)
    {
        this.pointerDown = pointerDown;

        if (ableToDoubleTap && pointerDown)
        {
            DoubleTap();
        }
    }

    private void DoubleTap()
    {
        ShootCoax();
    }

    /// <summary>
    /// Closes the window after DOUBLE_TAP_INTERVAL. Overlapping taps each start their own timer.
    /// </summary>
    private IEnumerator DoubleTapRoutine()
    {
        yield return DOUBLE_TAP_INTERVAL;
        ableToDoubleTap = false;
    }

    public void ShootCoax()
    {
        StartCoroutine(ShootCoaxRoutine());
    }

    /// <summary>
    /// Waits each frame until the pointer is released.
    /// </summary>
    private IEnumerator ShootCoaxRoutine()
    {
        while (pointerDown)
        {
            yield return null;
        }
    }
}
