/// <summary>
/// Switches snapping to the editor's grid on and off.
/// </summary>
public class GridButton : TalnovoButton
{
    public override void OnClick()
    {
        base.OnClick();
        game.controls.grid.SwitchGridToggle();
    }
}
