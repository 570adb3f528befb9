/*
 * A menu button that mutes or restores music and shows an on or off image. Awake hides it when
 * project settings exist but have no main menu music, draws the images from the current volume and
 * listens for MusicVolumeChanged. Submitting flips the volume between 0 and 1, applies it to
 * AudioManager, saves settings and raises MusicVolumeToggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicToggleButton : FButton {
    public Image onImage;
    public Image offImage;

    protected override void Awake() {
        if (GameManager.Instance != null && GameManager.ProjectSettings != null && GameManager.ProjectSettings.projectArtwork.MainMenuMusic==null) {
            gameObject.SetActive(false);
        }
        base.Awake();
        UpdateButtons();
        EventManager.StartListening(Events.MusicVolumeChanged, UpdateButtons);
    }

    protected override void OnDestroy() {
        // Unsubscribes so volume events no longer reach the destroyed button.
        EventManager.StopListening(Events.MusicVolumeChanged, UpdateButtons);
    }

    void UpdateButtons() {
        // Volumes at or below 0.05 show the off image.
        if (GameSettings.MusicVolume > 0.05f) {
            onImage.enabled = true;
            offImage.enabled = false;
        } else {
            onImage.enabled = false;
            offImage.enabled = true;
        }
    }

    public override void HandleSubmit() {
        base.HandleSubmit();
        if (GameSettings.MusicVolume > 0) {
            onImage.enabled = false;
            offImage.enabled = true;
            GameSettings.MusicVolume = 0;
            AudioManager.SetMusicVolume(0);
            GameSettings.SaveSettings();
        } else {
            onImage.enabled = true;
            offImage.enabled = false;
            GameSettings.MusicVolume = 1;
            AudioManager.SetMusicVolume(1);
            GameSettings.SaveSettings();
        }
        EventManager.Trigger(Events.MusicVolumeToggle);
    }
}
