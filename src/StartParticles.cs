using UnityEngine;

/// <summary>
/// Pins the first child particle system to its starting local position every frame and calls Play
/// on it.
/// </summary>
public class StartParticles : MonoBehaviour
{
    ParticleSystem particles;
    Vector3 startPosition;

    void Start()
    {
        particles = GetComponentInChildren<ParticleSystem>();

        startPosition = particles.transform.localPosition;
    }

    void Update()
    {
        // This is skipped if Start found no child particle system.
        if (particles)
        {
            particles.transform.localPosition = startPosition;
            particles.Play();
        }
    }
}
