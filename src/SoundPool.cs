using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fixed pool of 20 AudioSources; an inactive GameObject marks a free slot.
/// </summary>
public class SoundPool
{
    private List<AudioSource> pooledObjects;
    private const int POOL_SIZE = 20;

    public SoundPool()
    {
        //Initialize it.
        pooledObjects = new List<AudioSource>();

        for (int i = 0; i < POOL_SIZE; i++)
        {
            // Each source gets its own GameObject so it can be placed independently and toggled to
            // mark use.
            GameObject audioHelperObject = new GameObject("AudioHelper");

            AudioSource audioSource = audioHelperObject.AddComponent(typeof(AudioSource)) as AudioSource;
            pooledObjects.Add(audioSource);
            audioSource.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns the first free source and marks it used, or null when all are busy unless force is
    /// set.
    /// </summary>
    public AudioSource GetPooledObject(bool force)
    {
        //Here we iterate over the pooled objects, empty boxes, to find one that is not active.
        foreach (AudioSource obj in pooledObjects)
        {
            if (!obj.gameObject.activeInHierarchy)
            {
                //And if we find one, we just re-activate it and return it, to deliver it back off.
                obj.gameObject.SetActive(true);
                return obj;
            }
        }
        // Forced requests reuse slot 0 even while it plays, cutting off that sound.
        return force ? pooledObjects[0] : null;
    }

    public void AddObjectToPool(AudioSource obj)
    {
        //Rather than destroying the object, we simply reclaim it, so that when we need it next
        //we don't have to spawn up a new one.
        obj.gameObject.SetActive(false);
    }
}
