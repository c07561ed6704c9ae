/*
 * Adds first-person look and tap-to-jump input to the joystick interface. On mobile, one tracked
 * finger produces a per-frame screen delta (swipe) that callers read through GetSwipeDirection.
 * Short, nearly still taps away from the attack area and joystick trigger a jump 0.1 s after they
 * are recognized. On desktop swipe comes from the mouse axes, and while input is locked it is
 * zero. SetPlayer must succeed first, because the jump and interact overrides call the stored
 * first-person controls directly. The swiping finger is re-chosen only on frames where the touch
 * count changes, from a dictionary of fingers marked as swipable or not.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class ControlsInterfaceFirstperson : ControlsInterfaceJoystick
{
    /// <summary>
    /// Screen rectangle whose touches are excluded from tap-to-jump detection.
    /// </summary>
    public RectTransform attackAreaMobile;

    /// <summary>
    /// Look delta for the current frame; zero whenever no finger is swiping.
    /// </summary>
    Vector2 swipe = Vector2.zero;

    X_Controls_Joystick_Firstperson firstpersonControls;

    // track finger ID, to be able to unregister input, once it is done
    int swipingRelevantFingerID = -1;
    /// <summary>
    /// Maps finger ID to whether that finger may drive the look; entries are added when a touch
    /// begins and removed when it ends or disappears.
    /// </summary>
    Dictionary<int, bool> swipableFingers = new Dictionary<int, bool>();
    /// <summary>
    /// Screen position of the swiping finger on the previous frame, subtracted to get the delta.
    /// </summary>
    Vector2 oldSwipePosition = Vector2.zero;
    
    int oldTouchCount = 0;


    /// <summary>
    /// Tap state shared by all fingers: a newer touch beginning overwrites the start time and
    /// position of an earlier one.
    /// </summary>
    Vector2 jumpTouchPosition;
    bool jumpStarted = false;
    float jumpRecognizedTime = 0f;
    float tapStartTime = 0f;

    public override void SetPlayer(X_Controls controls)
    {
        // The base call runs first, so controls is already stored and input locked even when the
        // type check below throws.
        base.SetPlayer(controls);

        firstpersonControls = controls as X_Controls_Joystick_Firstperson;

        if (firstpersonControls == null)
        {
            throw new UnassignedReferenceException($"{nameof(ControlsInterfaceFirstperson)} needs to have {nameof(X_Controls_Joystick_Firstperson)} assigned as controls.");
        }
    }

    public override void PressedJumpButton()
    {
        // Bypasses the base gui-state check and the JumpButtonDown flag.
        firstpersonControls.Jump();
    }

    public override void PressedInteractButton()
    {
        firstpersonControls.TryInteract();
    }

    public Vector2 GetSwipeDirection()
    {
        return swipe;
    }
    
    public override void InputsMobile()
    {
        base.InputsMobile();

        bool fingerChanged = false;

        // Finger selection is redone only on frames where the number of touches differs from the
        // previous frame.
        if(Input.touchCount != oldTouchCount) 
        {
            int previousFingerID = swipingRelevantFingerID;
            swipingRelevantFingerID = GetSwipingRelevantFingerId();
            // Marks a switch to a different finger, so the delta below is not computed against the
            // old finger's position.
            fingerChanged = previousFingerID != swipingRelevantFingerID;
        }

        oldTouchCount = Input.touchCount;
        
        if (swipingRelevantFingerID>=0)
        {
            try
            {
                var swipingFingerTouch = GetTouchByFingerID(swipingRelevantFingerID);
                // On a new or newly chosen finger, oldSwipePosition belongs to no valid previous
                // position, so the frame yields zero.
                if (swipingFingerTouch.phase == TouchPhase.Began || fingerChanged)
                {
                    swipe = Vector3.zero;
                }
                else
                {
                    // The pixel delta is scaled by the device's ratio to the reference DPI, then
                    // divided by 20; a 40 px move at ratio 1 gives 2.
                    swipe = (swipingFingerTouch.position - oldSwipePosition) * Game.game.GetRatioToReferenceDPI() / 20f;
                }

                oldSwipePosition = swipingFingerTouch.position;
            }
            catch(System.Collections.Generic.KeyNotFoundException)
            {
                // in this case, "lost finger" is treated as "stopped" finger
                oldSwipePosition = Vector2.zero;
                // Reached when GetTouchByFingerID finds no touch with the stored ID.
                swipe = Vector2.zero;
            }
        }
        else
        {
            // reset vectors, if you stop moving your finger, as there would be Mouse Y-leftoverss (will just pull camera to look down in the air)
            oldSwipePosition = Vector2.zero;
            swipe = Vector2.zero;
        }

        // Tap detection runs every mobile frame, independent of whether a finger is swiping.
        HandleTapInput();
    }

    private void HandleTapInput()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            var touch = Input.GetTouch(i);

            // Touches starting or ending inside the attack area or the joystick range are ignored
            // entirely.
            if (RectTransformUtility.RectangleContainsScreenPoint(attackAreaMobile, touch.position) 
                || RectTransformUtility.RectangleContainsScreenPoint(joystickRange, touch.position))
            {
                continue;   // i.e. only handle a tap when it is not on a place where the mobile controls are
            }

            if (touch.phase == TouchPhase.Began)
            {
                tapStartTime = Time.realtimeSinceStartup;
                jumpTouchPosition = touch.position;
                jumpStarted = false;
            }

            // A tap counts when it ends within 0.5 s and 10 px of where it began; ending after 0.3
            // s and 6 px away jumps, while 12 px away does not.
            if (touch.tapCount == 1 && touch.phase == TouchPhase.Ended)
            {
                float timeDiff = Time.realtimeSinceStartup - tapStartTime;
                float positionDiff = Vector2.Distance(jumpTouchPosition, touch.position);

                bool timeCriteria = timeDiff < 0.5f;
                bool positionCriteria = positionDiff < 10.0f;

                // passed the criteria, jump
                if (timeCriteria && positionCriteria)
                {
                    jumpRecognizedTime = Time.realtimeSinceStartup;
                    jumpStarted = true;
                }
                else
                {
                    jumpStarted = false;
                }
            }
        }

        // Uses real time, so the delay also elapses when Time.timeScale is zero.
        if (jumpStarted && (Time.realtimeSinceStartup - jumpRecognizedTime) > 0.1f)   // small delay, to enable jump slam in asset's air state logic
        {
            jumpStarted = false;
            PressedJumpButton();
        }
    }

    /// <summary>
    /// Linear search through current touches; throws KeyNotFoundException when the finger has
    /// lifted, which InputsMobile catches.
    /// </summary>
    Touch GetTouchByFingerID(int fingerId)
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

    /// <summary>
    /// Updates swipableFingers from this frame's touches, drops IDs no longer touching, then
    /// returns a swipable ID or -1.
    /// </summary>
    private int GetSwipingRelevantFingerId()
    {
        // update dictionary of marked fingers
        for(int i=0; i<Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);

            // register a new input, which is not over any other canvas element
            // (takes priority over existing input, if there is one)
            if (touch.phase == TouchPhase.Began)
            {
                // Writes to the console whether each new touch lies on the right half of the
                // screen.
                print(touch.position.x > Screen.width / 2f);

                // Only touches that start over a UI element and on the left half are marked unable
                // to swipe; all others may swipe.
                if (Game.game.eventSystem.IsPointerOverGameObject(touch.fingerId) && touch.position.x < Screen.width / 2f)
                {
                    // The key check prevents Add from throwing on an ID that is already
                    // registered.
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
            // The loop runs over a copied list because removing from a Dictionary while
            // enumerating it throws.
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
            // Dictionary enumeration order is not specified, so with several swipable fingers
            // which one wins is not fixed.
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

        // Raw mouse axis values, with no DPI scaling as on mobile.
        swipe = new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
    }

    public override void InputsLocked()
    {
        base.InputsLocked();

        // Zeroed so callers reading the swipe do not keep applying the last delta while input is
        // locked.
        swipe = Vector2.zero;
    }

}
