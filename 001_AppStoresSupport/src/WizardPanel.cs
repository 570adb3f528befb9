/*
 * A group panel belonging to a wizard; its NextPanel by default asks the wizard, so Wizard must be
 * set before it is read.
 */
using UnityEngine;

public class WizardPanel : GroupPanel {
    public PanelsWizard Wizard { get; set; }
    public ADVANCE_BUTTON advanceButton = ADVANCE_BUTTON.IS_DEFAULT;
    public bool haveBackButton = true;
    public virtual WizardPanel NextPanel {
        get {
            return Wizard.NextPanel;
        }
    }
}
