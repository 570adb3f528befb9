/*
 * Picks the panel to go back to. Single player goes to character selection when avatar selection
 * is on, or else to the main menu; any other session type returns to the multiplayer session
 * panel.
 */
using UnityEngine;

public class LevelSelectionBackButton : MonoBehaviour
{
    public void ShowPanel()
    {
        if(GameManager.SessionType == SessionType.SinglePlayer)
        {
            if (GameManager.ProjectSettings.enableAvatarSelection)
                UIManager.Instance.OpenPanel(UI_Panels.CharacterSelection);
            else
                UIManager.Instance.OpenPanel(UI_Panels.MainMenu);
        }
        else
        {
            UIManager.Instance.OpenPanel(UI_Panels.MultiplayerSession);
        }
    }
}
