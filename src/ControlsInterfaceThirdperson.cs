using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Third-person scheme: the same swipe finger tracking as first person, but without the DPI
/// scaling, the screen-half rule or tap-to-jump.
/// </summary>
public class ControlsInterfaceThirdperson : ControlsInterfaceJoystick
{
    X_Controls_Joystick_Thirdperson thirdPersonControls;

    // track finger ID, to be able to unregister input, once it is done
    int swipingRelevantFingerID = -1;
    Vector2 swipe = Vector2.zero;
    Dictionary<int, bool> swipableFingers = new Dictionary<int, bool>();
    Vector2 oldSwipePosition = Vector2.zero;
    int oldTouchCount = 0;

    public override void SetPlayer(X_Controls controls)
    {
        base.SetPlayer(controls);

        // Throws on a wrong controls type, because Jump and TryInteract below are called without a
        // null check.
        thirdPersonControls = controls as X_Controls_Joystick_Thirdperson;

        if (thirdPersonControls == null)
        {
            throw new UnassignedReferenceException($"{nameof(ControlsInterfaceThirdperson)} needs to have {nameof(X_Controls_Joystick_Thirdperson)} assigned as controls.");
        }
    }

    public override void PressedJumpButton()
    {
        thirdPersonControls.Jump();
    }

    public Vector2 GetSwipeDirection()
    {
        return swipe;
    }

    public override void InputsMobile()
    {
        base.InputsMobile();

        if (Input.touchCount != oldTouchCount)
        {
            swipingRelevantFingerID = GetSwipingRelevantFingerID();
        }
        oldTouchCount = Input.touchCount;
        
        if (swipingRelevantFingerID>=0)
        {
            try
            {
                var swipingFingerTouch = GetTouchByFingerId(swipingRelevantFingerID);
                if (swipingFingerTouch.phase == TouchPhase.Began)
                {
                    swipe = Vector3.zero;
                }
                else
                {
                    // Divided by 25 with no DPI scaling, so the same swipe turns more on denser
                    // screens.
                    swipe = (swipingFingerTouch.position - oldSwipePosition) / 25f;
                }

                oldSwipePosition = swipingFingerTouch.position;
            }
            catch(System.Collections.Generic.KeyNotFoundException)
            {
                // in this case, "lost finger" is treated as "stopped" finger
                oldSwipePosition = Vector2.zero;
                swipe = Vector2.zero;
            }
        }
        else
        {
            // reset vectors, if you stop moving your finger, as there would be Mouse Y-leftoverss (will just pull camera to look down in the air)
            oldSwipePosition = Vector2.zero;
            swipe = Vector2.zero;
        }
    }

    protected Touch GetTouchByFingerId(int fingerId)
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            if (touch.fingerId == fingerId)
            {
                return touch;
            }
        }
        throw new System.Collections.Generic.KeyNotFoundException();
    }

    public int GetSwipingRelevantFingerID()
    {
        // update dictionary of marked fingers
        for(int i=0; i<Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);

            // register a new input, which is not over any other canvas element
            // (takes priority over existing input, if there is one)
            if (touch.phase == TouchPhase.Began)
            {
                // Any touch that starts over UI is never allowed to swipe, whatever side of the
                // screen it is on.
                if (Game.game.eventSystem.IsPointerOverGameObject(touch.fingerId))
                {
                    if (!swipableFingers.ContainsKey(touch.fingerId))
                    {
                        swipableFingers.Add(touch.fingerId, false);
                    }
                }
                else
                {
                    if (!swipableFingers.ContainsKey(touch.fingerId))
                    {
                        swipableFingers.Add(touch.fingerId, true);
                    }
                }
            }
            
            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                if (swipableFingers.ContainsKey(touch.fingerId))
                {
                    swipableFingers.Remove(touch.fingerId);
                }
            }
        }

        // cleanup
        foreach(KeyValuePair<int, bool>entry in new List<KeyValuePair<int, bool>>(swipableFingers))
        
        {
            int key = entry.Key;
            // check if finger ID is still present in Input.touches
            bool present = false;

            for (int i = 0; i < Input.touchCount; i++)
            {
                if(Input.GetTouch(i).fingerId == key)
                {
                    present = true;
                }
            }
            // remove if not present in actual input
            if (!present)
            {
                swipableFingers.Remove(key);
            }
        }
        
        // return the first one, that is eligible
        foreach (KeyValuePair<int, bool> entry in swipableFingers)
        {
            if (entry.Value) 
            {
                return entry.Key;
            }
        }

        // no finger ID is suitable for swiping
        return -1;
    }

    public override void InputsDesktop()
    {
        base.InputsDesktop();

        swipe = new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
    }

    public override void InputsLocked()
    {
        base.InputsLocked();

        swipe = Vector2.zero;
    }

    public override void PressedInteractButton()
    {
        thirdPersonControls.TryInteract();
    }
}
