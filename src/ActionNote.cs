/*
 * Shows a pulsing on-screen marker over an asset the current player can act on, and forwards a
 * press to that player. After Initialization, Update destroys the marker once its asset is gone.
 * Otherwise Displaying sets a target scale each frame and Scale eases the visual toward it, so
 * showing grows in smoothly while hiding is instant.
 */
using UnityEngine;
using UnityEngine.UI;


public class ActionNote : MonoBehaviour
{
	public GameObject visual;

	Game game;
	X_Asset asset;
	X_FractionAsset fractionAsset;
	Renderer assetRenderer;
	public Image button;
	public Image innerButton;
	public Image arrow;
	
	public Sprite spriteRing;
	public Sprite spriteArrowMount;
	public Sprite spriteDialogue;
	
	X_FractionAsset playerFractionAsset;
	PlayerAction playerAction;

	Vector3 targetScale;
	Vector3 startScale;

	public void Initialization(Game game, X_Asset asset, PlayerAction playerAction)
	{
		this.game = game;
		this.asset = asset;
		this.playerAction = playerAction;
		// Null when the asset is not an X_FractionAsset; Displaying then skips the fractionAsset
		// checks.
		fractionAsset = asset as X_FractionAsset;
		InitializeTypes();
		// This is read before the scale is zeroed below; otherwise the shown size would be stored
		// as zero and the marker could never appear.
		startScale = visual.transform.localScale;

		targetScale = Vector3.zero;
		visual.transform.localScale = Vector3.zero;

		assetRenderer = asset.GetComponentInChildren<Renderer>();
	}

	public void InitializeTypes()
	{
		// Dismount keeps the prefab's own image setup. A Mount note requests the Dismount helper,
		// which ActionNotes creates only once per action type.
		if (playerAction.actionType == PlayerAction.ActionType.Dismount)
		{
			return;
		}

		button.enabled = true;
		arrow.enabled = true;
		button.sprite = spriteRing;
		innerButton.enabled = false;

		if (playerAction.actionType == PlayerAction.ActionType.Mount)
		{
			arrow.sprite = spriteArrowMount;
			game.gui.interactives.actionNotes.AddActionNoteHelper(
				game.gui.interactives.actionNotes.actionNoteHelper_DismountPrefab,
				PlayerAction.ActionType.Mount);
		}

		if (playerAction.actionType == PlayerAction.ActionType.Dialogue)
		{
			arrow.sprite = spriteDialogue;
		}
	}

	private void Update()
	{
		if (asset == null)
		{
			Destroy(gameObject);
			return;
		}

		Displaying();

		Pulsate();
		Scale();
	}

	private void Displaying()
	{
		if (game.gui.guiSubState != GuiSubState.playPlay && game.gui.guiSubState != GuiSubState.editorPlay)
		{
			SetHide();
			return;
		}

		if (asset.isSmalledDown)
		{
			SetHide();
			return;
		}

		if (asset.isDead || (fractionAsset != null && (fractionAsset.isPlayable || fractionAsset.IsMountedByOther() || fractionAsset.IsMountedOnOther())))
		{
			SetHide();
			return;
		}

		// Keeps the last known player. The equality check below stops a stale cached player from
		// showing the marker when no player is current.
		if (game.assets.currentPlayerAsset != null)
		{
			playerFractionAsset = game.assets.currentPlayerAsset;
		}

		if (playerFractionAsset != null && playerFractionAsset.HasPlayerAction(PlayerAction.ActionType.Mount))
		{
			SetHide();
			return;
		}

		if (playerFractionAsset != null && asset.anatomy.GetBoundsDistance(playerFractionAsset) < 2f && playerFractionAsset == game.assets.currentPlayerAsset && asset != game.assets.currentPlayerAsset)
		{
			SetVisible();
		}
		else
		{
			SetHide();
		}
	}

	private void SetVisible()
	{
		targetScale = startScale;
		// Takes the asset's horizontal position at its body-centre height and converts it to
		// screen coordinates with the active camera.
		Vector3 worldPosition = new Vector3(asset.transform.position.x, asset.anatomy.bodyCenter.position.y, asset.transform.position.z);
		if (game.controls.cameras.activeCamera)
		{
			transform.position = game.controls.cameras.activeCamera.WorldToScreenPoint(worldPosition);
		}
	}

	private void SetHide()
	{
		targetScale = Vector3.zero;
		visual.transform.localScale = Vector3.zero;
	}

	private void Scale()
	{
		// At 60 fps the lerp factor is about 0.42, so each frame closes about 0.42 of the
		// remaining gap. A missing or off-screen renderer forces zero.
		visual.transform.localScale = assetRenderer != null && assetRenderer.isVisible ? Vector3.Lerp(visual.transform.localScale, targetScale, Time.deltaTime * 25f) : Vector3.zero;
	}

	private void Pulsate()
	{
		float pulseScale = 1f;
		float sinScale = Mathf.Sin(Time.time * 10);
		// The sine swings between -1 and 1, so the scale runs between 0.88 and 0.92.
		pulseScale = 0.9f + (sinScale / 50);

		button.transform.localScale = new Vector3(pulseScale, pulseScale, pulseScale);
		arrow.transform.localScale = new Vector3(pulseScale, pulseScale, pulseScale);
	}

	public void OnPressed()
	{
		X_FractionAsset xFractionAsset = asset as X_FractionAsset;

		if (xFractionAsset == null)
		{
			return;
		}

		// Unity's bool test is false for a null or destroyed player asset.
		if (playerFractionAsset)
		{
			playerFractionAsset.DoInteractiveAction(playerAction.actionType, xFractionAsset);
		}
	}
}
