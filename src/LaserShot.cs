/*
 * Moves a shot along its local negative x axis every frame and destroys it once about two seconds
 * have passed. It also removes its light after the first frame.
 */
using System.Collections;
using UnityEngine;

public class LaserShot : MonoBehaviour {

    float lifetime = 2f;
    // Use this for initialization
    void Start () {
        StartCoroutine(DeleteLight());
    }
	
	// Update is called once per frame
	void Update () {
        transform.Translate(-7f, 0f, 0f);
        lifetime -= Time.deltaTime;
        if(lifetime < 0f)
        Destroy(gameObject);
    }

    void OnCollisionenter(Collision hit) {
        print(hit.transform.gameObject.name);
    }

    IEnumerator DeleteLight() {
        // Waiting for the end of the first frame lets the light show for one frame before its
        // component is destroyed.
        yield return new WaitForEndOfFrame();
        Destroy(GetComponentInChildren<Light>());
    }
}
