/*
 * On Awake, wires the button so that a click disables it and shows the alert overlay, reset and
 * given this button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class RemoveAssetButton : MonoBehaviour
{
	public Button button;
	public AlertOverlay alert;

	void Awake()
	{
		button.onClick.AddListener(()=>
		{
			button.interactable = false;
			alert.Reset().SetCallingButton(button).FadeIn();
		});
	}
}
