/// <summary>
/// On click, sets the GUI to the main menu state and opens its assigned panel.
/// </summary>
public class StartPlay : TalnovoButton
{
    public MainMenuPanelSwitch mainMenuPanelSwitch;

    public StartPlay()
    {
    }

    public override void OnClick()
    {
        base.OnClick();
        game.gui.ChangeState(GuiState.mainMenu, false);
        mainMenuPanelSwitch.SwitchToPanel();
    }
}
