/// <summary>
/// SceneSetup subclass with no members; all behaviour is inherited.
/// </summary>
public class LoadScene : SceneSetup {
}
