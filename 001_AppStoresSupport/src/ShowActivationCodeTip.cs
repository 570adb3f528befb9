/*
 * Makes its button show a fixed activation-code explanation in the error popup, passing the signup
 * canvas group along with the message and title.
 */
using UnityEngine;
using UnityEngine.UI;
using Og;

public class ShowActivationCodeTip : MonoBehaviour
{

    [SerializeField]
    private CanvasGroup panelSignup;

    string activationCodeMessage = "This is the Soft Launch of vGallery, as such creating accounts to make and edit galleries is currently based on invitations only.";
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(() => {
            ErrorPopup.Instance.Show(activationCodeMessage, "ACTIVATION CODE", panelSignup);
        });
    }
}
