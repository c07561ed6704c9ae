/*
 * Component that looks up its ParticleSystem on Start and keeps a 16-slot collision event array, a
 * force value and a static lastSoundTime shared by all instances.
 */
using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class WaterHoseParticles : MonoBehaviour
    {
        public static float lastSoundTime;

        public float force = 1.0f;
        private ParticleSystem m_ParticleSystem;
        private ParticleCollisionEvent[] m_CollisionEvents = new ParticleCollisionEvent[16];


        private void Start()
        {
            m_ParticleSystem = GetComponent<ParticleSystem>();
        }


        private void OnParticleCollision(GameObject other)
        {
        }
    }
}
