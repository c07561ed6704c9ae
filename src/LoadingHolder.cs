/*
 * Panel with a spinner. StartLoading shows the panel and spins the spinner in a coroutine on the
 * game object; StopLoading ends it and hides both. Needs Initialization first.
 */
using System.Collections;
using UnityEngine;

public class LoadingHolder : Panel {
	Game game;
	
	public LoadingSpinner loadingSpinner;
	
	bool isLoading;
	Coroutine loadingRoutine;

	
	// basic callbacks
	public void Initialization(Game game) {
		this.game = game;
	}


	/// <summary>
	/// Lets callers check whether a load is in progress.
	/// </summary>
	public bool IsLoading() {
		return isLoading;
	}
	
	
	public LoadingHolder StartLoading() {
		Show();
		
		loadingSpinner.Show();
		
		isLoading = true;
		// Stopping the previous routine keeps repeated starts from stacking rotations.
		if (loadingRoutine != null)
			game.StopCoroutine(loadingRoutine);
		
		loadingRoutine = game.StartCoroutine(LoadingSpinnerRoutine());

		return this;
	}

	public LoadingHolder StopLoading() {
		if (loadingRoutine != null)
			game.StopCoroutine(loadingRoutine);
		
		isLoading = false;
		loadingSpinner.Hide();
		
		Hide();

		return this;
	}
	

	IEnumerator LoadingSpinnerRoutine() {
		loadingSpinner.rect.rotation = Quaternion.Euler(0, 0, 0);

		while (isLoading) {
			loadingSpinner.rect.Rotate(0, 0, -100 * Time.deltaTime);
			yield return null;
		}
	}
}
