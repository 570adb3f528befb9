/*
 * Raises TypingStarted and focuses its input field each time it is enabled, and raises TypingEnded
 * each time it is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class TypingInputPanel : MonoBehaviour {

    public InputField MainInputField;

    private void OnEnable() {
        EventManager.Trigger(Events.TypingStarted);

        FocusMainField();
    }

    private void OnDisable() {
        EventManager.Trigger(Events.TypingEnded);
    }

    private void FocusMainField() {
        MainInputField.Select();
    }

}
