using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Initializes each tab and links it back to this holder.
/// </summary>
public class TalnovoUiTabs : MonoBehaviour
{
    private Game game;

    public TalnovoUiTab[] tabs;

    public Color defaultColor;

    public Color highlightedTextColor;

    public TalnovoUiTabs Initialization( Game game )
    {
        this.game = game;

        foreach ( TalnovoUiTab tab in tabs )
        {
            tab.Initialization( game );
            tab.AssignTabHolder( this );
        }

        return this;
    }

    /// <summary>
    /// Selects a tab as a click on it does. The tab is linked to this holder first, since a switch
    /// can come before Initialization.
    /// </summary>
    public void SwitchTab( int index )
    {
        tabs[index].AssignTabHolder( this ).OnClick();
    }
}
