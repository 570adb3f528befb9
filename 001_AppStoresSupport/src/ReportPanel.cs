/*
 * Collects a report about a public room and sends it through the sendReport Firebase function.
 * SetRoom must be called before sending, because the room's roomID is read at send time. While
 * this panel is open, the public rooms panel is made invisible and non-interactive, and closing
 * this panel restores it.
 */
using Firebase.Functions;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ReportPanel : UiPanel
{
    [SerializeField]
    private ToggleGroup reportOptions;
    [SerializeField]
    private Button sendButton;
    [SerializeField]
    private TMPro.TMP_InputField email;

    private Dictionary<string, System.Object> room;

    public override void AfterOpen()
    {
        CanvasGroup publicRoomsPanelCG = UIManager.Instance.GetPanel(UI_Panels.PublicRoomsPanel).GetComponent<CanvasGroup>();
        publicRoomsPanelCG.alpha = 0;
        publicRoomsPanelCG.interactable = false;
    }

    public override void AfterClose()
    {
        CanvasGroup publicRoomsPanelCG = UIManager.Instance.GetPanel(UI_Panels.PublicRoomsPanel).GetComponent<CanvasGroup>();
        publicRoomsPanelCG.alpha = 1;
        publicRoomsPanelCG.interactable = true;
    }

    public void SetRoom(Dictionary<string, System.Object> room)
    {
        this.room = room;
    }

    void Start()
    {      
        sendButton.onClick.AddListener(() => OnSendClicked());
    }

    private void OnSendClicked()
    {
        // Nothing happens when the email is empty. Otherwise the label of the first active toggle
        // becomes the reason, and the panel closes without waiting for the call.
        if (!StringUtilities.IsNullOrEmpty(email.text))
        {
            Toggle activeToggle = reportOptions.ActiveToggles().FirstOrDefault();
            SendEmail(email.text, activeToggle.GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
            Close();
        }
    }

    private void SendEmail(string email, string reportReason)
    {
        var function = FirebaseFunctions.DefaultInstance.GetHttpsCallable("sendReport");

        var data = new Dictionary<string, object>();
        data["from"] = email;
        data["reason"] = reportReason;

        // Only roomID is taken from the room data; the email and reason come from the panel.
        data["roomID"] = (string)room["roomID"];

        // The call is started but not awaited, and its result is not handled here.
        function.CallAsync(data);
    }
}
