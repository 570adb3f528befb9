/*
 * Main menu wizard step. When opened it sets the menu input scheme, and it picks the next step
 * from the play-mode settings.
 */
using UnityEngine;
using Bolt;

public class UiPanelMainMenu : MenuScenePanel
{
    [SerializeField] private GameObject exitButton;
    
    public override WizardPanel NextPanel
    {
        get
        {
            // With both modes on, the session-players panel comes next; otherwise that panel is
            // skipped and its own NextPanel is returned instead.
            if (GameManager.ProjectSettings.enableSignlePlayer && GameManager.ProjectSettings.enableMultiPlayer)
            {
                return (WizardPanel)UIManager.Instance.GetPanel(UI_Panels.SessionPlayers);
            }
            else
            {
                return ((WizardPanel)UIManager.Instance.GetPanel(UI_Panels.SessionPlayers)).NextPanel;
            }
        }
    }

    /// <summary>
    /// A key pressed on the title screen opens the main menu.
    /// </summary>
    public override void Initialize()
    {
        EventManager.StartListening(Events.KeyPressedInTitleSceren, Open);
    }

    void OnDestroy()
    {
        // Removing the listener on destroy keeps the title key event from calling Open on a
        // destroyed panel.
        EventManager.StopListening(Events.KeyPressedInTitleSceren, Open);
    }

    public override void AfterOpen()
    {
        base.AfterOpen();
        InputTransmitter.Instance.ChangeActiveScheme(ControllerScheme.InGameMenu);
        if (GameManager.IsMobilePlatform) {
            exitButton.SetActive(false);
        }
        GameManager.IsInMenuScene = true;
    }
}
