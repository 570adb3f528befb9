/*
 * Picks the panel a back press opens by checking settings in order: avatar selection comes first,
 * then the session-players panel when both single and multiplayer are on, else the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using Bolt;
using Og;

public class MultiplayerSessionBackButton : MonoBehaviour
{
    public void ShowPanel()
    {
        if (GameManager.ProjectSettings.enableAvatarSelection)
        {
            UIManager.Instance.OpenPanel(UI_Panels.CharacterSelection);
        }
        else if (GameManager.ProjectSettings.enableSignlePlayer && GameManager.ProjectSettings.enableMultiPlayer)
        {
            UIManager.Instance.OpenPanel(UI_Panels.SessionPlayers);
        }
        else
        {
            UIManager.Instance.OpenPanel(UI_Panels.MainMenu);
        }
    }
}
