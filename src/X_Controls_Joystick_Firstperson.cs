/*
 * First-person joystick controls. They show a separate first-person model, turn the body with
 * horizontal swipes, pitch the model with vertical swipes and move relative to the body's facing.
 * StartControls saves the rigidbody constraints and freezes X and Z rotation. StopControls
 * restores the saved constraints and the original model, so the two calls must be paired.
 */
using UnityEngine;

public class X_Controls_Joystick_Firstperson : X_Controls_Joystick
{
	private ControlsInterfaceFirstperson controlsInterfaceFirstperson;
	private RigidbodyConstraints defaultConstraints;

	public override void Initialization( Game _game, X_Asset _asset )
	{
		base.Initialization( _game, _asset );

		// Found on the joystick interface's object, which base Initialization must have set first.
		controlsInterfaceFirstperson = controlsInterfaceJoystick.GetComponent<ControlsInterfaceFirstperson>();
	}

	public override void StartControls()
	{
		base.StartControls();

		game.controls.cameras.playerCameraFirstperson.StartControls( this, 10f );

		// Saved before the freeze below, so StopControls can put the original constraints back.
		defaultConstraints = asset._rigidbody.constraints;

		asset.transform.rotation = Quaternion.identity;
		asset._rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
		DisplayAsset( false );
	}

	public override void StopControls()
	{
		base.StopControls();
		asset._rigidbody.constraints = defaultConstraints;
		DisplayAsset( true );
	}

	private void DisplayAsset( bool onOff )
	{
		asset._animation.SwitchModel( onOff ? asset._animation.originalPrefab : asset._animation.modelFirstperson.gameObject );
	}

	public override void ControlsPlaymode()
	{
		ControlsAttacking();
		JoystickControls_Firstperson();
	}

	private void JoystickControls_Firstperson()
	{
		// Direction
		Vector3 _direction = asset.transform.TransformDirection( -controlsInterfaceFirstperson.MovementDirection.x, 0, -controlsInterfaceFirstperson.MovementDirection.y );
		// Strips any X or Z tilt from the body, keeping only its yaw.
		asset.transform.rotation = Quaternion.Euler( 0, asset.transform.rotation.eulerAngles.y, 0 );		// Fix body rotation
		asset._animation.modelFirstperson.transform.rotation = Quaternion.Euler( asset._animation.modelFirstperson.transform.rotation.eulerAngles.x, asset.transform.rotation.eulerAngles.y, 0 );		// Fix model rotation

		asset._animation.modelFirstperson.transform.Rotate( controlsInterfaceFirstperson.GetSwipeDirection().y * game.controls.swipeSpeed, 0, 0 );
		asset.transform.Rotate( 0, controlsInterfaceFirstperson.GetSwipeDirection().x * game.controls.swipeSpeed, 0 );

		// Pitch clamp: an X angle between 50 and 170 snaps to 50, and one between 190 and 310
		// snaps to -50 (read back as 310). For example, 60 becomes 50 and 300 becomes 310; values
		// from 170 to 190 are left unchanged.
		if( asset._animation.modelFirstperson.transform.eulerAngles.x > 200f - 150f )
		{
			if( asset._animation.modelFirstperson.transform.eulerAngles.x < 200f - 30f )
			{
				asset._animation.modelFirstperson.transform.eulerAngles = new Vector3( 200f - 150f, asset._animation.modelFirstperson.transform.eulerAngles.y, asset._animation.modelFirstperson.transform.eulerAngles.z );
			}
		}
		if( asset._animation.modelFirstperson.transform.eulerAngles.x < 310f )
		{
			if( asset._animation.modelFirstperson.transform.eulerAngles.x > 190f )
			{
				asset._animation.modelFirstperson.transform.eulerAngles = new Vector3( -50f, asset._animation.modelFirstperson.transform.eulerAngles.y, asset._animation.modelFirstperson.transform.eulerAngles.z );
			}
		}

		// Movement speed
		float _movementValue = controlsInterfaceFirstperson.MovementValue;
		// A stick value of 0.5 with MovementSpeed 180 gives a speed of 0.5.
		float moveSpeed = _movementValue * asset.characterAsset.MovementSpeed / 180f;

		// Animate curve
		asset._animation.modelFirstperson.SetSpeed( moveSpeed * 100f );
		asset._animation.modelFirstperson.SetCurve( controlsInterfaceFirstperson.GetSwipeDirection().x * 5f );

		float _speedBoost = 1f;
		if( asset.characterAsset )
		{
			_speedBoost = asset.characterAsset.SpeedBoost;
		}

		// New movement without RawImage
		CharacterControllerMovement( _direction, Vector3.zero, moveSpeed * _speedBoost, asset.transform );
		if( CharacterController.enabled )
		{ // Don't play anims when dead
			if( asset._animation.animator )
			{ // Outside Editor there is no animator available
				asset._animation.animator.SetFloat( "Forward", _movementValue ); // Animate upper body forward
			}
		}
	}
}
