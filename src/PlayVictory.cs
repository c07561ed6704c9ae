/// <summary>
/// Victory screen of play mode; it keeps the post id of the game being played.
/// </summary>
public class PlayVictory : Victory
{
    private int scenePostId;

    public void SetScenePostId(int scenePostId)
    {
        this.scenePostId = scenePostId;
    }
}
