/*
 * Top-down joystick controls. Each playmode frame handles attacks and moves the character along
 * the stick's world-axis direction. With desktop controls and attack held, it also turns the
 * character toward the mouse point on a horizontal plane. Friction drops to zero while airborne
 * and returns to the asset's defaults on landing.
 */
using UnityEngine;
using Talnovo.Ai;

public class X_Controls_Joystick_Birdview : X_Controls_Joystick
{
	public override void StartControls()
	{
		base.StartControls();
		game.controls.cameras.playerCameraBirdview.StartControls( this );
	}

	public override void ControlsPlaymode()
	{
		ControlsAttacking();
		JoystickControls_Birdview();
		TurnToMouseClick();
	}

	protected void JoystickControls_Birdview()
	{
		// Stick x and y map straight to world x and z, not relative to the camera.
		moveDirection = new Vector3( controlsInterfaceJoystick.MovementDirection.x, 0, controlsInterfaceJoystick.MovementDirection.y );

		float _movementValue = controlsInterfaceJoystick.MovementValue;
		// A stick value of 1 with MovementSpeed 180 gives a speed of 1, which
		// CharacterControllerMovement turns into 1 unit per frame at 60 fps.
		float moveSpeed = _movementValue * asset.characterAsset.MovementSpeed / 180f;

		// While the current player attacks, movement and the forward animation stop. With desktop
		// controls or snapToAttack the direction is cleared too, so the body is not rotated.
		if( asset == game.assets.currentPlayerAsset && asset.characterAsset.Behavior.actionState == ActionState.Attack )
		{
			moveSpeed = 0;
			_movementValue = 0;

			if( game.controls.useDesktopControls || asset.characterAsset.snapToAttack )
			{
				moveDirection = Vector3.zero;
			}
		}

		float _speedBoost = 1f;
		if( asset.characterAsset )
		{
			_speedBoost = asset.characterAsset.SpeedBoost;
		}

		// New movement without RawImage
		CharacterControllerMovement( moveDirection, moveDirection, moveSpeed * _speedBoost, asset.anatomy.rotationBody );
		if( CharacterController.enabled )
		{ // Don't play anims when dead
			if( asset._animation.animator )
			{ // Outside Editor there is no animator available
				asset._animation.animator.SetFloat( "Forward", _movementValue ); // Animate upper body forward
			}
		}
	}

	protected void TurnToMouseClick()
	{
		bool _isAttackPressed = controlsInterfaceJoystick.AttackButtonDown;
		bool _useDesktopControls = game.controls.useDesktopControls;
		if( !_isAttackPressed || !_useDesktopControls ) { return; }

		Vector3 _crotchPosition = asset.anatomy.bodyCenter.position;
		// The plane's height is the first muzzle's y when a muzzle exists, otherwise the body
		// center's.
		Vector3 _groundPosition = asset.anatomy.muzzles.Length > 0 ? new Vector3( _crotchPosition.x, asset.anatomy.muzzles[0].position.y, _crotchPosition.z ) : _crotchPosition;

		Ray _ray = game.controls.cameras.activeCamera.ScreenPointToRay( Input.mousePosition );
		Plane _plane = new Plane( Vector3.up, _groundPosition );

		Vector3 _mouseTargetPosition = Vector3.zero;
		float _rayLength;

		// If the ray misses the plane, the target stays at the world origin.
		if( _plane.Raycast( _ray, out _rayLength ) )
		{
			_mouseTargetPosition = _ray.GetPoint( _rayLength );
		}

		// The vector runs from the mouse point to the character; its horizontal part becomes the
		// forward of the head, or of the whole asset when there is no head.
		Vector3 _mouseTargetOffset = ( _groundPosition - _mouseTargetPosition ).normalized;
		if( asset.anatomy.head )
		{
			asset.anatomy.head.transform.forward = new Vector3( _mouseTargetOffset.x, 0, _mouseTargetOffset.z );
		}
		else
		{
			asset.transform.forward = new Vector3( _mouseTargetOffset.x, 0, _mouseTargetOffset.z );
		}
	}

	public override void OnGrounded( bool grounded )
	{
		if( grounded ) { DefaultFriction(); }
		else { ZeroFriction(); }
	}

	protected void ZeroFriction()
	{
		// Changes the collider's material in place and, while airborne, freezes rotation on X and
		// Z.
		asset.Collider.material.dynamicFriction = 0;
		asset.Collider.material.staticFriction = 0;
		asset._rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
	}

	protected void DefaultFriction()
	{
		asset.Collider.material.dynamicFriction = asset.defaultDynamicFriction;
		asset.Collider.material.staticFriction = asset.defaultStaticFriction;
		asset._rigidbody.constraints = asset.defaultRigidbodyConstraints;
	}
}
