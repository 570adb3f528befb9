/*
 * Shows an interaction tip and also sets the tip as the I2 term on the tip's text field.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using I2.Loc;

public class InteractionTipUiLocalized : InteractionTipUi {

    public override void Show(string tip, Sprite icon = null)
    {
        base.Show(tip, icon);

        (tipTextField).GetComponent<I2.Loc.Localize>().SetTerm(tip);
    }

}
