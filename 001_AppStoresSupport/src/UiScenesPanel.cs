/*
 * After the usual opening, waits one frame in a coroutine and then opens the scene selection sub
 * panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UiScenesPanel : MenuScenePanel {

    public override void AfterOpen() {

        base.AfterOpen();

        StartCoroutine(OpenSubPanels());
    }

    IEnumerator OpenSubPanels() {
        yield return null;

        UIManager.Instance.OpenPanel(UI_Panels.SceneSelectionSubPanel);
    }
}
