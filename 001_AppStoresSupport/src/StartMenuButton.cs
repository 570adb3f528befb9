/*
 * Chooses what the start button does, based on the project's single-player, multiplayer and
 * avatar-selection settings.
 */
using UnityEngine;
using UnityEngine.UI;
using Bolt;
using Og;

public class StartMenuButton : MonoBehaviour
{
    private UI_Panels avatarPanel = UI_Panels.CharacterSelection;
    private UI_Panels multiPlayerPanel = UI_Panels.MultiplayerSession;
    private UI_Panels sessionPlayersPanel = UI_Panels.SessionPlayers;

    public void ShowPanel()
    {
        //Checking for session
        if (GameManager.ProjectSettings.enableSignlePlayer && GameManager.ProjectSettings.enableMultiPlayer)
        {
            UIManager.Instance.OpenPanel(sessionPlayersPanel);            
        }
        else if (GameManager.ProjectSettings.enableSignlePlayer)
        {
            if (GameManager.ProjectSettings.enableAvatarSelection)
            {
                UIManager.Instance.OpenPanel(avatarPanel);
            }
            else
            {
                GameManager.Instance.StartGame(SessionType.SinglePlayer);
            }           
        }
        else if (GameManager.ProjectSettings.enableMultiPlayer)
        {
            if (GameManager.ProjectSettings.enableAvatarSelection)
            {
                UIManager.Instance.OpenPanel(avatarPanel);
            }
            else
            {
                UIManager.Instance.OpenPanel(multiPlayerPanel);
            }
        }        
    }
}
