// The main scene, TalnovoCreator, as the start registers it with the stand-in engine: the root objects
// and components that Game.Awake and the scripts' lookups name. The engine's scene file would also fill
// every serialized field; the stand-in fills those still null (see stubs/UnityEngine/Core/Placeholders.cs).
using System;
using System.Reflection;
using Talnovo.Creator.UI;
using Talnovo.UI;
using Talnovo.UI.Localization;
using UnityEngine;
using UnityEngine.EventSystems;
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

    static void Build()
    {
        Root("_Game", typeof(Game), typeof(SaveGameController), typeof(SceneController), typeof(SwitchMouseTouch), typeof(TalnovoCoroutineSyncer));
        Root("CurrentUser", typeof(CurrentUser));
        Root("AssetBundles", typeof(AssetBundlesLoader));
        Root("LocalizationManager", typeof(LocalizationManager));
        Root("Scene", typeof(Scene));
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
        None(assets, "currentPlayerAsset");
        Root("EventSystem", typeof(EventSystem));
        GameObject canvas = Root("Canvas", typeof(RectTransform), typeof(Canvas), typeof(CanvasScaler), typeof(Gui));
        Gui gui = canvas.GetComponent<Gui>();
        gui.guiPlay = Child(canvas, "GUIPlay", typeof(GUIPlay)).GetComponent<GUIPlay>();
        gui.guiEditor = Child(canvas, "GUIEditor", typeof(GUIEditor)).GetComponent<GUIEditor>();
        gui.guiStatePanels = new Panel[] { gui.guiPlay, gui.guiEditor, Child(canvas, "MainMenu", typeof(Panel)).GetComponent<Panel>(), Child(canvas, "LandingPanel", typeof(Panel)).GetComponent<Panel>() };
        Child(canvas, "CreatorUI", typeof(RectTransform), typeof(CreatorUI));
        Child(canvas, "Button_Build_New_Game", typeof(RectTransform), typeof(Image), typeof(Button));
        Child(canvas, "Button_Play", typeof(RectTransform), typeof(Image), typeof(Button));
        GameObject notifications = Child(canvas, "DialogueNotifications", typeof(RectTransform), typeof(DialogueNotifications));
        Set(notifications.GetComponent<DialogueNotifications>(), "dialogueNotificationTemplate", Template(notifications, "DialogueNotification", typeof(DialogueNotification)));
        Root("Canvas_InteractionNotifications", typeof(RectTransform), typeof(Canvas), typeof(DesktopKeyNotifications));
        Root("Tutorial", typeof(TalnovoTutorial));
        Root("SoundManager", typeof(SoundManager));
        Root("Shop", typeof(TalnovoShop), typeof(TalnovoCatalog));
    }
}
