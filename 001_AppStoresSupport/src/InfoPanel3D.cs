/*
 * Shows a paged panel of sentences, each with a localized text term and an audio term. The panel
 * grows from zero scale, lets the user page back and forth, and closes. Open adds a
 * MultiInfoPanelController for input, caches the Localize and AudioSource components, sets up the
 * transform when closed, loads page 0, and can switch the input scheme to the panel. Update then
 * grows the panel while it is opening, shrinks it while closing, and reads input once it is open.
 * Close restores the earlier scheme if controls were taken and destroys the object. Subclasses
 * override the transform setup, the control switching and Close.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class InfoPanel3D : MonoBehaviour
{
    public TextMeshProUGUI DisplayedText;
    [SerializeField]
    protected Text pageNumberArea;
    [SerializeField]
    protected GameObject backButton;
    [SerializeField]
    protected GameObject nextButton;

    protected Transform panelTransform;

    protected MultiInfoTrigger trigger;

    protected int currentPageIndex = 0;

    public InfoPanelOptions options;

    /// <summary>
    /// Update uses the state to pick growing, shrinking or reading input; button input is read only
    /// in Open.
    /// </summary>
    protected enum State
    {
        Closed,
        Open,
        Openning,
        Closing,
    }

    protected System.Collections.Generic.List<Sentence> sentences;

    protected State state = State.Closed;

    /// <summary>
    /// The prefab's x scale, saved before the panel shrinks to zero; ScaleUp stops once it gets
    /// back to this value.
    /// </summary>
    protected float desiredXScale;

    protected MultiInfoPanelController input;

    /// <summary>
    /// The scheme active when the panel took over controls; SwitchToPreviousControls restores it.
    /// </summary>
    protected ControllerScheme latestSchemeBeforeOpen;
    protected I2.Loc.Localize audioLocalize;
    protected AudioSource audioSource;


    protected virtual void Update()
    {
        if (state == State.Openning)
        {
            ScaleUp();
        }
        else if (state == State.Closing)
        {
            ScaleDown();
        }
        else if (state == State.Open)
        {
            HandleInput();
        }

    }

    private void HandleInput()
    {
        // More than one press can be handled in one frame; Close is checked last, after any page
        // change.
        if (input.NextPressed)
        {
            NextPressed();
        }

        if (input.BackPressed)
        {
            BackPressed();
        }
        if (input.ClosePressed)
        {
            Close();
        }

    }

    public void SetLocalizationTerm(string term)
    {
        (DisplayedText).GetComponent<I2.Loc.Localize>().SetTerm(term);
    }

    public void Open(MultiInfoTrigger trigger, System.Collections.Generic.List<Sentence> newSentences,
        InfoPanelOptions newOptions)
    {

        // The trigger is stored before Open() runs, because the transform setup in MultiInfoPanel
        // positions the panel from it.
        this.trigger = trigger;
        sentences = newSentences;
        options = newOptions;
        Open();
    }

    public void NextPressed()
    {
            // Example with 3 sentences: at index 2, 2 + 1 == 3, so Next does nothing on the last
            // page.
            if (currentPageIndex + 1 == sentences.Count)
            {
                return;
            }

            currentPageIndex++;
            LoadPage(currentPageIndex);
    }

    public void BackPressed()
    {
            if (currentPageIndex == 0)
            {
                return;
            }
            
            currentPageIndex--;
            LoadPage(currentPageIndex);
    }

 

    public virtual void Open()
    {
        // Each Open call adds another controller component.
        input = gameObject.AddComponent<MultiInfoPanelController>();
        audioLocalize = GetComponent<I2.Loc.Localize>();
		audioSource = GetComponent<AudioSource>();
        // Only a closed panel is set up and starts opening; reopening in any other state keeps the
        // current transform and animation. The transform is set up before LoadPage and before the
        // controls are taken, so subclasses position the panel first.
        if (state == State.Closed)
        {
            SetInitialTransform();
            state = State.Openning;
        }
        // Every Open starts again from the first page.
        currentPageIndex = 0;
        LoadPage(0);


        if (options.TakePlayerControls)
        {
            SwitchToPanelControls();
        }
    }

    public virtual void Close()
    {
        if (state == State.Open)
        {
            state = State.Closing;
        }
        if (options.TakePlayerControls)
        {
            SwitchToPreviousControls();
        }

        // This class destroys the object right away; ScaleDown only animates a close in subclasses
        // whose Close keeps the object alive.
        Destroy(gameObject);
    }

    protected virtual void SwitchToPanelControls()
    {
        latestSchemeBeforeOpen = InputTransmitter.Instance.ActiveScheme;
        InputTransmitter.Instance.ChangeActiveScheme(ControllerScheme.MultiInfoPanel);
    }

    protected virtual void SwitchToPreviousControls()
    {

        InputTransmitter.Instance.ChangeActiveScheme(latestSchemeBeforeOpen);
        // The base class never hides the overlay, but it shows it again when controls are handed
        // back.
        UIManager.Instance.Overlay.Show();
            
    }

    internal void LoadPage(int pageNumber)
    {
        
		SetLocalizationTerm(sentences[pageNumber].sentenceTextTerm);
		// The counter uses currentPageIndex, which callers keep equal to pageNumber; index 1 of 3
		// pages reads "2/3".
		pageNumberArea.text = (currentPageIndex + 1) + "/" + sentences.Count;

        audioLocalize.SetTerm(sentences[pageNumber].sentenceAudioTerm);
        // The audio term is set before Play, so each page load plays that page's audio.
        audioSource.Play();

        // The back button is hidden on the first page and the next button on the last, matching
        // the early returns in BackPressed and NextPressed.
        if (pageNumber == 0)
        {
            backButton.SetActive(false);
        }
        else
        {
            backButton.SetActive(true);
        }
        if (pageNumber == sentences.Count-1)
        {
            nextButton.SetActive(false);
        }
        else
        {
            nextButton.SetActive(true);
        }

        // A single page hides the counter that was just written.
        if(sentences.Count == 1)
        {
            pageNumberArea.text = string.Empty;
        }
    }

 
    

    private void ScaleUp()
    {
        // Scale grows by 0.01 × OpeningSpeed per second, so reaching desiredXScale takes
        // desiredXScale / (0.01 × OpeningSpeed) seconds; 0.02 at speed 2 takes 1 second.
        panelTransform.localScale += new Vector3(0.01f, 0.01f, 0.01f) * Time.deltaTime * options.OpeningSpeed;
        if (panelTransform.localScale.x >= desiredXScale)
        {
            state = State.Open;

        }
    }

    private void ScaleDown()
    {
        panelTransform.localScale -= new Vector3(0.01f, 0.01f, 0.01f) * Time.deltaTime * options.OpeningSpeed;
        // The object is destroyed once the x scale reaches zero or less.
        if (panelTransform.localScale.x <= 0)
        {
            Destroy(gameObject);
        }
    }

    protected virtual void SetInitialTransform()
    {
        panelTransform = transform;
        // The target scale is saved before zeroing, so the panel can grow back to its prefab size.
        desiredXScale = panelTransform.localScale.x;
        panelTransform.localScale = Vector3.zero;
        print("setting transform .local scale to 0");
    }


}
