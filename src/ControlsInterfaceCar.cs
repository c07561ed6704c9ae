using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives every RCC car in buttons.carControllers that the player can control and that is not
/// AI-driven.
/// </summary>
public class ControlsInterfaceCar : ControlsInterface {

    // we need to get an array of all cars standing in the vicinity.
    // if there is one, we need to be able to mount it 
    // & vice versa: if we are mounted, get the car controls, & then be able to dismount it 
    RCC_MobileButtons buttons;
    X_Controls_Car carControls;

    protected InputDesktopMappingCar desktopControlsMapping;

    public override void Initialization()
    {
        base.Initialization();

        buttons = this.gameObject.GetComponent<RCC_MobileButtons>();

        if (Game.game.controls.useDesktopControls)
        {
            desktopControlsMapping = this.GetComponentInChildren<InputDesktopMappingCar>();
            // The mapping is only looked up in desktop mode; InputsDesktop then uses it without a
            // null check.
            desktopMappingDefined = desktopControlsMapping!=null;
        }
    }
    
    public override void InputsDesktop()
    {
        base.InputsDesktop();

        // The mapped key and the arrow key are combined with Max, so either one gives full input
        // (1).
        float gasValue = GetDesktopInput(desktopControlsMapping.UpMapping, KeyCode.UpArrow);
        float reverseValue = GetDesktopInput(desktopControlsMapping.DownMapping, KeyCode.DownArrow);

        float steerRight = GetDesktopInput(desktopControlsMapping.RightMapping, KeyCode.RightArrow);
        float steerLeft = GetDesktopInput(desktopControlsMapping.LeftMapping, KeyCode.LeftArrow);
        
        if (InputDesktop.GetDown(desktopControlsMapping.InteractMapping)) 
        {
            PressedMountButton();
        }

        foreach (RCC_CarControllerV3 driver in buttons.carControllers)
        {
            if (driver == null)
            {
                continue;
            }

            if (driver.canControl && !driver.AIController)
            {
                driver.gasInput = gasValue;
                driver.brakeInput = reverseValue;
                // Holding left and right together cancels out to 0 steer.
                driver.steerInput = (-steerLeft+steerRight);
            }
        }
    }

    static float GetDesktopInput(InputDesktop.Mapping mapping, KeyCode alternativeKey)
    {
        return Mathf.Max
        (
            InputDesktop.GetHeldAsFloat(mapping),
            Input.GetKey(alternativeKey) ? 1 : 0
        );
    }


    public virtual void PressedMountButton()
    {
        controls.TryInteract();
    }
    
}
