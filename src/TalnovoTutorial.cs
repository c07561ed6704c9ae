/*
 * Runs the in-app tutorial, storing progress as string flags in PlayerPrefs and reporting each
 * step as a "tutorial_create_event" analytics event with the step name and the seconds since level
 * load. Start reads those flags to decide which inspector-wired UnityEvents to fire, and scene
 * buttons, template lists and the editor GUI then call back into the public methods as the player
 * advances. The build tutorial locks the screen to portrait and blocks the condition context menu,
 * and CreateNewButtonDone or ResetScreenOrientation restore autorotation. SelectInventoryElement
 * walks the player through a fixed sequence by chaining one-shot listeners on shared game events,
 * and each step subscribes the next only after it has fired.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Talnovo.Creator.UI;
using Talnovo.Conditions;
using UnityEngine.Analytics;

public class TalnovoTutorial : MonoBehaviour
{
    /// <summary>
    /// Holds the circular and rectangular cutout overlays that SelectInventoryElement moves between
    /// UI and scene targets to spotlight the next thing to tap.
    /// </summary>
    [SerializeField] private TutorialOverlay tutorialOverlay;
    /// <summary>
    /// Each of these hooks is invoked at one point of the tutorial flow, so scene objects can show
    /// or hide hints without this class referring to them.
    /// </summary>
    [SerializeField] private UnityEvent partOne;
    [SerializeField] private UnityEvent highLightBuildTab;
    [SerializeField] private UnityEvent highLightPlayTab;
    [SerializeField] private UnityEvent highLightCreateNewButton;
    [SerializeField] private UnityEvent onStartBuildTutorial;
    [SerializeField] private UnityEvent onBuildModeOpened;
    [SerializeField] private UnityEvent onStartDragGameElement;
    [SerializeField] private UnityEvent onDragGameElementDone;
    [SerializeField] private UnityEvent onDoubleTapDone;
    [SerializeField] private UnityEvent onStartRemoveGameElement;
    [SerializeField] private UnityEvent onStartDragElementToBin;
    [SerializeField] private UnityEvent onStopDragElementToBin;
    [SerializeField] private UnityEvent onGameElementRemoved;
    [SerializeField] private UnityEvent onShowCollection;
    [SerializeField] private UnityEvent onTappedFilters;
    [SerializeField] private UnityEvent onTappedCategory;
    [SerializeField] private UnityEvent onAdditionalGameElementsLoaded;
    [SerializeField] private UnityEvent onSwitchToEditorPlay;

    /// <summary>
    /// Assigned in Start, so other code can only use it after this component has started, and a
    /// second instance would overwrite it.
    /// </summary>
    public static TalnovoTutorial talnovoTutorial;
    /// <summary>
    /// Stays null until the last step of SelectInventoryElement assigns it, and
    /// OnSwitchToEditorPlayCallback checks that to decide whether to unsubscribe.
    /// </summary>
    public UnityAction onSwitchToEditorPlayCallback;



    public void Start()
    {
        TalnovoTutorial.talnovoTutorial = this;

        // GameObject.Find only returns active objects, so both buttons must exist and be active
        // when Start runs, or GetComponent is called on null. Tapping them marks the matching tab
        // as done.
        GameObject.Find("Button_Build_New_Game").GetComponent<Button>().onClick.AddListener(() => { this.BuildTabDone(); });
        GameObject.Find("Button_Play").GetComponent<Button>().onClick.AddListener(() => { this.PlayTabDone(); });

        // Part one takes precedence: part two's tab highlights are only shown once part one has
        // been closed, and only for tabs not yet marked done. An unset key reads as an empty
        // string, so it counts as not closed.
        if(PlayerPrefs.GetString("tutorial_part_one") != "closed")
        {
            partOne.Invoke();
        } else if(PlayerPrefs.GetString("tutorial_part_two") != "closed")
        {
            if(PlayerPrefs.GetString("build_tab") != "done")
            {
                highLightBuildTab.Invoke();
            }
            if(PlayerPrefs.GetString("play_tab") != "done")
            {
                highLightPlayTab.Invoke();
            }
        }

        // Part three and the share tips are checked independently of parts one and two, so their
        // listeners are attached on every start until their flags are set.
        if(PlayerPrefs.GetString("tutorial_part_three") != "done")
        {
            this.AddCreateNewTemplateEvent();
        }

        if (PlayerPrefs.GetString("share_tipps") != "done")
        {
            Game.game.gui.onSwitchToEditorPlay.AddListener(this.OnSwitchToEditorPlayCallback);
        }
    }

    /// <summary>
    /// Uses the same event name and payload shape as the inline analytics calls elsewhere in the
    /// class, with the step name supplied by the caller.
    /// </summary>
    public void SendToAnalytics(string message)
    {
        AnalyticsEvent.Custom("tutorial_create_event", new Dictionary<string, object>
        {
            { "step", message },
            { "time_elapsed", Time.timeSinceLevelLoad }
        });
    }



    /// <summary>
    /// Entering build mode forces portrait and turns off landscape autorotation;
    /// CreateNewButtonDone or ResetScreenOrientation undo this.
    /// </summary>
    public void BuildModeOpened()
    {
        Screen.autorotateToLandscapeLeft = false;
        Screen.autorotateToLandscapeRight = false;
        Screen.orientation = ScreenOrientation.Portrait;

        // Raised here and cleared again in CreateNewButtonDone.
        Game.game.buildTutorialRunning = true;
        this.onBuildModeOpened.Invoke();

        // The block is keyed by this object's instance ID, and the final step of
        // SelectInventoryElement calls Allow with the same ID.
        ConditionHandler.ContextMenu.Block(this.gameObject.GetInstanceID());

        AnalyticsEvent.Custom("tutorial_create_event", new Dictionary<string, object>
        {
            { "step", "build_mode_opened" },
            { "time_elapsed", Time.timeSinceLevelLoad }
        });
    }

    /// <summary>
    /// Each time a templates list reparents its create-new template, that template's highlight is
    /// turned on, and a listener is added to onBuildModeOpened that turns it off when
    /// BuildModeOpened fires. Every call adds another subscription to the static event, and every
    /// reparent adds another listener to onBuildModeOpened.
    /// </summary>
    private void AddCreateNewTemplateEvent()
    {
        TemplatesList.ReparentedCreateNewTemplate += (TemplateDetails templateDetails) =>
        {
            templateDetails.highlight.SetActive(true);

            this.onBuildModeOpened.AddListener(() =>
            {
                templateDetails.highlight.SetActive(false);
            });
        };
    }

    public void BuildTabDone()
    {
        // Marks the build tab so Start stops highlighting it and ClosePartTwo can count it as
        // done.
        PlayerPrefs.SetString("build_tab", "done");

        if(PlayerPrefs.GetString("tutorial_part_three") != "done")
        {
            this.AddCreateNewTemplateEvent();
        }

        AnalyticsEvent.Custom("tutorial_create_event", new Dictionary<string, object>
        {
            { "step", "build_tab_opened" },
            { "time_elapsed", Time.timeSinceLevelLoad }
        });
    }

    public void PlayTabDone()
    {
        PlayerPrefs.SetString("play_tab", "done");

        AnalyticsEvent.Custom("tutorial_create_event", new Dictionary<string, object>
        {
            { "step", "play_tab_opened" },
            { "time_elapsed", Time.timeSinceLevelLoad }
        });
    }

    /// <summary>
    /// Ends the build tutorial: it sets both completion flags, clears the running flag and restores
    /// the orientation settings changed in BuildModeOpened.
    /// </summary>
    public void CreateNewButtonDone()
    {
        PlayerPrefs.SetString("create_new_button", "done");
        PlayerPrefs.SetString("tutorial_part_three", "done");
        Game.game.buildTutorialRunning = false;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.orientation = ScreenOrientation.AutoRotation;

        AnalyticsEvent.Custom("tutorial_create_event", new Dictionary<string, object>
        {
            { "step", "completed" },
            { "time_elapsed", Time.timeSinceLevelLoad }
        });
    }

    /// <summary>
    /// RemoveAllListeners clears every listener on the shared GUI event, including the one added in
    /// Start and any added elsewhere, so the share tips stop appearing on later switches to play
    /// mode.
    /// </summary>
    public void ShareTippsDone()
    {
        Game.game.gui.onSwitchToEditorPlay.RemoveAllListeners();

        PlayerPrefs.SetString("share_tipps", "done");

        AnalyticsEvent.Custom("tutorial_create_event", new Dictionary<string, object>
        {
            { "step", "share_tipp" },
            { "time_elapsed", Time.timeSinceLevelLoad }
        });
    }

    public void ClosePartOne()
    {
        PlayerPrefs.SetString("tutorial_part_one", "closed");
        AnalyticsEvent.Custom("tutorial_create_event", new Dictionary<string, object>
        {
            { "step", "part_one_completed" },
            { "time_elapsed", Time.timeSinceLevelLoad }
        });
    }

    /// <summary>
    /// Part two is only marked closed once both tabs are done; otherwise its highlights return on
    /// the next Start. The analytics step is sent in either case.
    /// </summary>
    public void ClosePartTwo()
    {
        if(PlayerPrefs.GetString("build_tab") == "done" && PlayerPrefs.GetString("play_tab") == "done")
        {
            PlayerPrefs.SetString("tutorial_part_two", "closed");
        }

        AnalyticsEvent.Custom("tutorial_create_event", new Dictionary<string, object>
        {
            { "step", "part_two_completed" },
            { "time_elapsed", Time.timeSinceLevelLoad }
        });
    }



    /// <summary>
    /// BuildModeOpened runs first, so its orientation lock, running flag and context-menu block are
    /// in place before the onStartBuildTutorial listeners react.
    /// </summary>
    public void StartBuildTutorial()
    {
        this.BuildModeOpened();

        this.onStartBuildTutorial.Invoke();

        AnalyticsEvent.Custom("tutorial_create_event", new Dictionary<string, object>
        {
            { "step", "create_tutorial_started" },
            { "time_elapsed", Time.timeSinceLevelLoad }
        });
  }

    /// <summary>
    /// Removes the listener only after the field has been assigned at the end of
    /// SelectInventoryElement; before that, nothing is removed here and the hook still fires.
    /// </summary>
    public void OnSwitchToEditorPlayCallback()
    {
        if(this.onSwitchToEditorPlayCallback != null)
        {
            Game.game.gui.onSwitchToEditorPlay.RemoveListener(this.onSwitchToEditorPlayCallback);
        }
        this.onSwitchToEditorPlay.Invoke();
    }

    /// <summary>
    /// Restores autorotation without touching any tutorial flags, unlike CreateNewButtonDone.
    /// </summary>
    public void ResetScreenOrientation()
    {
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.orientation = ScreenOrientation.AutoRotation;
    }





    /// <summary>
    /// Each nested listener below is one tutorial step. It reports the step, removes all listeners
    /// from the event it listens on so that it runs once, updates the overlays, fires the matching
    /// hook and then subscribes the next step. The order is: drag the cube, drop it, double-tap an
    /// element, start dragging for removal, remove an asset, open the collection, open the
    /// categories, pick the characters category, then wait for the extra elements to load.
    /// </summary>
    public void SelectInventoryElement()
    {
        CutoutOverlay circle = this.tutorialOverlay.cutoutOverlayCircle;
        // Spotlights the inventory item with slug "x_cubeblue"; if no such item exists, the
        // null-conditional gives a null target.
        circle.SetTarget((RectTransform)Game.game.gui.guiEditor.editorButtons.inventory.GetInventoryItemBySlug("x_cubeblue")?.transform);
        this.tutorialOverlay.cutoutOverlayCircle.gameObject.SetActive(true);
        this.tutorialOverlay.cutoutOverlayRect.gameObject.SetActive(false);

        Game.game.controls.selectAndDrag.onStartDrag.AddListener((X_Asset asset) =>
        {
            AnalyticsEvent.Custom("tutorial_create_event", new Dictionary<string, object>
            {
                { "step", "started_dragging_cube" },
                { "time_elapsed", Time.timeSinceLevelLoad }
            });

            // RemoveAllListeners also drops any other onStartDrag listeners on the shared
            // controls, not only this step's listener.
            Game.game.controls.selectAndDrag.onStartDrag.RemoveAllListeners();
            this.tutorialOverlay.cutoutOverlayCircle.gameObject.SetActive(false);
            this.tutorialOverlay.cutoutOverlayRect.gameObject.SetActive(false);
            this.onStartDragGameElement.Invoke();

         
            // Subscribed only after the drag has started, so only a stop that follows this drag
            // completes the step.
            Game.game.controls.selectAndDrag.onStopDrag.AddListener((X_Asset draggedAsset) =>
            {
                AnalyticsEvent.Custom("tutorial_create_event", new Dictionary<string, object>
                {
                    { "step", "stopped_dragging_cube" },
                    { "time_elapsed", Time.timeSinceLevelLoad }
                });

                Game.game.controls.selectAndDrag.onStopDrag.RemoveAllListeners();

                this.tutorialOverlay.cutoutOverlayCircle.SetTarget(null);
                // The dropped asset is in the scene rather than the UI, so the circle follows its
                // body center as a dummy target instead of a RectTransform.
                this.tutorialOverlay.cutoutOverlayCircle.SetDummyTarget(draggedAsset.anatomy.bodyCenter);
                this.tutorialOverlay.cutoutOverlayCircle.SetActiveDelayed();
                this.onDragGameElementDone.Invoke();


                Game.game.controls.selectAndDrag.onDoubleTap.AddListener((X_Asset selectedAsset) =>
                {
                    AnalyticsEvent.Custom("tutorial_create_event", new Dictionary<string, object>
                    {
                        { "step", "double_tap_game_element" },
                        { "time_elapsed", Time.timeSinceLevelLoad }
                    });

                    Game.game.controls.selectAndDrag.onDoubleTap.RemoveAllListeners();
                    this.tutorialOverlay.cutoutOverlayCircle.SetTarget(null);
                    this.tutorialOverlay.cutoutOverlayCircle.SetDummyTarget(null);
                    this.tutorialOverlay.cutoutOverlayCircle.gameObject.SetActive(false);
                    this.tutorialOverlay.cutoutOverlayRect.gameObject.SetActive(false);

                    this.onDoubleTapDone.Invoke();




                    // onStartDrag was cleared when the first drag began, so this listener is the
                    // only one from this chain at this point.
                    Game.game.controls.selectAndDrag.onStartDrag.AddListener((X_Asset assetToBeRemoved) =>
                    {
                        AnalyticsEvent.Custom("tutorial_create_event", new Dictionary<string, object>
                        {
                            { "step", "started_drag_element_to_remove" },
                            { "time_elapsed", Time.timeSinceLevelLoad }
                        });

                        Game.game.controls.selectAndDrag.onStartDrag.RemoveAllListeners();

                        // Clears both overlays when the player stops dragging; the wrapper below
                        // calls it on each stop until the removal step clears onStopDrag.
                        UnityAction<X_Asset> onStopDragAction = (X_Asset a) =>
                        {
                            this.tutorialOverlay.cutoutOverlayCircle.SetTarget(null);
                            this.tutorialOverlay.cutoutOverlayCircle.SetDummyTarget(null);
                            this.tutorialOverlay.cutoutOverlayCircle.gameObject.SetActive(false);
                            this.tutorialOverlay.cutoutOverlayRect.gameObject.SetActive(false);
                        };
                        Game.game.controls.selectAndDrag.onStopDrag.AddListener((X_Asset assetStoppedDragging) =>
                        {
                            Game.game.controls.selectAndDrag.onStopDrag.RemoveListener(onStopDragAction);
                            onStopDragAction(assetStoppedDragging);
                        });


                        this.onStartRemoveGameElement.Invoke();

                        // These two listeners fire the bin hooks on every later drag start and
                        // stop until an asset is removed, because nothing removes them before
                        // that.
                        Game.game.controls.selectAndDrag.onStartDrag.AddListener((X_Asset assetStoppedDragging) =>
                        {
                            this.onStartDragElementToBin.Invoke();
                        });
                        Game.game.controls.selectAndDrag.onStopDrag.AddListener((X_Asset assetStoppedDragging) =>
                        {
                            this.onStopDragElementToBin.Invoke();
                        });

                        // Removing any asset completes this step, not only the cube that was
                        // dragged.
                        Game.game.assets.onRemoveAsset.AddListener((X_Asset removedAsset) =>
                        {
                            AnalyticsEvent.Custom("tutorial_create_event", new Dictionary<string, object>
                            {
                                { "step", "game_element_removed" },
                                { "time_elapsed", Time.timeSinceLevelLoad }
                            });

                            // Clearing all three events here also ends the drag-to-bin listeners
                            // added above.
                            Game.game.assets.onRemoveAsset.RemoveAllListeners();
                            Game.game.controls.selectAndDrag.onStartDrag.RemoveAllListeners();
                            Game.game.controls.selectAndDrag.onStopDrag.RemoveAllListeners();

                            // CollectionButton is found by name, so it must be active, or reading
                            // .transform throws on null.
                            RectTransform collectionRect = (RectTransform)GameObject.Find("CollectionButton").transform;
                            this.tutorialOverlay.cutoutOverlayCircle.SetTarget(collectionRect);
                            this.tutorialOverlay.cutoutOverlayCircle.SetActiveDelayed();

                            this.onGameElementRemoved.Invoke();


                            Game.game.GetCreatorUI().collection.onShowCollection.AddListener(() =>
                            {
                                AnalyticsEvent.Custom("tutorial_create_event", new Dictionary<string, object>
                                {
                                    { "step", "open_collection" },
                                    { "time_elapsed", Time.timeSinceLevelLoad }
                                });

                                Game.game.GetCreatorUI().collection.onShowCollection.RemoveAllListeners();

                                // Switches from the circle to the rectangle cutout to frame the
                                // filters container.
                                RectTransform filtersRect = (RectTransform)GameObject.Find("FiltersContainer").transform;
                                this.tutorialOverlay.cutoutOverlayCircle.SetTarget(null);
                                this.tutorialOverlay.cutoutOverlayCircle.gameObject.SetActive(false);
                                this.tutorialOverlay.cutoutOverlayRect.SetTarget(filtersRect);
                                this.tutorialOverlay.cutoutOverlayRect.SetActiveDelayed();

                                this.onShowCollection.Invoke();



                                // The categories component is looked up when the collection opens,
                                // so the listener goes on the instance present at that moment.
                                GameElementCategories categoriesMenu = Game.game.GetCreatorUI().collection.GetCategoryItems().GetComponent<GameElementCategories>();

                                categoriesMenu.onShowCategories.AddListener(() =>
                                {
                                    AnalyticsEvent.Custom("tutorial_create_event", new Dictionary<string, object>
                                    {
                                        { "step", "open_categories" },
                                        { "time_elapsed", Time.timeSinceLevelLoad }
                                    });
                                    categoriesMenu.onShowCategories.RemoveAllListeners();

                                    // Because of the break, only the first category whose slug is
                                    // "characters" gets the spotlight; if none matches, the chain
                                    // ends here apart from onTappedFilters.
                                    CategoryItem[] categories = Game.game.GetCreatorUI().collection.GetComponentsInChildren<CategoryItem>();
                                    foreach (CategoryItem item in categories)
                                    {
                                        if (item.GetCollectionCategory().slug == "characters")
                                        {
                                            this.tutorialOverlay.cutoutOverlayCircle.SetTarget(null);
                                            this.tutorialOverlay.cutoutOverlayCircle.gameObject.SetActive(false);
                                            this.tutorialOverlay.cutoutOverlayRect.SetTarget((RectTransform)item.transform);
                                            this.tutorialOverlay.cutoutOverlayRect.SetActiveDelayed();

                                            item.onSetCategoryFilter.AddListener(() =>
                                            {
                                                item.onSetCategoryFilter.RemoveAllListeners();
                                                this.tutorialOverlay.cutoutOverlayCircle.SetTarget(null);
                                                this.tutorialOverlay.cutoutOverlayCircle.SetDummyTarget(null);
                                                this.tutorialOverlay.cutoutOverlayCircle.gameObject.SetActive(false);
                                                this.tutorialOverlay.cutoutOverlayRect.gameObject.SetActive(false);

                                                this.onTappedCategory.Invoke();

                                                // removeCallback starts as a no-op so that callback
                                                // can capture the variable. It is reassigned below
                                                // before callback is subscribed, so when callback
                                                // runs it calls the version that unsubscribes
                                                // callback from onLoadGameElementsComplete.
                                                UnityAction removeCallback = () => { };

                                                UnityAction callback = () =>
                                                {
                                                    AnalyticsEvent.Custom("tutorial_create_event", new Dictionary<string, object>
                                                    {
                                                        { "step", "added_game_elements" },
                                                        { "time_elapsed", Time.timeSinceLevelLoad }
                                                    });

                                                    removeCallback();

                                                    this.onAdditionalGameElementsLoaded.Invoke();

                                                    // Storing the delegate lets
                                                    // OnSwitchToEditorPlayCallback remove this
                                                    // subscription after its first call.
                                                    this.onSwitchToEditorPlayCallback = this.OnSwitchToEditorPlayCallback;
                                                    Game.game.gui.onSwitchToEditorPlay.AddListener(this.onSwitchToEditorPlayCallback);
                                                    // Releases the context-menu block set with the same
                                                    // ID in BuildModeOpened, which ends the guided
                                                    // sequence.
                                                    ConditionHandler.ContextMenu.Allow(this.gameObject.GetInstanceID());
                                                };

                                                removeCallback = () =>
                                                {
                                                    Game.game.gui.collectionOverlay.onLoadGameElementsComplete.RemoveListener(callback);
                                                };



                                                Game.game.gui.collectionOverlay.onLoadGameElementsComplete.AddListener(callback);
                                            });
                                            break;
                                        }
                                    }

                                    // Invoked as soon as the categories open, whether or not a
                                    // characters category was found.
                                    this.onTappedFilters.Invoke();
                                });
                            });
                        });
                    });
                });
            });
        });
    }
}
