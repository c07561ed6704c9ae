/*
 * Base component that keeps the Game passed to Initialization for subclasses to use.
 */
using UnityEngine;

public class SceneLoader : MonoBehaviour
{
    protected Game game;

    public SceneLoader()
    {
    }

    public virtual void Initialization(Game game)
    {
        this.game = game;
    }
}
