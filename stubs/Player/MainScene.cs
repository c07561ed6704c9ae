// The main scene, TalnovoCreator, as the start registers it with the stand-in engine: the root objects
// and components that Game.Awake and the scripts' lookups name, and the wiring a scene file holds that
// cannot be guessed (arrays of panels, objects found by name, list templates, what is hidden at the start,
// prefabs with art, the calls wired to events). The stand-in fills the serialized fields still null (see
// stubs/UnityEngine/Core/Placeholders.cs).
using System;
using System.Collections.Generic;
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

    // The save the load-from-JSON button holds (its jsonString in the scene file, as JsonUtility writes a
    // SaveGame): a town with two buildings, and the castle in the inventory.
    static string SavegameJson()
    {
        SaveGame save = new SaveGame("town-from-json") { name = "Town", currentStyleAsset = "x_style_town" };
        save.assetsInScene.Add(new SaveGameSceneAsset { id = 101, name = "X_Style_Town", assetName = "X_Style_Town", slug = "x_style_town", rotation = Quaternion.identity, scale = Vector3.one });
        save.assetsInScene.Add(new SaveGameSceneAsset { id = 102, name = "Castle", assetName = "X_Castle_Base_Large", slug = "x_castle_base_large", position = new Vector3(2f, 0f, 3f), rotation = Quaternion.Euler(0f, 90f, 0f), scale = Vector3.one, customHitpoints = 50 });
        save.assetsInScene.Add(new SaveGameSceneAsset { id = 103, name = "Office", assetName = "X_BuildingOfficeRoundRoof", slug = "x_buildingofficeroundroof", position = new Vector3(-4f, 0f, 1f), rotation = Quaternion.identity, scale = Vector3.one * 2f, customWeight = 7f });
        save.inventoryAssets.Add(new SaveGameInventoryItem("x_castle_base_large", "X_Castle_Base_Large", "Castle"));
        return JsonUtility.ToJson(save);
    }

    public static void Register()
    {
        SceneManager.Register(Name, Build);
        PhotonPrefabs.Register();
        Placeholders.prefabParts = PrefabParts;
        Placeholders.placeholderPart = Part;
    }

    // What the parts of the scene's and prefabs' objects hold: a button's loading circle is an image.
    static void Part(Component part)
    {
        if (part is ButtonLoadingCircle)
        {
            part.gameObject.AddComponent<Image>();
        }
    }

    // What the project's prefab assets hold besides their class: the items of the asset bundles (with an
    // item's loot, the tank's and the slingshot's parts, the aristocrat's skins, the knight's starting
    // power), the projectile, the target lines' art (a drawn line), the on-screen controls and the
    // equipment circle's art.
    static void PrefabParts(GameObject prefab)
    {
        if (prefab.GetComponent<X_Item>() is X_Item item)
        {
            ItemPrefab(prefab);
            LootPrefab(item);
            PotionPrefab(item);
            TankPrefab(item);
        }
        if (prefab.GetComponent<Projectile>() != null)
        {
            // The game's projectile: a trigger that flies forward and hits what it passes with a base attack power
            // of 20 (the tank's shell takes all its power from it).
            prefab.AddComponent<SphereCollider>().isTrigger = true;
            Set(prefab.GetComponent<Projectile>(), "speed", 0.5f);
            Set(prefab.GetComponent<Projectile>(), "attackPower", 20f);
        }
        if (prefab.GetComponent<PowerTargetLine>() != null)
        {
            Placeholders.PrefabChild(prefab, "Line", typeof(MeshRenderer));
        }
        if (prefab.GetComponent<ControlsInterface>() != null)
        {
            ControlsPrefab(prefab);
        }
        EquipmentCirclePrefab(prefab);
        SlingshotPrefab(prefab);
        SkinsPrefab(prefab);
        KnightPrefab(prefab);
    }

    // What the project's item prefabs hold: the item's slug (its bundle's name, the class name in lower
    // case), asset name and title; an asset's prefab also its body with a collider, and the parts X_Asset
    // reads without a check: the model with its animator and renderer, the anatomy and the powers. A car
    // drives with the car controller (the tank and the chopper have their own); a character has its
    // animations and melees, but for the archers, which shoot the game's projectile. A control type names
    // the on-screen controls of its kind (ControlsInterfaceJoystick for X_Controls_Joystick,
    // ControlsInterfaceBirdview for X_Controls_Joystick_Birdview, ...), where there is one.
    static void ItemPrefab(GameObject prefab)
    {
        X_Item item = prefab.GetComponent<X_Item>();
        item.slug = prefab.name.ToLowerInvariant();
        item.assetName = prefab.name;
        item.name = prefab.name.Substring(2);
        if (item is X_Asset)
        {
            prefab.AddComponent<Rigidbody>();
            prefab.AddComponent<BoxCollider>().center = new Vector3(0f, 0.5f, 0f);
            X_Asset_Animation model = Placeholders.PrefabChild(prefab, "Model", typeof(Animator), typeof(X_Asset_Animation)).GetComponent<X_Asset_Animation>();
            model.mainRenderer = Placeholders.PrefabChild(model.gameObject, "Mesh", typeof(MeshRenderer)).GetComponent<MeshRenderer>();
            // A plain model: no dead or activated model, no muzzle flash, a first-person model only for a character.
            foreach (string part in new[] { "modelDead", "modelActivated", "modelFirstperson", "muzzleFlash" })
            {
                Placeholders.None(model, part);
            }
            // No head or rotation bones: the body turns as a whole.
            X_Asset_Anatomy anatomy = Placeholders.PrefabChild(prefab, "Anatomy", typeof(X_Asset_Anatomy)).GetComponent<X_Asset_Anatomy>();
            Placeholders.None(anatomy, "head");
            Placeholders.None(anatomy, "rotationBody");
            Placeholders.PrefabChild(prefab, "Powers", typeof(X_Asset_Powers));
        }
        if (item is X_VehicleAsset && !(item is X_Tank || item is X_Chopper))
        {
            prefab.AddComponent<RCC_CarControllerV3>();
        }
        if (item is X_CharacterAsset character)
        {
            prefab.GetComponentInChildren<Animator>().runtimeAnimatorController = CharacterAnimations();
            character.projectile = prefab.name.Contains("Archer") ? Placeholders.Prefab("Projectile").GetComponent<Projectile>() : null;
            Placeholders.None(character, "projectile");
            // The first-person model that the first-person controls switch to, hidden beside the model's mesh.
            X_Asset_Animation model = prefab.GetComponentInChildren<X_Asset_Animation>();
            model.modelFirstperson = Placeholders.PrefabChild(model.gameObject, "ModelFirstperson", typeof(ModelFirstperson)).GetComponent<ModelFirstperson>();
            model.modelFirstperson.gameObject.SetActive(false);
            // An archer's first-person model holds its bow, the weapon that ModelFirstperson aims, attached at its hand.
            if (character.projectile != null)
            {
                model.modelFirstperson.gameObject.AddComponent<WeaponFirstperson>();
            }
        }
        if (item is X_Controls controls)
        {
            Type kind = Placeholders.ComponentType("ControlsInterface" + prefab.name.Substring(prefab.name.LastIndexOf('_') + 1));
            Set(controls, "controlsInterfacePrefab", kind == null ? null : Placeholders.Prefab(kind.Name).GetComponent(kind));
        }
    }

    // The on-screen controls: a canvas with the touch controls (the joystick's knob in its range at the
    // bottom left, its jump, attack and interact buttons at the bottom right; the car's steering at the
    // bottom left, brake and gas at the bottom right; buttons held while pressed) and the desktop's keys
    // (W, A, S, D or the arrows to move or steer, space to jump, the left mouse button to attack, E to interact).
    static void ControlsPrefab(GameObject prefab)
    {
        prefab.AddComponent<Canvas>();
        GameObject mobile = Placeholders.PrefabChild(prefab, "Mobile", typeof(RectTransform), typeof(InputMobile));
        if (prefab.GetComponent<ControlsInterfaceCar>() != null)
        {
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
            joystick.joystickRange = (RectTransform)Placeholders.PrefabChild(mobile, "JoystickRange", typeof(RectTransform)).transform;
            joystick.joystickRange.anchorMin = joystick.joystickRange.anchorMax = Vector2.zero;
            joystick.joystickRange.anchoredPosition = new Vector2(200f, 200f);
            joystick.joystickRange.sizeDelta = new Vector2(200f, 200f);
            joystick.joystickKnob = Placeholders.PrefabChild(joystick.joystickRange.gameObject, "Knob", typeof(RectTransform), typeof(Image), typeof(JoystickKnob)).GetComponent<JoystickKnob>();
            joystick.joystickKnob.joystickKnob = joystick.joystickKnob.GetComponent<Image>();
            // The jump, attack and interact buttons at the bottom right, each down while pressed.
            foreach ((string button, float x) in new[] { ("Jump", 1320f), ("Attack", 1520f), ("Interact", 1720f) })
            {
                RectTransform rect = (RectTransform)Placeholders.PrefabChild(mobile, "Button_" + button, typeof(RectTransform), typeof(Image), typeof(EventTrigger)).transform;
                rect.anchorMin = rect.anchorMax = Vector2.zero;
                rect.anchoredPosition = new Vector2(x, 150f);
                Trigger(rect.GetComponent<EventTrigger>(), EventTriggerType.PointerDown, joystick, "Pressed" + button + "Button");
                Trigger(rect.GetComponent<EventTrigger>(), EventTriggerType.PointerUp, joystick, "Released" + button + "Button");
            }
        }
        Type mapping = prefab.GetComponent<ControlsInterfaceCar>() != null ? typeof(InputDesktopMappingCar) : typeof(InputDesktopMappingJoystick);
        InputDesktop keys = (InputDesktop)Placeholders.PrefabChild(prefab, "Desktop", typeof(RectTransform), mapping).GetComponent(mapping);
        foreach ((string field, string key) in new[] { ("up", "w"), ("down", "s"), ("left", "a"), ("right", "d"), ("button1", "space"), ("button2", "mouse_0"), ("interact", "e") })
        {
            keys.GetType().GetField(field)?.SetValue(keys, key);
        }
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

    // A handle image on a corner of the gizmos' frame: a drag on it begins with the gizmos' call.
    static Image Corner(TouchGizmos gizmos, string name, Vector2 corner, string beginDrag)
    {
        RectTransform handle = (RectTransform)UI(gizmos.frame.gameObject, name, typeof(Image), typeof(EventTrigger)).transform;
        handle.anchorMin = handle.anchorMax = corner;
        handle.anchoredPosition = Vector2.zero;
        Trigger(handle.GetComponent<EventTrigger>(), EventTriggerType.BeginDrag, gizmos, beginDrag);
        return handle.GetComponent<Image>();
    }

    // A call the scene wires to one of the pointer's events on an object's event trigger.
    static void Trigger(EventTrigger trigger, EventTriggerType pointer, Component target, string call)
    {
        EventTrigger.Entry entry = new EventTrigger.Entry { eventID = pointer };
        entry.callback.AddPersistentListener(target, call);
        trigger.triggers.Add(entry);
    }

    static T CameraChild<T>(Component parent) where T : Component
    {
        return Child(parent.gameObject, typeof(T).Name, typeof(Camera), typeof(T)).GetComponent<T>();
    }

    // A list's template: an inactive child the list clones.
    static Component Template(GameObject parent, string name, Type component)
    {
        return Hidden(parent, name, component).GetComponent(component);
    }

    // A serialized field the scene file sets, also a private one of a base class.
    internal static void Set(Component component, string field, object value)
    {
        FieldInfo info = null;
        for (Type type = component.GetType(); info == null; type = type.BaseType)
        {
            info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }
        info.SetValue(component, value);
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
        RectTransform rect = (RectTransform)Placeholders.PrefabChild(mobile, name, typeof(RectTransform), typeof(Image), typeof(RCC_UIController)).transform;
        rect.anchorMin = rect.anchorMax = Vector2.zero;
        rect.anchoredPosition = new Vector2(x, 150f);
        return rect.GetComponent<RCC_UIController>();
    }

    static void Build()
    {
        // The items (placed assets, styles, blueprints, powers) come from asset bundles at run time; the scene
        // holds none.
        Placeholders.None(typeof(X_Item));
        Root("_Game", typeof(Game), typeof(SaveGameController), typeof(SceneController), typeof(SwitchMouseTouch), typeof(TalnovoCoroutineSyncer));
        Root("CurrentUser", typeof(CurrentUser));
        Root("AssetBundles", typeof(AssetBundlesLoader));
        Root("LocalizationManager", typeof(LocalizationManager));
        Root("Photon", typeof(Talnovo.Multiplayer.PhotonConnect), typeof(Talnovo.Multiplayer.PhotonManager), typeof(Talnovo.Multiplayer.PhotonMatchmaking));
        GameObject ground = Child(Root("Scene", typeof(Scene)), "Ground", typeof(BoxCollider));
        ground.layer = LayerMask.NameToLayer("Ground");
        ground.transform.localPosition = new Vector3(0f, -0.5f, 0f);
        ground.transform.localScale = new Vector3(100f, 1f, 100f);
        ground.GetComponentInParent<Scene>().ground = ground;
        // The editor camera's rig: the rig turns about the vertical, its container tilts the camera down
        // onto the scene, the camera sits back on the container's axis (the scenes set how far).
        EditorCamera editorCamera = Child(Root("Cameras", typeof(Cameras)), "EditorCamera", typeof(EditorCamera)).GetComponent<EditorCamera>();
        editorCamera.cameraLocalContainer = Child(editorCamera.gameObject, "CameraLocalContainer").transform;
        editorCamera.cameraLocalContainer.localRotation = Quaternion.Euler(45f, 0f, 0f);
        editorCamera.mainCamera = Child(editorCamera.cameraLocalContainer.gameObject, "Main Camera", typeof(Camera), typeof(MainCamera)).GetComponent<MainCamera>();
        editorCamera.mainCamera.tag = "MainCamera";
        editorCamera.mainCamera.transform.localPosition = new Vector3(0f, 0f, -12f);
        Cameras cameras = editorCamera.GetComponentInParent<Cameras>();
        cameras.editorCamera = editorCamera;
        // The players' cameras, each with its camera.
        cameras.playerCameraBirdview = CameraChild<PlayerCameraBirdview>(cameras);
        cameras.playerCameraFirstperson = CameraChild<PlayerCameraFirstperson>(cameras);
        cameras.playerCameraThirdperson = CameraChild<PlayerCameraThirdperson>(cameras);
        cameras.playerCameraChopper = CameraChild<PlayerCameraChopper>(cameras);
        cameras.playerCameraTank = CameraChild<RTC_MainCamera>(cameras);
        cameras.playerCameraCar = CameraChild<RCC_Camera>(cameras);
        GameObject controls = Root("Controls", typeof(Controls), typeof(TalnovoTouchController), typeof(CameraTouchController));
        CameraTouchController cameraTouch = controls.GetComponent<CameraTouchController>();
        cameraTouch.cameraWorldContainer = editorCamera.transform;
        cameraTouch.mainEditorCamera = editorCamera.cameraLocalContainer;
        cameraTouch.mainCamera = editorCamera.mainCamera.transform;
        // A one-finger pan moves the rig by the ground's width under a pixel at the camera's distance (a 60
        // degree view over 1080 pixels at 12), so the ground under the finger follows it.
        cameraTouch.moveSensitivity = 2f * 12f * (float)Math.Tan(Math.PI / 6) / 1080f;
        Grid grid = Child(controls, "Grid", typeof(Grid)).GetComponent<Grid>();
        Child(grid.gameObject, "GridVisualization", typeof(MeshRenderer));
        // A grid of one unit, on from the start.
        grid.gridsize = 1f;
        grid.gridOn = true;
        Placeholders.None(Child(controls, "GameplayControls", typeof(GameplayControls)).GetComponent<GameplayControls>(), "activeControlsInterface");
        X_Assets assets = Root("X_Assets", typeof(X_Assets)).GetComponent<X_Assets>();
        HeightLine heightLine = Placeholders.Prefab("HeightLine").GetComponent<HeightLine>();
        heightLine.heightLine.gameObject.AddComponent<MeshRenderer>();
        heightLine.helperDot.gameObject.AddComponent<MeshRenderer>();
        Set(assets, "heightLinePrefab", heightLine.gameObject);
        assets.teamCirclePrefab = Placeholders.Prefab("FractionCircle");
        // The two buildings of the load-from-JSON button's town stay where they are put.
        foreach (string building in new[] { "X_Castle_Base_Large", "X_BuildingOfficeRoundRoof" })
        {
            Placeholders.Prefab(building).GetComponent<X_Asset>().moveable = false;
        }
        Root("EventSystem", typeof(EventSystem));
        // The scene's network view that tells the other players of each asset added.
        Root("PhotonInstantiate", typeof(PhotonView), typeof(PhotonInstantiate));
        BuildCanvas();
        BuildPauseMenu();
        GameObject interactionNotifications = Root("Canvas_InteractionNotifications", typeof(RectTransform), typeof(Canvas), typeof(DesktopKeyNotifications));
        Hidden(interactionNotifications, "DesktopKeyNotification", typeof(DesktopKeyNotification));
        BuildTutorial();
        Root("SoundManager", typeof(SoundManager));
        BuildShop();
        BuildFrameRateGuard();
        Root("UnityDeeplinks", typeof(UnityDeeplinks));
        PlaceCollectionOverEditor();
        BuildContextMenuStats();
        BuildContextMenuBehaviours();
        BuildContextMenuButtons();
        BuildWipe();
        BuildEditorPlayShare();
        BuildStyles();
        BuildDialogueCreator();
        BuildEditorUtilities();
    }

    // The main canvas: Gui with its state panels and overlays (hidden until shown), and the creator's UI.
    static void BuildCanvas()
    {
        GameObject canvas = Root("Canvas", typeof(RectTransform), typeof(Canvas), typeof(CanvasScaler), typeof(Gui));
        Gui gui = canvas.GetComponent<Gui>();
        gui.guiPlay = UI(canvas, "GUIPlay", typeof(GUIPlay)).GetComponent<GUIPlay>();
        UI(gui.guiPlay.gameObject, "QuickLikeButton", typeof(Image), typeof(Button), typeof(QuickLikeButton));
        UI(gui.guiPlay.gameObject, "QuickCommentButton", typeof(Image), typeof(Button), typeof(QuickCommentButton));
        gui.guiEditor = UI(canvas, "GUIEditor", typeof(GUIEditor)).GetComponent<GUIEditor>();
        gui.guiStatePanels = new Panel[] { gui.guiPlay, gui.guiEditor, UI(canvas, "MainMenu", typeof(Panel)).GetComponent<Panel>(), UI(canvas, "LandingPanel", typeof(Panel)).GetComponent<Panel>() };
        GameObject editorButtons = UI(gui.guiEditor.gameObject, "EditorButtons", typeof(EditorButtons));
        Button collectionButton = Button(editorButtons, "CollectionButton");
        collectionButton.onClick.AddPersistentListener(gui, "OpenCollection");
        editorButtons.GetComponent<EditorButtons>().collectionButton = collectionButton.gameObject;
        // The touch gizmos round the selected asset: the scale, lift and rotation handles take the
        // pointer, the frame round the asset does not.
        TouchGizmos gizmos = UI(editorButtons, "TouchGizmos", typeof(TouchGizmos)).GetComponent<TouchGizmos>();
        editorButtons.GetComponent<EditorButtons>().touchGizmos = gizmos;
        gizmos.frame = UI(gizmos.gameObject, "Frame", typeof(Image)).GetComponent<Image>();
        gizmos.frame.raycastTarget = false;
        gizmos.scaler = Corner(gizmos, "Scaler", new Vector2(1f, 1f), "BeginDragTopRight");
        gizmos.lifter = Corner(gizmos, "Lifter", new Vector2(0f, 1f), "BeginDragLift");
        gizmos.rotationGizmo = Corner(gizmos, "RotationGizmo", new Vector2(1f, 0f), "BeginDragRotateGizmos");
        // The editor's victory and failure screens show over the play view, not in the editor's panel.
        gui.guiEditor.guiVictory = UI(canvas, "EditorVictory", typeof(EditorVictory)).GetComponent<EditorVictory>();
        gui.guiEditor.guiFailure = UI(canvas, "EditorFailure", typeof(EditorFailure)).GetComponent<EditorFailure>();
        GameObject handlerButtons = UI(editorButtons, "HandlerButtons", typeof(HandlerButtons));
        editorButtons.GetComponent<EditorButtons>().handlerButtons = handlerButtons.GetComponent<HandlerButtons>();
        handlerButtons.GetComponent<HandlerButtons>().editorPlayButton = UI(handlerButtons, "EditorPlayButton", typeof(Image), typeof(Button), typeof(EditorPlayButton)).GetComponent<EditorPlayButton>();
        // The trash, shown above the middle of the screen while an asset is dragged: the finger entering it
        // makes the drop a removal, leaving it undoes that.
        RemoveButton trash = UI(handlerButtons, "removeButton", typeof(RemoveButton), typeof(EventTrigger)).GetComponent<RemoveButton>();
        handlerButtons.GetComponent<HandlerButtons>().removeButton = trash;
        ((RectTransform)trash.transform).anchoredPosition = new Vector2(0f, 400f);
        foreach (EventTriggerType pointer in new[] { EventTriggerType.PointerEnter, EventTriggerType.PointerExit })
        {
            Trigger(trash.GetComponent<EventTrigger>(), pointer, trash, pointer.ToString());
        }
        BuildCreatorUI(canvas);
        foreach (Type overlay in new[] { typeof(PauseMenu), typeof(CharacterSelectMenu), typeof(GuiEditorPlay), typeof(InfosOverlay), typeof(AssetInfoOverlay), typeof(RewardsOverlay), typeof(CollectionOverlay), typeof(Interactives), typeof(Talnovo.DialogueSystem.DialogueCreator), typeof(Tutorial), typeof(GetPoinzOverlay), typeof(Talnovo.UI.ContextMenu) })
        {
            Hidden(canvas, overlay.Name, overlay);
        }
        BuildCharacterSelect(canvas.transform.Find("CharacterSelectMenu").GetComponent<CharacterSelectMenu>());
        GuiEditorPlay editorPlay = canvas.transform.Find("GuiEditorPlay").GetComponent<GuiEditorPlay>();
        editorPlay.editorPlayStopButton = UI(editorPlay.gameObject, "EditorPlayStopButton", typeof(Image), typeof(Button), typeof(EditorPlayStopButton)).GetComponent<EditorPlayStopButton>();
        // The editor test play's screenshot button, with its key hint.
        GameObject screenshot = UI(editorPlay.gameObject, "Button_Screenshot", typeof(Image), typeof(Button), typeof(TakeScreenshotButton));
        Set(editorPlay, "ScreenshotButtonTextPC", UI(screenshot, "Text", typeof(Text)).GetComponent<Text>());
        // The team menu's colours, one for each team in the order of Fraction (none, neutral, good, evil).
        Talnovo.UI.ContextMenu contextMenu = canvas.GetComponentInChildren<Talnovo.UI.ContextMenu>(true);
        MenuTeam menuTeam = Hidden(contextMenu.gameObject, "menuTeam", typeof(MenuTeam)).GetComponent<MenuTeam>();
        Set(contextMenu, "menuTeam", menuTeam);
        Set(menuTeam, "teamColors", new[] { Color.white, Color.gray, Color.green, Color.red }.Select(c => new FractionColor { color = c, material = new Material { color = c } }).ToArray());
        gui.alertOverlay = Hidden(canvas, "AlertOverlay", typeof(AlertOverlay)).GetComponent<AlertOverlay>();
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
        ChannelDetails channelTemplate = (ChannelDetails)Template(channels, "Channel", typeof(ChannelDetails));
        Set(channels.GetComponent<ChannelsList>(), "channelTemplate", channelTemplate);
        Set(channels.GetComponent<ChannelsList>(), "loadingIndicator", Hidden(channels, "LoadingIndicator", typeof(Image), typeof(CreatorLoadingIndicator)).GetComponent<CreatorLoadingIndicator>());
        Button loadMoreChannels = Button(channels, "Button_LoadMore");
        loadMoreChannels.onClick.AddPersistentListener(channels.GetComponent<ChannelsList>(), "LoadMore");
        Set(channels.GetComponent<ChannelsList>(), "loadMoreButton", loadMoreChannels);
        BuildRoomList(UI(playView, "RoomSelectMenuTab", typeof(Talnovo.Multiplayer.RoomSelectMenuTab)).GetComponent<Talnovo.Multiplayer.RoomSelectMenu>());

        GameObject buildView = Hidden(creator, "BuildView", typeof(BuildView));
        GameObject drafts = UI(buildView, "Drafts", typeof(Drafts), typeof(DraftsLoader));
        // The templates: the "Create New" card, which the list puts at the top of the drafts; opening it
        // opens its template, a new scene of the first style with a block and a character to place.
        GameObject templates = UI(buildView, "TemplatesList", typeof(TemplatesList));
        TemplateDetails createNew = UI(templates, "CreateNew", typeof(Image), typeof(Button), typeof(TemplateDetails)).GetComponent<TemplateDetails>();
        createNew.highlight = Hidden(createNew.gameObject, "Highlight", typeof(Image), typeof(TutorialHighlight));
        createNew.templateData = new Talnovo.Data.TemplateData { title = "Create New", json_template_data = CreateNewTemplate() };
        createNew.GetComponent<Button>().onClick.AddPersistentListener(Hidden(creator, "TemplateDetailsOverlay", typeof(TemplateDetailsOverlay)).GetComponent<TemplateDetailsOverlay>(), "Open", createNew);
        Set(templates.GetComponent<TemplatesList>(), "createNewTemplate", createNew);
        Set(templates.GetComponent<TemplatesList>(), "draftsList", drafts.transform);
        GameDetails draft = (GameDetails)Template(drafts, "Draft", typeof(GameDetails));
        Set(drafts.GetComponent<Drafts>(), "gameTemplate", draft);
        // A draft's card: its edit button opens it; its delete button asks first, then the list is loaded again.
        Button(draft.gameObject, "Button_Edit").onClick.AddPersistentListener(draft, "OpenDraft");
        Button delete = Button(draft.gameObject, "Button_Delete");
        DeleteDraftButton deleteDraft = delete.gameObject.AddComponent<DeleteDraftButton>();
        delete.onClick.AddPersistentListener(deleteDraft, "ShowDeleteConfirmationPopup", draft);
        Event(deleteDraft, "onDeletion").AddPersistentListener(drafts.GetComponent<Drafts>(), "LoadDraftsIntoList");
        GameObject fromJson = UI(buildView, "LoadSavegameFromJSON", typeof(LoadSavegameFromJSON));
        LoadSavegameFromJSONButton loadFromJson = UI(fromJson, "Button_Load", typeof(Image), typeof(Button), typeof(LoadSavegameFromJSONButton)).GetComponent<LoadSavegameFromJSONButton>();
        loadFromJson.loadPanel = fromJson.GetComponent<LoadSavegameFromJSON>();
        loadFromJson.jsonString = SavegameJson();
        Set(creatorUI, "views", new View[] { playView.GetComponent<View>(), buildView.GetComponent<View>() });

        GameObject collection = Hidden(creator, "Collection", typeof(Collection));
        GameObject filters = UI(collection, "FiltersContainer");
        GameObject categories = Hidden(filters, "CategoryItems", typeof(GameElementCategories));
        Button(filters, "Button_Filters").onClick.AddPersistentListener(categories, "SetActive", true);
        Set(collection.GetComponent<Collection>(), "categoryItems", categories.transform);
        GameObject items = UI(collection, "Items");
        collection.GetComponent<Collection>().itemContainer = (RectTransform)items.transform;
        creatorUI.collection = collection.GetComponent<Collection>();
        BuildCollection(creatorUI.collection, categories, items);

        foreach (Type overlay in new[] { typeof(GameDetailsOverlay), typeof(ChannelDetailsOverlay), typeof(Talnovo.Multiplayer.RoomSelectMenu) })
        {
            Hidden(creator, overlay.Name, overlay);
        }
        Talnovo.Multiplayer.RoomSelectMenu roomSelect = creator.transform.Find("RoomSelectMenu").GetComponent<Talnovo.Multiplayer.RoomSelectMenu>();
        BuildRoomList(roomSelect);
        Set(creatorUI, "roomSelect", roomSelect);
        // With no room chosen from the list, the game starts in a new room.
        Button(roomSelect.gameObject, "Button_NewRoom").onClick.AddPersistentListener(roomSelect, "Hide");
        BuildCommunity(creator, channelTemplate);
        Set(creatorUI, "fullscreenLoading", Hidden(creator, "FullscreenLoading", typeof(Image)));
        // The share overlay and the login screen open over the editor too, which hides the creator's UI.
        creatorUI.shareController = Hidden(canvas, "ShareController", typeof(ShareController)).GetComponent<ShareController>();
        Set(creatorUI, "shareGameOverlay", creatorUI.shareController);
        // The share overlay's screenshots: the toggle it clones for each, one of which is the share image.
        GameObject screenshots = UI(creatorUI.shareController.gameObject, "Screenshots", typeof(ScreenshotsController));
        screenshots.GetComponent<ScreenshotsController>().screenshotsContainer = (RectTransform)screenshots.transform;
        screenshots.GetComponent<ScreenshotsController>().screenshotTemplate = (Screenshot)Template(screenshots, "Screenshot", typeof(Screenshot));
        Set(creatorUI.shareController, "screenshotsController", screenshots.GetComponent<ScreenshotsController>());

        GameObject loginScreen = BuildLoginScreen(canvas);
        Set(creatorUI.shareController, "loginScreen", loginScreen);
        // Its share and cancel buttons, and its own error notification.
        Button(creatorUI.shareController.gameObject, "Button_Share").onClick.AddPersistentListener(creatorUI.shareController, "ShareGame");
        Button(creatorUI.shareController.gameObject, "Button_Cancel").onClick.AddPersistentListener(creatorUI.shareController, "CancelShare");
        Set(creatorUI.shareController, "errorNotification", Hidden(creatorUI.shareController.gameObject, "ErrorNotification", typeof(Talnovo.UI.Notifications.Notification)).GetComponent<Talnovo.UI.Notifications.Notification>());
        // The modal that asks before a draft is deleted or a share is cancelled, over the share overlay.
        Hidden(canvas, "Modal", typeof(Modal));

        GameObject menu = UI(creator, "Menu");
        Button(menu, "Button_Account").onClick.AddPersistentListener(loginScreen, "SetActive", true);
        Button(menu, "Button_Play").onClick.AddPersistentListener(creatorUI, "SwitchView", 0);
        Button build = Button(menu, "Button_Build_New_Game");
        build.onClick.AddPersistentListener(creatorUI, "SwitchView", 1);
        build.onClick.AddPersistentListener(drafts.GetComponent<Drafts>(), "LoadDraftsIntoList");
        Event(creatorUI, "onStart").AddPersistentListener(creatorUI, "SwitchView", 0);
    }

    // A room list: its headline and the row it clones for each room (a button with its circle and texts),
    // which enters that room.
    static void BuildRoomList(Talnovo.Multiplayer.RoomSelectMenu menu)
    {
        Set(menu, "headline", UI(menu.gameObject, "Headline", typeof(Text)).GetComponent<Text>());
        RoomSelectField row = (RoomSelectField)Template(menu.gameObject, "RoomField", typeof(RoomSelectField));
        row.gameObject.AddComponent<Image>();
        row.gameObject.AddComponent<Button>().onClick.AddPersistentListener(row, "PressedEnterRoom");
        UI(UI(row.gameObject, "ButtonCircle_Image", typeof(Image)), "Text", typeof(Text));
        Set(row, "fieldText", UI(row.gameObject, "FieldText", typeof(Text)).GetComponent<Text>());
        Set(row, "playerCountText", UI(row.gameObject, "PlayerCountText", typeof(Text)).GetComponent<Text>());
        Set(menu, "roomFieldTemplate", row);
    }

    // The character choice: the row it clones for each playable character (the free name button takes the
    // character, the kick button is the host's), and the host's start button, which starts the countdown.
    static void BuildCharacterSelect(CharacterSelectMenu menu)
    {
        CharacterSelectField row = (CharacterSelectField)Template(menu.gameObject, "CharacterSelectField", typeof(CharacterSelectField));
        Button free = Button(row.gameObject, "Button_PlayerName");
        free.onClick.AddPersistentListener(row, "PressedOwnershipButton");
        Set(row, "playerNameFreeButton", free);
        Set(row, "playerName", UI(free.gameObject, "PlayerName", typeof(Text)).GetComponent<Text>());
        Button kick = Button(row.gameObject, "Button_Kick");
        kick.onClick.AddPersistentListener(row, "PressedKickButton");
        Set(row, "kickButton", kick);
        Set(menu, "selectFieldTemplate", row);
        Button start = Button(menu.gameObject, "Button_Start");
        start.onClick.AddPersistentListener(menu, "PressedStart");
        Set(menu, "startButton", start);
    }

    // The "Create New" template's scene: no id yet ("-1", the id the quick save reads as a new draft), the styles to
    // choose from (the first the scene's), nothing placed, the block and the character in the inventory.
    static string CreateNewTemplate()
    {
        SaveGame scene = new SaveGame("-1") { currentStyleAsset = "x_style_journey1" };
        foreach (string style in new[] { "X_Style_Journey1", "X_Style_Town", "X_Style_Winter", "X_Style_Scifi" })
        {
            scene.assetsInScene.Add(new SaveGameSceneAsset { slug = style.ToLowerInvariant(), assetName = style, name = style, scale = Vector3.one });
        }
        scene.inventoryAssets.Add(new SaveGameInventoryItem("x_cubelightblue", "X_CubeLightBlue", "X_CubeLightBlue"));
        scene.inventoryAssets.Add(new SaveGameInventoryItem("x_characteraristocrat", "X_CharacterAristocrat", "X_CharacterAristocrat"));
        return JsonUtility.ToJson(scene);
    }

    // The collection's parts: its category and item templates (shown; the collection hides them once its
    // first answer is in), whose buttons set the category filter and toggle an element on the list to load;
    // the search field, the buttons to show all categories, load more and load the chosen elements.
    static void BuildCollection(Collection collection, GameObject categories, GameObject items)
    {
        CategoryItem category = UI(categories, "Category", typeof(Button), typeof(CategoryItem)).GetComponent<CategoryItem>();
        category.GetComponent<Button>().onClick.AddPersistentListener(category, "SetCategoryFilter");
        Set(collection, "categoryItemTemplate", category);
        CollectionItem item = UI(items, "Item", typeof(Button), typeof(CollectionItem)).GetComponent<CollectionItem>();
        item.button = item.GetComponent<Button>();
        item.button.onClick.AddPersistentListener(item, "Toggle");
        Event(item, "onCallback").AddPersistentListener(item, "AddToElementsToLoad");
        Event(item, "offCallback").AddPersistentListener(item, "RemoveFromElementsToLoad");
        collection.itemTemplate = item;
        Set(collection, "count", 6);
        GameObject search = UI(collection.gameObject, "Search", typeof(Image), typeof(InputField), typeof(GameElementSearch));
        search.GetComponent<InputField>().onEndEdit.AddPersistentListener(search.GetComponent<GameElementSearch>(), "Search");
        Button(categories, "Button_All").onClick.AddPersistentListener(collection, "UnsetCategoryFilter");
        Button(collection.gameObject, "Button_LoadMore").onClick.AddPersistentListener(collection, "LoadMore");
        Button load = Button(collection.gameObject, "Button_Load");
        load.onClick.AddPersistentListener(collection, "LoadGameElements");
        load.onClick.AddPersistentListener(collection.transform.root.GetComponent<Gui>(), "CloseCollection");
    }

    // The community's cards and overlays: a channel card opens the channel's overlay with its featured games;
    // a game card opens the game's details (like, comment with its error notification, play, recommended games).
    static void BuildCommunity(GameObject creator, ChannelDetails channelTemplate)
    {
        GameDetailsOverlay details = creator.GetComponentInChildren<GameDetailsOverlay>(true);
        ChannelDetailsOverlay channel = creator.GetComponentInChildren<ChannelDetailsOverlay>(true);
        Button openChannel = channelTemplate.gameObject.AddComponent<Button>();
        openChannel.onClick.AddPersistentListener(channel.gameObject, "SetActive", true);
        openChannel.onClick.AddPersistentListener(channel, "Open", channelTemplate);
        Button(channel.gameObject, "Button_Close").onClick.AddPersistentListener(channel.gameObject, "SetActive", false);
        Set(channel, "gamesList", GamesList(channel.gameObject, "FeaturedGames", details));

        details.gameObject.AddComponent<Talnovo.Web.RemoteJsonLoader>();
        Button(details.gameObject, "Button_Close").onClick.AddPersistentListener(details, "Close");
        foreach (string call in new[] { "Play", "Like", "SubmitComment" })
        {
            Button button = Button(details.gameObject, "Button_" + call);
            button.onClick.AddPersistentListener(details, call);
            Set(details, call == "Play" ? "playButton" : call == "Like" ? "likeButton" : "submitCommentButton", button);
        }
        // The author's details and each comment's, each its own.
        Set(details, "userDetails", UI(details.gameObject, "userDetails", typeof(UserDetails)).GetComponent<UserDetails>());
        Comment comment = (Comment)Template(UI(details.gameObject, "Comments"), "Comment", typeof(Comment));
        Set(comment, "userDetails", UI(comment.gameObject, "userDetails", typeof(UserDetails)).GetComponent<UserDetails>());
        Set(details, "commentTemplate", comment);
        Set(details, "commentErrorNotification", Hidden(details.gameObject, "commentErrorNotification", typeof(Talnovo.UI.Notifications.Notification)).GetComponent<Talnovo.UI.Notifications.Notification>());
        Set(details, "recommendedGamesList", GamesList(details.gameObject, "RecommendedGames", details));
    }

    // A list of game cards, each of which opens the game's details.
    static GamesList GamesList(GameObject parent, string name, GameDetailsOverlay details)
    {
        GameObject list = UI(parent, name, typeof(GamesList), typeof(Talnovo.Web.RemoteJsonLoader));
        GameDetails card = (GameDetails)Template(list, "Game", typeof(GameDetails));
        Button open = card.gameObject.AddComponent<Button>();
        open.onClick.AddPersistentListener(details.gameObject, "SetActive", true);
        open.onClick.AddPersistentListener(details, "Open", card);
        Set(list.GetComponent<GamesList>(), "gameTemplate", card);
        Button loadMore = Button(list, "Button_LoadMore");
        loadMore.onClick.AddPersistentListener(list.GetComponent<GamesList>(), "LoadMore");
        Set(list.GetComponent<GamesList>(), "loadMoreButton", loadMore);
        return list.GetComponent<GamesList>();
    }

    // The login screen (hidden until the account button or a share without a user token opens it): the login
    // and register forms post their input fields, named as the server's fields, and close it when signed in.
    static GameObject BuildLoginScreen(GameObject canvas)
    {
        GameObject screen = Hidden(canvas, "LoginScreen", typeof(Image));
        Button(screen, "Button_Close").onClick.AddPersistentListener(screen, "SetActive", false);
        foreach (string form in new[] { "Login", "Register" })
        {
            CreatorAccountController controller = UI(screen, form, typeof(CreatorAccountController)).GetComponent<CreatorAccountController>();
            controller.apiEndpoint = form == "Login" ? Talnovo.Web.URLs.LoginUrl : Talnovo.Web.URLs.RegisterUrl;
            controller.formFields = Array.ConvertAll(form == "Login" ? new[] { "username", "password" } : new[] { "username", "email", "password" },
                field => UI(controller.gameObject, field, typeof(Image), typeof(InputField)).GetComponent<InputField>());
            controller.formMessage = Hidden(controller.gameObject, "Message", typeof(FormMessage)).GetComponent<FormMessage>();
            Button(controller.gameObject, "Button_Submit").onClick.AddPersistentListener(controller, "Submit");
            Event(controller, "submitSuccessCallback").AddPersistentListener(screen, "SetActive", false);
        }
        return screen;
    }

    // The tutorial, on its own canvas: the overlay's cutouts, hidden until a step points at something; its
    // first part, which the partOne event shows and its button closes; the menu buttons' highlights of its
    // second part, which a tap on the button hides and which close once both buttons were visited; the build
    // tutorial's first step and its end; the share tip shown at the first test play, closed by its button.
    static void BuildTutorial()
    {
        GameObject tutorial = Root("Tutorial", typeof(RectTransform), typeof(Canvas), typeof(TalnovoTutorial));
        TalnovoTutorial talnovoTutorial = tutorial.GetComponent<TalnovoTutorial>();
        GameObject overlay = Stretched(UI(tutorial, "TutorialOverlay", typeof(TutorialOverlay)));
        overlay.GetComponent<TutorialOverlay>().cutoutOverlayCircle = (CutoutOverlayRound)Cutout(overlay, "CutoutOverlayCircle", typeof(CutoutOverlayRound));
        overlay.GetComponent<TutorialOverlay>().cutoutOverlayRect = (CutoutOverlayRect)Cutout(overlay, "CutoutOverlayRect", typeof(CutoutOverlayRect));
        GameObject partOne = Hidden(tutorial, "PartOne", typeof(Image));
        Event(talnovoTutorial, "partOne").AddPersistentListener(partOne, "SetActive", true);
        Button close = Button(partOne, "Button_Close");
        close.onClick.AddPersistentListener(talnovoTutorial, "ClosePartOne");
        close.onClick.AddPersistentListener(partOne, "SetActive", false);
        foreach (string tab in new[] { "Button_Build_New_Game", "Button_Play" })
        {
            GameObject highlight = Hidden(GameObject.Find(tab), "Highlight", typeof(Image), typeof(TutorialHighlight));
            Event(talnovoTutorial, tab == "Button_Play" ? "highLightPlayTab" : "highLightBuildTab").AddPersistentListener(highlight, "SetActive", true);
            GameObject.Find(tab).GetComponent<Button>().onClick.AddPersistentListener(highlight, "SetActive", false);
            GameObject.Find(tab).GetComponent<Button>().onClick.AddPersistentListener(talnovoTutorial, "ClosePartTwo");
        }
        Event(talnovoTutorial, "onStartBuildTutorial").AddPersistentListener(talnovoTutorial, "SelectInventoryElement");
        // The build tutorial's hint, which each step sets to the next thing to do; it lets the touch through.
        Text hint = UI(tutorial, "Hint", typeof(Text)).GetComponent<Text>();
        hint.raycastTarget = false;
        foreach ((string step, string text) in new[] { ("onStartBuildTutorial", "Drag the cube into the scene"), ("onStartDragGameElement", ""), ("onDragGameElementDone", "Double tap the cube"),
            ("onDoubleTapDone", "Drag the cube to the trash"), ("onGameElementRemoved", "Open the collection"), ("onShowCollection", "Tap the filters"), ("onTappedFilters", "Choose the characters"),
            ("onTappedCategory", "Choose characters and load them"), ("onAdditionalGameElementsLoaded", "") })
        {
            Event(talnovoTutorial, step).AddPersistentListener(hint, "set_text", text);
        }
        Event(talnovoTutorial, "onAdditionalGameElementsLoaded").AddPersistentListener(talnovoTutorial, "CreateNewButtonDone");
        GameObject shareTipps = Hidden(tutorial, "ShareTipps", typeof(Image));
        Event(talnovoTutorial, "onSwitchToEditorPlay").AddPersistentListener(shareTipps, "SetActive", true);
        Button closeTipps = Button(shareTipps, "Button_Close");
        closeTipps.onClick.AddPersistentListener(talnovoTutorial, "ShareTippsDone");
        closeTipps.onClick.AddPersistentListener(shareTipps, "SetActive", false);
    }

    // A UI object over the whole of its parent.
    static GameObject Stretched(GameObject ui)
    {
        RectTransform rect = (RectTransform)ui.transform;
        rect.anchorMin = Vector2.zero;
        rect.anchorMax = Vector2.one;
        rect.sizeDelta = Vector2.zero;
        return ui;
    }

    // A cutout overlay over the screen: the highlight round the hole, placed from the screen's top left and
    // letting the touch through, and the four blinders round it, each on the edge it is sized from (left and
    // right beside the hole on its rows, top and bottom over the full width above and below it).
    static CutoutOverlay Cutout(GameObject parent, string name, Type kind)
    {
        CutoutOverlay cutout = (CutoutOverlay)Stretched(Hidden(parent, name, kind)).GetComponent(kind);
        foreach ((string image, Vector2 min, Vector2 max) in new[] { ("highlight", Vector2.up, Vector2.up), ("left", Vector2.up, Vector2.up), ("right", Vector2.one, Vector2.one), ("top", Vector2.up, Vector2.one), ("bottom", Vector2.zero, Vector2.right) })
        {
            RectTransform rect = (RectTransform)UI(cutout.gameObject, image, typeof(Image)).transform;
            rect.anchorMin = min;
            rect.anchorMax = max;
            rect.pivot = max;
            rect.sizeDelta = Vector2.zero;
            rect.GetComponent<Image>().raycastTarget = image != "highlight";
            Set(cutout, image, rect.GetComponent<Image>());
        }
        return cutout;
    }

    // The pause menu (shown by the creator's pause button): resume, quit the editor, and the settings
    // panel with the resolution list (a choice sets it), the shadows toggle (on) and clearing the cache.
    static void BuildPauseMenu()
    {
        GameObject pause = GameObject.Find("Canvas").transform.Find("PauseMenu").gameObject;
        Button(pause, "Button_Resume").onClick.AddPersistentListener(pause.GetComponent<PauseMenu>(), "PressedResume");
        Button(pause, "Button_QuitEditor").onClick.AddPersistentListener(pause.GetComponent<PauseMenu>(), "PressedQuitEditor");
        Button settingsButton = Button(pause, "Button_Settings");
        GameObject settings = Hidden(pause, "InGameSettings", typeof(InGameSettings), typeof(SettingsScreen));
        settingsButton.onClick.AddPersistentListener(settings.GetComponent<InGameSettings>(), "ShowSettings");
        Button(settings, "Button_ClearCache").onClick.AddPersistentListener(settings.GetComponent<SettingsScreen>(), "ClearCache");
        settings.GetComponent<SettingsScreen>().resolutionsDropdown = UI(settings, "resolutionsDropdown", typeof(Image), typeof(Dropdown)).GetComponent<Dropdown>();
        settings.GetComponent<SettingsScreen>().resolutionsDropdown.onValueChanged.AddPersistentListener(settings.GetComponent<SettingsScreen>(), "SetResolution");
        Toggle shadows = UI(settings, "Toggle_Shadows", typeof(Image), typeof(Toggle)).GetComponent<Toggle>();
        Set(shadows, "m_IsOn", true);
        shadows.onValueChanged.AddPersistentListener(settings.GetComponent<InGameSettings>(), "ToggleRealtimeShadows");
        Button(settings, "Button_Back").onClick.AddPersistentListener(settings.GetComponent<InGameSettings>(), "HideSettings");
    }

    // The shop: the store's products (the catalog), the platforms it is on (this player's among them), and
    // the asset info's buy and restore buttons, hidden until an asset for sale is shown, and its close button.
    static void BuildShop()
    {
        GameObject shop = Root("Shop", typeof(TalnovoShop), typeof(TalnovoCatalog));
        shop.GetComponent<TalnovoShop>().enabledPlatforms = new List<RuntimePlatform> { RuntimePlatform.IPhonePlayer, RuntimePlatform.Android, Application.platform };
        shop.GetComponent<TalnovoCatalog>().NonConsumableItems = new List<string> { "x_knighthero" };
        AssetInfoOverlay info = GameObject.Find("Canvas").transform.Find("AssetInfoOverlay").GetComponent<AssetInfoOverlay>();
        info.purchaseButton = Hidden(info.gameObject, "Button_Purchase", typeof(Image), typeof(Button), typeof(TalnovoIAPButton)).GetComponent<TalnovoIAPButton>();
        info.purchaseButton.GetComponent<Button>().onClick.AddPersistentListener(info.purchaseButton, "PurchaseProduct");
        info.restoreButton = Hidden(info.gameObject, "Button_Restore", typeof(Image), typeof(Button), typeof(TalnovoIAPButton)).GetComponent<TalnovoIAPButton>();
        info.restoreButton.GetComponent<Button>().onClick.AddPersistentListener(info.restoreButton, "RestoreProduct");
        Button(info.gameObject, "Button_Close").onClick.AddPersistentListener(info, "PressedClose");
    }

    // The frame-rate guard beside the game, telling it of a low or a regular frame rate.
    static void BuildFrameRateGuard()
    {
        GameObject game = GameObject.Find("_Game");
        FrameRateController guard = Child(game, "FrameRateController", typeof(FrameRateController)).GetComponent<FrameRateController>();
        Event(guard, "onLowFrameRate").AddPersistentListener(game.GetComponent<Game>(), "OnLowFramerate");
        Event(guard, "onHighFrameRate").AddPersistentListener(game.GetComponent<Game>(), "OnRegularFramerate");
    }

    // The collection opens from the editor's collection button too, which a restored scene's hidden creator's
    // UI would hide: it sits on the main canvas, as the share overlay does, next before the creator's UI.
    static void PlaceCollectionOverEditor()
    {
        Transform canvas = GameObject.Find("Canvas").transform;
        Transform collection = canvas.GetComponentInChildren<Collection>(true).transform;
        collection.SetParent(canvas, false);
        collection.SetSiblingIndex(canvas.Find("CreatorUI").GetSiblingIndex());
    }

    // The loot an asset's prefab drops when it dies: a treasure barrel holds three gems.
    static void LootPrefab(X_Item item)
    {
        if (item is X_TreasureBarrel barrel)
        {
            barrel.allLoot = new[] { new Loot { itemSlug = "x_gem1", amount = 3 } };
        }
    }

    // What a health potion's prefab holds: the hit points it gives back to the one who picks it up.
    static void PotionPrefab(X_Item item)
    {
        if (item is X_Healthpotion || item is X_Healthpotion2)
        {
            ((X_PickupAsset)item).health = 25;
        }
    }

    // What a tank's prefab holds: the tank controller and its gun, the wheel colliders' object, a muzzle at
    // the front of the gun (the model faces forward) and the game's projectile as its shell.
    static void TankPrefab(X_Item item)
    {
        if (item is X_Tank tank)
        {
            tank.gameObject.AddComponent<RTC_TankController>();
            tank.gameObject.AddComponent<RTC_TankGunController>();
            Placeholders.PrefabChild(tank.gameObject, "Wheel Colliders");
            Muzzle(tank, new Vector3(0f, 1f, 1.5f));
            Set(tank, "projectile", Placeholders.Prefab("Projectile").GetComponent<Projectile>());
        }
    }

    // The equipment circle's art: the ring image it shows over its holder.
    static void EquipmentCirclePrefab(GameObject prefab)
    {
        if (prefab.GetComponent<EquipmentCircle>() != null)
        {
            prefab.AddComponent<Image>();
        }
    }

    // An asset's one muzzle, a child at that point, in its anatomy.
    static void Muzzle(X_Asset asset, Vector3 at)
    {
        Transform muzzle = Placeholders.PrefabChild(asset.gameObject, "Muzzle").transform;
        muzzle.localPosition = at;
        asset.GetComponentInChildren<X_Asset_Anatomy>().muzzles = new[] { muzzle };
    }

    // What a slingshot's prefab and its controls hold to charge and shoot: the muzzle between its forks,
    // where the loaded shot rests, the box round the slingshot that a press must hit, the holder its shots
    // are stacked in, and the controls' flight calculator, a wide plane through the slingshot facing the
    // camera that the charging finger is read on; a shot costs 10 points.
    static void SlingshotPrefab(GameObject prefab)
    {
        if (prefab.GetComponent<X_Slingshot>() is X_Slingshot slingshot)
        {
            Muzzle(slingshot, new Vector3(0f, 1f, 0f));
            slingshot.slingshotShootingBox = Placeholders.PrefabChild(slingshot.gameObject, "ShootingBox", typeof(BoxCollider));
            slingshot.slingshotShootingBox.GetComponent<BoxCollider>().size = new Vector3(2f, 2f, 2f);
            slingshot.slingshotShootingBox.transform.localPosition = new Vector3(0f, 1f, 0f);
            slingshot.slingshotStackingHolder = Placeholders.PrefabChild(slingshot.gameObject, "StackingHolder", typeof(MeshRenderer), typeof(EquipmentHolder)).GetComponent<EquipmentHolder>();
            slingshot.slingshotStackingHolder.equipHolderType = X_Asset.EquipType.Slingshot;
        }
        if (prefab.GetComponent<X_Controls_Slingshoot>() is X_Controls_Slingshoot controls)
        {
            controls.flightCalculator = Placeholders.PrefabChild(prefab, "FlightCalculator", typeof(BoxCollider));
            controls.flightCalculator.layer = LayerMask.NameToLayer("Ignore Raycast");
            controls.flightCalculator.GetComponent<BoxCollider>().size = new Vector3(1000f, 1000f, 0.1f);
            controls.flightCalculatorOnly = LayerMask.GetMask("Ignore Raycast");
            controls.poinzCostOnShoot = 10;
        }
    }

    // The context menu's stats panel, opened by its stats button: one row a stat (hitpoints, jump power,
    // attack power, charging and shooting distance), each a slider and its number; a slider's change sets
    // the stat (its onValueChanged).
    static void BuildContextMenuStats()
    {
        Talnovo.UI.ContextMenu contextMenu = GameObject.Find("Canvas").GetComponentInChildren<Talnovo.UI.ContextMenu>(true);
        GameObject stats = Hidden(contextMenu.gameObject, "menuStats", typeof(MenuStats));
        foreach (Type item in new[] { typeof(HealthpointsStatsItem), typeof(JumpPowerStatsItem), typeof(AttackPowerStatsItem), typeof(ChargingDistanceStatsItem), typeof(ShootingDistanceStatsItem) })
        {
            GameObject row = UI(stats, item.Name, item);
            UI(row, "Slider", typeof(Slider)).GetComponent<Slider>().onValueChanged.AddPersistentListener(row.GetComponent(item), "SetStat");
            UI(row, "Number", typeof(Text));
        }
        Button statsButton = Button(contextMenu.gameObject, "menuStatsButton");
        Set(contextMenu, "menuStatsButton", statsButton);
        statsButton.onClick.AddPersistentListener(stats, "SetActive", true);
    }

    // The context menu's behaviours panel, opened by its behaviours button: a toggle button for each AI
    // behaviour, setting it on the selected character.
    static void BuildContextMenuBehaviours()
    {
        Talnovo.UI.ContextMenu contextMenu = GameObject.Find("Canvas").GetComponentInChildren<Talnovo.UI.ContextMenu>(true);
        MenuBehaviours menu = Hidden(contextMenu.gameObject, "menuBehaviours", typeof(MenuBehaviours)).GetComponent<MenuBehaviours>();
        Set(contextMenu, "menuBehaviours", menu);
        foreach (Talnovo.Ai.AiBehaviorType behaviour in Enum.GetValues(typeof(Talnovo.Ai.AiBehaviorType)))
        {
            BehaviourButton button = UI(menu.gameObject, behaviour.ToString(), typeof(Image), typeof(Button), typeof(BehaviourButton)).GetComponent<BehaviourButton>();
            button.behaviour = behaviour;
            menu.behaviourButtons.Add(button);
            button.GetComponent<Button>().onClick.AddPersistentListener(menu, "SetBehaviour", button);
        }
        Button open = Button(contextMenu.gameObject, "menuBehavioursButton");
        Set(contextMenu, "menuBehavioursButton", open);
        open.onClick.AddPersistentListener(menu.gameObject, "SetActive", true);
    }

    // The context menu's other buttons: the dialogue button opens the dialogue creator, the info button (the
    // asset's icon) its info, the close button clears the selection; the team, skins and controls buttons open
    // their menus, whose entries (clones of a hidden template) set the team, the skin or the controls, and the
    // controls menu's playable toggle makes the asset playable or not.
    static void BuildContextMenuButtons()
    {
        Talnovo.UI.ContextMenu contextMenu = GameObject.Find("Canvas").GetComponentInChildren<Talnovo.UI.ContextMenu>(true);
        Button dialogue = Button(contextMenu.gameObject, "menuDialogueButton");
        Set(contextMenu, "menuDialogueButton", dialogue);
        dialogue.onClick.AddPersistentListener(contextMenu, "OpenDialogueCreator");
        Button(contextMenu.gameObject, "Button_Close").onClick.AddPersistentListener(contextMenu, "CloseMenu");
        GameObject info = Hidden(contextMenu.gameObject, "menuInfo", typeof(MenuInfo));
        Button(info, "Button_Close").onClick.AddPersistentListener(info, "SetActive", false);
        Button infoButton = Button(contextMenu.gameObject, "assetInfoButtonImage");
        Set(contextMenu, "assetInfoButtonImage", infoButton.GetComponent<Image>());
        infoButton.onClick.AddPersistentListener(info, "SetActive", true);

        MenuTeam team = contextMenu.GetMenuTeam();
        MenuEntry(team, "teamButtonTemplate", typeof(FactionButton), "SetTeam");
        MenuSkins skins = Hidden(contextMenu.gameObject, "menuSkins", typeof(MenuSkins)).GetComponent<MenuSkins>();
        Set(contextMenu, "menuSkins", skins);
        MenuEntry(skins, "skinsButton", typeof(SkinsButton), "SetSkin");
        MenuControls controls = Hidden(contextMenu.gameObject, "menuControls", typeof(MenuControls)).GetComponent<MenuControls>();
        Set(contextMenu, "menuControls", controls);
        MenuEntry(controls, "controlsButtonTemplate", typeof(ControlsButton), "SetControls");
        TalnovoToggle playable = UI(controls.gameObject, "isPlayableButton", typeof(Image), typeof(Button), typeof(TalnovoToggle)).GetComponent<TalnovoToggle>();
        Set(controls, "isPlayableButton", playable);
        playable.GetComponent<Button>().onClick.AddPersistentListener(playable, "Toggle");
        Event(playable, "onCallback").AddPersistentListener(controls, "IsPlayable", true);
        Event(playable, "offCallback").AddPersistentListener(controls, "IsPlayable", false);
        foreach ((string button, Component menu) in new (string, Component)[] { ("menuTeamButton", team), ("menuSkinsButton", skins), ("menuControlsButton", controls) })
        {
            Button open = Button(contextMenu.gameObject, button);
            Set(contextMenu, button, open);
            open.onClick.AddPersistentListener(menu.gameObject, "SetActive", true);
        }
    }

    // A menu's entry template (its field of the same name): a hidden button whose copies call the menu with
    // the copy tapped.
    static void MenuEntry(Component menu, string name, Type type, string call)
    {
        Component entry = Template(menu.gameObject, name, type);
        entry.gameObject.AddComponent<Image>();
        entry.gameObject.AddComponent<Button>().onClick.AddPersistentListener(menu, call, entry);
        Set(menu, name, entry);
    }

    // The editor's wipe button, which asks first in the infos overlay (its button confirms, its close button
    // closes it); the overlay's default icon is blank.
    static void BuildWipe()
    {
        HandlerButtons handlerButtons = GameObject.Find("Canvas").GetComponentInChildren<HandlerButtons>(true);
        WipeAssets wipe = UI(handlerButtons.gameObject, "wipeAssets", typeof(Image), typeof(Button), typeof(WipeAssets)).GetComponent<WipeAssets>();
        handlerButtons.wipeAssets = wipe;
        wipe.GetComponent<Button>().onClick.AddPersistentListener(wipe, "PressedWipeAssets");
        wipe.title = "Wipe the scene";
        wipe.text = "Remove every asset from the scene?";
        wipe.buttonText = "Wipe";
        InfosOverlay infos = GameObject.Find("Canvas").GetComponentInChildren<InfosOverlay>(true);
        infos.defaultIcons = new[] { new Sprite() };
        Button confirm = Button(infos.gameObject, "Button");
        confirm.onClick.AddPersistentListener(infos, "PressedButton");
        infos.button = UI(confirm.gameObject, "Text", typeof(Text)).GetComponent<Text>();
        Button(infos.gameObject, "Button_Close").onClick.AddPersistentListener(infos, "PressedClose");
    }

    // The editor test play's share buttons, each its own: the single player game's and the multiplayer game's.
    static void BuildEditorPlayShare()
    {
        GuiEditorPlay editorPlay = GameObject.Find("Canvas").GetComponentInChildren<GuiEditorPlay>(true);
        foreach (string share in new[] { "shareSingleplayerButton", "shareMultiplayerButton" })
        {
            ShareSceneButton button = UI(editorPlay.gameObject, share, typeof(ShareSceneButton)).GetComponent<ShareSceneButton>();
            Set(button, "isMultiplayer", share == "shareMultiplayerButton");
            Set(editorPlay, share, button);
        }
    }

    // The aristocrat's bundle holds a second skin, a red one, besides its model's own.
    static void SkinsPrefab(GameObject prefab)
    {
        if (prefab.GetComponent<X_CharacterAristocrat>() is X_CharacterAristocrat aristocrat)
        {
            aristocrat.skins = new[] { new Skin { color = Color.red } };
        }
    }

    // The knight's bundle starts it with its hit points shown (a starting power), which a multiplayer game syncs.
    static void KnightPrefab(GameObject prefab)
    {
        if (prefab.GetComponent<X_Knight>() is X_Knight knight)
        {
            knight.startingPowers = new[] { "x_showhealthpoints" };
        }
    }

    // The editor's style switch, which opens the context menu's styles menu, and that menu: the style button it
    // clones under its template for each loaded style (a click sets that style) and its close button; the
    // context menu's reset closes it and shows the main menu again.
    static void BuildStyles()
    {
        EditorButtons editorButtons = GameObject.Find("Canvas").GetComponentInChildren<EditorButtons>(true);
        GameObject styleSwitch = UI(editorButtons.gameObject, "StyleSwitch", typeof(Image), typeof(Button), typeof(StyleSwitch));
        styleSwitch.GetComponent<Button>().onClick.AddPersistentListener(styleSwitch.GetComponent<StyleSwitch>(), "SwitchStyle");
        Talnovo.UI.ContextMenu contextMenu = GameObject.Find("Canvas").GetComponentInChildren<Talnovo.UI.ContextMenu>(true);
        GameObject main = UI(contextMenu.gameObject, "menuMain", typeof(ContextMenuMain));
        MenuStyles menu = Hidden(contextMenu.gameObject, "menuStyles", typeof(MenuStyles)).GetComponent<MenuStyles>();
        Set(contextMenu, "menuMain", main.GetComponent<ContextMenuMain>());
        Set(contextMenu, "menuStyles", menu);
        StyleButton button = (StyleButton)Template(menu.gameObject, "StyleButton", typeof(StyleButton));
        button.icon = button.gameObject.AddComponent<Image>();
        button.gameObject.AddComponent<Button>().onClick.AddPersistentListener(menu, "SetStyle", button);
        Set(menu, "styleButtonPrefab", button);
        Button(menu.gameObject, "Button_Close").onClick.AddPersistentListener(menu, "DeselectAsset");
        Event(contextMenu, "onReset").AddPersistentListener(menu.gameObject, "SetActive", false);
        Event(contextMenu, "onReset").AddPersistentListener(main, "SetActive", true);
    }

    // The dialogue creator's dialogue: a hidden bubble template for each speaker (its input field ends the
    // edit with Done, its button opens it again with Edit), the confirm button that saves and closes, and
    // the next button that shows a played dialogue's next bubble; a character's dialogue notification in
    // play is a button that starts its dialogue.
    static void BuildDialogueCreator()
    {
        Talnovo.DialogueSystem.DialogueCreator creator = GameObject.Find("Canvas").GetComponentInChildren<Talnovo.DialogueSystem.DialogueCreator>(true);
        Talnovo.DialogueSystem.Dialogue dialogue = UI(creator.gameObject, "dialogue", typeof(Talnovo.DialogueSystem.Dialogue)).GetComponent<Talnovo.DialogueSystem.Dialogue>();
        Set(creator, "dialogue", dialogue);
        foreach (string name in new[] { "otherTemplate", "playerTemplate" })
        {
            Talnovo.DialogueSystem.Bubble bubble = (Talnovo.DialogueSystem.Bubble)Template(dialogue.gameObject, name, typeof(Talnovo.DialogueSystem.Bubble));
            Set(dialogue, name, bubble);
            InputField field = UI(bubble.gameObject, "inputField", typeof(InputField)).GetComponent<InputField>();
            Set(bubble, "inputField", field);
            field.onEndEdit.AddPersistentListener(bubble, "Done");
            Button edit = Button(bubble.gameObject, "button");
            Set(bubble, "button", edit);
            edit.onClick.AddPersistentListener(bubble, "Edit");
        }
        Button confirm = Button(dialogue.gameObject, "confirmButton");
        Set(dialogue, "confirmButton", confirm);
        confirm.onClick.AddPersistentListener(creator, "SaveAndClose");
        Button next = Button(dialogue.gameObject, "nextBubbleButton");
        Set(dialogue, "nextBubbleButton", next);
        next.onClick.AddPersistentListener(dialogue, "ShowNextDialogueBubble");
        DialogueNotification notification = GameObject.Find("Canvas").GetComponentInChildren<DialogueNotification>(true);
        notification.gameObject.AddComponent<Image>();
        notification.gameObject.AddComponent<Button>().onClick.AddPersistentListener(notification, "OnClick");
    }

    // The editor's inventory (shown from the start) with its close button, which hides and shows it, and its
    // collection button; the utility buttons; the editor camera, which keeps its place at the start of a test
    // play and goes back there in build mode.
    static void BuildEditorUtilities()
    {
        Gui gui = GameObject.Find("Canvas").GetComponent<Gui>();
        EditorButtons editorButtons = gui.guiEditor.GetComponentInChildren<EditorButtons>(true);
        editorButtons.inventory = UI(editorButtons.gameObject, "inventory", typeof(Inventory)).GetComponent<Inventory>();
        editorButtons.inventory.inventoryOnOff = true;
        Button(editorButtons.inventory.gameObject, "Button_Close").onClick.AddPersistentListener(editorButtons.inventory, "PressedCloseInventory");
        Button(editorButtons.inventory.gameObject, "Button_Collection").onClick.AddPersistentListener(editorButtons.inventory, "PressedCollectionButton");
        gui.guiEditor.utilityButtons = UI(gui.guiEditor.gameObject, "utilityButtons", typeof(UtilityButtons)).GetComponent<UtilityButtons>();
        foreach (string call in new[] { "Restart", "TalnovoCom", "Scenes", "Resume", "Collection" })
        {
            Button(gui.guiEditor.utilityButtons.gameObject, "Button_" + call).onClick.AddPersistentListener(gui.guiEditor.utilityButtons, "Pressed" + call);
        }
        EditorCamera editorCamera = GameObject.Find("Cameras").GetComponent<Cameras>().editorCamera;
        Event(gui, "onSwitchToEditorPlay").AddPersistentListener(editorCamera, "StartPlaymode");
        Event(gui, "onSwitchToEditor").AddPersistentListener(editorCamera, "StopPlaymode");
    }
}
