/*
 * Shows a list of Sentence pages one at a time, each with localized text, a "current/total" label
 * and a localized voice line played on the required AudioSource. SetInput must run before the
 * first Update, because HandleInput reads the controller's NextPressed and BackPressed flags every
 * frame. SetInfo then resets to the first page. The press handlers move the index within bounds,
 * and LoadPage refreshes the text, audio and the visibility of the back and next buttons.
 */
using System.Collections.Generic;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(Localize))]
public class InspectionInfoPanel : MonoBehaviour
{
    [SerializeField]
    protected TextMeshProUGUI DisplayedTitle;
    [SerializeField]
    protected TextMeshProUGUI DisplayedText;
    [SerializeField]
    protected Text pageNumberArea;
    [SerializeField]
    protected GameObject backButton;
    [SerializeField]
    protected GameObject nextButton;

    protected Transform panelTransform;
    protected MultiInfoTrigger trigger;
    protected int currentPageIndex = 0;
    protected List<Sentence> sentences;
    protected State state = State.Closed;
    protected float desiredXScale;
    protected InspectionPanelController input;
    protected ControllerScheme latestSchemeBeforeOpen;
    protected Localize audioLocalize;
    protected AudioSource audioSource;

    protected enum State
    {
        Closed,
        Open,
        Openning,
        Closing,
    }

    public void SetInput(InspectionPanelController controller) {
        audioLocalize = GetComponent<Localize>();
        audioSource = GetComponent<AudioSource>();
        input = controller;
    }
    public void SetTitle(string titleTerm){
        DisplayedTitle.gameObject.GetComponent<Localize>().SetTerm(titleTerm);
    }
    protected virtual void Update() {
        HandleInput();
    }

    private void HandleInput() {

        if(input.NextPressed) {
            NextPressed();
        }

        if(input.BackPressed) {
            BackPressed();
        }
    }

    public void SetLocalizationTerm(string term){
        DisplayedText.GetComponent<Localize>().SetTerm(term);
    }

    /// <summary>
    /// The list needs at least one sentence, because LoadPage(0) indexes it straight away.
    /// </summary>
    public void SetInfo(List<Sentence> newSentences) {
        sentences = newSentences;
        currentPageIndex = 0;
        LoadPage(0);
    }

    public void NextPressed() {
        // On the last page, such as index 2 of 3, the press is ignored.
        if(currentPageIndex + 1 == sentences.Count) {
            return;    
        } 
        
        currentPageIndex += 1;
        LoadPage(currentPageIndex);
    }

    public void BackPressed() {
        if(currentPageIndex == 0) {
            return;
        }

        currentPageIndex -= 1;
        LoadPage(currentPageIndex);
    }

    /// <summary>
    /// Text and audio come from pageNumber while the label uses currentPageIndex; callers pass
    /// currentPageIndex, so both agree, and index 1 of 4 reads "2/4".
    /// </summary>
    internal void LoadPage(int pageNumber)
    {
        SetLocalizationTerm(sentences[pageNumber].sentenceTextTerm);
        pageNumberArea.text = (currentPageIndex + 1) + "/"+ sentences.Count;
        audioLocalize.SetTerm(sentences[pageNumber].sentenceAudioTerm);
        audioSource.Play();
        ShowHideButtons();

        // With a single page the label is cleared after being written, and both buttons are hidden
        // because index 0 is both the first and the last page.
        if(sentences.Count == 1) {
            pageNumberArea.text = string.Empty;
        }
    }

    private void ShowHideButtons()
    {
        ShowHideNextButton();
        ShowHideBackButton();
    }

    private void ShowHideBackButton()
    {
        if(currentPageIndex == 0) {
            backButton.SetActive(false);
        } else {
            backButton.SetActive(true);
        }
    }

    private void ShowHideNextButton()
    {
        if(currentPageIndex == sentences.Count - 1) {
            nextButton.SetActive(false);
        } else {
            nextButton.SetActive(true);
        }
    }
}
