/*
 * Base for joystick-driven character controls, adding attacks and jumps on top of
 * CharacterController movement. Attacking starts an attack only from Idle and runs a coroutine
 * that plays the attack clip, waits on the animator's normalizedTime and restarts itself while
 * attack is pressed. normalizedMaxTime, startNextAttackCycle and hasAttackedOnce are shared
 * between Attacking, Jump and that coroutine. StartControls locks attacking, so the first attack
 * press after taking control is consumed. StopControls stops the coroutines and re-enables camera
 * touch control.
 */
using UnityEngine;
using System.Collections;
using Talnovo.Ai;

/// <summary>
/// Base class for joystick character controls
/// </summary>
public class X_Controls_Joystick : X_Controls_CharacterController
{
	bool startNextAttackCycle;
	bool hasAttackedOnce;
	float normalizedMaxTime;
	bool isAttackLocked;

	// Attack with character animation
	public ControlsInterfaceJoystick controlsInterfaceJoystick { get; set; }

	public override void Initialization( Game _game, X_Asset _asset )
	{
		base.Initialization( _game, _asset );

		controlsInterfaceJoystick = ControlsInterface.GetComponent<ControlsInterfaceJoystick>();

		isAttackLocked = false;
	}

	// Called from animator
	public void ResetVelocity()
	{
		asset._rigidbody.velocity = Vector3.zero;
	}

	public override void StartControls()
	{
		base.StartControls();

		// Camera touch control is off while these controls are active; StopControls turns it back
		// on.
		game.controls.talnovoTouchController.cameraTouchController.enabled = false;

		isAttackLocked = true;

		X_CharacterAsset _characterAsset = ( asset as X_CharacterAsset );

		// The animation reset applies only to X_CharacterAsset; other assets skip it.
		_characterAsset?.HardResetAnimation();
	}

	public override void StopControls()
	{
		base.StopControls();

		game.controls.talnovoTouchController.cameraTouchController.enabled = true;

		// Ends any running attack coroutine, so it cannot switch the character to idle after
		// control has ended.
		StopAllCoroutines();
	}

	public override void ControlsPlaymode()
	{
		ControlsAttacking();
	}

	protected void ControlsAttacking()
	{
		if( controlsInterfaceJoystick.AttackButtonDown )
		{
			Attacking();
		}
	}

	protected void Attacking()
	{
		if( asset.characterAsset && !isAttackLocked )
		{
			if( asset.characterAsset.Behavior.actionState == ActionState.Idle )
			{
				asset.characterAsset.Behavior.GoAttackWithoutAnimationSwitch();
				// A fresh attack waits for one clip length (normalizedTime 1), with no chained
				// cycle yet.
				normalizedMaxTime = 1f;
				hasAttackedOnce = false;
				startNextAttackCycle = false;

				StartCoroutine( BackToIdleAfterAttackClipIsOver() );

				// Only the owning client sends the attack over the network.
				if( asset.networking.isMine )
				{
					asset.networking.syncAttack.GoAttack();
				}
			}
		}

		// The lock is cleared even when no attack started, so the press that met the lock starts
		// nothing.
		if( isAttackLocked )
		{
			isAttackLocked = false;
		}
	}

	public virtual void Jump()
	{
		// Over an attack the jump animation is not played, but the jump force below still applies.
		if( asset.characterAsset._animation.getCurrentAnimationName() != AnimPreset.attack )
		{
			asset._animation.PlayAnimation( AnimPreset.jump );
		}

		normalizedMaxTime = 1f;

		// Every CharacterController control in the asset's hierarchy, including this one, receives
		// the jump.
		X_Controls_CharacterController[] _controlsCC = asset.GetComponentsInChildren<X_Controls_CharacterController>();
		foreach( X_Controls_CharacterController _controlCC in _controlsCC )
		{
			_controlCC.ApplyJump( asset.characterAsset.JumpPower );
		}

		// The jump is synced only outside the editor and only by the owning client.
		if( Game.game.gui.guiState != GuiState.editor )
		if( asset.networking && asset.networking.isMine )
		{
			asset.networking.syncAnimation?.Jump();
		}
	}

	IEnumerator BackToIdleAfterAttackClipIsOver()
	{
		Animator anim = asset.characterAsset._animation.animator;
		string previousState = asset.characterAsset._animation.getCurrentAnimationName();
		int previousNameHash = anim.GetCurrentAnimatorStateInfo( 0 ).shortNameHash;

		asset.characterAsset._animation.PlayAttackAnimation();

		string currentState = asset.characterAsset._animation.getCurrentAnimationName();
		// If PlayAttackAnimation changed the state, the coroutine waits until the animator leaves
		// the previous state's hash before it reads normalizedTime.
		if( previousState != currentState )
		{
			while( anim.GetCurrentAnimatorStateInfo( 0 ).shortNameHash == previousNameHash )
			{
				yield return null;
			}
			normalizedMaxTime = 1f;
		}

		// Waits one more frame before reading the animator's normalizedTime for the attack.
		yield return null;

		// normalizedTime counts loops: 1 ends the first play and 2 ends a second. A press during
		// the clip queues another cycle.
		while( anim.GetCurrentAnimatorStateInfo( 0 ).normalizedTime < normalizedMaxTime )
		{
			// Is attack still pressed?
			if( !startNextAttackCycle )
			{
				if( controlsInterfaceJoystick.AttackButtonDown )
				{
					startNextAttackCycle = true;
				}
			}

			// Only allow two clips
			if( hasAttackedOnce )
			{
				if( !controlsInterfaceJoystick.AttackButtonDown )
				{
					asset.characterAsset._animation.Rebind();
					asset.characterAsset.Behavior.GoIdle();
					yield break;
				}
			}

			yield return null;
		}

		// At the end, a queued press raises the target by one loop (1 to 2) and sets
		// hasAttackedOnce, while a held button alone restarts with the same target. Either way, a
		// new coroutine takes over and this one ends.
		if( controlsInterfaceJoystick.AttackButtonDown || startNextAttackCycle )
		{
			if( startNextAttackCycle )
			{
				startNextAttackCycle = false;
				normalizedMaxTime = normalizedMaxTime + 1;
				hasAttackedOnce = true;
			}

			StartCoroutine( BackToIdleAfterAttackClipIsOver() );
		}
		else
		{
			asset.characterAsset._animation.Rebind();
			asset.characterAsset.Behavior.GoIdle();
		}
	}
}
