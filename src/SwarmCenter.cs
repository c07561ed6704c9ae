/*
 * Spins its object about the Y axis at speed degrees per second, starting from a random
 * whole-degree heading.
 */
using UnityEngine;

public class SwarmCenter : MonoBehaviour
{
    public float speed;

    void Start()
    {
        transform.Rotate(new Vector3(0, Random.Range(0, 360),0));
    }

    void Update()
    {
        transform.Rotate(new Vector3(0, speed * Time.deltaTime,0));
    }
}
