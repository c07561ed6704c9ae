/*
 * Drives a car asset through its RCC car controller while the player controls it, and ties that to
 * the in-game timer and score. Starting controls resumes the timer, switches to the car camera and
 * starts the engine. Stopping controls, or restoring a snapshot, pauses the timer and briefly
 * freezes the car's rigidbody. Each frame, while this asset is the current player asset, a point
 * is deducted every 0.1 s and failure is called once the timer drops below zero. Initialization
 * must run first, since it caches the controller and the drag value that the hard stop restores.
 */
using UnityEngine;
using System.Collections;

public class X_Controls_Car : X_Controls
{
	/// <summary>
	/// Static and readonly, so every car shares one wait object instead of allocating a new one for
	/// each hard stop.
	/// </summary>
	private static readonly WaitForSeconds HARD_STOP_DELAY = new WaitForSeconds( 0.5f );

	RCC_CarControllerV3 carController;
	float seconds;

	/// <summary>
	/// Drag as read at Initialization; HardstopCar sets drag to infinity and writes this value back
	/// after the delay.
	/// </summary>
	float assetDefaultDrag;

	public override void Initialization( Game _game, X_Asset _asset )
	{
		base.Initialization( _game, _asset );

		carController = _asset.GetComponent<RCC_CarControllerV3>();

		assetDefaultDrag = _asset._rigidbody.drag;

		// The asset may have no RCC controller, so every use of carController in this class is
		// guarded by this Unity object truth check.
		if( carController )
		{
			carController.StopControls(); // Resets values to default
		}
	}

	public override void OnSubStateChangeSpecific( GuiSubState _subState )
	{
		base.OnSubStateChangeSpecific( _subState );

		// Play substates start the timer and editor-active or pause stop it; any other substate
		// leaves the timer untouched.
		if( _subState == GuiSubState.editorPlay || _subState == GuiSubState.playPlay )
		{
			game.gui.guiPlay.guiIngame.StartTimer();
		}
		if( _subState == GuiSubState.editorActive || _subState == GuiSubState.playPause )
		{
			game.gui.guiPlay.guiIngame.StopTimer();
		}
	}

	public override void StartControls()
	{
		base.StartControls();
		game.gui.guiPlay.guiIngame.ResumeTimer();
		StartCarMode();
	}

	public override void StopControls()
	{
		base.StopControls();
		game.gui.guiPlay.guiIngame.PauseTimer();
		StopCarMode();
	}

	private void Update()
	{
		CountSeconds();
	}

	public override void ControlsPlaymode()
	{
		// NA
	}

	public override void OnRestoreSnapshot()
	{
		StopCarMode();
	}

	void StartCarMode()
	{
		game.controls.cameras.ChangeCamera( CameraType.Car );
		if( carController )
		{
			carController.OnGetCars();
			carController.StartControls();
			game.controls.cameras.playerCameraCar._playerCar = asset.transform;
			game.controls.cameras.playerCameraCar._playerCar.transform.position = asset.transform.position;
			// The engine start and the 100-point bonus happen only when the engine was off, so
			// re-entering a running car gives no second bonus; seconds resets so the 0.1 s penalty
			// counts from here.
			if( !carController.engineRunning )
			{
				carController.KillOrStartEngine();
				game.gui.guiPlay.guiIngame.Score( 100f ); // Score for using a car.
				seconds = 0f;
			}
		}
	}

	void StopCarMode()
	{
		// In a victory substate the hard stop is skipped and the car keeps its motion.
		if( game.gui.guiSubState != GuiSubState.playVictory && game.gui.guiSubState != GuiSubState.editorVictory )
		{
			game.StartCoroutine( HardstopCar() );
		}

		if( carController )
		{
			carController.StopControls();
		}

		// Clears the pressed flag on every RCC UI button under the car controls, so no button
		// stays held into the next session.
		RCC_UIController[] RCCUIControllers = game.controls.gameplayControls.GetCarControls().GetComponentsInChildren<RCC_UIController>();
		foreach( RCC_UIController RCCUIController in RCCUIControllers )
		{
			RCCUIController.pressing = false;
		}
	}

	/// <summary>
	/// Zeroes both velocities, makes the body kinematic with infinite drag, waits HARD_STOP_DELAY
	/// (0.5 s), then restores the saved drag and dynamic physics; it is started on game, not on
	/// this component.
	/// </summary>
	private IEnumerator HardstopCar()
	{
		asset._rigidbody.velocity = Vector3.zero;
		asset._rigidbody.angularVelocity = Vector3.zero;
		asset._rigidbody.isKinematic = true;
		asset._rigidbody.drag = float.PositiveInfinity;
		yield return HARD_STOP_DELAY;
		asset._rigidbody.drag = assetDefaultDrag;
		asset._rigidbody.isKinematic = false;
	}

	void CountSeconds()
	{
		// When the player has switched to another asset, only the timer is paused; failure and
		// score are not checked.
		bool _hasChangedCars = asset != game.assets.currentPlayerAsset;
		if( _hasChangedCars )
		{
			game.gui.guiPlay.guiIngame.PauseTimer();
		}
		else if( asset == game.assets.currentPlayerAsset )
		{
			CheckFail();
			seconds += Time.deltaTime;
			// At 60 fps deltaTime is about 0.0167, so seconds passes 0.1 after six frames, one
			// point is deducted and the counter restarts at zero, dropping any leftover time.
			if( seconds >= 0.1f )
			{
				game.gui.guiPlay.guiIngame.Score( -1f ); // Score for managing a car.
				seconds = 0f;
			}
		}
	}

	public void CheckFail()
	{
		// The timer is clamped to zero and stopped before failure is called.
		if( game.gui.guiPlay.guiIngame.timer < 0 )
		{
			game.gui.guiPlay.guiIngame.timer = 0f;
			game.gui.guiPlay.guiIngame.StopTimer();
			game.gui.CallFailure();
		}
	}
}
