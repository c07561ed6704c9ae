// Stand-in for Realistic Car Controller v3's RCC_MobileButtons: the on-screen car controls. It keeps the
// scene's cars and hands the held state of its gas, brake and steering buttons to each car that the
// player controls and no AI drives.
using UnityEngine;

public class RCC_MobileButtons : MonoBehaviour
{
    public RCC_CarControllerV3[] carControllers;

    // The buttons of this control, set by whoever builds the scene.
    [SerializeField] internal RCC_UIController gasButton;
    [SerializeField] internal RCC_UIController brakeButton;
    [SerializeField] internal RCC_UIController leftButton;
    [SerializeField] internal RCC_UIController rightButton;

    bool wasHeld;

    internal void GetCars()
    {
        carControllers = FindObjectsOfType<RCC_CarControllerV3>();
    }

    void OnEnable()
    {
        GetCars();
    }

    void Update()
    {
        float gas = ButtonInput(gasButton);
        float brake = ButtonInput(brakeButton);
        float steer = ButtonInput(rightButton) - ButtonInput(leftButton);

        // Writes while a button is held and once when the last one is let go, so it does not
        // overwrite inputs that the game sets itself.
        bool held = gas != 0f || brake != 0f || steer != 0f;
        if (!held && !wasHeld)
        {
            return;
        }
        wasHeld = held;

        foreach (RCC_CarControllerV3 car in carControllers)
        {
            if (car != null && car.canControl && !car.AIController)
            {
                car.gasInput = gas;
                car.brakeInput = brake;
                car.steerInput = steer;
            }
        }
    }

    static float ButtonInput(RCC_UIController button)
    {
        return button != null && button.pressing ? 1f : 0f;
    }
}
