/*
 * A trash target shown while an asset is dragged in the editor; releasing the pointer while it is
 * active removes the last dragged asset. StartDragging and StopDragging toggle visibility,
 * PointerEnter and PointerExit set the active flag and swap the sprite, and Update eases the scale
 * toward its target and checks for release each frame. Initialization must run first, since it
 * records the start scale and hides the button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RemoveButton : MonoBehaviour
{
	Game game;

	bool active;

	public Image image;
	public Sprite spriteActive;
	public Sprite spriteDefault;

	Vector3 startScale;
	Vector3 targetScale;
	bool visible;

	public void Initialization(Game game)
	{
		this.game = game;
		startScale = transform.localScale;
		targetScale = Vector3.zero;
		transform.localScale = Vector3.zero;
	}

	public void RemoveAsset()
	{
		if(game.controls.selectAndDrag.LastDraggedAsset == null)
		{
			return;
		}

		game.assets.RemoveAsset(game.controls.selectAndDrag.LastDraggedAsset);
	}

	void Update()
	{
		Scaling();
		Controls();
	}

	void Scaling()
	{
		// While hovered, the button pulses around 1.2 times its start scale, by up to 0.05 on each
		// axis.
		if (active && visible)
		{
			var pt = Mathf.Sin(Time.time * 10) / 20;
			targetScale = 1.2f * startScale + new Vector3(pt, pt, pt);
		}

		if(!active && visible)
		{
			targetScale = startScale;
		}

		if (!visible)
		{
			targetScale = Vector3.zero;
		}

		// The lerp factor is 10 times frame time, so at 60 fps about a sixth of the remaining gap
		// closes each frame.
		transform.localScale = Vector3.Lerp(transform.localScale, targetScale, 10 * Time.deltaTime);
	}

	void Controls()
	{
		// Desktop controls use release of mouse button 0; otherwise only the first touch ending
		// counts.
		if (game && game.controls.useDesktopControls)
		{
			if (Input.GetMouseButtonUp(0))
			{
				ReleasePointer();
			}
		}
		else if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				ReleasePointer();
			}
		}
	}

	public void StartDragging()
	{
		// Resets the sprite and clears the hover state, so each drag starts out not active.
		PointerExit();
		targetScale = startScale;
		visible = true;
	}
	public void StopDragging()
	{
		targetScale = Vector3.zero;
		visible = false;
	}
	public void PointerEnter()
	{
		active = true;
		image.sprite = spriteActive;
		if (game.controls.selectAndDrag.DraggedAsset())
		{
			game.controls.selectAndDrag.DraggedAsset().SmallAssetDown(true);
		}
		game.gui.guiEditor.editorButtons.touchGizmos.PointerEnterTrash();
	}

	public void PointerExit()
	{
		// Active is cleared only after 0.1 s, so a release in that window after leaving still
		// removes the asset.
		game.StartCoroutine(PointerExitDelay());
		image.sprite = spriteDefault;
		if (game.controls.selectAndDrag.DraggedAsset())
		{
			game.controls.selectAndDrag.DraggedAsset().SmallAssetDown(false);
		}
		game.gui.guiEditor.editorButtons.touchGizmos.PointerExitTrash();
	}

	IEnumerator PointerExitDelay()
	{
		yield return new WaitForSeconds(0.1f);
		active = false;
	}

	public void ReleasePointer()
	{
		if (active)
		{
			RemoveAsset();
		}
	}
}
