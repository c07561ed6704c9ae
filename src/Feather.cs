using UnityEngine;

public class Feather : MonoBehaviour
{
    public Material mat { get; set; }

    float r1;
    float r2;
    float r3;

    void Start()
    {
        // Random start orientation, so feathers in one group don't fall alike.
        transform.eulerAngles += new Vector3(Random.Range(0, 360), Random.Range(0, 360), Random.Range(0, 360));

        r1 = Random.Range(-1f, 1f) * 2;
        r2 = Random.Range(-1f, 1f) * 2;
        r3 = Random.Range(-1f, 1f) * 2;
    }

    void Update()
    {
        transform.position += new Vector3(0f, -0.1f * Time.deltaTime, 0f);
        // Shrinks per frame, not per second: from scale 1 it lasts about 1000 frames.
        transform.localScale -= new Vector3(0.001f, 0.001f, 0.001f);

        if (transform.localScale.x < 0f)
            Destroy(this.gameObject);


        // Spins r1, r2, r3 degrees per frame, each in -2..2.
        transform.Rotate(r1, r2, r3);

    }
}
