/*
 * Draws an expanding, fading pulse that follows a target, either a UI transform or a 3D transform
 * projected through the editor camera. StartHighlight can retarget a running pulse without
 * restarting it. The coroutine runs on the Game object and repeats one-second pulses until
 * StopHighlight or a lost target ends it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ButtonHighlight : MonoBehaviour
{
	Game game;

	[HideInInspector]
	public bool isActive;

	bool highlight;
	public Image image;
	Color initialColor;
	Coroutine highlightRoutine;
	Transform target;
	bool isTarget3D;

	public void Initialization(Game game)
	{
		this.game = game;
		initialColor = image.color;
	}

	public ButtonHighlight StartHighlight(Transform target, bool isTarget3D = false)
	{
		this.isTarget3D = isTarget3D;
		this.target = target;

		if (!highlight)
		{
			gameObject.SetActive(true);
			highlight = true;

			if (highlightRoutine != null)
			{
				game.StopCoroutine(highlightRoutine);
			}

			highlightRoutine = game.StartCoroutine(HighlightRoutine());
		}

		return this;
	}

	public ButtonHighlight StopHighlight()
	{
		if (highlight)
		{
			if (highlightRoutine != null)
			{
				game.StopCoroutine(highlightRoutine);
			}

			// Only hides the image by zeroing alpha; the object stays active until the next
			// StartHighlight.
			initialColor.a = 0;
			image.color = initialColor;

			highlight = false;
		}

		return this;
	}

	IEnumerator HighlightRoutine()
	{
		while (highlight && target != null)
		{
			float counter = 0;

			while (counter < 1.0 && target != null)
			{
				if (!isTarget3D)
				{
					transform.position = target.position;
				}
				else
				{
					transform.position = game.controls.cameras.editorCamera.mainCamera.GetComponent<Camera>().WorldToScreenPoint(target.position);
				}

				float scaleValue = Mathfx.Sinerp(1, 2, counter);
				initialColor.a = Mathfx.Sinerp(1, 0, counter);

				transform.localScale = new Vector3(scaleValue, scaleValue, scaleValue);
				image.color = initialColor;
				// counter grows by frame time, so each pulse lasts about one second.
				counter += Time.deltaTime;

				yield return null;
			}
		}

		gameObject.SetActive(false);
		target = null;
		highlight = false;
	}
}
