/*
 * Fires projectiles from a list of shot slots, each with its own cooldown and a GUI cooldown
 * indicator. Initialization drops empty slots, then gives each remaining slot an indicator and a
 * Shot instance parented to this control at the first muzzle. Clicks or touches not over UI go to
 * the game mechanics as a request, and FireRequestetShoot fires the first slot whose cooldown has
 * run out. Snapshot restore and removal are passed on to every slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// One slot in the pipeline: cooldown and shotPrefab come from serialized data, and
/// X_Controls_Shoot fills in shot.
/// </summary>
[Serializable]
public class ShotInPipeline
{
    float cooldownCounter;
    public Shot shot { get; set; }
    GameObject guiCooldown;
    public float cooldown;
    public Shot shotPrefab;
    X_Controls_Shoot controlsShoot;

    /// <summary>
    /// i is the slot's index after empty slots were removed, and the count passed to the indicator
    /// is that filtered count.
    /// </summary>
    public void Initialization(Game game, X_Controls_Shoot controlsShoot, int i)
    {
        this.controlsShoot = controlsShoot;
        // Because the counter starts at creation, a slot is not ready until one full cooldown
        // after initialization.
        cooldownCounter = Time.time;
        guiCooldown = GameObject.Instantiate(
            game.gui.guiPlay.guiIngame.guiCooldownPrefab,
            Vector3.zero,
            Quaternion.identity);

        guiCooldown.GetComponent<GuiCooldown>().Initialization(
            game,
            this,
            controlsShoot,
            i,
            controlsShoot.shotsPipeline.Count);

        guiCooldown.transform.parent = 
            game.gui.guiPlay.guiIngame.ingameOn3D.transform;
    }

    public void OnRemove()
    {
        shot.OnRemove();
        UnityEngine.Object.Destroy(guiCooldown);
    }

    public float GetCooldownCounter()
    {
        return cooldownCounter;
    }

    public bool CheckReady()
    {
        // Example: a counter of 10 and a cooldown of 2 make the slot ready from time 12 on.
        return Time.time >= cooldownCounter + cooldown;
    }

    public void Shoot(Vector3 targetPoint)
    {
        // Without a shot instance the counter is not reset, so the slot stays ready.
        if (shot)
        {
            cooldownCounter = Time.time;
            shot.Shoot(
                this,
                cooldown,
                targetPoint,
                controlsShoot.asset.anatomy.muzzles[0]);
        }
    }

    public void ReloadShot(Shot reloadShot)
    {
        // Reparents the given shot under the control and puts it back at the first muzzle.
        reloadShot.transform.parent = controlsShoot.transform;
        reloadShot.transform.position = controlsShoot.asset.anatomy.muzzles[0].position;
    }

    public void OnRestoreSnapshot()
    {
        if (shot)
        {
            shot.OnRestoreSnapshot();
        }
    }
}

public class X_Controls_Shoot : X_Controls {
    public List<ShotInPipeline> shotsPipeline = new List<ShotInPipeline>();

    public override void Initialization(Game game, X_Asset asset)
    {
        base.Initialization(game, asset);

        // Must run before numbering, so that the indices and the count given to each indicator
        // match the surviving slots.
        shotsPipeline.RemoveAll(shot => shot == null || shot.shotPrefab == null);

        int i = 0;
        foreach (ShotInPipeline shot in shotsPipeline)
        {
            // The slot's indicator is created before its Shot instance exists.
            shot.Initialization(game, this, i);
            shot.shot = UnityEngine.Object.Instantiate(shot.shotPrefab);
            shot.shot.Initialization(game, fractionAsset);
            shot.shot.transform.parent = transform;
            shot.shot.transform.position = asset.anatomy.muzzles[0].position;
            i++;
        }
    }

    public override void OnRestoreSnapshot()
    {
        base.OnRestoreSnapshot();

        foreach (ShotInPipeline shot  in shotsPipeline)
        {
            shot.OnRestoreSnapshot();
        }
    }

    public override void OnRemove()
    {
        base.OnRemove();
        foreach (ShotInPipeline shot in shotsPipeline)
        {
            shot.OnRemove();
        }
    }

    public override void DoPower() {
    }

    public override void StartControls() {
        base.StartControls();
        game.controls.cameras.ChangeCamera(CameraType.World);
    }

    public override void StopControls() {
        base.StopControls();
        game.controls.cameras.ChangeCamera(CameraType.World);
    }

    public override void ControlsPlaymode() {
        if (game.controls.useDesktopControls)
        {
            // Clicks over UI elements are ignored.
            if (game.eventSystem.IsPointerOverGameObject()) return;

            Vector3 inputPoint = Input.mousePosition;

            if (Input.GetMouseButtonDown(0)) {
                GetShotReady(inputPoint);
            }
        }
        else if (Input.touchCount > 0)
        {
            Touch[] touches = Input.touches;
            foreach (Touch touch in touches)
            {
                if (game.eventSystem.IsPointerOverGameObject(touch.fingerId))
                {
                    return;
                }
            }

            Vector2 inputPoint = Input.GetTouch(0).position;
            // Only the first touch, in the frame it begins, requests a shot.
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                GetShotReady(inputPoint);
            }
        }
    }

    public void GetShotReady(Vector3 inputPoint)
    {
        // Firing happens later, through FireRequestetShoot, not here.
        game.controls.gameMechanics.RequestOneShotFromShootController(inputPoint);
    }

    public void FireRequestetShoot(Vector3 inputPoint)
    {
        foreach (ShotInPipeline shot in shotsPipeline)
        {
            // Slots are tried in list order, and the break fires at most one per request; if none
            // is ready, nothing happens.
            if (shot.CheckReady())
            {
                shot.Shoot(inputPoint);
                break;
            }
        }
    }
}
