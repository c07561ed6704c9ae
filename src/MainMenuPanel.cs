using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Panel of the main menu that fills itself when loaded and lets go of its content when
/// unloaded; isLoaded tells subclasses which of the two happened last.
/// </summary>
public class MainMenuPanel : MenuPanel
{
    protected Game game;

    protected bool isLoaded;

    public List<ScrollRect> scrollRectsToDrag = new List<ScrollRect>();

    public List<SceneButton> sceneButtons = new List<SceneButton>();

    public virtual void Initialization(Game game)
    {
        this.game = game;
    }

    public virtual void LoadPanel()
    {
        isLoaded = true;
    }

    public virtual void UnloadPanel()
    {
        isLoaded = false;
    }
}
