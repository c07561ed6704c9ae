// The main scene, TalnovoCreator, as the start registers it with the stand-in engine: the root objects
// and components that Game.Awake and the scripts' lookups name. The engine's scene file would also fill
// every serialized field; the stand-in fills those still null (see stubs/UnityEngine/Core/Placeholders.cs).
using System;
using Talnovo.Creator.UI;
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

    static void Build()
    {
        Root("_Game", typeof(Game), typeof(SaveGameController), typeof(SceneController), typeof(SwitchMouseTouch), typeof(TalnovoCoroutineSyncer));
        Root("CurrentUser", typeof(CurrentUser));
        Root("AssetBundles", typeof(AssetBundlesLoader));
        Root("LocalizationManager", typeof(LocalizationManager));
        Root("Scene", typeof(Scene));
        GameObject camera = Root("Main Camera", typeof(Camera), typeof(Cameras));
        camera.tag = "MainCamera";
        Root("Controls", typeof(Controls));
        Root("X_Assets", typeof(X_Assets));
        Root("EventSystem", typeof(EventSystem));
        GameObject canvas = Root("Canvas", typeof(RectTransform), typeof(Canvas), typeof(CanvasScaler), typeof(Gui));
        Child(canvas, "CreatorUI", typeof(RectTransform), typeof(CreatorUI));
        Child(canvas, "Button_Build_New_Game", typeof(RectTransform), typeof(Image), typeof(Button));
        Child(canvas, "Button_Play", typeof(RectTransform), typeof(Image), typeof(Button));
        Root("Canvas_InteractionNotifications", typeof(RectTransform), typeof(Canvas));
        Root("Tutorial", typeof(TalnovoTutorial));
        Root("SoundManager", typeof(SoundManager));
        Root("Shop", typeof(TalnovoShop), typeof(TalnovoCatalog));
    }
}
