/*
 * Destroys its own object one second after Start.
 */
using UnityEngine;
using System.Collections;

public class SparksEffect : MonoBehaviour {
    public SparksEffect() {}
    
    // Use this for initialization
    void Start () {

        StartCoroutine (RemoveCoroutine());

    }

    IEnumerator RemoveCoroutine () {

        yield return new WaitForSeconds (1f);

        Destroy (gameObject);

    }
}
