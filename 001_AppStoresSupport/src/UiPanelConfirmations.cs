/*
 * Both actions shut down Bolt and free unused assets; one then loads the main menu scene and the
 * other quits the application.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Bolt;

public class UiPanelConfirmations : UiPanel
{
    public void BackToMainMenu()
    {
        BoltLauncher.Shutdown();
        SceneManager.LoadScene(GameManager.MainMenuSceneIndex);
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    public void ExitGame()
    {
        BoltLauncher.Shutdown();
        Resources.UnloadUnusedAssets();
        GC.Collect();
        Application.Quit();
    }
}
