// The main scene, TalnovoCreator, as the start registers it with the stand-in engine: the root objects
// and components that Game.Awake and the scripts' lookups name, and the wiring a scene file holds that
// cannot be guessed (arrays of panels, objects found by name, list templates, what is hidden at the start,
// prefabs with art, the calls wired to events). The stand-in fills the serialized fields still null (see
// stubs/UnityEngine/Core/Placeholders.cs).
using System;
using System.Linq;
using System.Reflection;
using Talnovo.Creator.UI;
using Talnovo.Multiplayer;
using Talnovo.UI;
using Talnovo.UI.Localization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class MainScene
{
    public const string Name = "TalnovoCreator";

    public static void Register()
    {
        SceneManager.Register(Name, Build);
        RegisterPrefabs();
    }

    // What the prefab assets hold besides their script: PUN's prefabs their components; the items of the
    // asset bundles their names (the bundle's slug and asset name) and, for a placeable asset, a body with
    // a collider, the model and the anatomy and powers objects its scripts look up.
    static void RegisterPrefabs()
    {
        Placeholders.RegisterPrefab("Photon/PhotonMasterClient", typeof(PhotonView), typeof(PhotonClient), typeof(PhotonGame), typeof(PhotonInstantiate), typeof(PhotonPlayers), typeof(PhotonSceneController));
        Placeholders.RegisterPrefab("Photon/Networking", typeof(PhotonView), typeof(X_Asset_Networking), typeof(X_Sync_Transform), typeof(X_Sync_Health), typeof(X_Sync_Ownership), typeof(X_Sync_Power), typeof(X_Sync_Animation), typeof(X_Sync_Attack), typeof(X_Sync_FirstPerson), typeof(X_Sync_Pickup), typeof(X_Sync_PlayerName));
        Placeholders.RegisterPrefab(typeof(X_Sync_PlayerName), prefab => Set(prefab.GetComponent<X_Sync_PlayerName>(), "playerName", UI(Child(prefab, "NameCanvas", typeof(RectTransform), typeof(Canvas)), "PlayerName", typeof(Text)).GetComponent<Text>()));
        Placeholders.RegisterPrefab(typeof(X_Item), prefab =>
        {
            X_Item item = prefab.GetComponent<X_Item>();
            item.slug = prefab.name.ToLowerInvariant();
            item.assetName = prefab.name;
            item.name = prefab.name.Substring(2);
        });
        Placeholders.RegisterPrefab(typeof(X_Asset), prefab =>
        {
            prefab.AddComponent<Rigidbody>();
            prefab.AddComponent<BoxCollider>().center = new Vector3(0f, 0.5f, 0f);
            GameObject model = Child(prefab, "Model", typeof(Animator), typeof(X_Asset_Animation));
            model.GetComponent<X_Asset_Animation>().mainRenderer = Child(model, "Mesh", typeof(MeshRenderer)).GetComponent<MeshRenderer>();
            // No head or rotation bones: the body turns as a whole.
            X_Asset_Anatomy anatomy = Child(prefab, "Anatomy", typeof(X_Asset_Anatomy)).GetComponent<X_Asset_Anatomy>();
            None(anatomy, "head");
            None(anatomy, "rotationBody");
            Child(prefab, "Powers", typeof(X_Asset_Powers));
        });
        // The cars drive with the car controller (the tank and the chopper have their own).
        Placeholders.RegisterPrefab(typeof(X_VehicleAsset), prefab =>
        {
            if (!(prefab.GetComponent<X_VehicleAsset>() is X_Tank || prefab.GetComponent<X_VehicleAsset>() is X_Chopper))
            {
                prefab.AddComponent<RCC_CarControllerV3>();
            }
        });
        // A character melees, but for the archers, which shoot the game's projectile (a trigger that flies
        // forward and hits what it passes).
        Placeholders.RegisterPrefab(typeof(X_CharacterAsset), prefab =>
        {
            X_CharacterAsset character = prefab.GetComponent<X_CharacterAsset>();
            prefab.GetComponentInChildren<Animator>().runtimeAnimatorController = CharacterAnimations();
            character.projectile = prefab.name.Contains("Archer") ? Placeholders.Prefab("Projectile").GetComponent<Projectile>() : null;
            None(character, "projectile");
        });
        Placeholders.RegisterPrefab(typeof(Projectile), prefab =>
        {
            prefab.AddComponent<SphereCollider>().isTrigger = true;
            Set(prefab.GetComponent<Projectile>(), "speed", 0.5f);
        });
        // The art of the target lines: a drawn line.
        Placeholders.RegisterPrefab(typeof(PowerTargetLine), prefab => Child(prefab, "Line", typeof(MeshRenderer)));
        // A control type names the on-screen controls of its kind (ControlsInterfaceJoystick for
        // X_Controls_Joystick, ControlsInterfaceBirdview for X_Controls_Joystick_Birdview, ...), where there is one.
        Placeholders.RegisterPrefab(typeof(X_Controls), prefab =>
        {
            Type kind = Placeholders.ComponentType("ControlsInterface" + prefab.name.Substring(prefab.name.LastIndexOf('_') + 1));
            typeof(X_Controls).GetField("controlsInterfacePrefab", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(prefab.GetComponent<X_Controls>(), kind == null ? null : Placeholders.Prefab(kind.Name).GetComponent(kind));
        });
        // The on-screen controls: a canvas with the touch controls (the joystick's knob in its range at the
        // bottom left, its buttons wired to the Pressed/Released calls) and the desktop's keys (W, A, S, D or
        // the arrows to move or steer, space to jump, the left mouse button to attack, E to interact).
        Placeholders.RegisterPrefab(typeof(ControlsInterface), prefab =>
        {
            prefab.AddComponent<Canvas>();
            GameObject mobile = UI(prefab, "Mobile", typeof(InputMobile));
            if (prefab.GetComponent<ControlsInterfaceCar>() != null)
            {
                // Steering at the bottom left, brake and gas at the bottom right.
                RCC_MobileButtons buttons = prefab.AddComponent<RCC_MobileButtons>();
                buttons.leftButton = CarButton(mobile, "Left", 200f);
                buttons.rightButton = CarButton(mobile, "Right", 400f);
                buttons.brakeButton = CarButton(mobile, "Brake", 1520f);
                buttons.gasButton = CarButton(mobile, "Gas", 1720f);
            }
            if (prefab.GetComponent<ControlsInterfaceJoystick>() is ControlsInterfaceJoystick joystick)
            {
                ((RectTransform)mobile.transform).anchorMin = Vector2.zero;
                ((RectTransform)mobile.transform).anchorMax = Vector2.one;
                ((RectTransform)mobile.transform).sizeDelta = Vector2.zero;
                joystick.joystickRange = (RectTransform)UI(mobile, "JoystickRange").transform;
                joystick.joystickRange.anchorMin = joystick.joystickRange.anchorMax = Vector2.zero;
                joystick.joystickRange.anchoredPosition = new Vector2(200f, 200f);
                joystick.joystickRange.sizeDelta = new Vector2(200f, 200f);
                joystick.joystickKnob = UI(joystick.joystickRange.gameObject, "Knob", typeof(Image), typeof(JoystickKnob)).GetComponent<JoystickKnob>();
                joystick.joystickKnob.joystickKnob = joystick.joystickKnob.GetComponent<Image>();
            }
            InputDesktop keys = (InputDesktop)UI(prefab, "Desktop", prefab.GetComponent<ControlsInterfaceCar>() != null ? typeof(InputDesktopMappingCar) : typeof(InputDesktopMappingJoystick)).GetComponents<Component>()[1];
            foreach ((string field, string key) in new[] { ("up", "w"), ("down", "s"), ("left", "a"), ("right", "d"), ("button1", "space"), ("button2", "mouse_0"), ("interact", "e") })
            {
                keys.GetType().GetField(field)?.SetValue(keys, key);
            }
        });
    }

    static GameObject Root(string name, params Type[] components)
    {
        return new GameObject(name, components);
    }

    static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        GameObject child = new GameObject(name, components);
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    // A list's template: an inactive child the list clones.
    static Component Template(GameObject parent, string name, Type component)
    {
        GameObject template = Child(parent, name, typeof(RectTransform), component);
        template.SetActive(false);
        return template.GetComponent(component);
    }

    // A prefab asset of the project's component class of that name (see Placeholders.Prefab).
    static GameObject Prefab(string name)
    {
        return Placeholders.Prefab(name);
    }

    // A serialized field that the scene file sets to None (the script sets it when it runs).
    static void None(Component component, string field)
    {
        Placeholders.None(component, field);
    }

    // A serialized field the scene file sets, also a private one.
    static void Set(Component component, string field, object value)
    {
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
    }

    // A serialized UnityEvent of the component, for the calls the scene's inspector wires to it.
    static UnityEvent Event(Component component, string field)
    {
        FieldInfo info = component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (info.GetValue(component) == null)
        {
            info.SetValue(component, new UnityEvent());
        }
        return (UnityEvent)info.GetValue(component);
    }

    // A UI object: a child with a RectTransform.
    static GameObject UI(GameObject parent, string name, params Type[] components)
    {
        GameObject child = Child(parent, name, typeof(RectTransform));
        foreach (Type component in components)
        {
            child.AddComponent(component);
        }
        return child;
    }

    // A UI object the scene holds inactive: shown when a script or an event turns it on.
    static GameObject Hidden(GameObject parent, string name, params Type[] components)
    {
        GameObject child = UI(parent, name, components);
        child.SetActive(false);
        return child;
    }

    static Button Button(GameObject parent, string name)
    {
        return UI(parent, name, typeof(Image), typeof(Button)).GetComponent<Button>();
    }

    // A character's animations: it idles, runs (Forward), jumps and dies; its one-second attack strikes
    // halfway through (the TriggerAttack event).
    static RuntimeAnimatorController CharacterAnimations()
    {
        return new RuntimeAnimatorController
        {
            parameters = new[] { "idle", "run", "attack", "jump", "die", "Forward" }.Select(p => new AnimatorControllerParameter { name = p }).ToArray(),
            clips = new[] { "idle", "run", "attack", "jump", "die" }.Select(c => new AnimationClip { name = c, length = 1f, events = c == "attack" ? new[] { (0.5f, "TriggerAttack") } : new (float, string)[0] }).ToArray()
        };
    }

    // A car button held while pressed, on the bottom row at x.
    static RCC_UIController CarButton(GameObject mobile, string name, float x)
    {
        RectTransform rect = (RectTransform)UI(mobile, name, typeof(Image), typeof(RCC_UIController)).transform;
        rect.anchorMin = rect.anchorMax = Vector2.zero;
        rect.anchoredPosition = new Vector2(x, 150f);
        return rect.GetComponent<RCC_UIController>();
    }

    // One of the game's buttons, without the loading circle that only some of them show.
    static TalnovoButton TalnovoButton(GameObject parent, string name, Type type)
    {
        TalnovoButton button = (TalnovoButton)UI(parent, name, typeof(Image), typeof(Button), type).GetComponent(type);
        None(button, "buttonLoadingCircle");
        return button;
    }

    static void Build()
    {
        // The items (placed assets, styles, blueprints, powers) come from asset bundles at run time; the scene
        // holds none.
        Placeholders.None(typeof(X_Item));
        Root("_Game", typeof(Game), typeof(SaveGameController), typeof(SceneController), typeof(SwitchMouseTouch), typeof(TalnovoCoroutineSyncer));
        Root("Photon", typeof(PhotonManager), typeof(PhotonConnect), typeof(PhotonMatchmaking));
        Root("CurrentUser", typeof(CurrentUser));
        Root("AssetBundles", typeof(AssetBundlesLoader));
        Root("LocalizationManager", typeof(LocalizationManager));
        GameObject ground = Child(Root("Scene", typeof(Scene)), "Ground", typeof(BoxCollider));
        ground.layer = LayerMask.NameToLayer("Ground");
        ground.transform.localPosition = new Vector3(0f, -0.5f, 0f);
        ground.transform.localScale = new Vector3(100f, 1f, 100f);
        ground.GetComponentInParent<Scene>().ground = ground;
        GameObject camera = Root("Main Camera", typeof(Camera), typeof(Cameras));
        camera.tag = "MainCamera";
        // Each camera rig of Cameras holds its own camera (the editor's on its zoomed child), switched on
        // and off by Cameras.ChangeCamera.
        Cameras cameras = camera.GetComponent<Cameras>();
        cameras.editorCamera = Child(camera, "EditorCamera", typeof(EditorCamera)).GetComponent<EditorCamera>();
        cameras.editorCamera.mainCamera = Child(cameras.editorCamera.gameObject, "MainCamera", typeof(Camera), typeof(MainCamera)).GetComponent<MainCamera>();
        foreach (string rig in new[] { "playerCameraBirdview", "playerCameraFirstperson", "playerCameraThirdperson", "playerCameraChopper", "playerCameraTank", "playerCameraCar" })
        {
            Type type = typeof(Cameras).GetField(rig).FieldType;
            Set(cameras, rig, Child(camera, char.ToUpperInvariant(rig[0]) + rig.Substring(1), typeof(Camera), type).GetComponent(type));
        }
        GameObject controls = Root("Controls", typeof(Controls));
        Child(Child(controls, "Grid", typeof(Grid)), "GridVisualization", typeof(MeshRenderer));
        None(Child(controls, "GameplayControls", typeof(GameplayControls)).GetComponent<GameplayControls>(), "activeControlsInterface");
        X_Assets assets = Root("X_Assets", typeof(X_Assets)).GetComponent<X_Assets>();
        HeightLine heightLine = Prefab("HeightLine").GetComponent<HeightLine>();
        heightLine.heightLine.gameObject.AddComponent<MeshRenderer>();
        heightLine.helperDot.gameObject.AddComponent<MeshRenderer>();
        Set(assets, "heightLinePrefab", heightLine.gameObject);
        assets.teamCirclePrefab = Prefab("FractionCircle");
        Root("EventSystem", typeof(EventSystem));
        BuildCanvas();
        GameObject interactionNotifications = Root("Canvas_InteractionNotifications", typeof(RectTransform), typeof(Canvas), typeof(DesktopKeyNotifications));
        Hidden(interactionNotifications, "DesktopKeyNotification", typeof(DesktopKeyNotification));
        BuildTutorial();
        Root("SoundManager", typeof(SoundManager));
        Root("Shop", typeof(TalnovoShop), typeof(TalnovoCatalog));
    }

    // The main canvas: Gui with its state panels and overlays (hidden until shown), and the creator's UI.
    static void BuildCanvas()
    {
        GameObject canvas = Root("Canvas", typeof(RectTransform), typeof(Canvas), typeof(CanvasScaler), typeof(Gui));
        Gui gui = canvas.GetComponent<Gui>();
        gui.guiPlay = UI(canvas, "GUIPlay", typeof(GUIPlay)).GetComponent<GUIPlay>();
        gui.guiEditor = UI(canvas, "GUIEditor", typeof(GUIEditor)).GetComponent<GUIEditor>();
        gui.guiStatePanels = new Panel[] { gui.guiPlay, gui.guiEditor, UI(canvas, "MainMenu", typeof(Panel)).GetComponent<Panel>(), UI(canvas, "LandingPanel", typeof(Panel)).GetComponent<Panel>() };
        GameObject editorButtons = UI(gui.guiEditor.gameObject, "EditorButtons", typeof(EditorButtons));
        editorButtons.GetComponent<EditorButtons>().collectionButton = Button(editorButtons, "CollectionButton").gameObject;
        // The editor's victory and failure screens show over the play view, not in the editor's panel.
        gui.guiEditor.guiVictory = UI(canvas, "EditorVictory", typeof(EditorVictory)).GetComponent<EditorVictory>();
        gui.guiEditor.guiFailure = UI(canvas, "EditorFailure", typeof(EditorFailure)).GetComponent<EditorFailure>();
        GameObject handlerButtons = UI(editorButtons, "HandlerButtons", typeof(HandlerButtons));
        editorButtons.GetComponent<EditorButtons>().handlerButtons = handlerButtons.GetComponent<HandlerButtons>();
        handlerButtons.GetComponent<HandlerButtons>().editorPlayButton = (EditorPlayButton)TalnovoButton(handlerButtons, "EditorPlayButton", typeof(EditorPlayButton));
        BuildCreatorUI(canvas);
        foreach (Type overlay in new[] { typeof(PauseMenu), typeof(CharacterSelectMenu), typeof(GuiEditorPlay), typeof(InfosOverlay), typeof(AssetInfoOverlay), typeof(RewardsOverlay), typeof(CollectionOverlay), typeof(Interactives), typeof(Talnovo.DialogueSystem.DialogueCreator), typeof(Tutorial), typeof(GetPoinzOverlay), typeof(Talnovo.UI.ContextMenu) })
        {
            Hidden(canvas, overlay.Name, overlay);
        }
        // The character selection: a row for each playable character (its name button asks for that
        // character) and the start button.
        CharacterSelectMenu characterSelect = canvas.transform.Find("CharacterSelectMenu").GetComponent<CharacterSelectMenu>();
        CharacterSelectField field = (CharacterSelectField)Template(characterSelect.gameObject, "CharacterSelectField", typeof(CharacterSelectField));
        Set(characterSelect, "selectFieldTemplate", field);
        Button free = Button(field.gameObject, "PlayerNameFreeButton");
        free.onClick.AddPersistentListener(field, "PressedOwnershipButton");
        Set(field, "playerNameFreeButton", free);
        Button start = Button(characterSelect.gameObject, "StartButton");
        start.onClick.AddPersistentListener(characterSelect, "PressedStart");
        Set(characterSelect, "startButton", start);
        GuiEditorPlay editorPlay = canvas.transform.Find("GuiEditorPlay").GetComponent<GuiEditorPlay>();
        editorPlay.editorPlayStopButton = (EditorPlayStopButton)TalnovoButton(editorPlay.gameObject, "EditorPlayStopButton", typeof(EditorPlayStopButton));
        gui.alertOverlay = Hidden(canvas, "AlertOverlay", typeof(AlertOverlay)).GetComponent<AlertOverlay>();
        // The team menu's colours, one for each Fraction in its order (None, Neutral, Good, Evil).
        GameObject contextMenu = canvas.transform.Find("ContextMenu").gameObject;
        MenuTeam menuTeam = UI(contextMenu, "MenuTeam", typeof(MenuTeam)).GetComponent<MenuTeam>();
        Set(contextMenu.GetComponent<Talnovo.UI.ContextMenu>(), "menuTeam", menuTeam);
        Set(menuTeam, "teamColors", new[] { Color.grey, Color.white, new Color(0f, 0f, 1f, 1f), new Color(1f, 0f, 0f, 1f) }.Select(c => new FractionColor { color = c, material = new Material { color = c } }).ToArray());
        GameObject notifications = UI(canvas, "DialogueNotifications", typeof(DialogueNotifications));
        Set(notifications.GetComponent<DialogueNotifications>(), "dialogueNotificationTemplate", Template(notifications, "DialogueNotification", typeof(DialogueNotification)));
    }

    // The creator's UI: the play view (the channels) and the build view (new game and drafts), switched by
    // the menu's buttons; the collection of game elements and the overlays, hidden until opened.
    static void BuildCreatorUI(GameObject canvas)
    {
        GameObject creator = UI(canvas, "CreatorUI", typeof(CreatorUI));
        CreatorUI creatorUI = creator.GetComponent<CreatorUI>();

        GameObject playView = UI(creator, "PlayView", typeof(View));
        GameObject channels = UI(playView, "ChannelsList", typeof(ChannelsList), typeof(Talnovo.Web.RemoteJsonLoader));
        Set(channels.GetComponent<ChannelsList>(), "channelTemplate", Template(channels, "Channel", typeof(ChannelDetails)));
        Set(channels.GetComponent<ChannelsList>(), "loadingIndicator", Hidden(channels, "LoadingIndicator", typeof(Image), typeof(CreatorLoadingIndicator)).GetComponent<CreatorLoadingIndicator>());
        Set(channels.GetComponent<ChannelsList>(), "loadMoreButton", Button(channels, "Button_LoadMore"));

        GameObject buildView = Hidden(creator, "BuildView", typeof(BuildView));
        GameObject drafts = UI(buildView, "Drafts", typeof(Drafts), typeof(DraftsLoader));
        GameObject createNew = UI(drafts, "CreateNew", typeof(Image), typeof(TemplateDetails));
        createNew.GetComponent<TemplateDetails>().highlight = Hidden(createNew, "Highlight", typeof(Image), typeof(TutorialHighlight));
        Set(drafts.GetComponent<Drafts>(), "gameTemplate", Template(drafts, "Draft", typeof(GameDetails)));
        Set(creatorUI, "views", new View[] { playView.GetComponent<View>(), buildView.GetComponent<View>() });

        GameObject collection = Hidden(creator, "Collection", typeof(Collection));
        GameObject filters = UI(collection, "FiltersContainer");
        GameObject categories = Hidden(filters, "CategoryItems", typeof(GameElementCategories));
        Button(filters, "Button_Filters").onClick.AddPersistentListener(categories, "SetActive", true);
        Set(collection.GetComponent<Collection>(), "categoryItems", categories.transform);
        Set(collection.GetComponent<Collection>(), "categoryItemTemplate", Template(categories, "Category", typeof(CategoryItem)));
        GameObject items = UI(collection, "Items");
        collection.GetComponent<Collection>().itemContainer = (RectTransform)items.transform;
        collection.GetComponent<Collection>().itemTemplate = (CollectionItem)Template(items, "Item", typeof(CollectionItem));
        creatorUI.collection = collection.GetComponent<Collection>();

        foreach (Type overlay in new[] { typeof(GameDetailsOverlay), typeof(TemplateDetailsOverlay), typeof(ChannelDetailsOverlay), typeof(Talnovo.Multiplayer.RoomSelectMenu), typeof(Modal) })
        {
            Hidden(creator, overlay.Name, overlay);
        }
        Set(creatorUI, "fullscreenLoading", Hidden(creator, "FullscreenLoading", typeof(Image)));
        creatorUI.shareController = Hidden(creator, "ShareController", typeof(ShareController)).GetComponent<ShareController>();
        Set(creatorUI, "shareGameOverlay", creatorUI.shareController);

        GameObject menu = UI(creator, "Menu");
        Button(menu, "Button_Play").onClick.AddPersistentListener(creatorUI, "SwitchView", 0);
        Button build = Button(menu, "Button_Build_New_Game");
        build.onClick.AddPersistentListener(creatorUI, "SwitchView", 1);
        build.onClick.AddPersistentListener(drafts.GetComponent<Drafts>(), "LoadDraftsIntoList");
        Event(creatorUI, "onStart").AddPersistentListener(creatorUI, "SwitchView", 0);
    }

    // The tutorial, on its own canvas: the overlay's cutouts, hidden until a step points at something; its
    // first part, which the partOne event shows and its button closes; the menu buttons' highlights of its
    // second part.
    static void BuildTutorial()
    {
        GameObject tutorial = Root("Tutorial", typeof(RectTransform), typeof(Canvas), typeof(TalnovoTutorial));
        TalnovoTutorial talnovoTutorial = tutorial.GetComponent<TalnovoTutorial>();
        GameObject overlay = UI(tutorial, "TutorialOverlay", typeof(TutorialOverlay));
        overlay.GetComponent<TutorialOverlay>().cutoutOverlayCircle = Hidden(overlay, "CutoutOverlayCircle", typeof(CutoutOverlayRound)).GetComponent<CutoutOverlayRound>();
        overlay.GetComponent<TutorialOverlay>().cutoutOverlayRect = Hidden(overlay, "CutoutOverlayRect", typeof(CutoutOverlayRect)).GetComponent<CutoutOverlayRect>();
        GameObject partOne = Hidden(tutorial, "PartOne", typeof(Image));
        Event(talnovoTutorial, "partOne").AddPersistentListener(partOne, "SetActive", true);
        Button close = Button(partOne, "Button_Close");
        close.onClick.AddPersistentListener(talnovoTutorial, "ClosePartOne");
        close.onClick.AddPersistentListener(partOne, "SetActive", false);
        foreach (string tab in new[] { "Button_Build_New_Game", "Button_Play" })
        {
            GameObject highlight = Hidden(GameObject.Find(tab), "Highlight", typeof(Image), typeof(TutorialHighlight));
            Event(talnovoTutorial, tab == "Button_Play" ? "highLightPlayTab" : "highLightBuildTab").AddPersistentListener(highlight, "SetActive", true);
        }
    }
}
