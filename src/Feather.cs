/*
 * A falling feather that starts at a random orientation, sinks 0.1 units per second, shrinks and
 * spins each frame, and destroys itself once its scale turns negative.
 */
using UnityEngine;

public class Feather : MonoBehaviour
{
    public Material mat { get; set; }

    float spinX;
    float spinY;
    float spinZ;

    void Start()
    {
        transform.eulerAngles += new Vector3(Random.Range(0, 360), Random.Range(0, 360), Random.Range(0, 360));

        spinX = Random.Range(-1f, 1f) * 2;
        spinY = Random.Range(-1f, 1f) * 2;
        spinZ = Random.Range(-1f, 1f) * 2;
    }

    void Update()
    {
        transform.position += new Vector3(0f, -0.1f * Time.deltaTime, 0f);
        // The feather shrinks per frame, not per second, so a feather at unit scale lasts about
        // 1000 frames.
        transform.localScale -= new Vector3(0.001f, 0.001f, 0.001f);

        if (transform.localScale.x < 0f)
            Destroy(this.gameObject);


        // Spins spinX, spinY, spinZ degrees per frame, each in -2..2.
        transform.Rotate(spinX, spinY, spinZ);

    }
}
