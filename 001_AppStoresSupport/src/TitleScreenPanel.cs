/*
 * Waits on the title screen for the first key press and announces it once through
 * KeyPressedInTitleSceren; the buttonPressed latch stops later presses from firing again.
 */
using UnityEngine;
using PlayerInput = RewiredConsts.Action;

public class TitleScreenPanel : UiPanel {
    bool buttonPressed = false;
    void Update() {
        if (!buttonPressed) {
            if (InputTransmitter.Instance.GetAnyKey()) {
                // Counts a key only in a frame where both mouse axes read zero.
                if (InputTransmitter.Instance.GetAxis(PlayerInput.MouseX) == 0 && InputTransmitter.Instance.GetAxis(PlayerInput.MouseY) == 0) {
                    buttonPressed = true;
                    EventManager.Trigger(Events.KeyPressedInTitleSceren);
                }
            }
        }
    }

    /// <summary>
    /// The pause press that Back reads is an any key here too: it opens the main menu, not closes the title.
    /// </summary>
    public override void BackPressed() {
    }
}
