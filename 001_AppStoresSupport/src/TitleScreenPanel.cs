using UnityEngine;
using PlayerInput = RewiredConsts.Action;

public class TitleScreenPanel : UiPanel {
    bool buttonPressed = false;
    void Update() {
        if (!buttonPressed) {
            if (InputTransmitter.Instance.GetAnyKey()) {
                if (InputTransmitter.Instance.GetAxis((int)PlayerInput.MouseX) == 0 && InputTransmitter.Instance.GetAxis((int)PlayerInput.MouseY) == 0) {
                    buttonPressed = true;
                    EventManager.Trigger(Events.KeyPressedInTitleSceren);
                }
            }
        }
    }
}
