/*
 * Steers a rigidbody toward a target once launched. Update aims at the Transform target, or at the
 * point target when none is set, and eases the rotation toward that direction. FixedUpdate then
 * applies that rotation and pushes along the same direction. The SetTarget overloads choose the
 * target, and Launch and Stop switch the steering on and off.
 */
using UnityEngine;

public class HomingBehaviour : MonoBehaviour
{
    public Transform target;
    private Vector3 pointTarget;
    public Rigidbody _rigidbody;
    public bool launched;
    public float thrust = 50f;
    /// <summary>
    /// Awake seeds this with the spawn rotation.
    /// </summary>
    private Quaternion finalRotation = Quaternion.identity;
    private Vector3 targetDirection = Vector3.zero;
    /// <summary>
    /// Lerp factor per second; at 60 fps, inertia 2 turns about 3% of the remaining angle each
    /// frame, and once inertia times deltaTime reaches 1 the turn snaps.
    /// </summary>
    public float inertia = 2;
    public ForceMode thrustMode = ForceMode.VelocityChange;

    void Awake()
    {
        finalRotation = transform.rotation;
    }
	
	void Update ()
	{
	    if (launched)
	    {
	        targetDirection = pointTarget - transform.position;
            // A set Transform target takes priority over the point target.
            if(target) targetDirection = target.position - transform.position;
	        finalRotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(targetDirection), inertia * Time.deltaTime);
	    }
	}

    void FixedUpdate()
    {
        if (launched)
        {
            _rigidbody.MoveRotation(finalRotation);
            // Normalizing makes the push independent of distance; with VelocityChange, thrust 50
            // adds 50 units per second of velocity every physics step, regardless of mass.
            _rigidbody.AddForce((targetDirection).normalized * thrust, thrustMode);
        }
    }

    public void SetTarget(Transform target)
    {
        this.target = target;
    }

    public void SetTarget(Vector3 target)
    {
        pointTarget = target;
    }

    public void Launch()
    {
        launched = true;
    }

    public void Stop()
    {
        launched = false;
    }

}
