using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// LoadingButton offers different methods and functions to display a spinning animation to
/// users of our various Talnovo platforms. This is used on most buttons to show progress
/// on buttons that e.g upload and need to wait until progress and status has been set.
/// </summary>
public class LoadingButton : TalnovoButton {
	// definition
	public NewUIText buttonLabel;
	public Image buttonIcon;
	public LoadingSpinner loadingSpinner;

	
	// helpers
	bool isLoading;
	/// <summary>
	/// Runs on the game object, so stopping it needs the same object.
	/// </summary>
	Coroutine loadingRoutine;


	public LoadingButton StartLoading() {
		// Disabled while loading so repeated clicks cannot start duplicate requests.
		button.interactable = false;
		
		buttonLabel.Hide();
		if (buttonIcon != null)
			buttonIcon.gameObject.SetActive(false);
		
		loadingSpinner.Show();
		
		isLoading = true;
		// Stops any earlier spinner routine so two do not rotate at once.
		if (loadingRoutine != null)
			game.StopCoroutine(loadingRoutine);
		
		
		loadingRoutine = game.StartCoroutine(LoadingSpinnerRoutine());

		return this;
	}

	public LoadingButton StopLoading() {
		if (loadingRoutine != null)
			game.StopCoroutine(loadingRoutine);
		
		
		isLoading = false;
		loadingSpinner.Hide();
		
		buttonLabel.Show();
		if (buttonIcon != null)
			buttonIcon.gameObject.SetActive(true);

		button.interactable = true;
		
		return this;
	}

	
	// routines
	IEnumerator LoadingSpinnerRoutine() {
		loadingSpinner.rect.rotation = Quaternion.Euler(0, 0, 0);

		while (isLoading) {
			// Turns clockwise at 100 degrees per second.
			loadingSpinner.rect.Rotate(0, 0, -100 * Time.deltaTime);
			
			yield return null;
		}
	}
}
