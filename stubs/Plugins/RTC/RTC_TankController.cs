// Stand-in for the tank controller's RTC_TankController: while the player can control the tank and its
// engine runs, gasInput (forward, or reverse when negative), brakeInput and steerInput drive a simple
// tracked-vehicle model that moves the tank's transform each fixed step. The game sets the inputs
// (X_Controls_Tank); the stand-in reads no keyboard of its own.
using UnityEngine;

public class RTC_TankController : MonoBehaviour
{
    public bool canControl = true;

    public float gasInput;
    public float brakeInput;
    public float steerInput;

    // Tuning of the model: metres, seconds, degrees.
    internal float maxSpeed = 10f;
    internal float maxReverseSpeed = 4f;
    internal float acceleration = 3f;
    internal float brakeDeceleration = 8f;
    internal float rollingDeceleration = 2f;
    internal float turnRate = 45f;
    internal float groundedFallSpeed = 0.5f;

    internal bool engineRunning;

    // Signed speed along the tank's heading.
    internal float speed;

    float lastHeight;
    float verticalSpeed;

    void Awake()
    {
        lastHeight = transform.position.y;
    }

    public void StartControls()
    {
        canControl = true;
    }

    // Back to the defaults: no control, no input, standing still.
    public void StopControls()
    {
        canControl = false;
        gasInput = 0f;
        brakeInput = 0f;
        steerInput = 0f;
        speed = 0f;
    }

    public void StartEngine()
    {
        engineRunning = true;
    }

    public void SetEngine(bool state)
    {
        engineRunning = state;
    }

    // On its tracks while it is not falling.
    public bool IsGrounded()
    {
        return verticalSpeed > -groundedFallSpeed;
    }

    void FixedUpdate()
    {
        float dt = Time.deltaTime;
        if (dt <= 0f)
        {
            return;
        }

        bool driven = canControl && engineRunning;
        float gas = driven ? Mathf.Clamp(gasInput, -1f, 1f) : 0f;
        float brake = driven ? Mathf.Clamp01(brakeInput) : 0f;
        float steer = driven ? Mathf.Clamp(steerInput, -1f, 1f) : 0f;

        if (brake > 0f && speed > 0f)
        {
            // The brake stops forward motion only; past a standstill a negative gas reverses.
            speed = Mathf.Max(0f, speed - brake * brakeDeceleration * dt);
        }
        if (gas != 0f)
        {
            speed += gas * acceleration * dt;
        }
        else if (brake <= 0f)
        {
            speed = Mathf.Sign(speed) * Mathf.Max(0f, Mathf.Abs(speed) - rollingDeceleration * dt);
        }
        speed = Mathf.Clamp(speed, -maxReverseSpeed, maxSpeed);

        // Tracks turn the tank on the spot as well as under way.
        transform.Rotate(0f, steer * turnRate * dt, 0f, Space.World);

        Vector3 forward = transform.forward;
        Vector3 heading = new Vector3(forward.x, 0f, forward.z).normalized;
        transform.position += heading * speed * dt;

        float height = transform.position.y;
        verticalSpeed = (height - lastHeight) / dt;
        lastHeight = height;
    }
}
