/*
 * Plays one-shot 2D and 3D clips through pooled AudioSources routed to the "Assets & Powers" mixer
 * group, and loops one background sound whose volume follows the editor camera's zoom. A clip name
 * can start only once per frame: frameSounds records names played and Update clears it each frame.
 * Each started source goes back to the pool after the clip's length through a coroutine on the
 * Game. The first instance becomes the static Instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class SoundManager : MonoBehaviour {

    private Game game;
    [Header("Volume")]
    [Range(0.0f, 1.0f)]
    public float guiVolume = 1.0f;
    [Range(0.0f, 1.0f)]
    public float assetVolume = 1.0f;

    [Header("Range")]
    [Tooltip("How far a sound can be heard")]
    public float maxSoundRange = 30;

    private AudioMixerGroup assetMixerGroup;

    [HideInInspector]
    public static SoundManager Instance;

    private AudioSource sceneSound;

    private HashSet<string> frameSounds = new HashSet<string>();

    private SoundPool soundPool;
    
    void Awake()
    {
        // A second SoundManager returns here and sets up no pool, mixer group or scene source of
        // its own.
        if (Instance != null)
            return;
        else
            Instance = this;
        var master = GameObject.Find("_Game").GetComponent<Game>().GetAudioMaster();
        // Takes the first matching group; the index throws if none matches.
        assetMixerGroup = master.FindMatchingGroups("Assets & Powers")[0];

        game = Game.game;

        soundPool = new SoundPool();

        sceneSound = gameObject.AddComponent<AudioSource>();
    }

    void Update ()
    {
        // Clearing first lets each clip name play again in the new frame.
        frameSounds.Clear();

        // Background sound volume based on zoom.
        if (game && game.gui)
        {
            if (game.gui.guiSubState == GuiSubState.editorActive
                || game.gui.guiSubState == GuiSubState.editorPlay
                || game.gui.guiSubState == GuiSubState.playPlay)
            {
                if (game.controls && game.controls.cameras && game.controls.cameras.editorCamera)
                {
                    // Zoom is expected to be negative, e.g. zoom -5 gives 0.5 / 5 = 0.1 and zoom
                    // -1 gives 0.5.
                    sceneSound.volume = 0.5f/-game.controls.cameras.editorCamera.zoom;
                }
                else
                {
                    sceneSound.volume = AudioListener.volume;
                }
            }
            else
                sceneSound.volume = 0f;
        }
    }

    public void Play2DClip(AudioClip clip, bool force = false)
    {
        PlayClipAtPoint(clip, assetMixerGroup, Vector3.zero, guiVolume, false, force);
    }
    public void Play3DClip(AudioClip clip, Vector3 position, bool force = false)
    {
        PlayClipAtPoint(clip, assetMixerGroup, position, assetVolume, true, force);
    }

    private void PlayClipAtPoint(AudioClip clip, AudioMixerGroup mixerGroup, Vector3 position, float volume, bool is3D, bool force)
    {
        if (clip == null)
            return;

        // Repeated requests for the same clip name in one frame are dropped, so many simultaneous
        // triggers sound once.
        if (frameSounds.Contains(clip.name))
            return;

        // With force, a full pool hands back its first source even while it plays, taking it over;
        // without force the request is dropped.
        AudioSource audioSource = soundPool.GetPooledObject(force);

        if (audioSource == null)
            return;

        // The name is recorded only once a source is obtained, so a dropped request does not block
        // a later one in the same frame.
        frameSounds.Add(clip.name);

        audioSource.gameObject.transform.position = position;
        audioSource.clip = clip;
        
        // Set corrected volume to additionally influence volume beyond spatial location (i.e. in rotation)
        audioSource.volume = volume * AudioListener.volume;
        // Set mixer group
        audioSource.outputAudioMixerGroup = mixerGroup;
        // Set 3D
        audioSource.maxDistance = maxSoundRange;
        audioSource.minDistance = 1f;
        // A blend of 1 is fully 3D and 0 is plain 2D; 2D clips are simply placed at the origin.
        audioSource.spatialBlend = is3D ? 1 : 0;
        audioSource.spatialize = is3D;
        audioSource.rolloffMode = AudioRolloffMode.Linear;
        audioSource.Play();

        // The return to the pool is only scheduled when Game.game exists.
        if(Game.game != null)
            Game.game.StartCoroutine(PutSoundBackAfterTime(audioSource, clip.length));
    }

    private IEnumerator PutSoundBackAfterTime(AudioSource audioSource, float time)
    {
        yield return new WaitForSeconds(time);
        // Deactivating the source makes it available to GetPooledObject again.
        soundPool.AddObjectToPool(audioSource);
    }

    public void SetBackgroundSound(AudioClip backgroundSound)
    {
        sceneSound.clip = backgroundSound;
        sceneSound.Play();
        sceneSound.loop = true;
    }
}
