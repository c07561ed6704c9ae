/*
 * Third-person joystick controls. The stick input is rotated by the camera's yaw so that pushing
 * up moves the character the way the camera faces, then applied through
 * CharacterControllerMovement. Horizontal swipes are passed to the third-person camera. Attack
 * handling and friction switching match the bird's-eye class, with this class's own private
 * friction methods.
 */
using UnityEngine;
using Talnovo.Ai;

public class X_Controls_Joystick_Thirdperson : X_Controls_Joystick
{
	private ControlsInterfaceThirdperson controlsInterfaceThirdperson;

	public override void Initialization( Game _game, X_Asset _asset )
	{
		base.Initialization( _game, _asset );

		controlsInterfaceThirdperson = controlsInterfaceJoystick.GetComponent<ControlsInterfaceThirdperson>();
	}

	public override void StartControls()
	{
		base.StartControls();
		game.controls.cameras.playerCameraThirdperson.StartControls( this );
	}

	public override void ControlsPlaymode()
	{
		ControlsAttacking();
		JoystickControls_ThirdPerson();
	}

	protected void JoystickControls_ThirdPerson()
	{
		Vector2 _controlDirection = controlsInterfaceJoystick.MovementDirection;
		float _cameraAngle = game.controls.cameras.activeCamera.transform.localEulerAngles.y;
		// Rotating about Z by minus the yaw maps the stick into camera space; at yaw 90 the stick
		// (0, 1) becomes (1, 0), world +X, which is where that camera looks.
		_controlDirection = (Vector2)( Quaternion.Euler( 0f, 0f, -_cameraAngle ) * _controlDirection );
		// Normalized, so any nonzero stick gives a unit direction and zero stays zero.
		moveDirection = new Vector3( _controlDirection.x, 0, _controlDirection.y ).normalized;
		
		float _movementValue = controlsInterfaceJoystick.MovementValue;
		float moveSpeed = _movementValue * asset.characterAsset.MovementSpeed / 180f;

		// While the current player attacks, speed drops to zero. Desktop mode turns the character
		// toward the camera's flat forward, and touch mode with snapToAttack clears the direction.
		if( asset == game.assets.currentPlayerAsset && asset.characterAsset.Behavior.actionState == ActionState.Attack )
		{
			moveSpeed = 0;
			_movementValue = 0;

			if( game.controls.useDesktopControls )
			{
				Vector3 _cameraLookDirection = game.controls.cameras.activeCamera.transform.forward;
				Vector3 _cameraLookOffset = new Vector3( _cameraLookDirection.x, 0, _cameraLookDirection.z );
				moveDirection = _cameraLookOffset;
			} 
			else if( asset.characterAsset.snapToAttack )
			{
				moveDirection = Vector3.zero;
			}
		}

		float _speedBoost = 1f;
		if( asset.characterAsset )
		{
			_speedBoost = asset.characterAsset.SpeedBoost;
		}

		CharacterControllerMovement( moveDirection, moveDirection, moveSpeed * _speedBoost, asset.anatomy.rotationBody );
		if( CharacterController.enabled )
		{ // Don't play anims when dead
			if( asset._animation.animator )
			{ // Outside Editor there is no animator available
				asset._animation.animator.SetFloat( "Forward", _movementValue ); // Animate upper body forward
			}
		}

		// The swipe reaches the camera only when it is nonzero.
		if( controlsInterfaceThirdperson.GetSwipeDirection().magnitude > 0f )
		{
			game.controls.cameras.playerCameraThirdperson.NotifySwipe( controlsInterfaceThirdperson.GetSwipeDirection().x );
		}
	}

	public override void OnGrounded( bool grounded )
	{
		if( grounded ) { DefaultFriction(); }
		else { ZeroFriction(); }
	}

	private void ZeroFriction()
	{
		// Changes the collider's material in place and, while airborne, freezes rotation on X and
		// Z.
		asset.Collider.material.dynamicFriction = 0;
		asset.Collider.material.staticFriction = 0;
		asset._rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
	}

	private void DefaultFriction()
	{
		asset.Collider.material.dynamicFriction = asset.defaultDynamicFriction;
		asset.Collider.material.staticFriction = asset.defaultStaticFriction;
		asset._rigidbody.constraints = asset.defaultRigidbodyConstraints;
	}
}
