/*
 * Settings panel on a faded canvas group; the shadow toggle switches global quality between
 * hard-only shadows and none.
 */
using UnityEngine;

[RequireComponent(typeof(NewUICanvasGroup))]
public class InGameSettings : MonoBehaviour {
	public PauseMenu pauseMenu;


	public void ToggleRealtimeShadows(bool toggle) {
		QualitySettings.shadows = toggle ? ShadowQuality.HardOnly : ShadowQuality.Disable;
	}
	
	public void ShowSettings() {
		GetComponent<NewUICanvasGroup>().FadeInAndShow();
	}

	public void HideSettings() {
		GetComponent<NewUICanvasGroup>().FadeOut(0f);
	}
}
