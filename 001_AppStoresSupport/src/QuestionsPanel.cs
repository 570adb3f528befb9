/*
 * Runs a question-and-answer dialogue for a Questionable. Open builds one button per question. A
 * click reaches this panel through the static reference that every QuestionButton uses, and the
 * panel then plays that question's answer sentence by sentence. Each sentence shows its localized
 * text and audio, then advances after the clip length or the sentence's own delay, or at once when
 * Interact is pressed. The buttons stay non-interactive until the last sentence ends, and closing
 * the panel destroys them and tells the Questionable it is done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuestionsPanel : UiPanel
{
    [SerializeField] GameObject questionButtonPrefab = default;
    [SerializeField] GameObject questionsButtonsContainer = default;
    [SerializeField] I2.Loc.Localize answerTextLocalize = default;

    Question[] questions;
    List<QuestionButton> questionButtons = new List<QuestionButton>();
    Questionable currentQuestionable = default;

    Question currentlyAnsweredQuestion;
    int currentAnswerSentenceIndex = 0;

    void Awake()
    {
        // Question buttons call back through this static field, so it must be set before any
        // button is clicked.
        QuestionButton.questionsPanel = this;
    }

    void Update()
    {
        // Interact presses skip ahead only while an answer is showing.
        if (IsInteractPressed() && currentlyAnsweredQuestion != null) GoToNextSentence();
    }

    public void Open(Questionable current, Question[] questions)
    {
        currentQuestionable = current;
        this.questions = questions;
        Open();
        SetupQuestionsPanel();
    }

    public override void AfterClose()
    {
        RemovePreviousQuestionButtons();
        currentQuestionable.Done();
        ResetPanel();
    }

    public void ButtonClicked(int buttonIndex)
    {
        currentlyAnsweredQuestion = questions[buttonIndex];
        SetQuestionButtonsActivity(false);
        StartCoroutine(ShowAnswerSentence(currentAnswerSentenceIndex));
    }

    private IEnumerator ShowAnswerSentence(int index)
    {
        answerTextLocalize.SetTerm(currentlyAnsweredQuestion.answers[index].sentenceTextTerm);
        currentQuestionable.PlayAnswerAudio(currentlyAnsweredQuestion.answers[index].sentenceAudioTerm);

        yield return new WaitForSeconds(GetAnswerDelay());

        GoToNextSentence();
    }

    float GetAnswerDelay()
    {
        float clipLength = currentQuestionable.CurrentAudioLength;
        // A zero clip length falls back to the sentence's delay. For example, a 3.5 s clip waits
        // 3.5 s, while a clip length of 0 with a 2 s delay waits 2 s.
        return clipLength == 0 ? currentlyAnsweredQuestion.answers[currentAnswerSentenceIndex].sentenceDelayInSeconds : clipLength;
    }

    void GoToNextSentence()
    {
        currentQuestionable.StopAnswerAudio();
        // Stops the pending wait, so skipping a sentence does not advance it a second time when
        // the timer ends.
        StopAllCoroutines();
        if (AnswerHasAnotherSentence()) ShowNextAnswer();
        else ResetPanel();
    }

    void ShowNextAnswer()
    {
        currentAnswerSentenceIndex++;
        StartCoroutine(ShowAnswerSentence(currentAnswerSentenceIndex));
    }

    void ResetPanel()
    {
        answerTextLocalize.SetTerm("EMPTY");
        currentlyAnsweredQuestion = null;
        SetQuestionButtonsActivity(true);
        currentAnswerSentenceIndex = 0;
    }

    void SetQuestionButtonsActivity(bool status)
    {
        foreach (QuestionButton questionButton in questionButtons)
        {
            questionButton.GetComponent<Button>().interactable = status;
        }
    }

    void SetupQuestionsPanel()
    {
        for (int i = 0; i < questions.Length; i++)
        {
            CreateQuestionButton(questions[i], i);
        }

        SetFirstButtonAsSelected();
    }

    private void SetFirstButtonAsSelected()
    {
        // With no questions, the inherited selection is left unchanged.
        if (questionButtons != null && questionButtons.Count > 0) firstSelectedUiElement = questionButtons[0].GetComponent<Button>();
    }

    void CreateQuestionButton(Question question, int index)
    {
        var questionButtonObject = Instantiate(questionButtonPrefab, questionsButtonsContainer.transform);
        var questionButton = questionButtonObject.GetComponent<QuestionButton>();
        questionButton.SetupQuestionButton(index, question.questionTextTerm);
        questionButtons.Add(questionButton);
    }

    void RemovePreviousQuestionButtons()
    {
        foreach (var button in questionButtons)
        {
            Destroy(button.gameObject);
        }

        questionButtons = new List<QuestionButton>();
        questions = null;
    }

    bool IsInteractPressed()
    {
        return InputTransmitter.Instance.GetButtonDown(RewiredConsts.Action.Interact);
    }

    /// <summary>
    /// With three sentences, index 2 gives 3 &lt; 3, which is false, so the panel resets.
    /// </summary>
    bool AnswerHasAnotherSentence() => currentAnswerSentenceIndex + 1 < currentlyAnsweredQuestion.answers.Length;
}
