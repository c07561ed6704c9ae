/*
 * Pull-and-release slingshot. Pressing on the slingshot takes the first stacked projectile out of
 * its holder and starts charging. While the input is held, each frame raycasts the pointer onto
 * the flight-calculator layer, clamps that point to within 3 units of the muzzle and pulls the
 * projectile toward it by setting its velocity. Releasing all input shoots the projectile back
 * through the muzzle in proportion to the pull; after the last one, the game waits for movement to
 * settle and calls failure if no asset with power and equipment for this slug remains.
 */
using System.Collections;
using UnityEngine;

public class X_Controls_Slingshoot : X_Controls {
    const float MAX_CHARGING_POWER = 3;
    const float CHARGING_MAX_RAYCAST_DISTANCE = 20000;

    /// <summary>
    /// Shared yield instructions of 0.1, 0.5, 1 and 2 seconds, by index.
    /// </summary>
    static readonly WaitForSeconds[] WAIT_FOR_SECONDS = {
        new WaitForSeconds(0.1f),
        new WaitForSeconds(0.5f),
        new WaitForSeconds(1),
        new WaitForSeconds(2)
    };

    bool charging;
    LayerMask slingshotOnly;
    Vector3 chargingPoint;
    Vector3 inputPoint;
    X_Slingshot assetSlingshot;
    Transform slingMuzzle;
    X_Slingshot slingshot;
    EquipmentHolder slingshotStackingHolder;

    protected X_Asset assetToShoot;
    public GameObject flightCalculator;
    public LayerMask flightCalculatorOnly;
    /// <summary>
    /// Points subtracted on each shot.
    /// </summary>
    public int poinzCostOnShoot = 0;

    public override void DoPower() {
    }

    public override void Initialization(Game game, X_Asset asset) {
        base.Initialization(game,asset);
        slingshotOnly = LayerMask.GetMask("Slingshot");
        flightCalculator.SetActive(false);
        assetSlingshot = asset.GetComponent<X_Slingshot>();
        slingMuzzle = asset.anatomy.muzzles[0];
        asset.SetUpTargetLine(Vector3.zero, -90, 1);
        slingshot = (X_Slingshot)asset;
        slingshotStackingHolder = asset.GetComponent<X_Slingshot>().slingshotStackingHolder;
    }

    public override void StartControls() {
        // The shooting box stays on the slingshot layer only while controls are active.
        slingshot.slingshotShootingBox.layer = Controls.SlingshotLayer;
    }

    public override void StopControls() {
        slingshot.slingshotShootingBox.layer = Controls.AssetLayer;
    }

    public override void ControlsPlaymode() {
        if (game.controls.useDesktopControls)
        {
            // Updated every frame so that Charge follows the pointer.
            inputPoint = Input.mousePosition;

            if (Input.GetMouseButtonDown(0))
            {
                StartCharging();
            }
        }
        else if (Input.touchCount > 0)
        {
            inputPoint = Input.GetTouch(0).position;
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                StartCharging();
            }
        }


        // Also runs on every idle frame, which keeps the flight calculator hidden, the shared
        // charging flag false and the slingshot non-kinematic.
        if (Input.touchCount == 0 && !Input.GetMouseButton(0))
        {
            StopCharging();
        }

        if (charging)
        {
            Charge();
        }
    }

    void StartCharging() {
        Ray ray = Camera.main.ScreenPointToRay(inputPoint);



        // Needs a hit on the Slingshot layer, on this asset itself, with at least one stacked
        // projectile.
        if (Physics.Raycast(ray, out RaycastHit hit, float.PositiveInfinity, slingshotOnly) &&
            hit.transform.gameObject == asset.gameObject &&
            slingshotStackingHolder.stackedItems.Count > 0) {

            asset._rigidbody.isKinematic = true;
            asset.draggable = false;
            flightCalculator.SetActive(true);

            // Projectiles are taken in stack order, first item first.
            assetToShoot = slingshotStackingHolder.stackedItems[0];

            assetToShoot.transform.localScale = assetToShoot.startScale;
            assetToShoot._rigidbody.isKinematic = false;
            assetToShoot.Collider.enabled = true;
            assetToShoot.isInStack = true;
            slingshotStackingHolder.Unequip(assetToShoot);

            charging = true;
            // Shared flag that other controls can read while this slingshot is being pulled.
            game.controls.selectAndDrag.anySlingshotCharging = true;

            asset.PlaySound("stretch");

            if (assetSlingshot)
            {
                assetSlingshot.StartCharging(assetToShoot);
            }

            MomentOfFirstCharging(assetToShoot);
        }
    }

    /// <summary>
    /// Hook for subclasses, called once when a projectile is taken; it is empty here.
    /// </summary>
    public virtual void MomentOfFirstCharging(X_Asset assetToShoot) {

    }

    void StopCharging() {
        if (charging)
        {
            // Shoot uses assetToShoot and chargingPoint from the last Charge, so it runs only if
            // charging actually began.
            Shoot();
        }

        flightCalculator.SetActive(false);
        charging = false;
        game.controls.selectAndDrag.anySlingshotCharging = false;

        asset._rigidbody.isKinematic = false;
    }

    void Charge() {
        Ray ray = Camera.main.ScreenPointToRay(inputPoint);

        // If the pointer misses the flight-calculator layer this frame, the projectile and
        // chargingPoint keep their last state.
        if (Physics.Raycast(ray, out RaycastHit hit, CHARGING_MAX_RAYCAST_DISTANCE, flightCalculatorOnly)) {
            chargingPoint = hit.point;

            // The first hit only places the inactive projectile at the pointer and activates it.
            if (!assetToShoot.gameObject.activeSelf) {
                assetToShoot.transform.position = chargingPoint;
                assetToShoot.transform.rotation = Quaternion.LookRotation(assetToShoot.transform.position - slingMuzzle.transform.position);
                assetToShoot.gameObject.SetActive(true);
            }
            else {
                float distance = Vector3.Distance(chargingPoint, slingMuzzle.position);
                // Example: a point 5 units away is pulled onto the 3-unit sphere around the
                // muzzle, along the same direction.
                if (distance > MAX_CHARGING_POWER) {
                    Vector3 direction = Vector3.Normalize(chargingPoint - slingMuzzle.position);
                    chargingPoint = slingMuzzle.position + direction * MAX_CHARGING_POWER;
                }

                Vector3 throwVec = chargingPoint - assetToShoot.transform.position;
                // The velocity chases the target point: a gap of 0.3 units gives 50 * 0.3 / 3 = 5
                // units per second.
                assetToShoot._rigidbody.velocity = 50 * throwVec / MAX_CHARGING_POWER;
                assetToShoot.transform.rotation = Quaternion.LookRotation(assetToShoot.transform.position - slingMuzzle.transform.position);
            }
        }
    }

    public virtual void Shoot() {
        asset.draggable = true;

        if (asset.anatomy.muzzles.Length > 0) {
            // Release speed is ten times the pull, aimed from the pull point through the muzzle; a
            // full 3-unit pull gives 30.
            Vector3 throwVec = (slingMuzzle.position - chargingPoint) * 10;
            assetToShoot._rigidbody.velocity = throwVec;

            if (assetSlingshot)
            {
                assetSlingshot.Shoot();
            }
        }

        if(slingshotStackingHolder.stackedItems.Count == 0)
        {
            // Started on game, so the check keeps running apart from this component.
            game.StartCoroutine(CheckWinningCondition());
        }

        asset.PlaySound("sling");
        assetToShoot.PlaySound("fly");

        // The negative amount deducts poinzCostOnShoot, which is zero by default.
        game.controls.gameMechanics.DoPoinzSmall(-poinzCostOnShoot, asset.transform);
    }

    public IEnumerator CheckWinningCondition() {
        yield return WAIT_FOR_SECONDS[0];

        // After a 0.1 s delay, waits until game reports no moving assets, then waits 1 s more.
        while (game.assets.assetsAreMoving) {
            yield return null;
        }

        yield return WAIT_FOR_SECONDS[2];

        CallFailureWhenAllShotsAreMissed();
    }

    public virtual void CallFailureWhenAllShotsAreMissed()
    {
        // Failure is raised only when no asset with power and equipment for slug remains.
        if (!game.assets.CheckIfAssetWithPowerAndEquipmentExists(slug))
        {
            game.gui.CallFailure("");
        }
    }

    IEnumerator AssetBackToRigid() {
        // Makes the fired projectile's collider solid again after 0.5 s.
        yield return WAIT_FOR_SECONDS[1];
        assetToShoot.Collider.isTrigger = false;
    }
}
