/*
 * Button component whose press, wired up in Awake after the base setup, only writes a log message.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ResetViewButton : TalnovoButton {

	public InGameMenu inGameMenu;

	protected override void Awake() {
		base.Awake();

		button.onClick.AddListener(() => { Pressed(); });
	}

	public void Pressed() {
		Debug.Log("Reset view!");
	}
}
