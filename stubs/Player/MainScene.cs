// The main scene, TalnovoCreator, as the start registers it with the stand-in engine: the root objects
// and components that Game.Awake and the scripts' lookups name, and the wiring a scene file holds that
// cannot be guessed (arrays of panels, objects found by name, list templates, what is hidden at the start,
// prefabs with art, the calls wired to events). The stand-in fills the serialized fields still null (see
// stubs/UnityEngine/Core/Placeholders.cs).
using System;
using System.Collections.Generic;
using System.Reflection;
using Talnovo.Creator.UI;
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

    // A placed item's prefab asset as its file holds it: its asset name and its bundle's slug (the name in lower
    // case); a placed asset's also its body, its collider, its anatomy, its powers and its model (with no other
    // models, no muzzle flash), and whether it moves.
    static void ItemPrefab(string name, bool moveable = true)
    {
        GameObject prefab = Prefab(name);
        X_Item item = prefab.GetComponent<X_Item>();
        item.assetName = name;
        item.slug = name.ToLowerInvariant();
        if (item is X_Asset asset && prefab.GetComponent<Rigidbody>() == null)
        {
            asset.moveable = moveable;
            prefab.AddComponent<Rigidbody>();
            prefab.AddComponent<BoxCollider>();
            Placeholders.Fill(PrefabChild(prefab, "Anatomy", typeof(X_Asset_Anatomy)).GetComponent<X_Asset_Anatomy>(), true);
            PrefabChild(prefab, "Powers", typeof(X_Asset_Powers));
            X_Asset_Animation model = PrefabChild(prefab, "Model", typeof(MeshRenderer), typeof(X_Asset_Animation)).GetComponent<X_Asset_Animation>();
            foreach (string field in new[] { "modelDead", "modelActivated", "modelFirstperson", "muzzleFlash" })
            {
                None(model, field);
            }
            Placeholders.Fill(model, true);
            model.originalShaders = new System.Collections.Generic.List<Shader>();
        }
    }

    static GameObject PrefabChild(GameObject prefab, string name, params Type[] components)
    {
        GameObject child = new GameObject(name, components);
        PlayerLoop.MakeAsset(child);
        child.transform.SetParent(prefab.transform, false);
        return child;
    }

    // A serialized field that the scene file sets to None (the script sets it when it runs).
    static void None(Component component, string field)
    {
        Placeholders.None(component, field);
    }

    // A serialized field the scene file sets, also a private one of a base class.
    static void Set(Component component, string field, object value)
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
        GameObject camera = Root("Main Camera", typeof(Camera), typeof(Cameras));
        camera.tag = "MainCamera";
        // The cameras that Cameras switches between, each with its Camera; the editor camera's rig holds the
        // main camera.
        Cameras cameras = camera.GetComponent<Cameras>();
        cameras.editorCamera = Child(camera, "EditorCamera", typeof(EditorCamera)).GetComponent<EditorCamera>();
        cameras.editorCamera.mainCamera = Child(cameras.editorCamera.gameObject, "MainCamera", typeof(Camera), typeof(MainCamera)).GetComponent<MainCamera>();
        cameras.playerCameraBirdview = Child(camera, "PlayerCameraBirdview", typeof(Camera), typeof(PlayerCameraBirdview)).GetComponent<PlayerCameraBirdview>();
        cameras.playerCameraFirstperson = Child(camera, "PlayerCameraFirstperson", typeof(Camera), typeof(PlayerCameraFirstperson)).GetComponent<PlayerCameraFirstperson>();
        cameras.playerCameraCar = Child(camera, "PlayerCameraCar", typeof(Camera), typeof(RCC_Camera)).GetComponent<RCC_Camera>();
        GameObject controls = Root("Controls", typeof(Controls));
        Child(Child(controls, "Grid", typeof(Grid)), "GridVisualization", typeof(MeshRenderer));
        None(Child(controls, "GameplayControls", typeof(GameplayControls)).GetComponent<GameplayControls>(), "activeControlsInterface");
        X_Assets assets = Root("X_Assets", typeof(X_Assets)).GetComponent<X_Assets>();
        HeightLine heightLine = Prefab("HeightLine").GetComponent<HeightLine>();
        heightLine.heightLine.gameObject.AddComponent<MeshRenderer>();
        heightLine.helperDot.gameObject.AddComponent<MeshRenderer>();
        Set(assets, "heightLinePrefab", heightLine.gameObject);
        assets.teamCirclePrefab = Prefab("FractionCircle");
        // The prefab assets of the items that the save of the load-from-JSON button names: the style and two
        // buildings, which stay where they are put.
        ItemPrefab("X_Style_Town");
        ItemPrefab("X_Castle_Base_Large", false);
        ItemPrefab("X_BuildingOfficeRoundRoof", false);
        Root("EventSystem", typeof(EventSystem));
        BuildCanvas();
        BuildPauseMenu();
        GameObject interactionNotifications = Root("Canvas_InteractionNotifications", typeof(RectTransform), typeof(Canvas), typeof(DesktopKeyNotifications));
        Hidden(interactionNotifications, "DesktopKeyNotification", typeof(DesktopKeyNotification));
        BuildTutorial();
        Root("SoundManager", typeof(SoundManager));
        BuildShop();
        BuildFrameRateGuard();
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
        BuildCreatorUI(canvas);
        foreach (Type overlay in new[] { typeof(PauseMenu), typeof(CharacterSelectMenu), typeof(GuiEditorPlay), typeof(InfosOverlay), typeof(AssetInfoOverlay), typeof(RewardsOverlay), typeof(CollectionOverlay), typeof(Interactives), typeof(Talnovo.DialogueSystem.DialogueCreator), typeof(Tutorial), typeof(GetPoinzOverlay), typeof(Talnovo.UI.ContextMenu) })
        {
            Hidden(canvas, overlay.Name, overlay);
        }
        BuildCharacterSelect(canvas.transform.Find("CharacterSelectMenu").GetComponent<CharacterSelectMenu>());
        // The editor test play's screenshot button, with its key hint.
        GameObject screenshot = UI(canvas.transform.Find("GuiEditorPlay").gameObject, "Button_Screenshot", typeof(Image), typeof(Button), typeof(TakeScreenshotButton));
        None(screenshot.GetComponent<TakeScreenshotButton>(), "buttonLoadingCircle");
        Set(canvas.GetComponentInChildren<GuiEditorPlay>(true), "ScreenshotButtonTextPC", UI(screenshot, "Text", typeof(Text)).GetComponent<Text>());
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
        Set(channels.GetComponent<ChannelsList>(), "channelTemplate", Template(channels, "Channel", typeof(ChannelDetails)));
        Set(channels.GetComponent<ChannelsList>(), "loadingIndicator", Hidden(channels, "LoadingIndicator", typeof(Image), typeof(CreatorLoadingIndicator)).GetComponent<CreatorLoadingIndicator>());
        Set(channels.GetComponent<ChannelsList>(), "loadMoreButton", Button(channels, "Button_LoadMore"));
        BuildRoomList(UI(playView, "RoomSelectMenuTab", typeof(Talnovo.Multiplayer.RoomSelectMenuTab)).GetComponent<Talnovo.Multiplayer.RoomSelectMenu>());

        GameObject buildView = Hidden(creator, "BuildView", typeof(BuildView));
        GameObject drafts = UI(buildView, "Drafts", typeof(Drafts), typeof(DraftsLoader));
        GameObject createNew = UI(drafts, "CreateNew", typeof(Image), typeof(TemplateDetails));
        createNew.GetComponent<TemplateDetails>().highlight = Hidden(createNew, "Highlight", typeof(Image), typeof(TutorialHighlight));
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
        None(loadFromJson, "buttonLoadingCircle");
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
        Talnovo.Multiplayer.RoomSelectMenu roomSelect = creator.transform.Find("RoomSelectMenu").GetComponent<Talnovo.Multiplayer.RoomSelectMenu>();
        BuildRoomList(roomSelect);
        Set(creatorUI, "roomSelect", roomSelect);
        // With no room chosen from the list, the game starts in a new room.
        Button(roomSelect.gameObject, "Button_NewRoom").onClick.AddPersistentListener(roomSelect, "Hide");
        Set(creatorUI, "fullscreenLoading", Hidden(creator, "FullscreenLoading", typeof(Image)));
        creatorUI.shareController = Hidden(creator, "ShareController", typeof(ShareController)).GetComponent<ShareController>();
        Set(creatorUI, "shareGameOverlay", creatorUI.shareController);
        // The share overlay's screenshots: the toggle it clones for each, one of which is the share image.
        GameObject screenshots = UI(creatorUI.shareController.gameObject, "Screenshots", typeof(ScreenshotsController));
        screenshots.GetComponent<ScreenshotsController>().screenshotsContainer = (RectTransform)screenshots.transform;
        screenshots.GetComponent<ScreenshotsController>().screenshotTemplate = (Screenshot)Template(screenshots, "Screenshot", typeof(Screenshot));
        Set(creatorUI.shareController, "screenshotsController", screenshots.GetComponent<ScreenshotsController>());

        GameObject menu = UI(creator, "Menu");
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

    // The tutorial, on its own canvas: the overlay's cutouts, hidden until a step points at something; its
    // first part, which the partOne event shows and its button closes; the menu buttons' highlights of its
    // second part, which a tap on the button hides and which close once both buttons were visited; the build
    // tutorial's first step and its end; the share tip shown at the first test play, closed by its button.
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
            GameObject.Find(tab).GetComponent<Button>().onClick.AddPersistentListener(highlight, "SetActive", false);
            GameObject.Find(tab).GetComponent<Button>().onClick.AddPersistentListener(talnovoTutorial, "ClosePartTwo");
        }
        Event(talnovoTutorial, "onStartBuildTutorial").AddPersistentListener(talnovoTutorial, "SelectInventoryElement");
        Event(talnovoTutorial, "onAdditionalGameElementsLoaded").AddPersistentListener(talnovoTutorial, "CreateNewButtonDone");
        GameObject shareTipps = Hidden(tutorial, "ShareTipps", typeof(Image));
        Event(talnovoTutorial, "onSwitchToEditorPlay").AddPersistentListener(shareTipps, "SetActive", true);
        Button closeTipps = Button(shareTipps, "Button_Close");
        closeTipps.onClick.AddPersistentListener(talnovoTutorial, "ShareTippsDone");
        closeTipps.onClick.AddPersistentListener(shareTipps, "SetActive", false);
    }

    // The pause menu (shown by the creator's pause button): resume, quit the editor, and the settings
    // panel with the resolution list and clearing the cache.
    static void BuildPauseMenu()
    {
        GameObject pause = GameObject.Find("Canvas").transform.Find("PauseMenu").gameObject;
        Button(pause, "Button_Resume").onClick.AddPersistentListener(pause.GetComponent<PauseMenu>(), "PressedResume");
        Button(pause, "Button_QuitEditor").onClick.AddPersistentListener(pause.GetComponent<PauseMenu>(), "PressedQuitEditor");
        Button settingsButton = Button(pause, "Button_Settings");
        GameObject settings = Hidden(pause, "InGameSettings", typeof(InGameSettings), typeof(SettingsScreen));
        settingsButton.onClick.AddPersistentListener(settings.GetComponent<InGameSettings>(), "ShowSettings");
        Button(settings, "Button_ClearCache").onClick.AddPersistentListener(settings.GetComponent<SettingsScreen>(), "ClearCache");
        Button(settings, "Button_Back").onClick.AddPersistentListener(settings.GetComponent<InGameSettings>(), "HideSettings");
    }

    // The shop: the store's products (the catalog), the platforms it is on (this player's among them), and
    // the asset info's buy and restore buttons, hidden until an asset for sale is shown.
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
    }

    // The frame-rate guard beside the game, telling it of a low or a regular frame rate.
    static void BuildFrameRateGuard()
    {
        GameObject game = GameObject.Find("_Game");
        FrameRateController guard = Child(game, "FrameRateController", typeof(FrameRateController)).GetComponent<FrameRateController>();
        Event(guard, "onLowFrameRate").AddPersistentListener(game.GetComponent<Game>(), "OnLowFramerate");
        Event(guard, "onHighFrameRate").AddPersistentListener(game.GetComponent<Game>(), "OnRegularFramerate");
    }
}
