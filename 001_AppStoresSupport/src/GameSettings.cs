/*
 * Holds audio, mouse and language settings in static fields, with each float defaulting to 1, and
 * saves them to PlayerPrefs under keys that match the field names. LoadSettings uses the current
 * value as the fallback for any missing key, so loading before any save leaves the defaults
 * unchanged.
 */
using UnityEngine;

public static class GameSettings
{
    //Default values for audio
    private static float _masterVolume = 1.0f;
    private static float _musicVolume = 1.0f;
    private static float _sfxVolume = 1.0f;
    private static float _ambientVolume = 1.0f;
    private static float _speechVolume = 1.0f;
    private static float _mouseSensitivity = 1.0f;
    /// <summary>
    /// Holds the enum's zero value until it is loaded or set.
    /// </summary>
    private static GameLanguages _language;

    //Accessors

    public static float MasterVolume { get => _masterVolume; set => _masterVolume = value; }
    public static float MusicVolume { get => _musicVolume; set => _musicVolume = value; }
    public static float SfxVolume { get => _sfxVolume; set => _sfxVolume = value; }
    public static float AmbientVolume { get => _ambientVolume; set => _ambientVolume = value; }
    public static float SpeechVolume { get => _speechVolume; set => _speechVolume = value; }
    public static GameLanguages Language { get => _language; set => _language = value; }
    public static float MouseSensitivity { get => _mouseSensitivity; set => _mouseSensitivity = value; }

    /// <summary>
    /// PlayerPrefs keeps these writes until a normal quit or an explicit PlayerPrefs.Save call
    /// writes them out.
    /// </summary>
    public static void SaveSettings()
    {
        PlayerPrefs.SetFloat("_masterVolume", _masterVolume);
        PlayerPrefs.SetFloat("_musicVolume", _musicVolume);
        PlayerPrefs.SetFloat("_sfxVolume", _sfxVolume);
        PlayerPrefs.SetFloat("_ambientVolume", _ambientVolume);
        PlayerPrefs.SetFloat("_speechVolume", _speechVolume);
        PlayerPrefs.SetFloat("_mouseSensitivity", _mouseSensitivity);
        PlayerPrefs.SetInt("_language", (int)_language);
    }

    public static void LoadSettings()
    {
        _masterVolume = PlayerPrefs.GetFloat("_masterVolume", _masterVolume);
        _musicVolume = PlayerPrefs.GetFloat("_musicVolume", _musicVolume);
        _sfxVolume = PlayerPrefs.GetFloat("_sfxVolume", _sfxVolume);
        _ambientVolume = PlayerPrefs.GetFloat("_ambientVolume", _ambientVolume);
        _speechVolume = PlayerPrefs.GetFloat("_speechVolume", _speechVolume);
        _mouseSensitivity = PlayerPrefs.GetFloat("_mouseSensitivity", _mouseSensitivity);
        // Language is stored as an int, so reordering the GameLanguages members would change which
        // language a stored value loads as.
        _language = (GameLanguages)PlayerPrefs.GetInt("_language", (int)_language);
    }
}
