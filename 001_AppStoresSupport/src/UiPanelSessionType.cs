/*
 * Picks the wizard's next panel: CharacterSelection when avatar selection is enabled, otherwise
 * the panel that follows CharacterSelection, so that step is skipped.
 */
using UnityEngine;

public class UiPanelSessionType : MenuScenePanel {

    public override WizardPanel NextPanel{ 
        get{
            if(GameManager.ProjectSettings.enableAvatarSelection == true) {
                return (WizardPanel) UIManager.Instance.GetPanel(UI_Panels.CharacterSelection);
            }
            else {
                return ((WizardPanel) UIManager.Instance.GetPanel(UI_Panels.CharacterSelection)).NextPanel; // will skip character selection and go directly to scenes
            } 
        }
    }
}
