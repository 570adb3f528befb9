/*
 * Runs one player's slot on the character select screen as a small state machine: the slot waits
 * to join, then joins, and while joined left and right step through the panel's character list.
 * Submit joins and shows the first character; cancel returns to waiting and clears the display.
 * CharacterSelectPanel must set selectPanel before Initialize and call UpdateSwitcher each frame.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(PlayersSelectionController))]
public class VisualOptionSwitcher : MonoBehaviour
{
    public enum State { WaitingToJoin, Joined, Confirmed }

    public State SwitcherState;

    internal CharacterSelectPanel selectPanel;

    [SerializeField] GameObject PressToJoinObject;
    [SerializeField] Image Screen;
    [SerializeField] Text Title;

    VisualOption currentOption;
    PlayersSelectionController input;

    public void Initialize()
    {
        input = GetComponent<PlayersSelectionController>();
        // Player 1, who has the keyboard, joins immediately; other players wait for a submit press.
        if (input.Controller == VirtualController.PlayerController.Player1)
        {
            Join();
        }
    }
    public void UpdateSwitcher()
    {
        // Inputs are checked independently, so right and left in one frame both apply, right
        // first.
        if (input.Right)
        {
            RightPressed();
        }
        if (input.Left)
        {
            LeftPressed();
        }
        if (input.SubmitPressed)
        {
            SubmitPressed();
        }

        if (input.CancelPressed)
        {
            CancelPressed();
        }
    }

    void SubmitPressed()
    {
        if (SwitcherState == State.WaitingToJoin)
        {
            Join();
        }
    }

    void CancelPressed()
    {
        if (SwitcherState == State.Joined)
        {
            CancelJoin();
        }
    }

    void RightPressed()
    {
        if (SwitcherState == State.Joined)
        {
            GoNextOption();
        }
    }
    void LeftPressed()
    {
        if (SwitcherState == State.Joined)
        {
            GoPrevOption();
        }
    }
    void Join()
    {
        SwitcherState = State.Joined;
        PressToJoinObject.SetActive(false);
        // Joining always starts on the first character, so the list must not be empty.
        SetOption(0);
    }

    void CancelJoin()
    {
        SwitcherState = State.WaitingToJoin;
        PressToJoinObject.SetActive(true);
        Title.text = "-";
        Screen.sprite = null;
        currentOption = null;
    }

    void SetOption(int index)
    {
        currentOption = selectPanel.Characters[index];
        Screen.sprite = currentOption.Cover;
        Title.text = currentOption.Title;
    }

    void GoNextOption()
    {
        // IndexOf finds the current entry; with three characters, index 2 moves to 0 when looping
        // is on and stays put otherwise.
        int currentIndex = selectPanel.Characters.IndexOf(currentOption);
        if (currentIndex != selectPanel.Characters.Count - 1)
        {
            SetOption(currentIndex + 1);
        }
        else if (selectPanel.AllowLooping == true)
        {
            SetOption(0);
        }
    }

    void GoPrevOption()
    {
        int currentIndex = selectPanel.Characters.IndexOf(currentOption);
        // Mirror of GoNextOption: from index 0 it wraps to the last entry only when looping is
        // allowed.
        if (currentIndex != 0)
        {
            SetOption(currentIndex - 1);
        }
        else if (selectPanel.AllowLooping == true)
        {
            SetOption(selectPanel.Characters.Count - 1);
        }
    }
}
