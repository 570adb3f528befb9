/*
 * Plays a video or audio stream through a UniversalMediaPlayer on a panel, with a cover image,
 * editable settings and saved state. Start points the player at videoUrl and its rendering object,
 * takes the material's texture as the first cover, builds the editable fields and applies 3D sound
 * and loop. Later covers come from a given URL or a YouTube thumbnail. The panel's interaction
 * properties read the Interaction objects made in InitializeInteractions, and edit-panel changes
 * return through the Update methods, which find their field by position in editableFields.
 * Streaming mode disables play, pause and fullscreen and turns the first interaction into mute.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class VideoContent : PanelContent, IEditable, ISaveable, IInteractable {

#pragma warning disable 0649
    [SerializeField]
    private int _editPanelOrder;

    [Header("Video Options")]
    [SerializeField]
    private bool audioOnly;

    [SerializeField]
    private string CoverImageUrl;

    [SerializeField]
    private string videoUrl;
    [SerializeField]
    private UniversalMediaPlayer mediaPlayer;

    private bool isStreaming = false;

    private Texture cover;
    [SerializeField]
    protected int imageMaterialIndex;
    [SerializeField]
    private bool isEmissionMateial = true;
    [SerializeField]
    private Renderer _renderer;
    [SerializeField]
    private GameObject _playbackGameObject;
#pragma warning restore 0649

    /// <summary>
    /// Player volume on a 0–100 scale; the slider shows it divided by 100.
    /// </summary>
    private float volume = 100f;
    /// <summary>
    /// AudioSource volume (0–1) saved when muting and restored when unmuting; it is 1 until the
    /// first mute.
    /// </summary>
    private float unmutedVolume = 1f;
    private bool soundIs3D;

    public override bool Loop {
        get {
            // Reads back from the player rather than from the loop field.
            return mediaPlayer.Loop;
        }
        set {
            loop = value;
            mediaPlayer.Loop = value;
        }
    }
    public int GetOrder {
        get {
            return _editPanelOrder;
        }
    }
    public bool IsStreaming {
        get {
            return isStreaming;
        }
        set {
            isStreaming = value;
        }
    }
    public override bool IsPlaying
    {
        get
        {
            return mediaPlayer.IsPlaying;
        }
    }
    public bool SoundIs3D {
        get {
            return soundIs3D;
        }
        set {
            soundIs3D = value;
        }
    }
    public float Volume {
        get {
            return volume;
        }
        set {
            volume = value;
            // Only the player's value is clamped: 120 is stored as 120 but plays at 100.
            mediaPlayer.Volume = Mathf.Clamp(value, 0f, 100f);
        }
    }

    private Interaction playInteraction;
    private Interaction muteInteraction;
    private Interaction fullscreenInteraction;

    /// <summary>
    /// Returns objects made in InitializeInteractions, so it is null before that runs.
    /// </summary>
    public Interaction GetInteraction1 {
        get {
            if (!IsStreaming) {
                return playInteraction;
            }
            return muteInteraction;
        }
    }

    public Interaction GetInteraction2 { get { return fullscreenInteraction; } }
    public Interaction GetInteraction3 { get { return null; } }

    private void Start() {
        if (_renderer == null) {
            _renderer = GetComponent<Renderer>();
        }

        if (_playbackGameObject == null) {
            _playbackGameObject = this.gameObject;
        }
        
        // Must come before AddImageCover, because it stores the material's current texture as
        // cover before any download replaces it.
        CreateMediaPlayerPlugin();

        AddImageCover();

        // Update3DBool reads editableFields[2], so the fields must exist first.
        SetEditableFields();
        Update3DBool();
        // Pushes the loop flag (serialized, or set by a load before Start) into the player.
        Loop = loop;

        // Through UpdateUI, LookedAtInteractable is raised whenever the player starts or pauses.
        mediaPlayer.EventManager.PlayerPlayingListener += UpdateUI;
        mediaPlayer.EventManager.PlayerPausedListener += UpdateUI;
      
    }

    public override void Play() {
        // Streaming content ignores Play, as does content with no URL.
        if (IsStreaming) {
            return;
        }


        if (StringUtilities.IsNullOrEmpty(videoUrl)) {
            return;
        }

        mediaPlayer.Play();
    }

    public override void Pause() {
        if (IsStreaming) {
            return;
        }

        isPlaying = false;

        mediaPlayer.Pause();

    }

    public override void Stop() {
        // Pauses the player rather than stopping it; this is what the auto-close timer and the
        // away-distance check reach through PanelContent.
        mediaPlayer.Pause();
        isPlaying = false;
    }

    public override void UpdateContent() {

    }

    void CreateMediaPlayerPlugin() {
        // Only sets the path; playback starts in Play or in SwitchVideo.
        this.mediaPlayer.Path = videoUrl;
        
        GameObject[] renderingObjects = new GameObject[] { _playbackGameObject };
        // Renderer.materials returns this renderer's own material instances, so these texture
        // changes affect only this object.
        cover = _renderer.materials[imageMaterialIndex].mainTexture;
        if (isEmissionMateial)
        {
            _renderer.materials[imageMaterialIndex].SetTexture("_EmissionMap", cover);
        }
        if (!audioOnly) {
            this.mediaPlayer.RenderingObjects = renderingObjects;
        }


    }

    void UpdateUI() {
        EventManager.Trigger(Events.LookedAtInteractable);        
    }

    //Photo stuff
    /// <summary>
    /// Load the premade poster or the YouTube picture as a Texture
    /// </summary>
    IEnumerator LoadPictureAsTexture(string urlToLoad) {
        WWW www = new WWW(urlToLoad);
        // Yielding the WWW waits until the download finishes.
        yield return www;

        // When the download fails or yields no texture, the current cover stays.
        if (www.error == null && www.texture != null) {
            cover = www.texture;
            DisplayCover();
        }
        www.Dispose();
    }

    void DisplayCover() {
        // Writes to the same material the first cover was read from.
        _renderer.materials[imageMaterialIndex].mainTexture = cover;
        if (isEmissionMateial)
        {
            _renderer.materials[imageMaterialIndex].SetTexture("_EmissionMap", cover);
        }
    }

    //Interaction
    public void InitializeInteractions() {
        // A content played by interacting is toggled by its panel; any other toggles itself here.
        playInteraction = new Interaction(GetPlayInteractionTip, GetPlayInteractionSprite, () => { if (!controlOptions.PlayByInteracting) FirstInteraction(); }, InteractCheck);
        // Fullscreen and mute both use the default icon and, like play, are enabled only outside
        // author mode.
        fullscreenInteraction = new Interaction(GetFullscreenTip, InteractionIconName.Default, SecondInteraction, InteractCheck);
        muteInteraction = new Interaction(GetMuteTip, InteractionIconName.Default, Mute, InteractCheck);
    }

    private bool InteractCheck() {
        return !GameManager.IsAuthorMode;
    }

    void Mute() {
        print("muting");
        // Needs an AudioSource on this GameObject; it mutes the AudioSource volume, not the
        // player's Volume.
        AudioSource audioSource = GetComponent<AudioSource>();
        // Any nonzero volume mutes: 0.6 is saved in unmutedVolume and set to 0, and the next call
        // sets it back to 0.6.
        if (audioSource.volume > 0f) {
            unmutedVolume = audioSource.volume;
            audioSource.volume = 0f;
            print("muted");
        } else {
            // Unmuting restores the level from before the mute.
            audioSource.volume = unmutedVolume;
            print("unmuted");
        }
    }

    string GetMuteTip() {
        AudioSource audioSource = GetComponent<AudioSource>();
        if (audioSource.volume > 0f) {
            return "Mute";
        }
        return "Unmute";
    }

    Sprite GetPlayInteractionSprite() {
        if (IsPlaying) {
            // The icon shows the action a click would take: Pause while playing, otherwise Play.
            return GameManager.ProjectSettings.projectArtwork.GetInteractionIcon(InteractionIconName.Pause);
        }
        return GameManager.ProjectSettings.projectArtwork.GetInteractionIcon(InteractionIconName.Play);
    }

    string GetPlayInteractionTip() {
        // Streaming hides the tip; the play interaction stays, but Play and Pause return early.
        if (IsStreaming) {
            return string.Empty;
        }
        if (IsPlaying) {
            return "Pause";
        }
        return "Play";
    }

    string GetFullscreenTip() {
        if (IsStreaming) {
            return string.Empty;
        }
        return "FULLSCREEN";
    }

    public void FirstInteraction() {
        if (IsPlaying) {
            Pause();
        } else {
            Play();
        }
    }

    public void SecondInteraction()
    {
        if (!IsStreaming) {
            UIManager.Instance.OpenPanel(UI_Panels.VideoPlayePanel);
        }
    }

    public bool Interact1Check() {
        return !GameManager.IsAuthorMode;
    }

    public bool Interact2Check() {
        return !GameManager.IsAuthorMode;
    }

    public bool Interact3Check() {
        return false;
    }

    public List<EntityField> GetFields() {
        return editableFields;
    }

    void SetEditableFields() {
        string urlText = audioOnly ? "AudioUrl" : "VideoUrl";

        // The Update methods read these by position: 0 URL, 1 loop, 2 3D sound, 3 auto-play, 4
        // volume, so reordering breaks their casts. A Volume of 100 shows as slider value 1.
        editableFields = new List<EntityField> {
            new EntityStringField(urlText, UpdateUrlFieldTarget, false, videoUrl, false, StringFieldType.VideoURL),
            new EntityBoolField("Loop", UpdateVideoLoop, true, loop),
            new EntityBoolField("3DSOUND", Update3DBool, true, soundIs3D),
            new EntityBoolField("AUTOPLAY", UpdateAutoPlay, false, controlOptions.AutoPlay),
            new EntitySliderField("AUDIO VOLUME", UpdateVolume, true, false, 0f, 1f, Volume / 100f)
        };
    }

    void UpdateUrlFieldTarget() {
        EntityStringField entityStringField = (EntityStringField)editableFields[0];
        string url = entityStringField.FieldString;
        // Only a leading mobile host ("://m.") becomes "://www.".
        if (url.Contains("://m.")) {
            url = url.Replace("://m.", "://www.");
        }

        // An unchanged URL does not restart the video; case counts, as in a video key.
        if (videoUrl.Equals(url)) {
            return;
        }

        videoUrl = url;
        StartCoroutine(SwitchVideo());
    }

    IEnumerator SwitchVideo() {
        // Stop, set the new path, prepare, then poll once per frame until the player reports
        // ready, and play.
        mediaPlayer.Stop();
        mediaPlayer.Path = videoUrl;
        mediaPlayer.Prepare();
        while (!mediaPlayer.IsReady) {
            yield return null; // wait
        }
        mediaPlayer.Play();
    }

    void UpdateVideoLoop() {
        EntityBoolField entityBoolField = (EntityBoolField)editableFields[1];
        Loop = entityBoolField.FieldValue;
    }

    void Update3DBool() {
        AudioSource audioSource = GetComponent<AudioSource>();

        // Without an AudioSource nothing changes, not even SoundIs3D.
        if (audioSource == null) {
            return;
        }

        EntityBoolField entityBoolField = (EntityBoolField)editableFields[2];
        SoundIs3D = entityBoolField.FieldValue;

        // Flat sound uses a fully 2D blend and a max distance of 100000; 3D sound uses full
        // spatial blend and is audible up to 20 units.
        if (!SoundIs3D) {
            audioSource.maxDistance = 100000;
            audioSource.spatialBlend = 0;
        } else {
            audioSource.maxDistance = 20;
            audioSource.spatialBlend = 1;
        }

    }

    void UpdateAutoPlay() {
        EntityBoolField entityBoolField = (EntityBoolField)editableFields[3];
        // Changes only the flag; the panel's auto-play list was filled at registration and does
        // not change.
        controlOptions.AutoPlay = entityBoolField.FieldValue;

        // Turning auto-play on plays at once; turning it off reloads the cover without pausing.
        if (controlOptions.AutoPlay) {
            Play();
        } else {
            AddImageCover();
        }
    }

    void UpdateVolume() {
        EntitySliderField entitySliderField = (EntitySliderField)editableFields[4];
        // Maps the 0–1 slider to the player's 0–100 scale: 0.35 becomes 35.
        Volume = entitySliderField.FieldValue * 100f;
    }

    public override void Initialize() {
        if (controlOptions.AutoPlay) {
            // The delay is picked between 1 and 4 seconds; Invoke calls Play by name, so renaming
            // Play stops this call.
            Invoke("Play", UnityEngine.Random.Range(1f, 4f));
        }

        LoadYouTubeThumbnail();
    }

    public void OnLookEnter() { }
    public void OnLookExit() { }

    void LoadYouTubeThumbnail() {
        if (videoUrl.Contains("youtube.com")) {
            // Takes the last 11 characters before any parameters after the key ("&...") as the
            // video key. A URL shorter than 11 characters throws.
            string key = videoUrl.Split('&')[0];
            // For ".../watch?v=ABCDEFGHIJK&t=30", the split keeps ".../watch?v=ABCDEFGHIJK", and
            // the last 11 characters, ABCDEFGHIJK, form the thumbnail path.
            key = key.Substring(key.Length - 11);

            string url = "http://img.youtube.com/vi/" + key + "/mqdefault.jpg";
            StartCoroutine(LoadPictureAsTexture(url));
        }
    }

    public DataModel SaveToDataModel() {
        return new VideoContentDataModel(this);
    }

    public void LoadFromDataModel(string data) {
        // JsonUtility fills only the serialized fields of the nested model.
        VideoContentDataModel model = JsonUtility.FromJson<VideoContentDataModel>(data);
        model.LoadFromDataModel(this);
    }

    void AddImageCover()
    {
        // A custom cover URL takes priority over the YouTube thumbnail; with neither, the cover
        // stays as it is.
        if (!StringUtilities.IsNullOrEmpty(CoverImageUrl))
        {
            StartCoroutine(LoadPictureAsTexture(CoverImageUrl));
        }
        else
        {
            LoadYouTubeThumbnail();
        }
    }

    /// <summary>
    /// Serializable snapshot of the user-editable settings, written and read with JsonUtility.
    /// </summary>
    private class VideoContentDataModel : DataModel {
        [SerializeField]
        string _videoUrl;
        [SerializeField]
        bool _loop;
        [SerializeField]
        bool _soundIs3D;
        [SerializeField]
        bool _autoPlay;
        [SerializeField]
        float _volume;

        public VideoContentDataModel(VideoContent content) {
            _videoUrl = content.videoUrl;
            // Loop is read from the player through the property.
            _loop = content.Loop;
            _soundIs3D = content.soundIs3D;
            _autoPlay = content.controlOptions.AutoPlay;
            _volume = content.Volume;
        }

        public void LoadFromDataModel(VideoContent content) {
            // videoUrl and soundIs3D are set as plain fields, which Start reads when it points the
            // player at the URL and builds the edit fields; Loop and Volume go through their
            // setters and reach the player at once.
            content.videoUrl = _videoUrl;
            content.Loop = _loop;
            content.soundIs3D = _soundIs3D;
            content.controlOptions.AutoPlay = _autoPlay;
            content.Volume = _volume;
        }
    }
}
