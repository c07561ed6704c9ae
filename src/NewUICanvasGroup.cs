/*
 * Fades a CanvasGroup's alpha in or out with coroutines run on the Game component, so a fade keeps
 * running even while this object is inactive. A shared fadeCounter from 0 to 1 tracks progress, so
 * a fade started part way continues from the current level instead of restarting. Starting either
 * fade stops the other. Each fade takes its callback at the start and clears the field, then calls
 * it once on completion. Fading out to zero or less also deactivates the object.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof (CanvasGroup))]
public class NewUICanvasGroup : NewUIRect
{
	private Game gameController;

    public CanvasGroup canvasGroup;
    [HideInInspector]
    public float maxAlpha = 1;
    [HideInInspector]
    public float minAlpha = 0;
    /// <summary>
    /// This is the fade length in seconds: the counter moves by deltaTime/0.1 per frame, so going
    /// from 0 to 1 takes about 0.1 s.
    /// </summary>
    protected float fadeSpeed = 0.1f;
    protected object[] parameter;

	[HideInInspector]
	public bool fadeComplete;

	[HideInInspector]
	public Callback callback;
	public delegate void Callback();

	public delegate void FadeInCallback();

	[HideInInspector]
	public FadeInCallback fadeInCallback;

	protected float fadeCounter;

	private Coroutine inRoutine;
	private Coroutine outRoutine;

	protected override void Awake ()
	{
		base.Awake ();
		
		if (gameController == null)
			gameController = GameObject.Find ("_Game").GetComponent<Game> ();
	}

	void OnDestroy ()
	{
		if (inRoutine != null && gameController)
			gameController.StopCoroutine (inRoutine);
		if (outRoutine != null && gameController)
			gameController.StopCoroutine (outRoutine);
	}

	public void FadeIn (float maxAlpha = 1)
	{
		if(gameObject != null) { 
			// An inactive object starts its fade from alpha 0 rather than from whatever alpha it
			// had last.
			if(!gameObject.activeInHierarchy) {
				canvasGroup.alpha = 0;
			}
		}
		Show ();
		
		if (gameController == null)
			gameController = Game.game;
			
		if (inRoutine != null)
			gameController.StopCoroutine (inRoutine);
		if (outRoutine != null)
			gameController.StopCoroutine (outRoutine);

		inRoutine = gameController.StartCoroutine (FadeInRoutine (maxAlpha));
	}

	public void FadeOut (float minAlpha = 0)
	{
		// Packs the target alpha and whether to hide (only when the target is 0 or less) for
		// FadeOutRoutine to read later.
		this.parameter = new object[2] { minAlpha, minAlpha <= 0 };

		if (gameController == null)
			gameController = GameObject.Find ("_Game").GetComponent<Game> ();

		if (outRoutine != null)
			gameController.StopCoroutine (outRoutine);
		if (inRoutine != null)
			gameController.StopCoroutine (inRoutine);

		outRoutine = gameController.StartCoroutine (FadeOutRoutine ());
	}

	protected virtual IEnumerator FadeInRoutine (float maxAlpha = 1)
	{
		// Sets time scale back to 1 so that the deltaTime-driven fade still advances if the game
		// was paused.
		Time.timeScale = 1;
		
		FadeInCallback storedFadeInCallback = fadeInCallback;
		ClearFadeInCallback ();

		fadeComplete = false;
		while (fadeCounter < 1)
		{
			canvasGroup.alpha = Mathfx.Lerp (0, maxAlpha, fadeCounter);
			fadeCounter += Time.deltaTime / fadeSpeed;

			yield return null;
		}

		fadeCounter = 1;
		fadeComplete = true;
		canvasGroup.alpha = (maxAlpha);

		if (storedFadeInCallback != null)
		{
			print ("Callback: " + storedFadeInCallback);
			storedFadeInCallback ();
		}

	}

	protected virtual IEnumerator FadeOutRoutine ()
	{
		Time.timeScale = 1;
		
		Callback storedCallback = callback;
		ClearCallback();

		fadeComplete = false;

		float minAlpha = (float)parameter[0];
		bool hide = (bool)parameter[1];

		while (fadeCounter > 0)
		{
			// As the counter falls, alpha is interpolated between minAlpha and 1, not from the
			// maxAlpha the fade in reached.
			canvasGroup.alpha = Mathfx.Lerp (minAlpha, 1, fadeCounter);
			fadeCounter -= Time.deltaTime / fadeSpeed;

			yield return null;
		}

		fadeCounter = 0;
		
		canvasGroup.alpha = minAlpha;
		if (hide) Hide ();
		
		fadeComplete = true;

		if (storedCallback != null)
			storedCallback();
	}

	public void FadeToggle (float maxAlpha = 1)
	{
		if (!gameObject.activeSelf)
		{
			toggle = true;
			FadeIn (maxAlpha);
		}
		else
		{
			toggle = false;
			FadeOut ();
		}
	}

	public void ClearCallback ()
	{
		callback = null;
	}

	public void ClearFadeInCallback ()
	{
		fadeInCallback = null;
	}

	public void FadeOutAndHide ()
	{
		canvasGroup.alpha = 0;
		gameObject.SetActive (false);
	}

	public void FadeInAndShow ()
	{
		gameObject.SetActive (true);
		canvasGroup.alpha = 1;
	}

	public void SetAlpha (float value)
	{
		canvasGroup.alpha = value;
	}

	public NewUICanvasGroup BlockRaycasts (bool block = true)
	{
		canvasGroup.blocksRaycasts = block;
		return this;
	}

	public void ResetAllCoroutines ()
	{
		fadeCounter = 0;
		// This stops only coroutines on this component; fades run on the Game component and are
		// not stopped here.
		StopAllCoroutines ();
	}
	
	public NewUICanvasGroup Fade (bool onOff) 
	{
		if (onOff)
		{
			FadeIn (1);
		}
		else
		{
			FadeOut (0);
		}
	
		return this;
	}
}
