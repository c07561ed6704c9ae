/*
 * Drives a UI circle marker that follows an equipment holder's on-screen position for the X_Asset
 * it was created for. Each frame Positioning (only while switched on) projects the holder through
 * the main camera and picks a base size. Scaling then eases the transform toward a third of that
 * size, larger and pulsing when activated. Enabling shows the image only in the editor GUI state.
 * Pointer enter and exit act one frame later, swapping ring and filled sprites and setting or
 * clearing the game's activated equipment holder.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

public class EquipmentCircle : Panel
{
	public X_Asset asset { get; set; }

	private Image image;

	private Game game;
	public EquipmentHolder equipmentHolder;
	public Sprite circleRing;
	public Sprite circleFull;
	private bool onOff;
	private bool activated;

	private float lightAlpha = 1f;
	private float alpha = 1f;

	private Vector3 scaledSize;
	private Vector3 targetScale;

	public void Initialization(Game game, X_Asset asset, EquipmentHolder equipmentHolder)
	{
		this.game = game;
		this.asset = asset;
		this.equipmentHolder = equipmentHolder;
		this.image = this.GetComponentInChildren<Image>();
		this.image.sprite = circleRing;
		this.image.color = Color.white;
		this.image.color = new Color(image.color.r, image.color.g, image.color.b, lightAlpha);

		SwitchOnOff(false);
	}

	void Update()
	{
		// Nothing runs until Initialization has set the asset.
		if (asset == null) return;
		// While switched off, scaledSize keeps the last value Positioning computed.
		if (onOff)
		{
			Positioning();
		}
		Scaling();
		Enabling();
	}

	private void Scaling()
	{
		if (!activated)
			this.targetScale = scaledSize;
		else
		{
			// The sine term swings between -0.05 and 0.05, so a base size of 1 gives a target of
			// 1.15 to 1.25, and a drawn scale of about 0.38 to 0.42 after the division by 3.
			float sinusiodeScale = Mathf.Sin(Time.time * 10) / 20;
			this.targetScale = 1.2f * scaledSize + new Vector3(sinusiodeScale, sinusiodeScale, sinusiodeScale);
		}
		// At 60 fps the factor is about 0.33 of the remaining gap per frame; below 20 fps it
		// passes 1 and Lerp clamps, so the scale jumps straight to the target.
		transform.localScale = Vector3.Lerp(transform.localScale, targetScale / 3f, 20f * Time.deltaTime);
	}

	private void Enabling()
	{
		image.enabled = game.gui.guiState == GuiState.editor && onOff;
	}

	bool CheckPositionOnScreen(Vector2 pos)
	{
		// Bounds are strict, so a point exactly on a screen edge counts as off screen.
		return ((pos.x < Screen.width) && (pos.x > 0) && (pos.y > 0) && (pos.y < Screen.height));
	}

	private void Positioning()
	{
		float posScale = 1f;
		var screenPoint = Camera.main.WorldToScreenPoint(this.equipmentHolder.transform.position);
		var screenPos = (Vector2)screenPoint;
		transform.position = screenPos;
		if (CheckPositionOnScreen(screenPos))
		{
			if (equipmentHolder._renderer)
				posScale = game.canvas.scaleFactor;
			else
				posScale = 1f;

			// While some asset is being dragged more than 5 units away from this circle's asset,
			// the circle collapses to zero size.
			if (game.controls.selectAndDrag.DraggedAsset() && Vector3.Distance(asset.transform.position, game.controls.selectAndDrag.DraggedAsset().transform.position) > 5f)
				posScale = 0f;
		}
		else
			posScale = 0f;
		scaledSize = new Vector3(posScale, posScale);
	}

	public void CollideEnter()
	{
	}

	public void CollideExit()
	{
	}

	public void PointerEnter()
	{
		StartCoroutine(this.ActiveDeactiveDelay(true));
	}

	public void PointerExit()
	{
		StartCoroutine(this.ActiveDeactiveDelay(false));
	}

	private IEnumerator ActiveDeactiveDelay(bool onOff)
	{
		// yield return null resumes on the next frame, so the sprite swap and holder update happen
		// one frame after the pointer event.
		yield return null;
		ActivateCircle(onOff);
		if (onOff)
			game.assets.SetActivatedEquipmentHolder(equipmentHolder);

		else
			game.assets.SetActivatedEquipmentHolder(null);
	}

	public void ActivateCircle(bool onOff)
	{
		if (onOff)
		{
			image.sprite = circleFull;
			image.color = Color.white;
			image.color = new Color(image.color.r, image.color.g, image.color.b, alpha);
			activated = true;
		}
		else
		{
			image.sprite = circleRing;
			image.color = Color.white;
			image.color = new Color(image.color.r, image.color.g, image.color.b, lightAlpha);
			activated = false;
		}
	}

	public void SwitchOnOff(bool onOff)
	{
		this.onOff = onOff;

		// Switching on only sets the flag; switching off also zeroes the target scale.
		if (!onOff)
		{
			targetScale = Vector3.zero;
		}
	}
}
