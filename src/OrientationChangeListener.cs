/*
 * Base component that calls the overridable OnOrientationChange whenever the Game's portrait state
 * differs from the last value seen.
 */
using UnityEngine;

public class OrientationChangeListener : MonoBehaviour
{
    protected Game game;
    /// <summary>
    /// Starts false, so starting in portrait fires OnOrientationChange on the first Update.
    /// </summary>
    bool isPortrait;

    protected virtual void Awake ()
    {
        game = GameObject.Find ("_Game").GetComponent<Game> ();
    }

    void Update()
    {
        if (isPortrait != game.IsPortrait()) {
            isPortrait = game.IsPortrait();
            OnOrientationChange ();
        }
    }

    protected virtual void OnOrientationChange ()
    {
        
    }
}
