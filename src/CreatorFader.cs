/*
 * Fades a CanvasGroup in or out with a coroutine that runs on the Game object passed to
 * Initialization, so Initialization must be called first. Starting either fade stops the one in
 * progress, and that fade's callback is then dropped. A finished fade invokes its callback and
 * clears fadeRoutine.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;

public class CreatorFader : MonoBehaviour 
{
	private Game game;
	public CanvasGroup canvasGroup;
	private IEnumerator fadeRoutine;

	public void Initialization(Game game)
	{
		this.game = game;
	}

	public void FadeIn(UnityAction callback = null)
	{
		if(fadeRoutine != null)
			game.StopCoroutine (fadeRoutine);
		
		fadeRoutine = FadeRoutine ("in", callback);
		game.StartCoroutine (fadeRoutine);
	}

	public void FadeOut(UnityAction callback = null)
	{
		if(fadeRoutine != null)
			game.StopCoroutine (fadeRoutine);

		fadeRoutine = FadeRoutine ("out", callback);
		game.StartCoroutine (fadeRoutine);
	}

	private IEnumerator FadeRoutine(string type, UnityAction callback)
	{
		// A fade-in always restarts from alpha 0, while a fade-out continues from the current
		// alpha.
		float targetAlpha = type.Equals("out") ? canvasGroup.alpha : 0f;
		canvasGroup.alpha = targetAlpha;
		gameObject.SetActive (true);
		if(type.Equals("in"))
		{
			gameObject.SetActive (true);
			while(canvasGroup.alpha < 1f)
			{
				// At 5 alpha per second, a full fade takes about 0.2 seconds.
				targetAlpha += Time.deltaTime * 5f;
				canvasGroup.alpha = targetAlpha;
				yield return null;
			}
			canvasGroup.alpha = 1f;
		}

		else if(type.Equals("out"))
		{
			while(canvasGroup.alpha > 0f)
			{
				targetAlpha -= Time.deltaTime * 5f;
				canvasGroup.alpha = targetAlpha;
				yield return null;
			}

			canvasGroup.alpha = 0f;
			// The coroutine keeps running after this deactivation because game owns it, not this
			// component.
			gameObject.SetActive (false);
		}

		if(callback != null)
			callback.Invoke ();
		
		fadeRoutine = null;
	}
}
