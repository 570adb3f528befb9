/*
 * Plays the intro before the first menu. Awake starts either a localized video from streaming
 * assets or a fading image sequence, while Start begins loading the next scene in the background
 * with activation held back. Both intro kinds wait until GameManager.LanguageSelected is set.
 * Update lets the loaded scene activate when the intro ends, or when a key is pressed once the
 * language is chosen and the input cooldown is off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;
using UnityEngine.UI;
using System.IO;

public class LogoScene : MonoBehaviour
{
    public string nextSceneName = "03_MainMenu";
    public string loginSceneName = "02_Login";

    AsyncOperation _async;
    /// <summary>
    /// Its alpha carries over between images, so each image starts from where the previous fade-out
    /// stopped, at or just below 0.
    /// </summary>
    Color color = new Color(1, 1, 1, 0);
    float _asyncTimer;
    public GameObject videoPlayerGO;
    VideoPlayer _moviePlayer;
    bool videoIsReady = false;
    bool _introFinished;

    /// <summary>
    /// time in seconds for each image
    /// </summary>
    public float timePerImage = 3f;
    public IntroType introType;
    public Image imageGo;
    public Sprite[] imagesToShow;
    public ProjectSettings projectSettings;

    public void Awake()
    {
        // A VideoPlayer must be in the scene even for the image intro, because the handlers are
        // attached in both modes.
        _moviePlayer = FindObjectOfType<VideoPlayer>();
        _moviePlayer.loopPointReached += MovieFinished;
        _moviePlayer.prepareCompleted += VideoReady;

        if (introType == IntroType.Video)
        {
            StartVideoPlayback();
        }
        else
        {
            StartImageSequence();
        }
    }

    void VideoReady(VideoPlayer vp )
    {
        videoIsReady = true;
    }

    void StartImageSequence()
    {
        StartCoroutine(PlayImageSequence());
    }

    IEnumerator PlayImageSequence()
    {
        while (!GameManager.LanguageSelected) yield return null;

        for (int i = 0; i < imagesToShow.Length; i++)
        {
            imageGo.sprite = imagesToShow[i];
            imageGo.color = color;
            imageGo.gameObject.SetActive(true);
            // Alpha grows by frame time, so a fade takes about one second; at 60 fps it rises
            // about 1/60 per frame.
            while (color.a < 1)
            {
                color.a += Time.deltaTime;
                imageGo.color = color;
                yield return null;
            }
            // Each image holds at full alpha for timePerImage seconds, 3 by default, so one image
            // takes about 5 seconds in all.
            yield return new WaitForSeconds(timePerImage);
            while (color.a > 0)
            {
                color.a -= Time.deltaTime;
                imageGo.color = color;
                yield return null;
            }
            yield return null;
        }
       
        _introFinished = true;
    }

   

    void StartVideoPlayback()
    {
        string path;
        
        // Any language name containing "Arabic" uses the Arabic intro file; all others use the
        // English one.
        if (I2.Loc.LocalizationManager.CurrentLanguage.Contains("Arabic"))
        {
            path = Path.Combine(Application.streamingAssetsPath, GameManager.ProjectSettings.projectArtwork.introLogoAr);
        }
        else
        {
            path = Path.Combine(Application.streamingAssetsPath, GameManager.ProjectSettings.projectArtwork.introLogoEn);
        }
        _moviePlayer.url = path;
        _moviePlayer.Prepare();
       
        StartCoroutine(PlayVideo());
    }

    IEnumerator PlayVideo()
    {
        // Playback waits for both the language choice and the prepareCompleted callback.
        while (!GameManager.LanguageSelected || !videoIsReady)
        {
            yield return null;
        }

        videoPlayerGO.SetActive(true);
        _moviePlayer.Play();
    }

    IEnumerator Start()
    {
        // With user login enabled, the login scene loads instead of the menu.
        if (GameManager.ProjectSettings.enableUserLogin)
            nextSceneName = loginSceneName;

        _async = SceneManager.LoadSceneAsync (nextSceneName, LoadSceneMode.Single);
        // The scene keeps loading but does not activate until Update sets allowSceneActivation.
        _async.allowSceneActivation = false;
        yield return _async;
    }

    public void MovieFinished(VideoPlayer vp)
    {
        videoPlayerGO.SetActive(false);
        _introFinished = true;
    }

    /// <summary>
    /// Stops the video and takes the same finish path as reaching its end.
    /// </summary>
    public void MovieInterrupted()
    {
        _moviePlayer.Stop();
        MovieFinished(_moviePlayer);
    }

    public void Update()
    {
        // A key press skips the intro only after a language is chosen and while no input cooldown
        // is active.
        if (!InputManager.Instance.ButtonCooldown && Input.anyKeyDown && GameManager.LanguageSelected)
            _introFinished = true;

        // Checked every frame. Once _introFinished is set, the preloaded scene may activate.
        if (_introFinished) {
            _async.allowSceneActivation = true;
        }
    }
}
