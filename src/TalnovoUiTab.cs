/*
 * Tab button that, when clicked, shows and highlights its own content while hiding and resetting
 * every other tab in its holder.
 */
using UnityEngine;
using UnityEngine.UI;

public class TalnovoUiTab : TalnovoButton
{
    private TalnovoUiTabs tabsHolder;

    public Panel tabContent;
    public Text label;

    public override void Initialization( Game game )
    {
        base.Initialization( game );

        this.game = game;
    }

    /// <summary>
    /// Must run before OnClick, which reads the holder's tabs and colours.
    /// </summary>
    public TalnovoUiTab AssignTabHolder( TalnovoUiTabs tabsHolder )
    {
        this.tabsHolder = tabsHolder;

        return this;
    }

    public override void OnClick()
    {
        base.OnClick();

        foreach ( TalnovoUiTab tabButton in tabsHolder.tabs )
        {
            // The selected tab gets a white background and the holder's highlighted text colour;
            // every other tab gets the default background and white text.
            if ( tabButton == this )
            {
                tabButton.image.color = Color.white;
                tabButton.label.color = tabsHolder.highlightedTextColor;
                tabButton.tabContent.Show();
            }
            else
            {
                tabButton.image.color = tabsHolder.defaultColor;
                tabButton.label.color = Color.white;
                tabButton.tabContent.Hide();
            }
        }
    }
}
