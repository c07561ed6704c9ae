/*
 * Search collects every loaded GameObject, inactive and asset ones included, through
 * Resources.FindObjectsOfTypeAll and walks over them.
 */
using UnityEngine;

public class SearchReferences : MonoBehaviour {

	public SearchReferences () {
		
	}

    public void Search()
    {
        GameObject[] objects = (GameObject[])Resources.FindObjectsOfTypeAll(typeof(GameObject));
        foreach (GameObject item in objects)
        {
        }
    }
}
