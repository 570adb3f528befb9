/*
 * Asks the user to confirm deleting a room whose id is set beforehand through SetTargetID. While
 * the panel is open, it hides and disables the rooms list's canvas group, and it restores the
 * group on close. Yes calls the "deleteRoom" Firebase callable function with that id and shows the
 * loading panel until the call finishes, logging the outcome. No just closes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Firebase.Database;
using Firebase.Extensions;
using Firebase.Functions;

public class DeleteRoomConfirmation : UiPanel
{
    [SerializeField] Button yes = null;
    [SerializeField] Button no = null;
    [SerializeField] CanvasGroup myRoomsPanel = null;
    [SerializeField] GameObject loadingPanel = null;

    /// <summary>
    /// Must be set through SetTargetID before Yes is pressed; it is sent as roomID.
    /// </summary>
    string id;

    public void SetTargetID(string id)
    {
        this.id = id;
    }

    /// <summary>
    /// Called after the panel is opened
    /// </summary>
    public override void AfterOpen()
    {
        myRoomsPanel.alpha = 0;
        myRoomsPanel.interactable = false;
    }

    /// <summary>
    /// Called after the panel is closed
    /// </summary>
    public override void AfterClose()
    {
        myRoomsPanel.alpha = 1;
        myRoomsPanel.interactable = true;
    }

    void Start()
    {
        yes.onClick.AddListener (() =>
        {
            var function = FirebaseFunctions.DefaultInstance.GetHttpsCallable("deleteRoom");
            var data = new Dictionary<string, object>();
            data.Add("roomID", id);
            loadingPanel.SetActive(true);
            function.CallAsync(data).ContinueWithOnMainThread((task) => {
                if (task.IsCanceled || task.IsFaulted)
                {
                    // Handle Error
                    Debug.Log("ERROR: Internal or connection error");
                    loadingPanel.SetActive(false);
                }
                else
                {
                    // Handle Success
                    loadingPanel.SetActive(false);
					string result = (string) task.Result.Data;
					Debug.Log(result);
                }
            });
            // Close runs as soon as the call starts, so the panel is gone before the result
            // arrives. The continuation still turns off the loading panel.
            Close();
        } );

        no.onClick.AddListener (() =>
        {
            Close();
        });
    }

}
