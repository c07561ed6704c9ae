/*
 * Moves a wheel mesh to follow its WheelCollider each frame. A ray cast down from the collider
 * center, over suspension plus radius, places the wheel one radius above the hit point. If the ray
 * hits nothing, the wheel goes to full suspension drop.
 */
using UnityEngine;


public class TalnovoPhysicsWheel : MonoBehaviour
{
    public WheelCollider wheelC;
    Vector3 wheelCCenter;
    RaycastHit hit;


    public TalnovoPhysicsWheel()
    {
    }


    private void Update()
    {
        wheelCCenter = wheelC.transform.TransformPoint(wheelC.center);

        if (Physics.Raycast(wheelCCenter, -wheelC.transform.up, out hit, wheelC.suspensionDistance + wheelC.radius))
        {
            this.transform.position = hit.point + (wheelC.transform.up * wheelC.radius);
        }
        else
        {
            this.transform.position = wheelCCenter - (wheelC.transform.up * wheelC.suspensionDistance);
        }
    }
}
