using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Handles the video player UI - it gets paired with the particular object which
/// is checked by the player when entering the room. The object sets GameObject[] RenderingObjects
/// to render to setting so that the player can play and pause it, seek through it and
/// adjust sound. On a build with defined 3D TV screens - it is possible to have multiple
/// objects with the same UniversalMediaPlayer component at the same time all synced.
/// 
/// Binded to video panel as a whole, with some elements/Buttons in the child panel being
/// set in a inspector.
/// </summary>
public class VideoPlayerPanel : UiPanel {

    const float SeekerBarUpdateInterval = 1.0f; // a syncer for the seeker bar, since it has to run with RemoveListener()/AddListener() in order to prevent event trigger each time we fire update

    [SerializeField]
    Sprite playIcon;
    [SerializeField]
    Sprite pauseIcon;

    [SerializeField]
    Image playButt;

    // seek through the video
    [SerializeField]
    Slider seekSlider;
    
    // Mute/Unmute also basically manipulates this slider reference
    [SerializeField]
    Slider volumeSlider;

    // displayed when the object is volume equals 0, binded to slider data
    [SerializeField]
    GameObject MuteIcon;

    // shows video time in a text format
    [SerializeField]
    VideoTimer videoTimer;

    // This gameObject panel will be set as the only rendering object
    // for the particular object which is looked at by the player when
    // this panel is called
    [SerializeField]
    GameObject playObject;
    // keeps the reference to the original screen when Rendering Objects
    // are switched to a "playObject" in UI so that we can turn them back
    // once the panel is closed
    GameObject[] defaultPlayObjects;

    // reference to the video object in the scene
    UniversalMediaPlayer currentlyLookedAt;

    /// <summary>
    /// A volume of 0 counts as muted, whether it came from Mute or from dragging the slider.
    /// </summary>
    bool muted { get { if (volumeSlider.value == 0) return true; else return false; } }

    // Timer to sync seeker bar
    float timer = 0;
    // cached player time to make sure the fast fwd/rwnd action works every time
    long videoTime = 0;
    // Used to restore volume value once unmute button is pressed
    float volumePositionBeforeMute;

    void Start() {
        // Only one listener is added here. UpdateSeekerBar removes and re-adds this same handler.
        seekSlider.onValueChanged.AddListener(BarValueChanged);
    }

    private void Update() {
        // Null until the panel has been opened once.
        if (currentlyLookedAt != null) { // updates when any video is played
            videoTime = currentlyLookedAt.Time;

            // control the time in the video with keyboard arrows
            if (InputTransmitter.Instance.GetAxisRaw(RewiredConsts.Action.UIHorizontal) == 1) {
                Seek(1000 * 1); // Rewired has fixed gravity of 3, which is not enough for a short key press
            }

            if (InputTransmitter.Instance.GetAxisRaw(RewiredConsts.Action.UIHorizontal) == -1) {
                Seek(1000 * -1);
            }

            if (currentlyLookedAt.IsPlaying) { // updates when the video is playing
                UpdateSeekerBar(); // since the video is externalsource, seeker bar should always be up to date. but if slider is updated inside, the wait timer is needed to prevent the call of it 

                // change timer text and wait/use tweener if needed
                videoTimer.UpdateTimerWithTotal(currentlyLookedAt.Time, currentlyLookedAt.Length);
            }
        }
    }

    // also sets the object for single screen output change
    public override void AfterOpen() {
        // The looked-at interactable must carry a UniversalMediaPlayer for the lines below to
        // work.
        currentlyLookedAt = InteractablesSystem.CurrentlyLookedAtInteractable.GetComponent<UniversalMediaPlayer>();
        
        // set the default render target that a displaing and which we'll substitute when closing this panel
        defaultPlayObjects = currentlyLookedAt.RenderingObjects;
        // The original screens are saved first so BackToViewIn3D can restore them. From here on,
        // the player draws only to this panel's playObject.
        currentlyLookedAt.RenderingObjects = new GameObject[] { playObject };        
    }

    public override void AfterClose() {
        BackToViewIn3D();
    }


    // Object changer
    public void BackToViewIn3D() {
        // Relies on AfterOpen having saved the screens that are restored here.
        currentlyLookedAt.RenderingObjects = defaultPlayObjects;
    }

    /// <summary>
    /// The value is in milliseconds, as VideoTimer reads Time; a negative value rewinds.
    /// </summary>
    public void Seek(long value) {
        currentlyLookedAt.Time += value;        
    }

    public void BarUpdated() {
        // The slider value goes straight to Position, so the slider range must match the range
        // Position uses.
        currentlyLookedAt.Position = seekSlider.value;
    }

    #region PlayPause
    // Trigger Function for checking play status 
    public void TogglePlay() {
        // Decides from the player's state, not from the icon shown.
        if (currentlyLookedAt.IsPlaying) {
            Pause();
        } else {
            Play();
        }
    }

    public void Play() {
        currentlyLookedAt.Play();
        SwitchPlayIcon(pauseIcon);
    }

    public void Pause() {
        currentlyLookedAt.Pause();
        SwitchPlayIcon(playIcon);
    }
    #endregion

    #region MuteVolume
    public void OnVolumeSliderChange() {

        // Slider value times 100; for example, 0.35 becomes 35.
        SetVolume(volumeSlider.value * 100);

        //if the sound is at 0%, show the mute icon
        if (volumeSlider.value == 0) {
            MuteIcon.SetActive(true);
        } else {
            MuteIcon.SetActive(false);
        }

    }
    public void ToggleMute() {
        if (muted) {
            UnMute();
        } else {
            Mute();
        }
    }

    public void Mute() {
        // Remembered so that UnMute returns to the same level.
        volumePositionBeforeMute = volumeSlider.value;
        volumeSlider.value = 0; // gameobject will be enabled/diabled automatically
        MuteIcon.SetActive(true);
    }

    public void UnMute() {
        volumeSlider.value = volumePositionBeforeMute; // gameobject will be enabled/diabled automatically
        MuteIcon.SetActive(false);
    }

    void SetVolume(float volume) {
        currentlyLookedAt.Volume = volume;
            }
    #endregion

    // if RemoveListener() occurs each frame, it will prevent the OnValueChanged event from occurry
    #region SeekerBar
    void UpdateSeekerBar() {
        // Accumulates frame time, so the bar refreshes about once per SeekerBarUpdateInterval
        // while playing.
        timer += Time.deltaTime;

        if (timer > SeekerBarUpdateInterval) {
            // Detached so writing the slider does not call BarUpdated and seek the player to the
            // position it just reported. It is re-attached right after.
            seekSlider.onValueChanged.RemoveListener(BarValueChanged); // that will also prevent video freeze
            seekSlider.value = currentlyLookedAt.Position;
            timer = 0;
            seekSlider.onValueChanged.AddListener(BarValueChanged);
        }
    }

    // *note the parameter value is not used, while slider value can only be changed only via UI or bar update (not a script)
    void BarValueChanged(float value) {
        // The parameter is ignored; BarUpdated reads the slider directly.
        BarUpdated();
    }
    #endregion

    void SwitchPlayIcon(Sprite icon) {
        playButt.sprite = icon;
    }
}
