/*
 * Holds the input-related components and starts them in one Initialization pass, giving each the
 * shared Game. It also turns named Unity layers into static layer indices and bit masks that other
 * classes read. Initialization takes the desktop-controls flag from the game's mouse/touch switch
 * and resolves the layers before any subcomponent starts. It then adds the objects tagged
 * "NonEditorUi" to the list that IsNonEditorUiActive checks. Substate changes go only to the
 * cameras.
 */
using System.Collections.Generic;
using Talnovo.Input;
using UnityEngine;

public class Controls : MonoBehaviour
{
	// used components
	public InputController inputController;
	public SelectAndDrag selectAndDrag;
	public TalnovoTouchController talnovoTouchController;
	public Grid grid;
	public GameplayControls gameplayControls;
	public GameMechanics gameMechanics;
	public Cameras cameras;
	public CursorController cursor;
	/// <summary>
	/// These static masks stay zero until SetupLayers runs, and a raycast given a zero mask hits
	/// nothing.
	/// </summary>
	public static LayerMask AssetLayerMask;
	public static LayerMask GroundLayerMask;
	public static LayerMask AssetDragLayerMask;
	public static LayerMask GroundAndAssetLayerMask;
	public static LayerMask ProjectileLayerMask;

	#region LayerHandling
	public static int AssetLayer;
	public static int AssetDragLayer;
	public static int GroundLayer;
	public static int PortraitLayer;
	public static int SlingshotLayer;
	public static int ProjectileLayer;
	#endregion

	#region definition

	public bool useDesktopControls { get; set; }

	#endregion

	[SerializeField]
	private Talnovo.Creator.CreatorInput creatorInput;

	[SerializeField]
	private List<GameObject> nonEditorUiItems;

	public void Initialization(Game game)
	{
		useDesktopControls = game.switchMouseTouch.useMouse;
		// Layers are resolved before the subcomponents start, so any of them that reads the static
		// layers or masks during its own Initialization gets real values.
		SetupLayers();
		inputController.Initialization();
		selectAndDrag.Initialization(game);
		talnovoTouchController.Initialization(game);
		grid.Initialization(game);
		gameplayControls.Initialization(game);
		gameMechanics.Initialization(game);
		cameras.Initialization(game);
		creatorInput.Initialization(game);

		// FindGameObjectsWithTag returns only objects active at this moment. They are added to the
		// serialized list rather than replacing it, so Inspector entries stay, and a second
		// Initialization adds duplicates.
		var taggedItems = GameObject.FindGameObjectsWithTag("NonEditorUi");
		foreach (var item in taggedItems)
			nonEditorUiItems.Add(item);
	}

	/// <summary>
	/// Checks activeSelf, so an item counts even if a parent is inactive; an empty list gives
	/// false.
	/// </summary>
	public bool IsNonEditorUiActive()
	{
		foreach (var item in nonEditorUiItems)
			if (item.activeSelf)
				return true;
		return false;
	}

	public float swipeSpeed = 3f;

	public void SetupLayers()
	{
		GroundLayer = LayerMask.NameToLayer("Ground");
		AssetLayer = LayerMask.NameToLayer("X_Asset");
		AssetDragLayer = LayerMask.NameToLayer("X_Asset_Dragging");
		PortraitLayer = LayerMask.NameToLayer("Portrait");
		SlingshotLayer = LayerMask.NameToLayer("Slingshot");
		ProjectileLayer = LayerMask.NameToLayer("Projectile");
		
		// Each mask is one bit at the layer index, so layer 9 gives 1 << 9 = 512, and the combined
		// mask ORs the asset and ground bits.
		AssetLayerMask = 1 << AssetLayer;
		GroundLayerMask = 1 << GroundLayer;
		AssetDragLayerMask = 1 << AssetDragLayer;
		ProjectileLayerMask = 1 << ProjectileLayer;
		GroundAndAssetLayerMask = AssetLayerMask | GroundLayerMask;
	}

	public void OnSubstateChange()
	{
		cameras.OnSubstateChange();
	}
}
