/*
 * Moves on from character selection. It closes that panel, then either starts a single-player
 * game, opens scene selection or opens the multiplayer session panel, depending on session type
 * and project settings. ShowNextPanelCheck lets this happen only when the player name is not
 * empty.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Next button of avatar selection screen.
/// </summary>
public class AvatarNextMenuButton : MonoBehaviour
{
    [SerializeField]
    private Text playerName;

    /// <summary>
    /// Button clicked action. Start at some scene by default.
    /// </summary>
    public void ShowPanel()
    {
        UIManager.Instance.ClosePanel(UI_Panels.CharacterSelection);

        // Any session type other than SinglePlayer goes to the multiplayer session panel.
        if (GameManager.SessionType == SessionType.SinglePlayer)
        {
            if (!GameManager.ProjectSettings.projectScenes.enableSceneSelection)
            {
                GameManager.Instance.StartGame(SessionType.SinglePlayer);
            }
            else
            {
                UIManager.Instance.OpenPanel(UI_Panels.SceneSelectionMainPanel);
            }
        }
        else
        {
            UIManager.Instance.OpenPanel(UI_Panels.MultiplayerSession);
        }
    }

    public void ShowNextPanelCheck() {
        if(string.IsNullOrEmpty(playerName.text)) 
            EventManager.Trigger(Events.NameIsMissing);
        else ShowPanel();
    }
}
