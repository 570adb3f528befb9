/*
 * Redeems an activation code through the upgradeUser Firebase callable function. The activate
 * button shows a loading overlay and sends the entered code. On the main thread it then either
 * shows an error popup or reloads the user's type. Once the new type arrives, the materials and
 * building slot handlers are reinitialized, their panels are closed and reopened, and this panel
 * closes. The back button opens the building panel.
 */
using Firebase.Extensions;
using Firebase.Functions;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlusSubscriptionPanel : UiPanel
{
    [SerializeField]
    private Button activateButton;
    [SerializeField]
    private TMPro.TMP_InputField activationCodeInput;
    [SerializeField]
    private Button backButton;
    [SerializeField]
    private GameObject loadingPanel;

    /// <summary>
    /// This CanvasGroup is passed to every error popup shown by this panel.
    /// </summary>
    private CanvasGroup hideable;

    private void Start()
    {
        hideable = GetComponent<CanvasGroup>();
        activateButton.onClick.AddListener(()=> 
        {
            loadingPanel.SetActive(true);

            HttpsCallableReference verifyCodeFunction = FirebaseFunctions.DefaultInstance.GetHttpsCallable("upgradeUser");

            Dictionary<string, object> data = new Dictionary<string, object>();
            data.Add("code", activationCodeInput.text);

            // ContinueWithOnMainThread runs the handler on Unity's main thread, which the UI calls
            // inside it require.
            verifyCodeFunction.CallAsync(data).ContinueWithOnMainThread(task => 
            {
                if (task.IsFaulted || task.IsCanceled)
                {
                    loadingPanel.SetActive(false);
                    ErrorPopup.Instance.Show("ERROR: Internal Error", "ERROR", hideable);
                    return;
                }

                // The function replies with a string. Any reply containing ERROR is shown as the
                // error message, and any other reply is treated as success.
                string result = (string)task.Result.Data;

                if (result.Contains("ERROR"))
                {
                    loadingPanel.SetActive(false);
                    ErrorPopup.Instance.Show(result, "ERROR", hideable);
                    return;
                }

                // The overlay is hidden as soon as this request is made, not when its callback
                // runs.
                DatabaseManager.Instance.GetCurrentUserType(userType => 
                {
                    GameManager.UserType = userType;
                    if (UIManager.Instance.GetPanel(UI_Panels.MaterialsPanel) is CategoryPanel materialsPanel)
                    {
                        // The (bool) cast uses Unity's object check, so a destroyed handler is
                        // skipped. Each reinitialized handler's panel is then closed and reopened.
                        if (materialsPanel.SlotHandler is MaterialSlotsHandler materialSlotsHandler && (bool)materialSlotsHandler)
                        {
                            materialSlotsHandler.ReInitialize();
                            UIManager.Instance.ClosePanel(UI_Panels.MaterialsPanel);
                            UIManager.Instance.OpenPanel(UI_Panels.MaterialsPanel);
                        }
                    }
                    if (UIManager.Instance.GetPanel(UI_Panels.BuildingPanel) is CategoryPanel buildingPanel)
                    {
                        if (buildingPanel.SlotHandler is BuildSlotsHandler buildSlotsHandler && (bool)buildSlotsHandler)
                        {
                            buildSlotsHandler.ReInitialize();
                            UIManager.Instance.ClosePanel(UI_Panels.BuildingPanel);
                            UIManager.Instance.OpenPanel(UI_Panels.BuildingPanel);
                        }
                    }


                    Close();

                });

                loadingPanel.SetActive(false);
            });

        });

        backButton.onClick.AddListener(()=> 
        {
            UIManager.Instance.OpenPanel(UI_Panels.BuildingPanel);
        });
    }

}
