/*
 * Spawns one SkinNote per asset under this transform; Initialization must run first so new notes
 * receive the stored game.
 */
using UnityEngine;

public class SkinNotes : MonoBehaviour {
    private Game game;

    public GameObject skinNotePrefab;

    // Use this for initialization
    public void Initialization (Game game) {
        this.game = game;
	}



    public void AddSkinNote(X_Asset asset)
    {
        GameObject instance = Instantiate(skinNotePrefab, Vector3.zero, Quaternion.identity);
        // Passing false keeps the prefab's local layout relative to the new parent.
        instance.transform.SetParent(transform, false);

        SkinNote skinNote = instance.GetComponent<SkinNote>();
        skinNote.Initialization(game, asset);
    }
}
