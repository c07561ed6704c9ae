/*
 * Drives an on-screen joystick knob. Dragging moves the knob with the pointer and keeps it within
 * the radius given by ControlsInterfaceJoystick. Releasing starts a coroutine on Game.game that
 * eases the knob back to centre. The getters turn the knob's local offset into magnitudes and a
 * direction. Initialization must run before any getter or drag, since they all read the radius
 * through the stored controls interface.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class JoystickKnob : Draggable
{
	public Image joystickKnob;
	
	private Vector2 pointerOffset;
	private bool isDragging;
	private Coroutine resetRoutine;

	/// <summary>
	/// Multiplies the normalized distance before clamping, so the values reach 1 at a third of the
	/// radius: with radius 90, a 30-unit offset already returns 1.
	/// </summary>
	float sensitivity = 3;

	public ControlsInterfaceJoystick controlsInterfaceJoystick { get; set; }

	public void Initialization (ControlsInterfaceJoystick controlsInterfaceJoystick)
	{
		this.controlsInterfaceJoystick = controlsInterfaceJoystick;
	}

	public float GetTouchValue ()
	{
		float distance = Vector2.Distance (joystickKnob.rectTransform.localPosition, Vector2.zero);

		float value = distance / controlsInterfaceJoystick.JoystickRadius;

		return Mathf.Clamp01 (value * sensitivity);
	}

	public float GetTouchValueX ()
	{
		float distance = Vector2.Distance (new Vector2 (joystickKnob.rectTransform.localPosition.x, 0), Vector2.zero);

		float value = distance / controlsInterfaceJoystick.JoystickRadius;

		return Mathf.Clamp01 (value * sensitivity);
	}

	public float GetTouchValueY ()
	{
		// Puts the Y offset in the X slot only to take its absolute length, so this returns a
		// magnitude with no sign.
		float distance = Vector2.Distance (new Vector2 (joystickKnob.rectTransform.localPosition.y, 0), Vector2.zero);
		
		float value = distance / controlsInterfaceJoystick.JoystickRadius;
		
		return Mathf.Clamp01 (value * sensitivity);
	}

	public Vector2 GetTouchDirection ()
	{
		// This result has no sensitivity factor and no clamp; a knob sitting exactly on the radius
		// gives a vector of length 1.
		return (Vector2)joystickKnob.rectTransform.localPosition / controlsInterfaceJoystick.JoystickRadius;
	}

	public override void OnBeginDrag (PointerEventData eventData)
	{
		base.OnBeginDrag (eventData);

		StopReset();

		// Keeps the gap between the pointer and the knob so the knob does not jump onto the
		// pointer when the drag starts.
		pointerOffset = eventData.position - (Vector2)joystickKnob.rectTransform.position;
		isDragging = true;
	}

	public override void OnDrag (PointerEventData eventData)
	{
		base.OnDrag (eventData);

		joystickKnob.rectTransform.position = (eventData.position - pointerOffset);
		isDragging = true;

		Vector2 toPosition = eventData.position - (Vector2)controlsInterfaceJoystick.joystickRange.position;

		float distance = Vector2.Distance (joystickKnob.rectTransform.localPosition, Vector2.zero);

		// Inside the radius the knob follows the pointer freely; beyond it, the knob is placed on
		// the circle in the pointer's direction from the range centre.
		if (distance <= controlsInterfaceJoystick.JoystickRadius)
			return;
			
		joystickKnob.rectTransform.localPosition = toPosition.normalized * controlsInterfaceJoystick.JoystickRadius;
	}

	public override void OnEndDrag (PointerEventData eventData)
	{
		base.OnEndDrag (eventData);
		pointerOffset = Vector2.zero;
		isDragging = false;

		StopReset().Reset();
	}

	public JoystickKnob Reset ()
	{
		if (resetRoutine != null)
			Game.game.StopCoroutine (resetRoutine);
		
		resetRoutine = Game.game.StartCoroutine (ResetRoutine ());

		return this;
	}
	public JoystickKnob StopReset ()
	{
		if (resetRoutine != null)
			Game.game.StopCoroutine (resetRoutine);

		return this;
	}

	private IEnumerator ResetRoutine ()
	{
		// Each frame moves the knob a fraction of 10 times the frame time toward centre, and stops
		// early if a new drag begins; it snaps to zero once within 0.1.
		while (Vector2.Distance (joystickKnob.rectTransform.localPosition, Vector2.zero) > 0.1f && !isDragging)
		{
			joystickKnob.rectTransform.localPosition = Vector3.Lerp (joystickKnob.rectTransform.localPosition, Vector3.zero, 10 * Time.smoothDeltaTime);

			yield return null;
		}

		joystickKnob.rectTransform.localPosition = Vector2.zero;
	}


	public void OnDisable ()
	{
		joystickKnob.rectTransform.localPosition = Vector2.zero;
	}
}
