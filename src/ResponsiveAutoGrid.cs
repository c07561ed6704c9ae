/*
 * Sizes a grid's square cells so that a fixed number of columns fills a source rect's width, with
 * the column count picked by phone or tablet and by portrait or landscape. Initialization must be
 * called first; after that, Update watches the game's orientation and restarts a layout coroutine
 * on each change. The coroutine runs on the Game object, waits until this object is active and the
 * frame has ended, applies the column count and cell size, then invokes the optional callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResponsiveAutoGrid : Panel {

	private Game game;

	public RectTransform sourceWidthRect;
	public int offset;
	private bool isInitialized = false;
	/// <summary>
	/// Starts false, and Initialization does not set it, so in portrait the first Update sees a
	/// change and lays the grid out again.
	/// </summary>
	private bool isPortrait;
	public int columnsPhonePortrait;
	public int columnsPhoneLandscape;
	public int columnsTabletPortrait;
	public int columnsTabletLandscape;
	public bool isPhoneDebug = false;

	private Coroutine onOrientationChangeRoutine;

	public delegate void OnOrientationChangeCallback();
	public OnOrientationChangeCallback onOrientationChangeCallback;

	public GridLayoutGroup gridLayoutGroup;

	public void Initialization(Game game) {
		this.isPhoneDebug = false;
		this.game = game;
		this.OnOrientationChange();
		this.isInitialized = true;
	}

	void Update() {
		if (this.isInitialized && this.isPortrait != this.game.IsPortrait()) {
			this.isPortrait = this.game.IsPortrait();
			this.OnOrientationChange();
		}
	}

	private void OnOrientationChange() {
		// Stopping a pending run means only the latest orientation's layout is applied, so two
		// routines never race.
		if (this.onOrientationChangeRoutine != null) {
			this.game.StopCoroutine(this.onOrientationChangeRoutine);
		}
		this.onOrientationChangeRoutine = this.game.StartCoroutine(this.OnOrientationChangeRoutine());
	}

	private IEnumerator OnOrientationChangeRoutine() {
		// A zero cell size collapses the grid until the new size is computed.
		this.gridLayoutGroup.cellSize = Vector2.zero;

		//Wait for root panel to be active
		while (!this.gameObject.activeInHierarchy) {
			yield return null;
		}

		// Wait for UI elements to be resized
		yield return new WaitForEndOfFrame();

		// Grid layout group properties
		gridLayoutGroup.constraint = GridLayoutGroup.Constraint.FixedColumnCount;

		if (this.game.IsPhone() || this.isPhoneDebug) {
			Debug.Log("[Responsive Auto Grid] Is Phone");
			if (this.game.IsPortrait()) {
				Debug.Log("[Responsive Auto Grid (" + this.gameObject.name + ")] Is Portrait");
				gridLayoutGroup.constraintCount = this.columnsPhonePortrait;
			} else if (this.game.IsLandscape()) {
				Debug.Log("[Responsive Auto Grid (" + this.gameObject.name + ")] Is Landscape");
				gridLayoutGroup.constraintCount = this.columnsPhoneLandscape;
			}
		} else {
			Debug.Log("[Responsive Auto Grid (" + this.gameObject.name + ")] Is Tablet");
			if (this.game.IsPortrait()) {
				Debug.Log("[Responsive Auto Grid (" + this.gameObject.name + ")] Is Portrait");
				gridLayoutGroup.constraintCount = this.columnsTabletPortrait;
			} else if (this.game.IsLandscape()) {
				Debug.Log("[Responsive Auto Grid (" + this.gameObject.name + ")] Is Landscape");
				gridLayoutGroup.constraintCount = this.columnsTabletLandscape;
			}
		}

		// Get width and eliminates spacing
		var targetCellSize = (this.sourceWidthRect.sizeDelta.x + this.offset - (this.gridLayoutGroup.constraintCount - 1f) * this.gridLayoutGroup.spacing.x) / this.gridLayoutGroup.constraintCount;
		// Example: width 1000, offset 0, 3 columns and spacing 20 give (1000 - 2*20)/3 = 320 for
		// each square cell.
		gridLayoutGroup.cellSize = new Vector2(targetCellSize, targetCellSize);

		if (this.onOrientationChangeCallback != null) {
			this.onOrientationChangeCallback();
		}
	}

}
