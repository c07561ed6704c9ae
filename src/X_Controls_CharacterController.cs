/*
 * Moves a character asset with a Unity CharacterController instead of its rigidbody while the
 * player controls it. Initialization finds or builds the controller, sized from the asset's
 * anatomy, and leaves it disabled. StartControls makes the rigidbody kinematic and gravity-free,
 * turns the collider into a trigger and enables the controller; StopControls restores physics
 * according to whether the asset is mounted. Subclasses call CharacterControllerMovement each
 * frame, which sums the gravity, input, jump and impact vectors into one Move; ApplyJump and
 * ApplyImpact set those vectors between frames.
 */
using UnityEngine;

public class X_Controls_CharacterController : X_Controls
{
	private const float GROUNDING_FORCE = 0.3f;
	private const float SLOPE_LIMIT = 45f;
	private const float STEP_OFFSET = 0.1f;
	private const float SKIN_WIDTH = 0.005f;
	private const float MIN_MOVE_DISTANCE = 0.001f;

	public CharacterController CharacterController { get; set; }

	private Vector3 jumpDirection = Vector3.zero;

	[HideInInspector]
	public Vector3 moveDirection = Vector3.zero;

	[HideInInspector]
	public Vector3 gravityDirection = Vector3.zero;

	[HideInInspector]
	public Vector3 impactDirection = Vector3.zero;

	public override void Initialization( Game _game, X_Asset _asset )
	{
		base.Initialization( _game, _asset );
		SetupCC();
	}

	private void SetupCC()
	{
		CharacterController = asset.GetComponent<CharacterController>();

		// An existing controller is kept as it is, without resizing.
		if( CharacterController )
		{
			return;
		}

		// Anatomy extents are divided by local scale to give local-unit sizes; height extents 1
		// with scale y 2 gives a height of 1. The radius is capped at the height.
		float _height = asset.anatomy.GetHeightExtents() * 2f / asset.transform.localScale.y;
		float _width = Mathf.Min( asset.anatomy.GetMaxWidthExtents() / asset.transform.localScale.x, _height );

		CharacterController = asset.gameObject.AddComponent<CharacterController>();
		CharacterController.height = _height;																	// replaces collider
		CharacterController.radius = _width;
		// A center at half the height puts the bottom of the capsule at the asset's pivot.
		CharacterController.center = new Vector3( 0f, _height * 0.5f, 0f );
		CharacterController.slopeLimit = SLOPE_LIMIT;
		CharacterController.skinWidth = SKIN_WIDTH;
		CharacterController.minMoveDistance = MIN_MOVE_DISTANCE;

		// The step offset never exceeds the height: a height of 0.05 gives a step of 0.05, any
		// height of 0.1 or more gives 0.1.
		if( STEP_OFFSET > CharacterController.height )
		{
			CharacterController.stepOffset = CharacterController.height;
		}
		else
		{
			CharacterController.stepOffset = STEP_OFFSET;
		}

		// Stays disabled until StartControls enables it.
		CharacterController.enabled = false;
	}

	public override void StartControls()
	{
		base.StartControls();

		// Restores the created scale; OnMount sets the target scale instead.
		asset.transform.localScale = asset.createdScale;

		asset._rigidbody.isKinematic = true;
		asset._rigidbody.useGravity = false;
		asset.Collider.isTrigger = true;

		// The asset is raised by one skin width before the controller is enabled.
		asset.transform.position = new Vector3( asset.transform.position.x, asset.transform.position.y + CharacterController.skinWidth, asset.transform.position.z );
		CharacterController.enabled = true;
	}

	public override void StopControls()
	{
		base.StopControls();

		// The asset is cast to X_FractionAsset. A mounted asset stays a kinematic trigger without
		// gravity, while an unmounted one gets a solid collider and gravity.
		asset._rigidbody.isKinematic = (bool)( (X_FractionAsset)asset ).mountedOnAssetOther;
		asset.Collider.isTrigger = (bool)( (X_FractionAsset)asset ).mountedOnAssetOther;
		asset._rigidbody.useGravity = !(bool)( (X_FractionAsset)asset ).mountedOnAssetOther;

		CharacterController.enabled = false;
		asset._animation.Rebind();
		asset._animation.animator.SetFloat( "Forward", 0f );

		// A dead asset plays the die animation and is held kinematic without gravity, overriding
		// the mount-based settings above.
		if( asset.isDead )
		{
			asset._animation.PlayAnimation( "die" );
			asset._rigidbody.isKinematic = true;
			asset._rigidbody.useGravity = false;
		}
	}

	public override void OnMount()
	{
		asset.transform.localScale = asset.targetScale;
	}

	public override bool CheckControls()
	{
		return base.CheckControls() && (bool)asset.characterAsset;
	}

	public void CharacterControllerMovement( Vector3 _moveDirection, Vector3 moveRotation, float _moveSpeed, Transform rotationBody )
	{
		moveSpeed = _moveSpeed;

		// Impact decays toward zero each frame; at 60 fps the lerp factor is about 0.167, removing
		// roughly 17% of it per frame.
		impactDirection = Vector3.Lerp( impactDirection, Vector3.zero, Time.deltaTime * 10f );

		_moveDirection = _moveDirection.normalized * _moveSpeed;

		if( moveRotation != Vector3.zero )
		{
			// The body faces opposite to the rotation vector; a zero vector leaves the rotation
			// unchanged.
			Quaternion _targetRotation = Quaternion.LookRotation( -moveRotation );

			if( !rotationBody )
			{ rotationBody = asset.transform; }

			rotationBody.rotation = _targetRotation;
		}

		Vector3 _toMove = gravityDirection + _moveDirection + jumpDirection + impactDirection;
		// The sum is scaled by 60 * deltaTime, so the vectors are per-frame amounts at 60 fps; at
		// 30 fps each frame moves twice as far.
		CharacterController.Move( ( _toMove ) * 60f * Time.deltaTime );

		// In the air, gravityDirection.y grows more negative each frame, scaled by the scene's
		// gravity multiplier. Once grounded, fall and jump speeds reset to zero and groundedY
		// records the height.
		if( !CharacterController.isGrounded )
		{
			gravityDirection.y -= GROUNDING_FORCE * Time.deltaTime * game.scene.gravityMultiplier;
		}
		else
		{
			groundedY = asset.transform.position.y;
			gravityDirection.y = 0f;
			jumpDirection.y = 0f;
		}
	}

	public void ApplyJump( float jumpForce )
	{
		// Jump speed is jumpForce / 50 * sqrt(gravityMultiplier); jumpForce 10 with a multiplier
		// of 4 gives 0.2 * 2 = 0.4 upward per 60 fps frame.
		jumpDirection = new Vector3( 0f, jumpForce / 50f * Mathf.Pow( game.scene.gravityMultiplier, 0.5f ), 0f );
	}

	public void ApplyImpact( Vector3 impact )
	{
		// The impact is scaled down by 100000 and then decays in CharacterControllerMovement.
		impactDirection = impact / 100000f;
	}

	public override void OnDead()
	{
		base.OnDead();
		// With the controller disabled, the joystick subclasses skip their forward animation.
		CharacterController.enabled = false;
	}
}
