/*
 * Plays short sound effects through a pool of five AudioSources, and turns linear 0–1 volume
 * settings into decibel values for named mixer parameters. Awake adds the five sources to this
 * GameObject and routes each to the serialized SFX group. PlayUiAudio maps a UiAudio value to a
 * clip from the project settings and passes it to PlayAudioClip. PlayAudioClip configures the next
 * source in the pool and advances a wrapping index, so up to five clips can overlap. The static
 * volume setters reach the component through Instance, which finds it in the scene on first use,
 * and Load applies all five stored GameSettings volumes in one pass.
 */
using UnityEngine;
using UnityEngine.Audio;


public class AudioManager : MonoBehaviour
{
    public AudioMixer masterMixer;

    static AudioManager instance;
    public static AudioManager Instance
    {
        get
        {
            // The scene is searched on first access and the result is cached; the static setters
            // below need an AudioManager present in the scene.
            if (instance == null)
                instance = FindObjectOfType<AudioManager>();
            return instance;
        }
    }

    [SerializeField] private AudioMixerGroup SFXGroup;

    public AudioMixerGroup SFX_Group
    {
        get { return SFXGroup; }
    }

    /// <summary>
    /// The pool size is fixed here, and Awake fills every slot.
    /// </summary>
    AudioSource[] UiSFXAudioSource = new AudioSource[5];
    int currentAudioSourceIndex = 0;

    private void Awake()
    {

        for (int i = 0; i < UiSFXAudioSource.Length; i++)
        {
            UiSFXAudioSource[i] = gameObject.AddComponent<AudioSource>();
            UiSFXAudioSource[i].outputAudioMixerGroup = SFXGroup;
        }
    }

    public void PlayUiAudio(UiAudio uiAudio)
    {
        switch (uiAudio)
        {
            case UiAudio.None:
                break;
            case UiAudio.Accept:
                // UI sounds pass Vector3.zero and keep the default is3D of false, so they play
                // fully 2D.
                PlayAudioClip(GameManager.ProjectSettings.projectArtwork.UiAcceptSound, Vector3.zero);
                break;
            case UiAudio.Back:
                PlayAudioClip(GameManager.ProjectSettings.projectArtwork.UiBackSound, Vector3.zero);
                break;
            case UiAudio.Hover:
                PlayAudioClip(GameManager.ProjectSettings.projectArtwork.UiHoverSound, Vector3.zero);
                break;
        }
    }

    public void PlayAudioClip(AudioClip audioClip, Vector3 position, bool is3D = false, AudioMixerGroup mixerGroup = null, float volume = 1f)
    {
        if (mixerGroup == null)
            mixerGroup = SFX_Group;

        // A spatialBlend of 1 makes the source fully 3D at the given position; 0 makes it a flat
        // 2D sound.
        if (is3D)
        {
            UiSFXAudioSource[currentAudioSourceIndex].transform.position = position;
            UiSFXAudioSource[currentAudioSourceIndex].spatialBlend = 1;
        }
        else
        {
            UiSFXAudioSource[currentAudioSourceIndex].transform.position = Vector3.zero;
            UiSFXAudioSource[currentAudioSourceIndex].spatialBlend = 0;
        }

        UiSFXAudioSource[currentAudioSourceIndex].volume = volume;
        UiSFXAudioSource[currentAudioSourceIndex].clip = audioClip;
        UiSFXAudioSource[currentAudioSourceIndex].loop = false;
        UiSFXAudioSource[currentAudioSourceIndex].Play();

        // Round-robin over the pool: with five sources the index runs 0,1,2,3,4 and then wraps to
        // 0, so the sixth call reuses the first source and restarts it with the new clip.
        if (currentAudioSourceIndex + 1 < UiSFXAudioSource.Length)
            currentAudioSourceIndex += 1;
        else
            currentAudioSourceIndex = 0;
    }

    #region Static Methods
    /// <summary>
    /// Call this once an AudioManager exists in the scene, since every setter goes through
    /// Instance.
    /// </summary>
    public static void Load()
    {
        AudioManager.SetMasterVolume(GameSettings.MasterVolume);
        AudioManager.SetMusicVolume(GameSettings.MusicVolume);
        AudioManager.SetSfxVolume(GameSettings.SfxVolume);
        AudioManager.SetAmbientVolume(GameSettings.AmbientVolume);
        AudioManager.SetSpeechVolume(GameSettings.SpeechVolume);
    }
    public static void SetMasterVolume(float volume)
    {
        // The string must match the name of an exposed parameter on the mixer.
        Instance.masterMixer.SetFloat("Master", GetRemappedVolume(volume));
    }
    public static void SetMusicVolume(float volume)
    {
        Instance.masterMixer.SetFloat("Music", GetRemappedVolume(volume));
    }
    public static void SetSfxVolume(float volume)
    {
        Instance.masterMixer.SetFloat("SFX", GetRemappedVolume(volume));
    }
    public static void SetAmbientVolume(float volume)
    {
        Instance.masterMixer.SetFloat("Ambient", GetRemappedVolume(volume));
    }
    public static void SetSpeechVolume(float volume)
    {
        Instance.masterMixer.SetFloat("Speech", GetRemappedVolume(volume));
    }
    /// <summary>
    /// Converts linear volume to decibels as 20·log10(v): 1 gives 0 dB and 0.5 gives about -6.02
    /// dB. A 0 is clamped to 0.000005, which gives about -106 dB, so log10 never receives zero.
    /// </summary>
    public static float GetRemappedVolume(float volume)
    {
        volume = Mathf.Clamp(volume, 0.000005f, 1f);
        return 20 * Mathf.Log10(Mathf.Abs(volume));
    }
    #endregion
}
