using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;
using Talnovo.Conditions;
using Talnovo.Data;
using Talnovo.Multiplayer;
using Talnovo.UI;
using Talnovo.DialogueSystem;
using Talnovo.Web;
using Talnovo.UI.Localization;
using UnityEngine.SceneManagement;

/// <summary>
/// Central UI state machine. ChangeState switches the top-level panel for a GuiState and runs setup
/// or teardown. ChangeSubState drives the finer play and editor phases. It often calls ChangeState
/// first, then stores the new substate and fans out OnSubstateChange to panels, assets, controls
/// and the scene. CallVictory and CallFailure move live play into a result substate.
/// ResetSceneToMainMenu tears down the network session and the scene. Initialization has to run
/// first because it caches the canvas components and initializes every child panel.
/// </summary>
public class Gui : MonoBehaviour
{
	[HideInInspector] public Game game;
	public GuiState guiState;
	public GuiSubState guiSubState;
	private Panel activeGuiState;
	public PauseMenu pauseMenu;
	public CharacterSelectMenu characterSelect;
	public GUIEditor guiEditor;
	public GuiEditorPlay guiEditorPlay;
	public GUIPlay guiPlay;
	/// <summary>
	/// Slots are read by the numeric value of GuiState. ChangeState only reads play (0) and editor
	/// (1).
	/// </summary>
	public Panel[] guiStatePanels = new Panel[4];
	public InfosOverlay infosOverlay;
	public AssetInfoOverlay assetInfoOverlay;
	public RewardsOverlay rewardsOverlay;
	public CollectionOverlay collectionOverlay;
	public AlertOverlay alertOverlay;
	public Interactives interactives;
	public DialogueCreator dialogue;
	public Tutorial tutorial;
	[HideInInspector] public bool hasInternetConnection;
	[HideInInspector] public Canvas canvas;
	public CanvasScaler canvasScaler;
	public LocalizedStrings localizedStrings;
	public Fader fader;
	public GetPoinzOverlay getPoinzOverlay;
	public RectTransform liveAddCoinzNotificationContainer;
	public bool useSmoothStateTransitions = true;
	public System.Collections.Generic.List<LocalizedText> localizedTexts = new System.Collections.Generic.List<LocalizedText>();
	public SystemLanguage localizedLanguage = SystemLanguage.English;
	public bool IsPlayMode
	{
		get
		{
			// playPause counts as neither play mode nor editor mode, and editorPause is also left
			// out of IsEditorMode.
			return
				guiSubState == GuiSubState.playPlay ||
				guiSubState == GuiSubState.playVictory ||
				guiSubState == GuiSubState.playFailure ||
				guiSubState == GuiSubState.playSelect
			;
		}
	}
	public bool IsEditorMode
	{
		get
		{
			return
				guiSubState == GuiSubState.editorPlay ||
				guiSubState == GuiSubState.editorVictory ||
				guiSubState == GuiSubState.editorFailure ||
				guiSubState == GuiSubState.editorSelect ||
				guiSubState == GuiSubState.editorActive
			;
		}
	}
	public UnityEvent onSwitchToEditor;
	public UnityEvent onSwitchToEditorPlay;
	public UnityEvent onSwitchToPlayPlay;
	public System.Collections.Generic.List<ActionHook> onPlay = new System.Collections.Generic.List<ActionHook>();
	public System.Collections.Generic.List<ActionHook> onStop = new System.Collections.Generic.List<ActionHook>();

    public RectTransform screenCenter;
    private RectTransform canvasRectTransform;
    public RemotePostRequest remotePostRequest;

	[SerializeField] private Talnovo.UI.ContextMenu contextMenu;
    [SerializeField] private DialogueNotifications dialogueNotifications;
	[HideInInspector] public DesktopKeyNotifications desktopKeyNotifications;


	public void Initialization(Game game)
	{
		this.game = game;
		canvas = gameObject.GetComponent<Canvas>();
        canvasScaler = gameObject.GetComponent<CanvasScaler>();
        canvasRectTransform = gameObject.GetComponent<RectTransform>();
        desktopKeyNotifications = GameObject.Find("Canvas_InteractionNotifications")
			.GetComponent<DesktopKeyNotifications>();

		// Every state panel starts hidden and no panel counts as active, so the first ChangeState
		// has nothing to hide.
		foreach (Panel p in guiStatePanels)
		{
			if (useSmoothStateTransitions)
			{
				p.FadeOut(0.0f);
			}
			else if (p != null)
			{
				p.gameObject.SetActive(false);
			}

			activeGuiState = null;
		}

		pauseMenu.Initialization(game);

		guiEditor.Initialization(game);
		guiPlay.Initialization(game);
		guiEditorPlay.Initialization(game);

		rewardsOverlay.Initialization(game);

		collectionOverlay.Initialization(game);
		infosOverlay.Initialization(game);
		assetInfoOverlay.Initialization(game);

		getPoinzOverlay.Initialization(game);

		fader.Initialization(game);

		interactives.Initialization(game);
		
		characterSelect.Initialization(game);

		// The system language is the default, and a stored preference overrides it when one can be
		// parsed.
		localizedLanguage = Application.systemLanguage;


		if (PlayerPrefs.HasKey("LocalizedLanguage"))
		{
			try
			{
				// The stored value is parsed as an enum name or number, quoted or not. A parse
				// exception is caught and only logged.
				localizedLanguage = (SystemLanguage)System.Enum.Parse(typeof(SystemLanguage), PlayerPrefs.GetString("LocalizedLanguage").Trim('"'));
			}
			catch
			{
				Debug.LogWarning("Couldn't resolve localized language, using system language.");
			}
		}

		// Texts are filled once, here, with the resolved language.
		foreach (LocalizedText localizedText in localizedTexts)
		{
			localizedText.SetLocalizedText(
				localizedStrings.GetLocalizedString(localizedText.id, localizedLanguage)
			);
		}
	}


	public DialogueCreator GetDialogue()
	{
		return dialogue;
	}


	public DialogueNotifications GetDialogueNotifications()
	{
		return dialogueNotifications;
	}


	public float GetCanvasScaleFactor()
	{
		// Reads the canvas's horizontal world scale and treats it as uniform.
		return canvasRectTransform.lossyScale.x;
	}


	/// <summary>
	/// Started by name with the url to ask; hasInternetConnection tells whether it answered.
	/// </summary>
	IEnumerator CheckInternetConnection(string url)
	{
		UnityEngine.Networking.UnityWebRequest www = UnityEngine.Networking.UnityWebRequest.Get(url);
		yield return www.SendWebRequest();
		// Any error string counts as no connection, whatever its cause.
		hasInternetConnection = www.error == null;
	}

	public GUIEditor GetGuiEditor() { return guiEditor; }
	public Talnovo.UI.ContextMenu GetContextMenu() { return contextMenu; }

	public void PressedEditorCancel()
	{
		// On a play result screen, cancel quits through the pause menu. Anywhere else it undoes
		// the last editor action and returns to active editing.
		if (guiSubState == GuiSubState.playFailure || guiSubState == GuiSubState.playVictory)
		{
			pauseMenu.PressedQuitEditor();
		}
		else
		{
			GetGuiEditor().editorButtons.handlerButtons.undoButton.Undo();
			ChangeSubState(GuiSubState.editorActive);
		}
	}


	#region State handling

	public void ChangeState(GuiState state, bool isInitializing = false)
	{
		// An empty state is ignored. isInitializing only reaches OnChangeToEditor.
		if (state == GuiState.empty) return;

		// The previous state is kept so the main menu branch can quick-save when it is reached
		// straight from the editor.
		GuiState previousState = guiState;
		guiState = state;

		if (activeGuiState)
		{
			if (useSmoothStateTransitions)
			{
				activeGuiState.FadeOut(0.0f);
			}
			else
			{
				activeGuiState.Hide();
			}
		}

		// Only play and editor own a panel here. For mainMenu and landingPanel the old panel
		// is hidden and activeGuiState keeps pointing at it.
		if (state == GuiState.play || state == GuiState.editor)
		{
			// This cast depends on play and editor being the first two enum values, in the same
			// order as the panel slots.
			var currentState = guiStatePanels[(int) state];
			if (useSmoothStateTransitions)
			{
				currentState.FadeIn(1f);
			}
			else
			{
				currentState.Show();
			}
			activeGuiState = currentState;
		}

		// Dialogue notifications are visible only in the play state, and the context menu is
		// closed on entering it.
		if (state == GuiState.play)
		{
			contextMenu.Hide();
			dialogueNotifications.Show();
		}
		else
		{
			dialogueNotifications.Hide();
		}


		/// hide failure and victory on every state change
		game.gui.guiPlay.guiVictory.Hide();
		game.gui.guiEditor.guiVictory.Hide();

		game.gui.guiPlay.guiFailure.Hide();
		game.gui.guiEditor.guiFailure.Hide();


		switch (state)
		{
			case GuiState.editor:
				onSwitchToEditor.Invoke();

				OnChangeToEditor(isInitializing);

				// The build tutorial starts only for the "Create New" template and only until the
				// stored tutorial flag reads "done".
				if (game.loadedTemplate == "Create New" && PlayerPrefs.GetString("tutorial_part_three") != "done")
				{
					if (TalnovoTutorial.talnovoTutorial != null)
					{
						TalnovoTutorial.talnovoTutorial.StartBuildTutorial();
					}
				}

				break;


			case GuiState.mainMenu:
				if (previousState == GuiState.editor)
				{
					game.saveGameController.QuickSave(true);
				}

				// Leaving for the main menu reconnects to the network, then clears the scene id,
				// the style, the template name, every asset, the snapshots, the inventory and the
				// restored savegame.
				StartCoroutine(PhotonConnect.Connect());

				game.UnSetCurrentSceneId();
				game.assets.styleAsset?.Destylize();
				game.loadedTemplate = string.Empty;

				game.assets.RemoveAllAssets(false, false);
				game.saveGameController.ClearSnapshots();
				game.gui.guiEditor.editorButtons.inventory.ClearAssetInventory();

				game.sceneController.ResetCurrentRestoredSavegame();

				ChangeSubState(GuiSubState.empty);

			break;

			case GuiState.landingPanel:
				// The landing panel gets the same scene teardown as the main menu, but without the
				// quick-save, the reconnect or the savegame reset.
				game.UnSetCurrentSceneId();
				
				game.loadedTemplate = string.Empty;

				game.saveGameController.ClearSnapshots();
				// As in the mainMenu branch, styleAsset is dereferenced with a
				// null-conditional here.
				game.assets.styleAsset?.Destylize();
				game.assets.RemoveAllAssets(false, false);
				game.gui.guiEditor.editorButtons.inventory.ClearAssetInventory();

			break;
		}

		OnStateChange();
	}


	public void ChangeSubState(GuiSubState subState, bool isInitializing = false)
	{
		// An empty substate is ignored. The context menu is closed on every other change and
		// reopened only when active editing has a selected asset.
		if (subState == GuiSubState.empty) return;

		contextMenu.Hide();

		switch (subState)
		{
			case GuiSubState.editorActive:
				// The editor state is set before the editor panel is shown, because ChangeState
				// hides the previous panel.
				ChangeState(GuiState.editor);
				guiEditor.Show();
				if (subState == GuiSubState.editorActive && game.controls.selectAndDrag.GetSelectedAsset() != null)
				{
					contextMenu.Show();
					contextMenu.UpdateMenu();
				}
				break;

			case GuiSubState.editorPause:
				ChangeState(GuiState.editor);

				game.UnSetCurrentSceneId();
				game.saveGameController.ClearSnapshots();
				game.assets.styleAsset?.Destylize();
				game.assets.RemoveAllAssets(false, false);
				game.GetCreatorUI()?.gameObject?.SetActive(true);
				game.GetCreatorUI()?.GetTemplateDetailsOverlay().gameObject?.SetActive(false);
				game.GetCreatorUI()?.GetBuildView()?.GetTabs()?.SwitchTab(0);

				// During the build tutorial, pausing the editor reloads the whole active scene
				// after the teardown above.
				if (game.buildTutorialRunning)
				{
					SceneManager.LoadScene(SceneManager.GetActiveScene().name);
				}

				break;

			case GuiSubState.editorSelect:
				ChangeState(GuiState.play);
				// The character choice appears only when there is more than one playable asset.
				// Otherwise the call goes straight to editorPlay and returns, so the steps after
				// the switch run once, in that nested call.
				if (game.assets.playableAssets.Count > 1)
				{
					characterSelect.Show();
				}
				else
				{
					ChangeSubState(GuiSubState.editorPlay);
					return;
				}
				// The editor takes a snapshot without force, while playSelect and playPlay force
				// one.
				game.saveGameController.CreateSnapshot(force: false);			
				break;

			case GuiSubState.editorPlay:
				// There is no ChangeState here. When editorPlay is reached through editorSelect,
				// the play state is already set.
				guiEditor.Hide();
				game.saveGameController.CreateSnapshot(force: false);
				PhotonGame.StartGame();
				game.saveGameController.StartScreenshotCoroutine();
				onSwitchToEditorPlay.Invoke();
				break;


			case GuiSubState.playPause:
				ChangeState(GuiState.play);
				// Only the in-play panel is hidden. Because of the check further down, playPause
				// is the one substate that leaves Time.timeScale as it is.
				guiPlay.playPlay.Hide();
				break;

			case GuiSubState.playSelect:
				ChangeState(GuiState.play);
				if (game.assets.playableAssets.Count > 1)
				{
					characterSelect.Show();
				}
				else
				{
					ChangeSubState(GuiSubState.playPlay);
					return;
				}	
				game.saveGameController.CreateSnapshot(force: true);
				break;

			case GuiSubState.playPlay:
				guiPlay.playPlay.Show();
				PhotonGame.StartGame();
				onSwitchToPlayPlay.Invoke();
				game.saveGameController.CreateSnapshot(force: true);
				break;

			case GuiSubState.playVictory:
				// Result screens hide the live HUD and fill in their status before they are shown.
				ChangeState(GuiState.play);
				guiPlay.playPlay.Hide();
				guiPlay.guiVictory.ShowStatus();
				guiPlay.guiVictory.Show();
				break;

			case GuiSubState.playFailure:
				ChangeState(GuiState.play);
				guiPlay.playPlay.Hide();
				guiPlay.guiFailure.ShowStatus();
				guiPlay.guiFailure.Show();
				break;

			case GuiSubState.editorVictory:
				// Editor results change to the play state and show the editor's own result panels.
				ChangeState(GuiState.play);
				guiEditor.guiVictory.ShowStatus();
				guiEditor.guiVictory.Show();
				break;

			case GuiSubState.editorFailure:
				ChangeState(GuiState.play);
				guiEditor.guiFailure.ShowStatus();
				guiEditor.guiFailure.Show();
				break;
		}

		// Gameplay controls and the screenshot coroutine stop in every substate except the two
		// live-play ones.
		if (subState != GuiSubState.editorPlay && subState != GuiSubState.playPlay)
		{
			game.controls.gameplayControls.DeactivateAllGameplayControls();
			game.saveGameController.StopScreenshotCoroutine();
		}

		// The substate is stored only after the switch, so code inside the switch still sees the
		// old one, while every OnSubstateChange listener sees the new one.
		guiSubState = subState;
		OnSubstateChange();

		if (subState != GuiSubState.playPause)
		{
			Time.timeScale = 1;
		}

		// Every substate change hides the dialogue and refreshes the cursor.
		dialogue.Hide(); 

		game.controls.cursor.SetCursor();
	}


	public IEnumerator MeasurePlayDuration()
	{
		float duration = 0;

		// Adds up frame time for as long as the substate stays playPlay, and ends on the first
		// frame it differs.
		while (guiSubState == GuiSubState.playPlay)
		{
			duration += Time.deltaTime;
			yield return null;
		}
	}
	#endregion

	#region Scene & GUI mechanics

	public void OnStateChange()
	{
		guiPlay.OnStateChange();

		game.scene.OnStateChange();
	}
	// callOnce after state changed is set
	public void OnSubstateChange()
	{
		// Any running dialogue is stopped before the substate listeners run.
		GetDialogue()?.GetDialogue()?.StopDialogue();

		guiPlay.OnSubstateChange();
		game.assets.OnSubStateChange();
		game.controls.OnSubstateChange();
		game.scene.OnSubStateChange();
		getPoinzOverlay.OnSubStateChange();

		guiEditor.guiVictory.OnSubStateChanged();
		guiEditor.editorPlay.OnSubStateChanged();
	}


	private void OnChangeToEditor(bool isInitializing)
	{
		// The camera touch controller stays as it is while the editor is being set up during
		// initialization.
		if (!isInitializing)
		{
			game.controls
				.talnovoTouchController.cameraTouchController.enabled = true;
		}
	}


	public void GoEditmode()
	{
		ChangeState(GuiState.editor);

		// The stop hooks run after the editor state is entered, and are passed a null argument.
		Core.TriggerHooks(onStop, null);
	}

	#endregion

	#region Rewards

	public void CloseRewards()
	{
		rewardsOverlay.FadeOut(0f);
	}

	#endregion

	#region Collection

	public void OpenCollection()
	{
		CollectionGameElements jsonData = new CollectionGameElements();

		System.Collections.Generic.List<string> slugList = new System.Collections.Generic.List<string>();

		foreach (var item in this.game.gui.guiEditor.editorButtons.inventory.assetInventoryItems)
		{
			slugList.Add(item.slug);
		}

		jsonData.elements = slugList.ToArray();

		// Activates the creator UI's collection view and then loads its contents.
		this.game.GetCreatorUI().collection.gameObject.SetActive(true);
		this.game.GetCreatorUI().collection.LoadCollection();

	}

	public void CloseCollection()
	{
		// There may be no creator UI, and in that case there is nothing to close.
		if(game.GetCreatorUI() == null)
		{
			return;
		}

		this.game.GetCreatorUI().collection.gameObject.SetActive(false);
	}
	#endregion

	#region Victory & Failure

	public void CallFailure(string setText = "")
	{
		if (game.assets.styleAsset) SoundManager.Instance.Play2DClip(game.assets.styleAsset.failureSound, true);

		// Once any result substate is reached, later calls change nothing, so the first outcome
		// wins.
		if (game.gui.guiSubState == GuiSubState.playFailure || game.gui.guiSubState == GuiSubState.editorFailure ||
			game.gui.guiSubState == GuiSubState.playVictory || game.gui.guiSubState == GuiSubState.editorVictory)
		{
			return;
		}

		// Only live play moves to a result substate. From other substates the substate stays as it
		// is, but the texts below are still set and the networking callback still runs.
		if (game.gui.guiSubState == GuiSubState.playPlay)
		{
			game.gui.ChangeSubState(GuiSubState.playFailure);
		}
		if (game.gui.guiSubState == GuiSubState.editorPlay)
		{
			game.gui.ChangeSubState(GuiSubState.editorFailure);
		}


		// A custom text replaces the score line on both the editor and play panels. Otherwise each
		// shows the localized label plus the HUD score, for example label ": 120".
		if(setText != string.Empty)
		{
			game.gui.guiEditor.guiFailure.scoreText.text = setText;
			game.gui.guiPlay.guiFailure.scoreText.text = setText;
		}
		else
		{
			string scoreLabel = LocalizationManager.instance.GetLocalizedValue("tkey_score");
			game.gui.guiEditor.guiFailure.scoreText.text = scoreLabel + ": " + game.gui.guiPlay.guiIngame.score;
			game.gui.guiPlay.guiFailure.scoreText.text = scoreLabel + ": " + game.gui.guiPlay.guiIngame.score;
		}

		// The local player's asset is told about the failure after the UI has changed.
		PhotonPlayers.myPlayerInfo.asset.networking.OnFailure();
	}


	public void CallVictory(string setText = "")
	{
		if (game.gui.guiSubState == GuiSubState.playFailure || game.gui.guiSubState == GuiSubState.editorFailure ||
			game.gui.guiSubState == GuiSubState.playVictory || game.gui.guiSubState == GuiSubState.editorVictory)
		{
			return;
		}

		if (game.gui.guiSubState == GuiSubState.playPlay)
		{
			game.gui.ChangeSubState(GuiSubState.playVictory);
		}
		if (game.gui.guiSubState == GuiSubState.editorPlay)
		{
			game.gui.ChangeSubState(GuiSubState.editorVictory);
		}

        // The victory sound plays after the substate change, and only when a style asset is
        // loaded.
        if (game.assets.styleAsset) SoundManager.Instance.Play2DClip(game.assets.styleAsset.victorySound, true);

		if(setText != string.Empty)
		{
			game.gui.guiEditor.guiVictory.scoreText.text = setText;
			game.gui.guiPlay.guiVictory.scoreText.text = setText;
		}
		else
		{
			string scoreLabel = LocalizationManager.instance.GetLocalizedValue("tkey_score");
			game.gui.guiEditor.guiVictory.scoreText.text = scoreLabel + ": " + game.gui.guiPlay.guiIngame.score;
			game.gui.guiPlay.guiVictory.scoreText.text = scoreLabel + ": " + game.gui.guiPlay.guiIngame.score;
		}

		PhotonPlayers.myPlayerInfo.asset.networking.OnVictory();
	}
	#endregion

	#region Back to mainmenu

	public void GoBackToMainMenu()
	{
		// In offline mode this disconnects. In the other case it resets the scene directly.
		if (PhotonNetwork.offlineMode)
		{
			PhotonConnect.Disconnect();
		}
		else
		{
			ResetSceneToMainMenu();
		}
	}

	private void ResetSceneToMainMenu()
	{
		// Time is unpaused and pending loads are cancelled before any teardown starts.
		Time.timeScale = 1;
		game.sceneController.CancelLoading();
		// Leaving the editor quick-saves here: after the switch below the main menu state no longer sees the editor.
		if (guiState == GuiState.editor)
		{
			game.saveGameController.QuickSave(true);
		}
		// Entering playPause hides the HUD and ends live play, so the steps below run on a stopped
		// game.
		ChangeSubState(GuiSubState.playPause);

		// This line is null-conditional, like the following lines.
		game.GetCreatorUI()?.GetGameDetailsOverlay().ResetProgressBar();
		game.GetCreatorUI()?.gameObject?.SetActive(true);
		game.GetCreatorUI()?.collection.ClearCollection(true);
		game.GetCreatorUI()?.collection.UnsetCategoryFilter();
		game.pauseMenuOpen = false;


		if (TalnovoTutorial.talnovoTutorial)
		{
			ConditionHandler.ContextMenu.Allow(TalnovoTutorial.talnovoTutorial.gameObject.GetInstanceID());
			
			Screen.orientation = ScreenOrientation.AutoRotation;
		}
		
		
		// The room is left only when the client is in one. The room name, the network objects and
		// the client are then cleared before the main menu state and a fresh room list.
		if (PhotonNetwork.inRoom)
		{
			PhotonNetwork.LeaveRoom(true);
		}

		PhotonMatchmaking.currentRoomName = string.Empty;

		PhotonInstantiate.DestroyNetObjects();

		PhotonClient.DestroyInstance();

		characterSelect.Hide();

		// ChangeState(mainMenu) does the scene and asset teardown.
		ChangeState(GuiState.mainMenu);

		PhotonMatchmaking.FetchRooms();
	}
	#endregion

	#region Dragging

	public void StartDragging()
	{
		guiEditor.editorButtons.StartDragging();
	}

	public void StopDragging()
	{
		guiEditor.editorButtons.StopDragging();
	}
	#endregion

	#region Snapshot System

	public void OnRestoreSnapshot()
	{
		guiPlay.OnRestoreSnapshot();
	}
	#endregion

	#region Build Buttons

	public void GoToBuildTab()
	{
	}

	#endregion

	#region Interactive Hold

	public void StopDialogue()
	{
		dialogue.Hide();
		// Ending dialogue brings back the active controls UI, and the editor play overlay only in
		// editor modes.
		game.controls.gameplayControls.activeControlsInterface?.gameObject.SetActive(true);
		guiEditorPlay?.gameObject.SetActive(IsEditorMode);
	}


	public void StartDialogue()
	{
		dialogue.Show();
		// Dialogue hides the controls UI and the editor play overlay so they do not overlap it.
		game.controls.gameplayControls.activeControlsInterface?.gameObject.SetActive(false);
		guiEditorPlay?.gameObject.SetActive(false);
	}
	#endregion
}
