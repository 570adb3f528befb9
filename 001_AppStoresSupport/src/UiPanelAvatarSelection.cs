/*
 * Character selection step of the wizard. Opening ensures a player name exists and refreshes the
 * group and character labels, and NextPanel decides the next step from project settings and
 * session type.
 */
using UnityEngine;
using I2.Loc;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UiPanelAvatarSelection : MenuScenePanel
{       
    [SerializeField] private CharacterSelector _characterSelector = default;
	[SerializeField] private Localize genderText;
	[SerializeField] private Text characterIndex;
	[SerializeField] private Text colorIndex;
	[SerializeField] private Text playerName;
	[SerializeField] private InputField playerNameField;

	[Header("Items to hide when starting browsing")]
	[SerializeField] private GameObject menuSideBG;
	[SerializeField] private GameObject nextButton;
	[SerializeField] private GameObject backButton;

	public UI_Panels nextPanel = UI_Panels.MultiplayerSession;

    /// <summary>
    /// Reading this property has a side effect: with user-generated content enabled, it hides the
    /// next and back buttons and the side background before returning the public rooms panel.
    /// </summary>
    public override WizardPanel NextPanel
    {
        get
        {
		   if(GameManager.ProjectSettings.enableUserGeneratedContentSystem)
		   {
			   HideSidePanel();
			   return (WizardPanel)UIManager.Instance.GetPanel(UI_Panels.PublicRoomsPanel);
		   }
		   else
		   {
			   // Single player or multiplayer auto-join goes straight to scene selection;
			   // otherwise the next step is the multiplayer session panel.
			   if (GameManager.SessionType == SessionType.SinglePlayer || GameManager.ProjectSettings.enableMultiplayerAutoJoin)  
					return (WizardPanel)UIManager.Instance.GetPanel(UI_Panels.SceneSelectionMainPanel);                                               
			   else			    
					return (WizardPanel)UIManager.Instance.GetPanel(UI_Panels.MultiplayerSession);					
		   }
        }
    }

	private void HideSidePanel()
	{
		nextButton.SetActive(false);
		backButton.SetActive(false);
		menuSideBG.SetActive(false);


	}

    public override void AfterOpen()
	{
		base.AfterOpen ();
		UpdateUI ();

        // An empty name becomes a guest name. Random.Range with ints excludes 10000, so the suffix
        // runs from 0 to 9999, padded to five digits; for example, 42 gives Guest_00042. Only a
        // generated name is stored in GameManager here.
        if (string.IsNullOrEmpty(playerName.text))
        {
            playerName.text = "Guest_" + Random.Range(0, 10000).ToString("00000");
            playerNameField.text = playerName.text;
            GameManager.CurrentCharacterName = playerName.text;
        }

        _characterSelector.ResetGroups();
        _characterSelector.SwitchCharacter();
        UpdateUI();
    }

    public void UpdateUI()
	{
		genderText.SetTerm (_characterSelector.CurrentGroup.groupName.ToString ());
		// Index is zero-based, and the label shows it one-based, so index 0 reads 1.
		characterIndex.text = (_characterSelector.CurrentGroup.Index + 1).ToString ();
	}
}
