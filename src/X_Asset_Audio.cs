/*
 * Plays named sounds for an asset at its body centre. A SoundBundle groups takes under one name
 * and picks one at random. X_Asset_Audio finds the first bundle with a matching name and hands its
 * clip to SoundManager as a 3D clip. Initialization must supply the asset, since playback is
 * skipped while the asset, its anatomy or its body centre is missing.
 */
using UnityEngine;

[System.Serializable]
public class SoundBundle
{
    public string name;
    public AudioClip crowdSound;
    public AudioClip[] takeSound;

    public AudioClip TakeRandomSound()
    {
        // An empty take list yields null instead of an index error.
        if (takeSound.Length == 0)
        {
            return null;
        }

        return takeSound[Random.Range(0, takeSound.Length)];
    }
}

public class X_Asset_Audio: MonoBehaviour
{
    public SoundBundle[] soundBundles;

    private X_Asset asset;

    public void Initialization(X_Asset asset)
    {
        this.asset = asset;
    }

    public void PlaySound(string soundName)
    {
        PlaySound(soundName, soundBundles);
    }

    public void PlaySound(string soundName, SoundBundle[] bundles)

    {
        if (!asset || !asset.anatomy || !asset.anatomy.bodyCenter)
        {
            return;
        }

        // An unknown name gives a null clip, which is passed to Play3DClip as it is.
        SoundManager.Instance.Play3DClip(GetClipByName(soundName, bundles), asset.anatomy.bodyCenter.position, false);
    }

    AudioClip GetClipByName(string soundName, SoundBundle[] getBundle)
    {
        foreach (var soundBundle in getBundle)
        {
            if (soundBundle.name == soundName)
            {
                return soundBundle.TakeRandomSound();
            }
        }
        return null;
    }

    public void UnloadAudioClips()
    {
        foreach (var bundle in soundBundles)
        {
            foreach (var take in bundle.takeSound)
            {
                if (take != null)
                {
                    take.UnloadAudioData();
                }
            }
        }

        // After this the array is gone, so a later PlaySound(soundName) hands GetClipByName a null
        // array.
        soundBundles = null;
    }
}
