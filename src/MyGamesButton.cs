/// <summary>
/// Adds no members: a button of the player's own games, which opens the save game in the editor
/// like LoadSceneButton.
/// </summary>
public class MyGamesButton : LoadSceneButton
{
}
