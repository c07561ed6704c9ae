/*
 * Initializes the tip box, gestures, vignette and exercise box with the game, then activates
 * itself. The tip box starts hidden because its own Initialization hides it.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour
{
    public TippBox tippBox;
    public ExerciseBox exerciseBox;
    public Gestures gestures;
    public TippVignette tippVignette;

    public void Initialization(Game game)
    {
        tippBox.Initialization(game);
        gestures.Initialization(game);
        tippVignette.Initialization(game);
        exerciseBox.Initialization(game);

        gameObject.SetActive(true);
    }

    // eof
}
