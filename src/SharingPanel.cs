/*
 * Panel with a title Text whose text at Initialization is stored in defaultTitle, which is hidden
 * from the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class SharingPanel : Panel
{
    private Game game;

    public Text title;

    [HideInInspector]
    public string defaultTitle;

    public void Initialization( Game game )
    {
        this.game = game;

        defaultTitle = title.text;
    }
}
