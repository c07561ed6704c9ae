/*
 * Panel with a spinner for grid loading. StartLoading shows the panel and spins the spinner in a
 * coroutine on the game object; StopLoading hides both. Initialization must set game first.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Shows a loading spinner when our display grid has to load items.
/// </summary>
public class LoadingGrid : Panel {
	Game game;
	
	public LoadingSpinner loadingSpinner;
	
	bool isLoading;
	Coroutine loadingRoutine;
	

	// basic callbacks
	public void Initialization(Game game) {
		this.game = game;
	}
	
	
	/// <summary>
	/// Stops any earlier spin routine, so repeated starts never run two.
	/// </summary>
	public LoadingGrid StartLoading() {
		Show();
		
		loadingSpinner.Show();
		
		isLoading = true;
		if (loadingRoutine != null)
			game.StopCoroutine(loadingRoutine);
		
		loadingRoutine = game.StartCoroutine(LoadingSpinnerRoutine());

		return this;
	}

	public LoadingGrid StopLoading() {
		Hide();
		
		if (loadingRoutine != null)
			game.StopCoroutine(loadingRoutine);
		
		isLoading = false;
		loadingSpinner.Hide();

		return this;
	}
	

	IEnumerator LoadingSpinnerRoutine() {
		loadingSpinner.rect.rotation = Quaternion.Euler(0, 0, 0);

		// Turns 100 degrees per second clockwise until isLoading is false.
		while (isLoading) {
			loadingSpinner.rect.Rotate(0, 0, -100 * Time.deltaTime);
			yield return null;
		}
	}
}
