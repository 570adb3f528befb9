using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Leads through the wizard panels below it, in their order. It keeps the panels opened so far, so
/// Back reopens the one before; opening an earlier panel again drops the ones after it.
/// </summary>
public class PanelsWizard : MonoBehaviour
{
    readonly List<WizardPanel> opened = new List<WizardPanel>();

    WizardPanel Current
    {
        get { return opened.Count == 0 ? null : opened[opened.Count - 1]; }
    }

    /// <summary>
    /// The panel after the current one; null after the last.
    /// </summary>
    public WizardPanel NextPanel
    {
        get
        {
            var panels = GetComponentsInChildren<WizardPanel>(true);
            int index = System.Array.IndexOf(panels, Current);
            return index >= 0 && index + 1 < panels.Length ? panels[index + 1] : null;
        }
    }

    public void PanelOpened(WizardPanel panel)
    {
        int index = opened.IndexOf(panel);
        if (index >= 0)
        {
            opened.RemoveRange(index + 1, opened.Count - index - 1);
        }
        else
        {
            opened.Add(panel);
        }
    }

    /// <summary>
    /// Closes the current panel and opens the one before; the first panel stays.
    /// </summary>
    public void BackPressed()
    {
        if (opened.Count < 2)
        {
            return;
        }
        var current = Current;
        opened.RemoveAt(opened.Count - 1);
        current.Close();
        UIManager.Instance.OpenPanel(Current);
    }
}
