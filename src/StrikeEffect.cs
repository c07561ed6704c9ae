/*
 * Starts with a random yaw of 40 to 50 degrees, then spins back at 300 degrees per second. It
 * destroys itself after half a second, having turned about 150 degrees in all.
 */
using UnityEngine;
using System.Collections;

public class StrikeEffect : MonoBehaviour {
    public StrikeEffect() {}
    
    public void SetColor(Color color) {
    }

	// Use this for initialization
	void Start () {

        StartCoroutine (RemoveCoroutine());

        transform.Rotate (0f, Random.Range(40f, 50f), 0f);

	}

    void Update () {

        transform.Rotate (0f, -300f * Time.deltaTime, 0f);
    }

    IEnumerator RemoveCoroutine () {

        yield return new WaitForSeconds (0.5f);

        Destroy (gameObject);

    }
}
