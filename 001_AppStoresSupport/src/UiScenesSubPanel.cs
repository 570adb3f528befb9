using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Builds one button per shown scene and starts the chosen scene.
/// </summary>
public class UiScenesSubPanel : UiPanel {


    public SceneSelectionButton sceneSelectionButton;

    public Transform sceneButtonsParent;



    CanvasGroup hideable;

    public override void Initialize() {
        ClearSceneButtons();

        PopulateScenes();

        // Clears any earlier choice, so StartSelectedLevel reports an error until a button sets a
        // scene; with scene selection off, the game scene is the choice.
        GameManager.SelectedScene = GameManager.ProjectSettings.projectScenes.enableSceneSelection ? null : GameManager.ProjectSettings.projectScenes.GameScene;
    }

    void ClearSceneButtons() {
        // Destroy takes effect at the end of the frame, so old buttons are still children while
        // the new ones are added.
        foreach (Transform child in sceneButtonsParent) {
            Destroy(child.gameObject);
        }
    }
    void PopulateScenes() {

        ProjectScenes pScenes = GameManager.ProjectSettings.projectScenes; // to shorten the code
        SceneData[] scenes = pScenes.scenes;

        // if switching between scene is disabled, do nothing here and do not show any scene
        if (pScenes.enableSceneSelection == false) {
            // With scene selection disabled, no buttons are made and firstSelectedUiElement keeps
            // its previous value.
            return;
        }

        for(int i=0; i < scenes.Length; i++) {
            if(scenes[i].showScene) {
                SceneSelectionButton g = Instantiate(sceneSelectionButton, sceneButtonsParent);
                g.Setup(scenes[i].sceneName, scenes[i].sceneIcon, scenes[i].productID);

                // set the very first as the first selected in the ui panel - needed to set it as default for keyboard and controller support
                if (i == System.Array.FindIndex(scenes, s => s.showScene)) firstSelectedUiElement = g;
            }
        }
    }


    public override void AfterOpen() {
        // With scene selection disabled, the panel closes and tries to start at once. Execution
        // still continues below.
        if(GameManager.ProjectSettings.projectScenes.enableSceneSelection == false) {
            // don't show the scene selection sub panel
            Close();
            StartSelectedLevel();
        }
        
        // Cached on first open and handed to the error popup.
        if (hideable == null) { hideable = GetComponent<CanvasGroup>(); }

        Initialize();
    }


    public void StartSelectedLevel() {
        // Needs a scene set by one of the buttons; otherwise an error popup is shown.
        if (!StringUtilities.IsNullOrEmpty(GameManager.SelectedScene)) {
            GameManager.Instance.StartGame(GameManager.SessionType);
        } else {
            ErrorPopup.Instance.Show("Please select a valid level first", "ERROR", hideable);
        }
    }

}
