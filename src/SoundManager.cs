/*
 * Persistent singleton that owns three AudioSources: music, one-shot effects and a looping engine
 * sound. The music and effects toggles are stored in PlayerPrefs as "True"/"False" strings; they
 * are loaded in Awake and saved on quit. The engine sound picks a clip and pitch from the rpm on
 * each call. The fade methods start and stop coroutines by name, and each coroutine changes the
 * volume by Time.deltaTime times FadeManager.instance.fadeSpeed, so FadeManager must exist while a
 * fade runs.
 */
using System;
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance = null;
    public AudioSource musicSource;
    public AudioSource soundEffectSource;
    public AudioSource truckEngineSource;
    public AudioClip[] soundEffectClips;
    public AudioClip[] truckEngineClips;

    public bool musicEnabled
    {
        get { return _musicEnabled; }
        // Setting the flag starts or stops the music at once, so loading the settings also applies
        // them.
        set
        {
            _musicEnabled = value;

            if (_musicEnabled)
            {
              musicSource.Play ();
            } else
            {
              musicSource.Stop ();
            }
        }
    }

    public bool soundFxEnabled
    {
        get { return _soundFxEnabled; }
        // Disables the effect and engine sources rather than muting them; PlaySoundEffect and
        // PlayEngineAtRpm check that enabled state.
        set
        {
            _soundFxEnabled = value;
            soundEffectSource.enabled = _soundFxEnabled;
            truckEngineSource.enabled = _soundFxEnabled;
        }
    }

    /// <summary>
    /// Captured from the inspector value in Awake; the music and engine fade-ins both use it as
    /// their target volume.
    /// </summary>
    private float originalMusicVolume;

    private bool _musicEnabled = true;
    private bool _soundFxEnabled = true;

    #region Unity_Functions

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        // The engine starts silent until FadeInEngine raises it.
        truckEngineSource.volume = 0f;
        // Read before LoadSoundSettings, so the starting volume is captured before any setting is
        // applied.
        originalMusicVolume = musicSource.volume;

        LoadSoundSettings();

        if (musicEnabled)
        {
            musicSource.Play();
        }
    }

    void OnApplicationQuit()
    {
        SaveSoundSettings();
    }

    #endregion

    #region Public_Functions

    public void PlaySoundEffect(int effectNumber)
    {
        // Plays nothing when effects are off or the index is at or past the clip array's length.
        if (soundEffectSource.enabled && effectNumber < soundEffectClips.Length)
        {
            soundEffectSource.PlayOneShot(soundEffectClips[effectNumber]);
        }
    }

    public void PlayEngineAtRpm(float currentEngineRpm)
    {
        // Returns early when effects are disabled or the object is inactive.
        if (!truckEngineSource.isActiveAndEnabled)
        {
            return;
        }

        // Up to 3000 rpm uses clip 0 with pitch 1 + rpm/3000, e.g. 1500 gives 1.5. A clip is
        // swapped in and restarted only when it differs, so repeated calls keep the loop playing
        // without restarting.
        if (currentEngineRpm <= 3000f)
        {
            if (truckEngineSource.clip != truckEngineClips[0])
            {
                truckEngineSource.clip = truckEngineClips[0];
                truckEngineSource.loop = true;
                truckEngineSource.Play();
            }
            truckEngineSource.pitch = 1 + (currentEngineRpm/3000);
        }
        else if (currentEngineRpm <= 6000f)
        {
            if (truckEngineSource.clip != truckEngineClips[1])
            {
                truckEngineSource.clip = truckEngineClips[1];
                truckEngineSource.loop = true;
                truckEngineSource.Play();
            }
            truckEngineSource.pitch = 1 + (currentEngineRpm/6000);
        }
        else
        {
            if (truckEngineSource.clip != truckEngineClips[1])
            {
                truckEngineSource.clip = truckEngineClips[1];
                truckEngineSource.loop = true;
                truckEngineSource.Play();
            }

            truckEngineSource.pitch = 1 + (currentEngineRpm/8000);
        }
    }
    #endregion

    #region Utility_Methods

    /// <summary>
    /// Writes both toggles as strings and flushes PlayerPrefs to disk.
    /// </summary>
    public void SaveSoundSettings()
    {
        PlayerPrefs.SetString("Music Enabled", musicEnabled.ToString());
        PlayerPrefs.SetString("Sound FX Enabled", soundFxEnabled.ToString());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Defaults to "True" when no setting is stored.
    /// </summary>
    void LoadSoundSettings()
    {
        musicEnabled = Boolean.Parse(PlayerPrefs.GetString("Music Enabled", "True"));
        soundFxEnabled = Boolean.Parse(PlayerPrefs.GetString("Sound FX Enabled", "True"));
    }

    #endregion

    #region Fading_Control

    /// <summary>
    /// Stops the opposite fade first so two coroutines don't change the volume at the same time.
    /// </summary>
    public void FadeInEngine()
    {
        StopCoroutine("DoFadeOutEngine");
        StartCoroutine("DoFadeInEngine");
    }

    public void FadeOutEngine()
    {
        StopCoroutine("DoFadeInEngine");
        StartCoroutine("DoFadeOutEngine");
    }

    /// <summary>
    /// Sets the music volume straight to 1 without starting a fade coroutine, and plays only when
    /// music is enabled.
    /// </summary>
    public void FadeInMusic()
    {
        StopCoroutine("DoFadeOutMusic");
        musicSource.volume = 1f;

        if (musicEnabled)
        {
            musicSource.Play();
        }
    }

    public void FadeOutMusic()
    {
        StopCoroutine("DoFadeInMusic");
        StartCoroutine("DoFadeOutMusic");
    }

    IEnumerator DoFadeInEngine()
    {
        if (truckEngineSource.isActiveAndEnabled)
        {
            truckEngineSource.Play();
        }

        // At a fadeSpeed of 4 and 60 frames per second, the volume rises about 0.067 per frame.
        // The final assignment removes any overshoot past the target.
        while (truckEngineSource.volume < originalMusicVolume)
        {
            truckEngineSource.volume += Time.deltaTime * FadeManager.instance.fadeSpeed;
            yield return new WaitForEndOfFrame();
        }

        truckEngineSource.volume = originalMusicVolume;
    }

    IEnumerator DoFadeOutEngine()
    {

        // The volume falls per frame until it reaches zero; the source is then pinned at 0 and
        // stopped.
        while (truckEngineSource.volume > 0)
        {
            truckEngineSource.volume -= Time.deltaTime * FadeManager.instance.fadeSpeed;
            yield return new WaitForEndOfFrame();
        }

        truckEngineSource.volume = 0f;
        truckEngineSource.Stop();
    }

    IEnumerator DoFadeInMusic()
    {
        // Raises the music volume toward originalMusicVolume, then sets it exactly to that value.
        while (musicSource.volume < originalMusicVolume)
        {
            musicSource.volume += Time.deltaTime * FadeManager.instance.fadeSpeed;
            yield return new WaitForEndOfFrame();
        }

        musicSource.volume = originalMusicVolume;
    }

    IEnumerator DoFadeOutMusic()
    {

        // Lowers the music volume to zero, then stops the source.
        while (musicSource.volume > 0)
        {
            musicSource.volume -= Time.deltaTime * FadeManager.instance.fadeSpeed;
            yield return new WaitForEndOfFrame();
        }

        musicSource.volume = 0f;
        musicSource.Stop();
    }

    #endregion
}
