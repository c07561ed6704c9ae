using UnityEngine;

/// <summary>
/// Interactives is a class that is mostly used to display dynamic information on the side of the on-screen
/// user interface to inform players of what actions they may want to do, e.g. pick up golden rings for a TS
/// racer. For right now it's really only used for action notes (at the time of writing).
/// </summary>
public class Interactives : MonoBehaviour {
    public ActionNotes actionNotes;


    /// <summary>
    /// Activates the object before initialising child notes so they start on an active hierarchy.
    /// </summary>
    public void Initialization(Game game) {
        gameObject.SetActive(true);
        
        actionNotes.Initialization(game);
    }
}
