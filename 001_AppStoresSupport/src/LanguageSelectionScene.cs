/*
 * Lets the player step through languages and confirm one. Confirming saves the choice, marks the
 * language as selected for other scenes, and then either sets up and starts the game for a given
 * room id or loads the next scene. Awake applies the saved language on entry.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LanguageSelectionScene : MonoBehaviour
{
    public string nextSceneName = "IntroLogo";
    public GameObject canvas;
    AsyncOperation _async;
    bool _languageSelected;
    string roomID;

    public string RoomID
    {
        get { return roomID; }
        set { roomID = value; }
    }

    public void SelectNextLanguage()
    {
        LocalizeHandler.Instance.SetNextLanguage();
    }

    public void SelectPrevLanguage()
    {
        LocalizeHandler.Instance.SetPrevLanguage();
    }
    
    public void SelectLanguage()
    {
        GameSettings.Language = LocalizeHandler.Instance.CurrentLanguage;
        GameManager.LanguageSelected = true;
        _languageSelected = true;
        canvas.SetActive(false);
        GameSettings.SaveSettings();
        
        // With a room id, the game starts directly when setup succeeds; otherwise it falls back to
        // the next scene.
        if(!RoomID.IsNullOrEmpty())
        {
            GameManager.Instance.SetupGameByID(RoomID, (setupDone) =>
            {
                if (setupDone)
                    GameManager.Instance.StartGame();
                else
                    SceneManager.LoadScene(nextSceneName);
            });
        }
        else
        {
            SceneManager.LoadScene(nextSceneName);
        }
    }

    void Awake()
    {
        // also it will initialize the language for the first time if it's the first time the game is on launch.

        LocalizeHandler.Instance.SetLanguage(GameSettings.Language);
    }
}
