using UnityEngine;

/// <summary>
/// Switches the main menu to its panel: shows the panel and loads it.
/// </summary>
public class MainMenuPanelSwitch : MonoBehaviour
{
    public MainMenuPanel mainMenuPanel;

    public void SwitchToPanel()
    {
        mainMenuPanel.gameObject.SetActive(true);
        mainMenuPanel.LoadPanel();
    }
}
