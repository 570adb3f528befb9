/*
 * On each open, sets the body text's localization term from project settings.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HelpPanel : UiPanel
{
    [SerializeField] Localize bodyTextLocalize = null;

    public override void AfterOpen()
    {
        bodyTextLocalize.SetTerm(GameManager.ProjectSettings.helpPanelBodyTextTerm);
    }
}
