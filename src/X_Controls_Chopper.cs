/*
 * Flies a chopper asset from the chopper controls interface each playmode frame. Holding jump
 * lifts the asset directly by upliftSpeed with kinematic physics. Releasing it returns the asset
 * to physics and adds an upward force of gravity times Weight divided by 1.5. Stick input above
 * 0.1 moves the asset horizontally and sets its heading and a forward tilt, all scaled by
 * engineSpeed relative to 50.
 */
using UnityEngine;

public class X_Controls_Chopper : X_Controls
{
	const float DEFAULT_SPEED = 50;

	private X_Chopper chopper;
	private ControlsInterfaceChopper controlsInterfaceChopper;

	private Quaternion targetRotation;
	private Quaternion tiltRotation;

	public override void Initialization( Game _game, X_Asset _asset )
	{
		base.Initialization( _game, _asset );

		chopper = asset.GetComponent<X_Chopper>();
		controlsInterfaceChopper = ControlsInterface.GetComponent<ControlsInterfaceChopper>();
	}

	public override void StartControls()
	{
		base.StartControls();
		game.controls.cameras.playerCameraChopper.StartControls( this );
	}

	public override bool CheckControls()
	{
		// Controls apply only when the asset has an X_Chopper component.
		return base.CheckControls() && chopper;
	}

	public override void ControlsPlaymode()
	{
		JoystickControls_Chopper();
	}

	private void JoystickControls_Chopper()
	{
		if( controlsInterfaceChopper.JumpButtonDown )
		{
			asset.transform.position += new Vector3( 0f, chopper.upliftSpeed, 0f );
			asset._rigidbody.isKinematic = true;
			chopper.EngineAccelerate();
		}
		else
		{
			chopper.EngineSlow();
			asset._rigidbody.isKinematic = false;
			asset._rigidbody.AddForce( Physics.gravity * -asset.Weight / 1.5f );

		}

		if( controlsInterfaceChopper.MovementValue > 0.1f )
		{
			// The tilt target looks along the stick direction times 10, with y at -2, pitching the
			// nose toward travel. With no input, the tilt returns to level at the current heading.
			targetRotation = Quaternion.LookRotation( new Vector3( controlsInterfaceChopper.MovementDirection.x, 0, controlsInterfaceChopper.MovementDirection.y ) );
			tiltRotation = Quaternion.LookRotation( new Vector3( controlsInterfaceChopper.MovementDirection.x * 10, -2, controlsInterfaceChopper.MovementDirection.y * 10 ) );
			// With stick x 1 and engineSpeed 50, the step is 1 / 20 * 50 / 50 = 0.05 units per
			// frame, independent of deltaTime.
			asset.transform.position += new Vector3( controlsInterfaceChopper.MovementDirection.x / 20f * chopper.engineSpeed / DEFAULT_SPEED, 0, controlsInterfaceChopper.MovementDirection.y / 20f * chopper.engineSpeed / DEFAULT_SPEED );
		}
		else
		{
			tiltRotation = Quaternion.Euler( 0, chopper.transform.eulerAngles.y, 0 );
		}

		// targetRotation keeps the last heading after the stick is released; the heading turns at
		// a tenth of the tilt's rate.
		asset.transform.rotation = Quaternion.Lerp( asset.transform.rotation, targetRotation, 0.1f * Time.deltaTime * chopper.engineSpeed / DEFAULT_SPEED );
		asset.transform.rotation = Quaternion.Lerp( asset.transform.rotation, tiltRotation, 1f * Time.deltaTime * chopper.engineSpeed / DEFAULT_SPEED );
	}
}
