/*
 * Shows or hides a donate button and opens a fundraising page when pressed.
 */
using UnityEngine;

public class DonateButton : MonoBehaviour 
{
    Game game;

    public void Initialization (Game game)
    {
        this.game = game;
    }

    public void Toggle (bool toggle = true)
    {
        gameObject.SetActive (toggle);
    }

    public void OpenURL ()
    {
        // A fundraiser URL stored in the persistent scene data is opened once and then cleared, so
        // later presses open the fixed default page instead.
        if (!string.IsNullOrEmpty (PersistentSceneData.persistentSceneData.fundraiserUrl)) {
            Debug.Log ("[Donate Button] Open URL: " + PersistentSceneData.persistentSceneData.fundraiserUrl);
            Application.OpenURL (PersistentSceneData.persistentSceneData.fundraiserUrl);
            PersistentSceneData.persistentSceneData.fundraiserUrl = string.Empty;
        } else {
            Debug.Log ("[Donate Button] Open URL: https://rednoseday.org");
            Application.OpenURL ("https://rednoseday.org");
        }
    }
}
