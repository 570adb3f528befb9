/*
 * Shows and edits the volumes, mouse sensitivity and language kept in GameSettings. Initialize
 * fills the sliders from GameSettings and subscribes UpdateUI to MusicVolumeToggle, which
 * OnDestroy undoes, and AfterOpen refills them on every opening. Each Set method pushes its value
 * to AudioManager or InputManager and then copies it into GameSettings, which is saved by
 * GameSettings.SaveSettings when the panel closes; the language methods save straight away.
 */
using UnityEngine;
using UnityEngine.UI;


public class UiPanelOptions : UiPanel {

    [SerializeField]
    private Slider _speechVolumeSlider;
    
    [SerializeField]
    private Slider _masterVolumeSlider;
    
    [SerializeField]
    private Slider _musicVolumeSlider;
    
    [SerializeField]
    private Slider _sfxVolumeSlider;
    
    [SerializeField]
    private Slider _ambientVolumeSlider;
    
    [SerializeField]
    private Slider _mouseSensitivitySlider;


    public override void AfterOpen() {
        
        base.AfterOpen();

        UpdateUI();
    }

    private void OnDestroy() {
        EventManager.StopListening(Events.MusicVolumeToggle, UpdateUI);
    }

    public override void Initialize() {
        UpdateUI();

        // Keeps the sliders in step whenever music volume is toggled from elsewhere; the matching
        // StopListening is in OnDestroy.
        EventManager.StartListening(Events.MusicVolumeToggle, UpdateUI);
    }

    public void UpdateUI() {
        _masterVolumeSlider.value = GameSettings.MasterVolume;
        _speechVolumeSlider.value = GameSettings.SpeechVolume;
        _musicVolumeSlider.value = GameSettings.MusicVolume;
        _sfxVolumeSlider.value = GameSettings.SfxVolume;
        _ambientVolumeSlider.value = GameSettings.AmbientVolume;
        _mouseSensitivitySlider.value = GameSettings.MouseSensitivity;
    }

    public override void AfterClose() {          
        GameSettings.SaveSettings();
    }

    public void SetMasterVolume(float volume) {        
        AudioManager.SetMasterVolume(volume);
        GameSettings.MasterVolume = volume;
    }

    public void SetMusicVolume(float volume) {
        AudioManager.SetMusicVolume(volume);
        GameSettings.MusicVolume = volume;

        // Lets other listeners react to the new music volume; this is the only setter here that
        // raises an event.
        EventManager.Trigger(Events.MusicVolumeChanged);
    }

    public void SetSpeechVolume(float volume) {        
        AudioManager.SetSpeechVolume(volume);
        GameSettings.SpeechVolume = volume;
    }

    public void SetSfxVolume(float volume) {
        AudioManager.SetSfxVolume(volume);
        GameSettings.SfxVolume = volume;
    }

    public void SetAmbientVolume(float volume) {
        // Calls made while the panel is hidden are ignored, so neither the audio nor GameSettings
        // changes.
        if (!isVisible)
            return;

        AudioManager.SetAmbientVolume(volume);
        GameSettings.AmbientVolume = volume;
    }

    public void SetMouseSensitivity(float sensitivity) {
        if (!isVisible)
            return;

        InputManager.SetMouseSensitivity(sensitivity);
        GameSettings.MouseSensitivity = sensitivity;
    }



    public void SelectNextLanguage() {
        if (!isVisible)
            return;

        LocalizeHandler.Instance.SetNextLanguage();
        GameSettings.Language = LocalizeHandler.Instance.CurrentLanguage;

        // Saved at once, unlike the slider values, which are saved only in AfterClose.
        GameSettings.SaveSettings();
    }

    public void SelectPrevLanguage() {
        if (!isVisible)
            return;

        LocalizeHandler.Instance.SetPrevLanguage();
        GameSettings.Language = LocalizeHandler.Instance.CurrentLanguage;

        GameSettings.SaveSettings();
    }
}
