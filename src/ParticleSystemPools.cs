using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One pool of instances per impact particle prefab, so hits reuse effects instead of creating new
/// ones. An instance that is not playing is free; when all are busy a new one is made.
/// </summary>
public static class ParticleSystemPools
{
    private static readonly Dictionary<ParticleSystem, List<ParticleSystem>> pools = new Dictionary<ParticleSystem, List<ParticleSystem>>();

    public static ParticleSystem GetPooledImpactParticleSystem(ParticleSystem prefab)
    {
        if (!pools.TryGetValue(prefab, out List<ParticleSystem> pool))
        {
            pool = new List<ParticleSystem>();
            pools.Add(prefab, pool);
        }

        // Instances destroyed with their scene compare as null and are dropped.
        pool.RemoveAll(p => p == null);

        foreach (ParticleSystem pooled in pool)
        {
            if (!pooled.isPlaying)
            {
                return pooled;
            }
        }

        ParticleSystem particleSystem = Object.Instantiate(prefab);
        pool.Add(particleSystem);
        return particleSystem;
    }

    /// <summary>
    /// Destroys every pooled instance and forgets all pools.
    /// </summary>
    public static void ClearPools()
    {
        foreach (List<ParticleSystem> pool in pools.Values)
        {
            foreach (ParticleSystem pooled in pool)
            {
                if (pooled != null)
                {
                    Object.Destroy(pooled.gameObject);
                }
            }
        }

        pools.Clear();
    }
}
