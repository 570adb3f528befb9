/*
 * Lets the signed-in user edit their profile record under users/<uid> in the Firebase Realtime
 * Database. AfterOpen loads that record into savedData, and FillForm copies it into the input
 * fields. EditData copies the fields back into the same dictionary, validates it, and sends the
 * whole dictionary to the editUser callable function. savedData is shared state: EditData needs
 * AfterOpen's load to have finished, and ValidateInput removes keys from it before the call.
 */
using Firebase.Auth;
using Firebase.Database;
using Firebase.Extensions;
using Firebase.Functions;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class EditAccountPanel : UiPanel
{
    [SerializeField] private Transform inputFields = null;
    [SerializeField] private TextMeshProUGUI error = null;
    [SerializeField] private GameObject loadingPanel = null;

    private CanvasGroup hideable;

    private DatabaseReference dbRef;
    private FirebaseAuth auth;

    /// <summary>
    /// The loaded record, overwritten field by field with form input; it is also the payload sent
    /// to editUser.
    /// </summary>
    private Dictionary<string, object> savedData;

    private void Awake()
    {
        hideable = GetComponent<CanvasGroup>();
    }

    public override void AfterOpen()
    {
        dbRef = FirebaseDatabase.DefaultInstance.RootReference;
        auth = FirebaseAuth.DefaultInstance;

        // Needs a signed-in user, because the record is keyed by the auth user ID.
        DatabaseReference userRef = dbRef.Child("users").Child(
            auth.CurrentUser.UserId);
        error.text = string.Empty;
        userRef.GetValueAsync().ContinueWithOnMainThread(task =>
        {
            // On failure savedData keeps its previous value and the form is not filled.
            if (task.IsFaulted || task.IsCanceled)
            {
                ErrorPopup.Instance.Show("Connection or server error", 
                    "ERROR", hideable);
                return;
            }

            // The as cast yields null if the snapshot value is not a dictionary.
            savedData = task.Result.Value as Dictionary<string, object>;
            FillForm();
        });
    }

    /// <summary>
    /// Every key read here must exist in the record, since the dictionary indexer throws for a
    /// missing key. Password fields always start empty. Country and gender are stored as strings of
    /// dropdown indexes, so "3" selects the fourth option.
    /// </summary>
    private void FillForm()
    {
        inputFields.Find("FullName").GetComponentInChildren<TMP_InputField>()
            .text = (string)savedData["fullName"];

        inputFields.Find("Email").GetComponentInChildren<TMP_InputField>().text
            = (string)savedData["email"];

        inputFields.Find("Password").GetComponentInChildren<TMP_InputField>()
            .text = string.Empty;

        inputFields.Find("ConfirmPassword").GetComponentInChildren<TMP_InputField>().text = string.Empty;

        inputFields.Find("Title").GetComponentInChildren<TMP_InputField>().text
            = (string)savedData["title"];

        inputFields.Find("Bio").GetComponentInChildren<TMP_InputField>().text
            = (string)savedData["bio"];

        inputFields.Find("PhotoURL").GetComponentInChildren<TMP_InputField>()
            .text = (string)savedData["photoURL"];

        inputFields.Find("Website").GetComponentInChildren<TMP_InputField>().text
            = (string)savedData["website"];

        inputFields.Find("Facebook").GetComponentInChildren<TMP_InputField>()
            .text = (string)savedData["facebook"];

        inputFields.Find("Twitter").GetComponentInChildren<TMP_InputField>().text
            = (string)savedData["twitter"];

        inputFields.Find("Instagram").GetComponentInChildren<TMP_InputField>()
            .text = (string)savedData["instagram"];

        inputFields.Find("YouTube").GetComponentInChildren<TMP_InputField>()
            .text = (string)savedData["youtube"];

        inputFields.Find("Snapchat").GetComponentInChildren<TMP_InputField>().text
            = (string)savedData["snapchat"];

        inputFields.Find("StoreURL").GetComponentInChildren<TMP_InputField>()
            .text = (string)savedData["shopDomain"];

        inputFields.Find("AccessToken").GetComponentInChildren<TMP_InputField>()
            .text = (string)savedData["accessToken"];

        inputFields.Find("Country").GetComponentInChildren<TMP_Dropdown>()
            .value = int.Parse((string)savedData["country"]);

        inputFields.Find("Gender").GetComponentInChildren<TMP_Dropdown>()
            .value = int.Parse((string)savedData["gender"]);
    }

    /// <summary>
    /// Shows the loading panel, then validates; each outcome of validation and of the call hides it
    /// again. A failed call writes to the error label, a reply containing ERROR goes to a popup,
    /// and any other reply closes the panel.
    /// </summary>
    public void EditData()
    {
        loadingPanel.SetActive(true);
        CollectInput();

        string error = ValidateInput();

        if (!StringUtilities.IsNullOrEmpty(error))
        {
            loadingPanel.SetActive(false);
            ErrorPopup.Instance.Show(error, "ERROR", hideable);
            return;
        }

        HttpsCallableReference editUser = FirebaseFunctions.DefaultInstance.GetHttpsCallable("editUser");

        editUser.CallAsync(savedData)
        .ContinueWithOnMainThread(task =>
        {
            if (task.IsCanceled || task.IsFaulted)
            {
                loadingPanel.SetActive(false);
                this.error.text = "Something wrong happened!";
                return;
            }

            // The function answers with a string; any reply containing ERROR counts as a
            // rejection.
            var response = (string)task.Result.Data;
            if (response.Contains("ERROR"))
            {
                loadingPanel.SetActive(false);
                ErrorPopup.Instance.Show(response,
                        "ERROR", hideable);
                return;
            }
            Close();
            loadingPanel.SetActive(false);
        });
    }

    /// <summary>
    /// Returns the first failed check's message, or an empty string when all pass, and edits
    /// savedData as it goes.
    /// </summary>
    public string ValidateInput()
    {
        if (StringUtilities.IsNullOrEmpty((string)savedData["email"]))
        {
            return "Please enter an email";
        }

        if ((string)savedData["password"] != (string)savedData["confirmPassword"])
        {
            return "Please enter matching passwords";
        }

        // Removed only after the match check, so confirmPassword is never sent. A later failed
        // check does no harm, because CollectInput writes both password keys again on the next
        // EditData.
        savedData.Remove("confirmPassword");

        // Users can notupdate their password.
        if (StringUtilities.IsNullOrEmpty((string)savedData["password"]))
        {
            // An empty password field leaves the key out of the payload.
            savedData.Remove("password");
        }

        if (string.IsNullOrEmpty((string)savedData["fullName"]))
        {
            return "Please enter your full name";
        }

        // Name, title and bio are each rejected when they mix English and Arabic; bio may be
        // empty.
        if (LanguageUtils.IsBilingual((string)savedData["fullName"]))
        {
            return "Fields can either be in english, or arabic but not both";
        }

        if (string.IsNullOrEmpty((string)savedData["title"]))
        {
            return "Please enter your title or profession";
        }

        if (LanguageUtils.IsBilingual((string)savedData["title"]))
        {
            return "Fields can either be in english, or arabic but not both";
        }

        if (LanguageUtils.IsBilingual((string)savedData["bio"]))
        {
            return "Fields can either be in english, or arabic but not both";
        }

        return string.Empty;
    }

    /// <summary>
    /// Overwrites savedData with the form. Contact, link and store fields are trimmed, while name,
    /// title, bio and passwords are kept as typed. Any other keys from the loaded record are sent
    /// as loaded.
    /// </summary>
    private void CollectInput()
    {
        savedData["email"] = inputFields.Find("Email").GetComponentInChildren<
            TMP_InputField>().text.Trim();

        savedData["password"] = inputFields.Find("Password")
            .GetComponentInChildren<TMP_InputField>().text;

        savedData["confirmPassword"] = inputFields.Find("ConfirmPassword")
            .GetComponentInChildren<TMP_InputField>().text;

        savedData["fullName"] = inputFields.Find("FullName")
            .GetComponentInChildren<TMP_InputField>().text;

        savedData["title"] = inputFields.Find("Title")
            .GetComponentInChildren<TMP_InputField>().text;

        savedData["photoURL"] = inputFields.Find("PhotoURL")
            .GetComponentInChildren<TMP_InputField>().text.Trim();

        savedData["bio"] = inputFields.Find("Bio")
            .GetComponentInChildren<TMP_InputField>().text;

        savedData["facebook"] = inputFields.Find("Facebook")
            .GetComponentInChildren<TMP_InputField>().text.Trim();

        savedData["twitter"] = inputFields.Find("Twitter")
            .GetComponentInChildren<TMP_InputField>().text.Trim();

        savedData["instagram"] = inputFields.Find("Instagram")
            .GetComponentInChildren<TMP_InputField>().text.Trim();

        savedData["youtube"] = inputFields.Find("YouTube")
            .GetComponentInChildren<TMP_InputField>().text.Trim();

        savedData["snapchat"] = inputFields.Find("Snapchat")
            .GetComponentInChildren<TMP_InputField>().text.Trim();

        savedData["website"] = inputFields.Find("Website")
            .GetComponentInChildren<TMP_InputField>().text.Trim();

        savedData["accessToken"] = inputFields.Find("AccessToken")
            .GetComponentInChildren<TMP_InputField>().text.Trim();

        savedData["shopDomain"] = inputFields.Find("StoreURL")
            .GetComponentInChildren<TMP_InputField>().text.Trim();

        // Dropdown index stored as a string, so index 3 becomes "3", which FillForm parses back.
        savedData["country"] = inputFields.Find("Country")
            .GetComponentInChildren<TMP_Dropdown>().value + string.Empty;

        savedData["gender"] = inputFields.Find("Gender")
            .GetComponentInChildren<TMP_Dropdown>().value + string.Empty;
    }
}
