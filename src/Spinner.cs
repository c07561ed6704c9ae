/*
 * Spins its transform about the Z axis at minus 100 degrees per second.
 */
using UnityEngine;

public class Spinner : MonoBehaviour
{

    void Update()
    {
        transform.Rotate(0, 0, -100 * Time.deltaTime);
    }
}
