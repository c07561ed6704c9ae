// Stand-in for Realistic Car Controller v3's RCC_CarControllerV3: while the player can control the car
// and its engine runs, gasInput, brakeInput and steerInput drive a simple speed and steering model that
// moves the car's transform each fixed step. The inputs come from the game (ControlsInterfaceCar) or
// from RCC_MobileButtons; the stand-in reads no keyboard of its own.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl = true;
    public bool AIController;
    public bool engineRunning;
    public bool repairNow;

    public float gasInput;
    public float brakeInput;
    public float steerInput;

    // Tuning of the model: metres, seconds, degrees.
    internal float maxSpeed = 20f;
    internal float maxReverseSpeed = 6f;
    internal float acceleration = 6f;
    internal float brakeDeceleration = 12f;
    internal float rollingDeceleration = 1.5f;
    internal float wheelBase = 2.5f;
    internal float steerAngle = 40f;
    internal float highSpeedSteerAngle = 10f;
    internal float groundedFallSpeed = 0.5f;

    // Signed speed along the car's heading.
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

    public void KillOrStartEngine()
    {
        engineRunning = !engineRunning;
    }

    // Hands the cars of the scene to every RCC_MobileButtons.
    public void OnGetCars()
    {
        foreach (RCC_MobileButtons buttons in FindObjectsOfType<RCC_MobileButtons>())
        {
            buttons.GetCars();
        }
    }

    // On its wheels while it is not falling.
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

        // No damage is modelled, so a repair is done at once.
        repairNow = false;

        bool driven = canControl && engineRunning;
        float gas = driven ? Mathf.Clamp01(gasInput) : 0f;
        float brake = driven ? Mathf.Clamp01(brakeInput) : 0f;
        float steer = driven ? Mathf.Clamp(steerInput, -1f, 1f) : 0f;

        if (gas > 0f)
        {
            speed += gas * acceleration * dt;
        }
        if (brake > 0f)
        {
            // Brakes while rolling forward, then reverses.
            speed -= brake * (speed > 0f ? brakeDeceleration : acceleration) * dt;
        }
        if (gas <= 0f && brake <= 0f)
        {
            speed = Mathf.Sign(speed) * Mathf.Max(0f, Mathf.Abs(speed) - rollingDeceleration * dt);
        }
        speed = Mathf.Clamp(speed, -maxReverseSpeed, maxSpeed);

        // Bicycle model: the wheels turn less the faster the car goes.
        float angle = steer * Mathf.Lerp(steerAngle, highSpeedSteerAngle, Mathf.Abs(speed) / maxSpeed);
        float yawRate = speed * (float)System.Math.Tan(angle * System.Math.PI / 180.0) / wheelBase * Mathf.Rad2Deg;
        transform.Rotate(0f, yawRate * dt, 0f, Space.World);

        Vector3 forward = transform.forward;
        Vector3 heading = new Vector3(forward.x, 0f, forward.z).normalized;
        transform.position += heading * speed * dt;

        float height = transform.position.y;
        verticalSpeed = (height - lastHeight) / dt;
        lastHeight = height;
    }
}
