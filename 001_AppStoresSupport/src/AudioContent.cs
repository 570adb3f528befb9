/*
 * Plays one audio clip through an AudioSource added at runtime. The clip is either the one set in
 * the inspector or one downloaded from audioUrl, and the URL is both an editable field and the
 * only saved data. Start creates the source, applies Loop and builds the single string field,
 * whose callback writes the edited text back and starts a new download. Play, Pause, Stop and
 * IsPlaying all go through that source, so they need Start to have run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;



public class AudioContent : PanelContent, IEditable, ISaveable
{

    [SerializeField]
    private int _editPanelOrder;

    [Header("Video Options")]
    [SerializeField]
    protected AudioClip audioFile;
    [SerializeField]
    private string audioUrl;

    private AudioSource audioSource;

    public override bool IsPlaying
    {
        get { return audioSource.isPlaying; }
    }

    public int GetOrder { get { return _editPanelOrder; } }


    private void Start()
    {

        // The source is added here, not taken from the prefab, so audioSource stays null until
        // Start; any earlier IsPlaying, Play, Pause or Stop call throws a NullReferenceException.
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.loop = Loop;
        if (audioFile != null)
        {
            audioSource.clip = audioFile;
        }
        // editableFields index 0 is this URL field, and UpdateUrlFieldTarget reads it back by that
        // position.
        editableFields = new List<EntityField>()
        {
            new EntityStringField("AudioUrl", UpdateUrlFieldTarget,false, audioUrl,
            false, StringFieldType.Text)
        };

        if (!audioUrl.IsNullOrEmpty())
        {
            LoadContentFromUrl();
        }
    }


    private void UpdateUrlFieldTarget()
    {
        // An edited value that IsNullOrEmpty rejects starts no download, so the clip already on
        // the source stays.
        audioUrl = (editableFields[0] as EntityStringField).FieldString;
        if (!audioUrl.IsNullOrEmpty())
        {
            LoadContentFromUrl();
        }
    }

    public List<EntityField> GetFields()
    {
        return editableFields;
    }

    private void LoadContentFromUrl()
    {
        StartCoroutine(LoadAudioFromUrl());
    }

    public override void Pause()
    {
        audioSource.Pause();
    }

    public override void Play()
    {
        audioSource.Play();
    }

    public override void Stop()
    {
        audioSource.Stop();
    }

    public override void UpdateContent()
    {

    }

    private IEnumerator LoadAudioFromUrl()
    {
        // Yielding the WWW object suspends the coroutine until the download has finished;
        // GetAudioClip then turns the response into a clip.
        WWW www = new WWW(audioUrl);
        yield return www;
        // A failed load keeps the current clip.
        if (www.error == null)
        {
            audioSource.clip = www.GetAudioClip();
        }
        www.Dispose();
    }

    public override void Initialize()
    {

    }

    public DataModel SaveToDataModel()
    {
        // Only audioUrl is captured; the inspector clip and Loop are not part of the saved data.
        return new AudioContentDataModel(this);
    }

    public void LoadFromDataModel(string data)
    {
        // JsonUtility builds a temporary model from the JSON, which then copies its URL onto this
        // component.
        JsonUtility.FromJson<AudioContentDataModel>(data).LoadFromDataModel(this);
    }


    private class AudioContentDataModel : DataModel
    {
        [SerializeField]
        public string AudioUrl;

        public AudioContentDataModel(AudioContent content)
        {
            AudioUrl = content.audioUrl;
        }

        public void LoadFromDataModel(AudioContent content)
        {
            // This only sets the URL; nothing loads until UpdateUrlFieldTarget or Start runs.
            content.audioUrl = AudioUrl;
        }
    }
}
