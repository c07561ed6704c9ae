/*
 * Tints an Image by multiplying the colour it had at Awake with a colour blended from white toward
 * a target. The blend is animated by coroutines started by name on this component. Both routines
 * share one counter, so a fade in and a fade out can reverse from the current blend. On an
 * inactive object these calls only store the target and duration.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class NewUIImage : NewUICanvasGroup 
{
	public Image image;
	[HideInInspector]
	public Color normalColor = Color.white;
	private Color targetColor = Color.white;
	
	private float duration;

	protected override void Awake () 
	{
		base.Awake ();

		if (image == null)
		{
			image = GetComponent<Image>();	
		}
		normalColor = image.color;
	}

	public override void Start ()
	{
		base.Start ();
	}

	private float counter;
	
	public void ColorFadeIn (Color color = new Color(), float time = 0)
	{
		if (gameObject.activeInHierarchy) 
		{
			StopCoroutine ("ColorFadeInRoutine");
			StopCoroutine ("ColorFadeOutRoutine");
		}
		targetColor = color;
		duration = time;
		if (gameObject.activeInHierarchy) 
		{
			StartCoroutine ("ColorFadeInRoutine");
		}
	}
	
	public void ColorFadeOut (float time = 0)
	{
		if (gameObject.activeInHierarchy) 
		{
			StopCoroutine ("ColorFadeInRoutine");
			StopCoroutine ("ColorFadeOutRoutine");
		}
		duration = time;
		if (gameObject.activeInHierarchy) 
		{
			StartCoroutine ("ColorFadeOutRoutine");
		}
	}
	
	private IEnumerator ColorFadeInRoutine ()
	{
		Color newColor = Color.white;
		
		while (counter < 1)
		{
			newColor = Color.Lerp (Color.white, targetColor, counter);
			// The counter advances by frame time over duration; with a zero duration the step is
			// infinite, so the fade ends after one frame.
			counter += Time.smoothDeltaTime / duration;
			
			image.color = normalColor * newColor;
			
			yield return null;
		}
		
		counter = 1;
		newColor = Color.Lerp (Color.white, targetColor, 1);
		
		image.color = normalColor * newColor;
	}

	private IEnumerator ColorFadeOutRoutine ()
	{
		Color newColor = Color.white;

		while (counter > 0)
		{
			// Blends back from the targetColor stored by the last ColorFadeIn toward white.
			newColor = Color.Lerp (Color.white, targetColor, counter);
			counter -= Time.smoothDeltaTime / duration;

			image.color = normalColor * newColor;

			yield return null;
		}

		counter = 0;
		newColor = Color.Lerp (Color.white, targetColor, 0);

		image.color = normalColor * newColor;
	}
	
	public void SetImage (Sprite sprite)
	{
		image.sprite = sprite;
	}
}
