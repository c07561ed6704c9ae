// The main scene, TalnovoCreator, as the start registers it with the stand-in engine: the root objects
// and components that Game.Awake and the scripts' lookups name, and the wiring a scene file holds that
// cannot be guessed (arrays of panels, objects found by name, list templates, what is hidden at the start,
// prefabs with art, the calls wired to events). The stand-in fills the serialized fields still null (see
// stubs/UnityEngine/Core/Placeholders.cs).
using System;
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

    public static void Register()
    {
        SceneManager.Register(Name, Build);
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

    static void Build()
    {
        // The items (placed assets, styles, blueprints, powers) come from asset bundles at run time; the scene
        // holds none.
        Placeholders.None(typeof(X_Item));
        Root("_Game", typeof(Game), typeof(SaveGameController), typeof(SceneController), typeof(SwitchMouseTouch), typeof(TalnovoCoroutineSyncer));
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
        Root("UnityDeeplinks", typeof(UnityDeeplinks));
    }

    // The main canvas: Gui with its state panels and overlays (hidden until shown), and the creator's UI.
    static void BuildCanvas()
    {
        GameObject canvas = Root("Canvas", typeof(RectTransform), typeof(Canvas), typeof(CanvasScaler), typeof(Gui));
        Gui gui = canvas.GetComponent<Gui>();
        gui.guiPlay = UI(canvas, "GUIPlay", typeof(GUIPlay)).GetComponent<GUIPlay>();
        UI(gui.guiPlay.gameObject, "QuickLikeButton", typeof(Image), typeof(Button), typeof(QuickLikeButton));
        gui.guiEditor = UI(canvas, "GUIEditor", typeof(GUIEditor)).GetComponent<GUIEditor>();
        gui.guiStatePanels = new Panel[] { gui.guiPlay, gui.guiEditor, UI(canvas, "MainMenu", typeof(Panel)).GetComponent<Panel>(), UI(canvas, "LandingPanel", typeof(Panel)).GetComponent<Panel>() };
        GameObject editorButtons = UI(gui.guiEditor.gameObject, "EditorButtons", typeof(EditorButtons));
        Button collectionButton = Button(editorButtons, "CollectionButton");
        collectionButton.onClick.AddPersistentListener(gui, "OpenCollection");
        editorButtons.GetComponent<EditorButtons>().collectionButton = collectionButton.gameObject;
        BuildCreatorUI(canvas);
        foreach (Type overlay in new[] { typeof(PauseMenu), typeof(CharacterSelectMenu), typeof(GuiEditorPlay), typeof(InfosOverlay), typeof(AssetInfoOverlay), typeof(RewardsOverlay), typeof(CollectionOverlay), typeof(Interactives), typeof(Talnovo.DialogueSystem.DialogueCreator), typeof(Tutorial), typeof(GetPoinzOverlay), typeof(Talnovo.UI.ContextMenu) })
        {
            Hidden(canvas, overlay.Name, overlay);
        }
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
        GameObject items = UI(collection, "Items");
        collection.GetComponent<Collection>().itemContainer = (RectTransform)items.transform;
        creatorUI.collection = collection.GetComponent<Collection>();
        BuildCollection(creatorUI.collection, categories, items);

        foreach (Type overlay in new[] { typeof(GameDetailsOverlay), typeof(TemplateDetailsOverlay), typeof(ChannelDetailsOverlay), typeof(Talnovo.Multiplayer.RoomSelectMenu), typeof(Modal) })
        {
            Hidden(creator, overlay.Name, overlay);
        }
        BuildCommunity(creator, channelTemplate);
        Set(creatorUI, "fullscreenLoading", Hidden(creator, "FullscreenLoading", typeof(Image)));
        // The share overlay and the login screen open over the editor too, which hides the creator's UI.
        creatorUI.shareController = Hidden(canvas, "ShareController", typeof(ShareController)).GetComponent<ShareController>();
        Set(creatorUI, "shareGameOverlay", creatorUI.shareController);

        GameObject loginScreen = BuildLoginScreen(canvas);
        Set(creatorUI.shareController, "loginScreen", loginScreen);
        Button(creatorUI.shareController.gameObject, "Button_Share").onClick.AddPersistentListener(creatorUI.shareController, "ShareGame");

        GameObject menu = UI(creator, "Menu");
        Button(menu, "Button_Account").onClick.AddPersistentListener(loginScreen, "SetActive", true);
        Button(menu, "Button_Play").onClick.AddPersistentListener(creatorUI, "SwitchView", 0);
        Button build = Button(menu, "Button_Build_New_Game");
        build.onClick.AddPersistentListener(creatorUI, "SwitchView", 1);
        build.onClick.AddPersistentListener(drafts.GetComponent<Drafts>(), "LoadDraftsIntoList");
        Event(creatorUI, "onStart").AddPersistentListener(creatorUI, "SwitchView", 0);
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
    // a game card opens the game's details (like, comment, play, recommended games).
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
