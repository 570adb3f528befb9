/*
 * Switches an artists menu among a browse list, a featured list and one gallery's info page, each
 * a child object inside this panel. Every Show method first hides all three views with
 * DisableAllInnerPanels. It then turns on its own view, sets the pagination, filter tab and button
 * rows to match, and rewires the back button. PrevPanel records which list was shown last, so back
 * from the info page returns to that list; back from either list leaves the panel. AfterOpen shows
 * the featured list unless OpenSilently set a one-shot flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class ArtistsPanel : MenuScenePanel
{
	/// <summary>
	/// Set by ShowBrowse, ShowFeatured and ShowSearch, and read only by ShowGalleryInfo to choose
	/// where back leads.
	/// </summary>
	public InnerPanels PrevPanel { get; set; }

	[Header("Panels")]
	[SerializeField]
	private GameObject browsePanel;
	[SerializeField]
	private GameObject featuredPanel;
	[SerializeField]
	private GameObject artistInfoPanel;

	[Header("Elements")]
    [SerializeField]
    private GameObject pagination;
    [SerializeField]
    private GameObject filterTab;
	[SerializeField]
	private GameObject menuBG;
    [SerializeField]
    private PanelsWizard mainPanel;
	[SerializeField]
	private TMP_InputField searchField;

	[Header("Buttons")]
	[SerializeField]
	private Button galleryPanelButton;
	[SerializeField]
	private Button browseButton;
	[SerializeField]
	private Button featuredButton;
	[SerializeField]
	private Button enterButton;
	[SerializeField]
	private Button artistGalleriesButton;
	[SerializeField]
	private Button backButton;
	[SerializeField]
	private Button searchButton;
	private bool isSilentOpen;

	private void Awake() {
		galleryPanelButton.onClick.AddListener(()=> {
			UIManager.Instance.OpenPanel(UI_Panels.PublicRoomsPanel);
		});
	}

	public override void AfterOpen()
	{
		if(!isSilentOpen) ShowFeatured();
		isSilentOpen = false;
	}

	public override void AfterClose()
	{
		DisableAllInnerPanels();
	}

	public void OpenSilently() {
		isSilentOpen = true;
		Open();
	}

	public void ClearSearchField() {
		searchField.text = string.Empty;
	}

	private void BackToCharacterSelection()
	{
		// In the main menu scene the background is restored and the wizard steps back; in any
		// other scene the panel just closes.
		if (SceneManager.GetActiveScene().name == "03_MainMenu") {
            ShowBGElements();
            mainPanel.BackPressed();
        }
        else Close();
	}

	public void ShowBrowse()
	{
		PrevPanel = InnerPanels.BROWSE;

		// Listeners are cleared first so that repeated Show calls don't stack several back actions
		// on one click.
		backButton.onClick.RemoveAllListeners();
		backButton.onClick.AddListener(() => BackToCharacterSelection());
		// The back button must be an FButton; with a plain Button the cast yields null and the
		// next call throws.
		var backFButton = backButton as FButton;
		backFButton.AddHandleSubmitListener();

		DisableAllInnerPanels();

		// enterButton is null-checked, but artistGalleriesButton is used without a check.
		if(enterButton) enterButton.transform.parent.gameObject.SetActive(false);
		artistGalleriesButton.transform.parent.gameObject.SetActive(false);
		
		browseButton.Select();
        pagination.SetActive(true);
        filterTab.SetActive(true);
		browsePanel.GetComponent<BrowsePanel>().Activate();
	}

	public void ShowFeatured()
	{
		PrevPanel = InnerPanels.FEATURED;

		backButton.onClick.RemoveAllListeners();
		backButton.onClick.AddListener(() => BackToCharacterSelection());
		var backFButton = backButton as FButton;
		backFButton.AddHandleSubmitListener();

        DisableAllInnerPanels();
        
		if(enterButton) enterButton.transform.parent.gameObject.SetActive(false);
		artistGalleriesButton.transform.parent.gameObject.SetActive(false);
		
		pagination.SetActive(false);
		filterTab.SetActive(false);
		featuredButton.Select();
        featuredPanel.GetComponent<FeaturedPanel>().Activate();
	}

	public void ShowGalleryInfo(Dictionary<string, object> room)
	{
		backButton.onClick.RemoveAllListeners();
		// If PrevPanel holds neither value, back gets no click listener, only the submit hook.
		switch (PrevPanel)	{
			case InnerPanels.BROWSE:
				backButton.onClick.AddListener(() => ShowBrowse());
				break;
			case InnerPanels.FEATURED:
				backButton.onClick.AddListener(() => ShowFeatured());
				break;
		}
		var backFButton = backButton as FButton;
		backFButton.AddHandleSubmitListener();

        DisableAllInnerPanels();

		// Pagination is hidden here, but the filter tab keeps whatever state the previous view
		// gave it.
		pagination.SetActive(false);

		if(enterButton) enterButton.transform.parent.gameObject.SetActive(true);
		artistGalleriesButton.transform.parent.gameObject.SetActive(true);
		
        artistInfoPanel.SetActive(true);
		artistInfoPanel.GetComponent<GalleryInfoPanel>().SetGalleryData(room);
	}

	/// <summary>
	/// Same layout as ShowBrowse, except that it turns on the browse object directly and doesn't
	/// call BrowsePanel.Activate.
	/// </summary>
	public void ShowSearch()
	{
		PrevPanel = InnerPanels.BROWSE;

		backButton.onClick.RemoveAllListeners();
		backButton.onClick.AddListener(() => BackToCharacterSelection());
		var backFButton = backButton as FButton;
		backFButton.AddHandleSubmitListener();

        DisableAllInnerPanels();

		if(enterButton) enterButton.transform.parent.gameObject.SetActive(false);
		artistGalleriesButton.transform.parent.gameObject.SetActive(false);

		browseButton.Select();
        pagination.SetActive(true);
		filterTab.SetActive(true);
		browsePanel.SetActive(true);
	}

	private void DisableAllInnerPanels()
	{
        browsePanel.SetActive(false);
        featuredPanel.SetActive(false);
        artistInfoPanel.SetActive(false);
	}

	public void ShowBGElements()
	{
        menuBG.SetActive(true);
	}

	public BrowsePanel GetBrowsePanel() {
		return browsePanel.GetComponent<BrowsePanel> ();
	}
}
