using UnityEngine;

/// <summary>
/// Back button of avatar selection screen 
/// </summary>
public class AvatarBackMenuButton : MonoBehaviour
{

    /// <summary>
    /// Button clicked action. Start at some scene by default.
    /// </summary> 
    public void ShowPanel()
    {
        // The session-players screen is offered only when both single and multiplayer are enabled.
        // Otherwise back goes to the main menu.
        if (GameManager.ProjectSettings.enableSignlePlayer && GameManager.ProjectSettings.enableMultiPlayer)
        {
            UIManager.Instance.OpenPanel(UI_Panels.SessionPlayers);
        }
        else
        {
            UIManager.Instance.OpenPanel(UI_Panels.MainMenu);
        }
    }
}
