/*
 * Sets up one question button by storing its index and localized label, then sends clicks with
 * that index to the shared QuestionsPanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestionButton : MonoBehaviour
{
    internal static QuestionsPanel questionsPanel;

    [SerializeField] I2.Loc.Localize questionTextLocalize;
    int index = default;

    public void SetupQuestionButton(int indx, string term)
    {
        index = indx;
        questionTextLocalize.SetTerm(term);
        SetupOnClickListener();
    }

    void SetupOnClickListener()
    {
        GetComponent<Button>().onClick.AddListener(() => questionsPanel.ButtonClicked(index));
    }
}
