/*
 * Shows a small floating "+N" or "-N" label that tracks a world target on screen, drifts upward,
 * pops in size and then returns itself to a pool. DoPoinzSmall sets the text and colour, then
 * ShowNotification activates the object and starts two coroutines on the Game object, one for
 * movement and lifetime and one for font size. Initialization must run first, because both
 * coroutines are started through the stored game.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Talnovo;

public class PoinzSmall : NewUICanvasGroup
{
	Game game;

	public Text amount;
	float defaultTextSize = 32;

	public void Initialization (Game game)
	{
		this.game = game;
	}

	public PoinzSmall DoPoinzSmall(int amount, Transform target)
	{
		// Zero falls into the else branch, so it shows as a red "-0".
		if(amount > 0)
		{
			this.amount.color = Color.white;
			this.amount.text = "+"+Mathf.Abs(amount);
		}
		else
		{
			this.amount.color = Color.red;
			this.amount.text = "-"+Mathf.Abs(amount);
		}
		ShowNotification(target);
		return this;
	}

	public PoinzSmall ShowNotification(Transform target, float minScale = 0, float maxScale = 1)
	{
		gameObject.SetActive(true);
		game.StartCoroutine(ShowNotificationRoutine(target));
		game.StartCoroutine(PopupTextRoutine(minScale, maxScale));
		return this;
	}

	public IEnumerator ShowNotificationRoutine(Transform target)
	{
		FadeIn(1);

		transform.position = Core.GetScreenPosition(game.controls.cameras.activeCamera, target);

		float offset = 0;
		float counter = 0;
		// The loop ends after about one second of counted time, or at once when the GUI leaves
		// both play sub-states or the target projects off screen.
		while(counter< 1)
		{
			if(game.gui.guiSubState != GuiSubState.playPlay && game.gui.guiSubState != GuiSubState.editorPlay)
			{
				counter = 1;
			}

			// While the projected position equals Vector2.zero, neither position nor counter
			// changes, so the label waits in place.
			if (Core.GetScreenPosition(game.controls.cameras.activeCamera, target) != Vector2.zero)
			{
				var point = Core.GetScreenPosition(game.controls.cameras.activeCamera, target);

				if (point.x < 0 || point.x > Screen.width || point.y < 0 || point.y > Screen.height)
				{
					counter = 1;
				}

				transform.position = new Vector3(point.x, point.y, 0) + new Vector3(0, offset, 0);

				// The label rises 30 screen units per second, about 30 over a full lifetime.
				offset += Time.deltaTime * 30;

				counter += Time.deltaTime;
			}
			yield return null;
		}
		Remove();
	}

	void Remove()
	{
		game.gui.getPoinzOverlay.PoinzSmallToPool(this);
		FadeOut();
	}

	IEnumerator PopupTextRoutine(float minScale = 0, float maxScale = 1)
	{
		float counter = 0;
		float scale = 0;
		amount.fontSize = 1;
		// The counter advances at three times frame time, so growth lasts about 1/6 second;
		// squaring the scale and adding 1 keeps the font size at least 1.
		while(counter < 0.5f)
		{
			scale = Mathfx.Berp(minScale, maxScale, counter);
			amount.fontSize = Mathf.RoundToInt(defaultTextSize * Mathf.Pow(scale, 2)) + 1;
			counter += Time.deltaTime * 3;
			yield return null;
		}
		scale = maxScale;
		counter = 1;
		// Ends at the default size times maxScale, 32 with the default values that DoPoinzSmall
		// uses.
		amount.fontSize = Mathf.RoundToInt(defaultTextSize * scale);
	}
}
