/// <summary>
/// Adds nothing to TalnovoButton.
/// </summary>
public class CarControlsButton : TalnovoButton {

}
