/*
 * Walks the asset toward the closest target, using a separate NavMeshAgent object as a path guide.
 * Each DoPower toggles activity; activating picks a target and spawns or repositions the agent.
 * While active, Update keeps the agent's destination on the target and steers toward the agent, or
 * straight at the target once within reach. Move only sets the run animation speed and rotation,
 * easing in with the movement curve. Reaching or touching the target, or deactivating, ends the
 * walk: the agent is destroyed, the asset's NavMeshObstacle is re-enabled and the run animation
 * stops.
 */
using UnityEngine;
using UnityEngine.AI;

public class X_Walk : X_RangeBasedPower
{
    public float radius = 0.1f;
    public float accelerationTime = 2f;
    private float movementSpeed = 0.57f;
    public AnimationCurve movementCurve;
    protected bool hasReachedTarget;

    protected GameObject navAgentObject = null;
    protected NavMeshAgent navAgent = null;

    private float movementStartTime;

    public GameObject navAgentPrefab;

    public override void Initialization(Game game, X_Asset source)
    {
        base.Initialization(game, source);

        // Replaces the inspector radius with the asset's x extent.
        radius = source.anatomy.GetExtents().x;
    }

    public override void Recycle ()
    {
        base.Recycle();

        hasReachedTarget = false;
    }

    protected void Update()
    {
        if (this.isActive && this.currentTarget != null && !this.HasReachedTarget())
        {
            //find shortest path to target
            if(this.navAgent == null) {
                // A destroyed agent compares equal to null, so a new guide object is built here.
                this.FindPathToTarget(this.currentTarget);
            } 
            this.navAgent.speed = this.movementSpeed;
            // Repaths only when the target has drifted more than 0.1 from the current destination,
            // not every frame.
            if(Vector3.Distance(this.navAgent.destination, this.currentTarget.transform.position) > 0.1) {
                this.navAgent.SetDestination(this.currentTarget.transform.position);
            }
            // Within the asset's widest extent plus 0.3 of the target's edge (e.g. 0.8 for extent
            // 0.5), it heads straight at the target instead of following the agent.
            if (GetDistance() <= this.asset.anatomy.GetMaxWidthExtents() + 0.3)
            {
                this.Move(Vector3.Normalize(this.currentTarget.transform.position - this.asset.transform.position));
            }
            else
            {
                this.Move(Vector3.Normalize(this.navAgent.transform.position - this.asset.transform.position));
            }
        }
        else
        {
            // The idle branch runs every frame. After the destroy, navAgent compares equal to null
            // from the next frame on, so cleanup runs once.
            if(this.navAgent != null) {
                Destroy(this.navAgent.gameObject);
                // Restores the obstacle that FindPathToTarget disabled when it created the agent.
                this.asset.anatomy.GetComponent<NavMeshObstacle>().enabled = true;
            }
            this.isActive = false;
            this.asset._animation.Run(0f);
        }
    }

    public override void DoPower()
    {
        // The base flips isActive first, so the branches below see the new state.
        base.DoPower();
        
        if (this.isActive)
        {
            this.currentTarget = GetClosestTarget();
            if (asset.moveable && !this.HasReachedTarget())
            {
                this.FindPathToTarget(this.currentTarget);
            }
        }

        // Deactivation only stops the agent; Update's idle branch destroys it on a later frame.
        if(!this.isActive && null != this.navAgent) {
            this.navAgent.isStopped = true;
        }
    }

    protected void FindPathToTarget(X_Asset currentTarget) {
        if (currentTarget != null)
        {
            if (this.navAgentObject == null)
            {
                this.asset.anatomy.GetComponent<NavMeshObstacle>().enabled = false;
                this.navAgentObject = Instantiate(this.navAgentPrefab);
                this.navAgentObject.transform.parent = this.game.controls.transform;
                // The guide starts one unit from the asset in the direction of the target.
                this.navAgentObject.transform.position = this.asset.transform.position - (this.asset.transform.position - currentTarget.transform.position).normalized;
                this.navAgent = this.navAgentObject.GetComponent<NavMeshAgent>();
                // Agent radius is 80% of the asset's widest extent, e.g. 0.4 for 0.5.
                this.navAgent.radius = this.asset.anatomy.GetMaxWidthExtents() * 0.8f;
            }
            else
            {
                // A reused agent is snapped back to the asset before it resumes.
                this.navAgent.transform.position = this.asset.transform.position;
                this.navAgent.isStopped = false;
            }
            this.navAgent.SetDestination(currentTarget.transform.position);

            // Restarts the acceleration ramp used by Move.
            this.movementStartTime = Time.time;
        }
    }

    private void Move(Vector3 direction)
    {
        direction.y = 0;

        float speedMultiplier = 1f;

        // During the first accelerationTime seconds the curve is sampled at elapsed /
        // accelerationTime; e.g. 1 s into a 2 s ramp reads it at 0.5. After that the multiplier is
        // 1.
        if (Time.time - this.movementStartTime < this.accelerationTime)
        {
            speedMultiplier = this.movementCurve.Evaluate((Time.time - this.movementStartTime) / this.accelerationTime);
        }
        
        this.asset._animation.Run(speedMultiplier);
        this.RotateSourceTowards(direction);
    }

    public override void Collide(Collision hit)
    {
        X_Asset foundTarget = hit.gameObject.GetComponent<X_Asset>();
        // Targets are matched by id rather than by object reference.
        if (null != this.currentTarget && null != foundTarget && foundTarget.GetId() == this.currentTarget.GetId())
        {
            this.isActive = false;
            this.movementStartTime = 0;
            Destroy(this.navAgentObject);
            hasReachedTarget = true;
        }
    }

    protected bool HasReachedTarget()
    {
        if (this.currentTarget != null)
        {
            float maxWidthExtents = this.currentTarget.anatomy.GetMaxWidthExtents();
            // Reached when the edge distance is within the target's widest extent, or when a
            // collision set the flag. E.g. with extent 0.5, centres 1.2 apart give 0.7, not
            // reached; at 1.0 apart it is reached.
            return (maxWidthExtents >= this.GetDistance() || hasReachedTarget);
        }

        return false;
    }

    protected void RotateSourceTowards(Vector3 direction)
    {
        if (direction != Vector3.zero)
        {
            direction.y = 0;
            // Looks along the reversed direction, so the asset's local negative z points where it
            // walks; MoveRotation turns it through the rigidbody.
            Quaternion newDirection = Quaternion.LookRotation(-direction);
            this.asset._rigidbody.MoveRotation(newDirection);
        }
    }

}
