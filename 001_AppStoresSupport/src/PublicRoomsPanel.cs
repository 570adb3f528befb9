/*
 * Drives a browser of public rooms that shows one inner view at a time: featured, browse or a
 * single gallery's info. Each Show method first hides the inner panels, then toggles pagination,
 * the filter tab and the gallery action buttons for its view, and rebinds the back button.
 * PrevPanel records which list view was shown last, so back from gallery info returns there, while
 * back from a list view leaves the panel. Opening shows the featured view unless OpenSilently was
 * used.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class PublicRoomsPanel : MenuScenePanel {

    [Header("Panels")]
    [SerializeField]
    private GameObject browsePanel;

    [SerializeField]
    private GameObject newPanel;

    [SerializeField]
    private GameObject popularPanel;

    [SerializeField]
    private GameObject featuredPanel;

    [SerializeField]
    private GameObject galleryInfoPanel;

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
    private Button artistPanelButton;

    [SerializeField]
    private Button browseButton;

    [SerializeField]
    private Button featuredButton;

    [SerializeField]
    private Button newButton;

    [SerializeField]
    private Button popularButton;

    [SerializeField]
    private Button enterButton;

    [SerializeField]
    private Button artistGalleriesButton;

    [SerializeField]
    private Button backButton;

    [SerializeField]
    private Button searchButton;

    [SerializeField]
    private Button reportButton;

    [SerializeField]
    private Button artistProfileButton;

    [SerializeField]
    private Button shareButton;

    public InnerPanels PrevPanel { get; set; }

    private bool isSilentOpen;

	void Awake () {
        artistPanelButton.onClick.AddListener(() =>
        {
            UIManager.Instance.OpenPanel(UI_Panels.ArtistsPanel);
        });
    }

    public override void AfterOpen()
    {
        // A silent open keeps whatever inner view is already set up; the flag is then reset so
        // that later opens show featured again.
        if(!isSilentOpen) {
            ShowFeatured();
        }
        isSilentOpen = false;
    }

    public override void AfterClose() {
        DisableAllInnerPanels();
    }

    public void OpenSilently() {
        // The flag has to be set before Open so that the AfterOpen that follows skips
        // ShowFeatured.
        isSilentOpen = true;
        Open();
    }

    public void ClearSearchField() {
        searchField.text = string.Empty;
    }


    void BackToCharacterSelection() {
        // In the 03_MainMenu scene, back restores the menu background and steps mainPanel back
        // instead of closing; in any other scene it just closes this panel.
        if(SceneManager.GetActiveScene().name == "03_MainMenu") {
            ShowBGElements();
            mainPanel.BackPressed();
            return;
        }
        Close();
    }

	public void ShowBrowse() {
        PrevPanel = InnerPanels.BROWSE;

        // RemoveAllListeners drops only listeners added in code, so the back action is replaced
        // instead of stacking across view changes.
        backButton.onClick.RemoveAllListeners();
        backButton.onClick.AddListener(BackToCharacterSelection);
        // The back button must be an FButton; otherwise the as-cast gives null and the next call
        // throws NullReferenceException.
        FButton backFButton = backButton as FButton;
        backFButton.AddHandleSubmitListener();

        
        DisableAllInnerPanels();
        // The gallery action buttons are shown and hidden through their parent objects, and list
        // views hide them.
        enterButton.transform.parent.gameObject.SetActive(false);
        artistGalleriesButton.transform.parent.gameObject.SetActive(false);
        reportButton.transform.parent.gameObject.SetActive(false);
        artistProfileButton.transform.parent.gameObject.SetActive(false);
        shareButton.transform.parent.gameObject.SetActive(false);
        browseButton.Select();
        pagination.SetActive(true);
        filterTab.SetActive(true);
        browsePanel.GetComponent<BrowsePanel>().Activate();
    }

    public void ShowFeatured() {

        PrevPanel = InnerPanels.FEATURED;

        backButton.onClick.RemoveAllListeners();
        backButton.onClick.AddListener(BackToCharacterSelection);
        FButton backFButton = backButton as FButton;
        backFButton.AddHandleSubmitListener();


        DisableAllInnerPanels();
        enterButton.transform.parent.gameObject.SetActive(false);
        artistGalleriesButton.transform.parent.gameObject.SetActive(false);
        reportButton.transform.parent.gameObject.SetActive(false);
        artistProfileButton.transform.parent.gameObject.SetActive(false);
        shareButton.transform.parent.gameObject.SetActive(false);
        pagination.SetActive(false);
        
        filterTab.SetActive(false);

        featuredButton.Select();
        featuredPanel.GetComponent<FeaturedPanel>().Activate();
    }

    public void ShowNew() {
        // The new and popular entries both show the browse view.
        ShowBrowse();
    }

    public void ShowPopular() {
        ShowBrowse();
    }

    public void ShowGalleryInfo(Dictionary<string, object> room) {
        
        backButton.onClick.RemoveAllListeners();

        // Back returns to the list view recorded in PrevPanel, and any other value leaves the back
        // button with no code listener. PrevPanel is not changed here, so opening several
        // galleries in turn still returns to the same list.
        switch (PrevPanel)
        {
            case InnerPanels.BROWSE:
                backButton.onClick.AddListener(ShowBrowse);
                break;
            case InnerPanels.FEATURED:
                backButton.onClick.AddListener(ShowFeatured);
                break;
            default:
                break;
        }
        FButton backFButton = backButton as FButton;
        backFButton.AddHandleSubmitListener();


        DisableAllInnerPanels();
        pagination.SetActive(false);
        enterButton.transform.parent.gameObject.SetActive(true);
        artistGalleriesButton.transform.parent.gameObject.SetActive(true);
        reportButton.transform.parent.gameObject.SetActive(true);
        artistProfileButton.transform.parent.gameObject.SetActive(true);
        shareButton.transform.parent.gameObject.SetActive(true);
        galleryInfoPanel.SetActive(true);
        galleryInfoPanel.GetComponent<GalleryInfoPanel>().SetGalleryData(room);
    }

    public void ShowReportPanel(Dictionary<string, object> room) {
        // The room is handed to the report panel before the panel opens.
        UIManager.Instance.GetPanel<ReportPanel>().SetRoom(room);
        UIManager.Instance.GetPanel<ReportPanel>().Open();
    }

    public void ShowSearch() {

        // Search shares the browse bookkeeping, so back from a gallery reached by search goes to
        // ShowBrowse.
        PrevPanel = InnerPanels.BROWSE;

        backButton.onClick.RemoveAllListeners();
        backButton.onClick.AddListener(BackToCharacterSelection);
        FButton backFButton = backButton as FButton;
        backFButton.AddHandleSubmitListener();


        DisableAllInnerPanels();
        enterButton.transform.parent.gameObject.SetActive(false);
        artistGalleriesButton.transform.parent.gameObject.SetActive(false);
        reportButton.transform.parent.gameObject.SetActive(false);
        artistProfileButton.transform.parent.gameObject.SetActive(false);
        browseButton.Select();
        pagination.SetActive(true);
        filterTab.SetActive(true);
        // Unlike ShowBrowse, this only activates the browse panel object and does not call its
        // Activate method.
        browsePanel.SetActive(true);
    }
    
    /// <summary>
    /// Every Show method calls this first, and closing calls it too, so the previous view is
    /// cleared before the next one is set up.
    /// </summary>
    void DisableAllInnerPanels() {
        browsePanel.SetActive(false);
        newPanel.SetActive(false);
        popularPanel.SetActive(false);
        featuredPanel.SetActive(false);
        galleryInfoPanel.SetActive(false);
    }

    public void ShowBGElements() {
        // menuBG is optional, and an unassigned reference is skipped.
        if(menuBG) {
            menuBG.SetActive(true);
        }
    }

    public BrowsePanel GetBrowsePanel() {
        // This returns null if the browse panel object has no BrowsePanel component.
        return browsePanel.GetComponent<BrowsePanel>();
    }
}
