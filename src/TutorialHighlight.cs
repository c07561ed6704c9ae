/*
 * Pulses an Image's alpha and scale together on a sine wave, starting from fully transparent.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialHighlight : MonoBehaviour 
{
	Image image;
	Color color;

	float scaleMultiplier = 0.05f;
	float frequency = 4;

	Vector3 initialScale;

	void Awake ()
	{
		image = GetComponent<Image>();
		color = image.color;
		color.a = 0;
		image.color = color;

		initialScale = image.rectTransform.localScale;
	}	

	void Update ()
	{
		// Maps the sine to 0..1; with frequency 4 one pulse lasts about 1.57 s, and the scale
		// grows by at most 0.05.
		float sinValue = 0.5f * (1 + Mathf.Sin (Time.time * frequency));
		
		color.a = sinValue;
		image.color = color;

		image.rectTransform.localScale = initialScale + new Vector3 (scaleMultiplier * sinValue, scaleMultiplier * sinValue, 0);
	}
}
