/*
 * Plays two particle systems and a one-shot 3D sound at this object's position. The sound lives on
 * a temporary GameObject, so it keeps playing where it started. SetColor sets the start color of
 * the main particle system only.
 */
using UnityEngine;

public class SpawnParticleManager : MonoBehaviour
{
    public ParticleSystem particles, lines;
    public UnityEngine.Audio.AudioMixerGroup mixerGroup;
    public AudioClip clip;

    public void SetColor(Color color)
    {
        var main = particles.main;

        main.startColor = color;
        main.startColor = color;
    }

    public void Play()
    {
        particles.Play();
        lines.Play();

        PlaySoundAtCurrentPosition();
    }

    void PlaySoundAtCurrentPosition()
    {
        GameObject audioGameObject = new GameObject("One shot spawn audio");
        // The audio object is created loose rather than parented, so it stays at the spawn point
        // even if this object moves.
        audioGameObject.transform.position = transform.position;

        AudioSource audioSource = audioGameObject.AddComponent<AudioSource>();
        
        audioSource.clip = clip;
        audioSource.outputAudioMixerGroup = mixerGroup;
        audioSource.Play();

        audioSource.spatialBlend = 1;

        // The temporary object removes itself once the clip has finished, after clip.length
        // seconds.
        Destroy(audioGameObject, clip.length);
    }
}
