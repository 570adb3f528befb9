using UnityEngine;

/// <summary>
/// A panel that shows and hides its CanvasGroup with itself, so a group that another panel faded
/// out while it was open (ReportPanel, ErrorPopup) is whole again when the panel next opens.
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class GroupPanel : UiPanel
{
    internal override void Appear(bool appearance)
    {
        var group = GetComponent<CanvasGroup>();
        group.alpha = appearance ? 1 : 0;
        group.interactable = appearance;
        base.Appear(appearance);
    }
}
