using UnityEngine;

/// <summary>
/// A step of the menu scene's wizard. Opening it records it in the PanelsWizard above it; Back
/// returns to the step before, unless the step has no back button. Outside a wizard Back closes it.
/// </summary>
public class MenuScenePanel : WizardPanel
{
    internal override void Show()
    {
        base.Show();
        if (Wizard == null)
        {
            Wizard = GetComponentInParent<PanelsWizard>();
        }
        if (Wizard != null)
        {
            Wizard.PanelOpened(this);
        }
    }

    public override void BackPressed()
    {
        if (Wizard == null)
        {
            base.BackPressed();
        }
        else if (haveBackButton)
        {
            Wizard.BackPressed();
        }
    }
}
