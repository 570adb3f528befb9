using TMPro;
using UnityEngine;

/// <summary>
/// Shows the link to a room, to share with others (UI_Panels.SharePanel).
/// </summary>
public class SharePanel : UiPanel
{
    [SerializeField] private TMP_InputField linkField = null;
    /// <summary>
    /// The link to share, with {0} in place of the room ID.
    /// </summary>
    [SerializeField] private string linkFormat = "{0}";

    public void Open(string roomID)
    {
        linkField.text = string.Format(linkFormat, roomID);
        Open();
    }
}
