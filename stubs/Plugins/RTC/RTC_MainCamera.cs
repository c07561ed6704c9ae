// Stand-in for the tank controller's RTC_MainCamera: orbits the current tank at orbitDistance, turned
// by lookX and lookY, and looks at it.
using UnityEngine;

public class RTC_MainCamera : MonoBehaviour
{
    // Set by the game when the player gets in; no scene sets it.
    public Transform currentTank { get; set; }

    public float orbitDistance = 12f;
    public float lookX;
    public float lookY;

    // Degrees per second at full look input; the orbit's height above the tank; the pitch limits.
    internal float orbitSpeed = 150f;
    internal float height = 2f;
    internal float minPitch = -10f;
    internal float maxPitch = 60f;

    float yaw;
    float pitch = 15f;
    Transform orbiting;

    void LateUpdate()
    {
        if (currentTank == null)
        {
            return;
        }

        if (orbiting != currentTank)
        {
            // A new tank: start behind it.
            orbiting = currentTank;
            yaw = currentTank.eulerAngles.y;
        }

        float dt = Time.deltaTime;
        yaw += lookX * orbitSpeed * dt;
        pitch = Mathf.Clamp(pitch - lookY * orbitSpeed * dt, minPitch, maxPitch);

        Vector3 pivot = currentTank.position + Vector3.up * height;
        transform.rotation = Quaternion.Euler(pitch, yaw, 0f);
        transform.position = pivot - transform.forward * orbitDistance;
    }
}
