/*
 * Base class for a reusable shot. Initialization stores the game and the shooter. Shoot records
 * the pipeline, cooldown and aim point, detaches the shot from its parent and starts the timer.
 * While shooting, Update hands the shot back through ReloadShot once cooldown seconds have passed.
 * Impact, OnRemove and OnRestoreSnapshot are empty hooks for subclasses.
 */
using UnityEngine;

public class Shot : MonoBehaviour
{
    protected float cooldown;
    protected float cooldownCounter;
    protected ShotInPipeline shotInPipeline;
    protected bool shooting;
    protected Vector3 targetPoint;

    protected Game game;
    protected X_FractionAsset asset;

    public virtual void Initialization(Game game, X_FractionAsset asset)
    {
        this.game = game;
        this.asset = asset;
    }

    public virtual void Shoot(ShotInPipeline shotInPipeline, float cooldown, Vector3 targetPoint, Transform origin)
    {
        this.shotInPipeline = shotInPipeline;
        this.cooldown = cooldown;
        this.targetPoint = targetPoint;
        // cooldownCounter holds the start time, not a countdown: a shot fired at 10 s with a
        // cooldown of 2 reloads at 12 s.
        this.cooldownCounter = Time.time;

        transform.parent = null;
        shooting = true;
    }

    public virtual void Update()
    {
        if (!shooting) return;

        if (Time.time >= cooldownCounter + cooldown)
        {
            ReloadShot();
        }
    }

    public virtual void OnRemove()
    {

    }

    public void ReloadShot()
    {
        shotInPipeline.ReloadShot(this);
        // Clearing the flag stops Update from reloading the same shot again.
        shooting = false;
    }

    public virtual void Impact()
    {

    }

    public virtual void OnRestoreSnapshot()
    {

    }
}
