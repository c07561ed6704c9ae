/// <summary>
/// Scene button of a published game; a plain one shows no like and play counters.
/// </summary>
public class GameSceneButton : SceneButton
{
    public NewUIText likesLabel;
    public NewUIText playsLabel;

    public GameSceneButton SetupGameSceneButton()
    {
        likesLabel.Hide();
        playsLabel.Hide();

        return this;
    }
}
