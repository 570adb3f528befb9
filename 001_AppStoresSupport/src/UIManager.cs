/*
 * Owns every UiPanel under this object and decides which are open, keeping openPanels in opening
 * order so the last entry is the top panel that receives Back and focus. Opening a panel first
 * closes either all panels or the open one on its channel, then shows it and switches input to the
 * panel's scheme; when the last panel closes, the scheme captured before the first one opened is
 * restored. Each frame it restores lost controller focus and feeds horizontal or Submit input to
 * the static selected button group.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Linq;
using System;
using Language = GameLanguages;
using PlayerInput = RewiredConsts.Action;

public class UIManager : MonoBehaviour {
    private static UIManager _instance;
    /// <summary>
    /// Every UiPanel under this object, inactive ones included; lookups by type scan this list.
    /// </summary>
    List<UiPanel> panels = new List<UiPanel>();
    List<UiPanel> openPanels = new List<UiPanel>();
    /// <summary>
    /// Kept outside openPanels, so they never count as open, never take Back and opening them never
    /// changes the scheme.
    /// </summary>
    List<UiPanel> floatingPanels = new List<UiPanel>();

    public delegate void UI_Event();
    public event UI_Event SomePanelOpened;
    public event UI_Event SomePanelClosed;
    public event UI_Event AllPanelsClosed;

    /// <summary>
    /// Captured only when the first panel opens, so moving between menus never overwrites the
    /// scheme to return to.
    /// </summary>
    ControllerScheme lastSchemeBeforeMenuOpen;

    /// <summary>
    /// Action sends Submit presses to the selected group; any other value sends horizontal
    /// movement, with Increments stepping once per push.
    /// </summary>
    public static ValueChangeType valueChangeType;

    /// <summary>
    /// Cleared after every ClosePanel or CloseChannel, so a group receives input only while its
    /// panel stays open.
    /// </summary>
    public static ButtonGroup selectedButtonGroup;
    /// <summary>
    /// Latches that stop Increments mode from stepping every frame while the stick is held.
    /// </summary>
    bool _inputNextHorizontalPressed;
    bool _inputPrevHorizontalPressed;

    public static UIManager Instance {
        get {
            if (_instance == null) {
                // FindObjectOfType gives null when no UIManager is in the scene, and the lookup
                // then repeats on the next call.
                _instance = FindObjectOfType<UIManager>();
            }
            return _instance;
        }
    }

    public ScreenOverlay Overlay {
        get;
        set;
    }
    CanvasScaler canvasScaler;

    void Awake() {
        Overlay = gameObject.AddComponent<ScreenOverlay>();
        // The true argument includes inactive children, so panels hidden at start are still
        // registered.
        panels = GetComponentsInChildren<UiPanel>(true).ToList();
        InitializePanels();
        canvasScaler = GetComponent<CanvasScaler>();
        // Aspect below 1.7 matches width, otherwise height: 1024x768 gives 1.33 and 0, while
        // 1920x1080 gives 1.78 and 1.
        canvasScaler.matchWidthOrHeight = ((float)Screen.width / Screen.height) < 1.7f ? 0 : 1;
        EventManager.StartListening(Events.ControllerChanged, ControllerChanged);
        gameObject.AddComponent<MenuController>();
    }

    public void InitializePanels() {
        for (int i = 0; i < panels.Count; i++) {
            panels[i].Initialize();
            if (panels[i].OpenOnStart) {
                OpenPanel(panels[i]);
            }
        }
    }

    IEnumerator ChangeSchemeToMenuAfterTime(float time) {
        yield return new WaitForSeconds(time);
        InputTransmitter.Instance.ChangeActiveScheme(ControllerScheme.InGameMenu);
    }

    void Update() {
        KeepFocusOnAnyElement();
        if (selectedButtonGroup != null) {
            PassInputToSelectedButtonGroup();
        }
    }

    public UiPanel GetPanel(UI_Panels panel) {
        UiPanel found = null;
        // Scans every panel without stopping, so when two share a type the later one wins; null if
        // none match.
        foreach (UiPanel item in panels) {
            if (item.GetComponent<UiPanel>().PanelType == panel) {
                found = item;
            }
        }
        return found;
    }
    public T GetPanel<T>() where T : UiPanel {
        UiPanel found = null;
        foreach (UiPanel item in panels) {
            if (item.GetComponent<T>()) {
                found = item;
            }
        }
        return found as T;
    }
    public void OpenPanel(UI_Panels panel) {
        OpenPanel(GetPanel(panel));
    }


    public void OpenPanel(UiPanel panel) {
        // Only the first panel of a menu session records the scheme to return to.
        if (openPanels.Count == 0) {
            lastSchemeBeforeMenuOpen = InputTransmitter.Instance.ActiveScheme;
        }

        // Closing runs before showing, so a panel reopened on its own channel is removed and added
        // back rather than listed twice; this path skips the close hooks, so the selected group is
        // not cleared.
        CloseRelatedPanels(panel);

        ShowPanel(panel);

        AfterAnyPanelOpens(panel);
    }

    public void OpenFloatingPanel(UiPanel panel) {
        floatingPanels.Add(panel);
        panel.Show();
    }

    public void ClosePanel(UI_Panels panel) {
        ClosePanel(GetPanel(panel));
    }



    public void ClosePanel(UiPanel panelToClose) {
        HidePanel(panelToClose);
        EndClosing();
    }

    public void CloseFloatingPanel(UiPanel panel) {
        floatingPanels.Remove(panel);
        // A menu opened over it no longer returns to its scheme, but to Character as Pause does.
        if (lastSchemeBeforeMenuOpen == panel.SchemeChangedToOnOpen) lastSchemeBeforeMenuOpen = ControllerScheme.Character;
        panel.Hide();
    }

    /// <summary>
    /// Hides only the first open panel on that channel; the close hooks run even when none was open
    /// there.
    /// </summary>
    public void CloseChannel(int channelNum) {
        ClosePanelInTargetChannel(channelNum);
        EndClosing();
    }

    /// <summary>
    /// What follows a close, by panel or by channel: the close hooks, and the all-closed ones once
    /// no panel is left open.
    /// </summary>
    void EndClosing() {
        AfterAnyPanelCloses();

        if (!AnyPanelIsOpen()) {
            AfterAllPanelsClose();
        }
    }

    public void OpenClosePanel(UI_Panels panel) {
        if (GetPanel(panel).isVisible) {
            ClosePanel(panel);
        } else {
            OpenPanel(panel);
        }
    }

    public void BackPressed() {
        // With nothing open, Back opens Pause and commits the save; otherwise the top panel
        // decides, and UiPanel's default closes it.
        if (openPanels.Count == 0) {
            OpenPanel(UI_Panels.Pause);
            SaveManager.CommitSaveToDataBase();
        } else if (LastOpenPanel() != null) {
            LastOpenPanel().BackPressed();
        }
    }

    void CloseRelatedPanels(UiPanel panel) {
        if (panel.CloseAllPanelsOnOpen) {
            CloseAllPanels();
        } else {
            ClosePanelInTargetChannel(panel.Channel);
        }
    }

    void CloseAllPanels() {
        // Hides each panel directly and clears the list afterwards, since removing entries through
        // HidePanel inside this foreach would break the enumeration.
        foreach (var item in openPanels) {
            item.Hide();
        }
        openPanels.Clear();
    }

    void AfterAllPanelsClose() {
        InputTransmitter.Instance.ChangeActiveScheme(lastSchemeBeforeMenuOpen);
        if (AllPanelsClosed != null) {
            AllPanelsClosed();
        }
    }

    void ClosePanelInTargetChannel(int channel) {
        // Stops at the first match because HidePanel removes from openPanels, and continuing this
        // foreach after that would throw.
        foreach (var panel in openPanels) {
            if (panel.Channel == channel) {
                HidePanel(panel);
                break;
            }
        }
    }

    void ShowPanel(UiPanel panelToOpen) {
        openPanels.Add(panelToOpen);
        panelToOpen.Show();
    }

    void HidePanel(UiPanel panelToHide) {
        openPanels.Remove(panelToHide);
        panelToHide.Hide();
    }

    internal virtual void AfterAnyPanelOpens(UiPanel panel) {
        EventManager.Trigger(Events.PanelOpened);        
        // Every open switches the scheme, so the latest panel's scheme is the one in effect.
        InputTransmitter.Instance.ChangeActiveScheme(panel.SchemeChangedToOnOpen);
        // Auto-selection happens only for controller input; mouse users start with nothing
        // selected.
        if (panel.firstSelectedUiElement != null && InputManager.Instance.CurrentActiveControlModule == LastActiveControlModule.Controller) {
            panel.firstSelectedUiElement.Select();
        }

        if (SomePanelOpened != null) {
            SomePanelOpened();
        }
    }
    internal virtual void AfterAnyPanelCloses() {
        selectedButtonGroup = null;
    }

    private void ControllerChanged() {
        // On switching to a controller, focus returns to the top panel's first element.
        if (LastOpenPanel() != null && LastOpenPanel().firstSelectedUiElement != null && InputManager.Instance.CurrentActiveControlModule == LastActiveControlModule.Controller) {
            LastOpenPanel().firstSelectedUiElement.Select();
        }
    }

    void KeepFocusOnAnyElement() {
        // Refocuses only when a move axis passes 0.1 either way, the top panel has a first element
        // and nothing active is selected: after a mouse click clears the selection, a stick push
        // of 0.3 restores focus.
        if (ControlsOnUiExists() && ElementToSelectExistOnPanel() && NoUiElementSelected()) {
            SetSelectedObject(LastOpenPanel().firstSelectedUiElement.gameObject);
        }
    }
    bool AnyPanelIsOpen() {
        return openPanels.Count != 0;
    }
    bool ControlsOnUiExists() {
        return InputTransmitter.Instance.GetAxis(PlayerInput.MoveX) > 0.1f || InputTransmitter.Instance.GetAxis(PlayerInput.MoveX) < -0.1f || InputTransmitter.Instance.GetAxis(PlayerInput.MoveY) > 0.1f || InputTransmitter.Instance.GetAxis(PlayerInput.MoveY) < -0.1f;
    }
    bool NoUiElementSelected() {
        return EventSystem.current.currentSelectedGameObject == null ||
            !EventSystem.current.currentSelectedGameObject.activeInHierarchy;
    }
    bool ElementToSelectExistOnPanel() {
        return LastOpenPanel() != null && LastOpenPanel().firstSelectedUiElement != null;
    }
    UiPanel LastOpenPanel() {
        if (openPanels.Count == 0) {
            return null;
        } else {
            return openPanels[openPanels.Count - 1];
        }
    }
    public void SetSelectedObject(GameObject go) {
        EventSystem.current.SetSelectedGameObject(go);
    }

    void PassInputToSelectedButtonGroup() {
        if (valueChangeType == ValueChangeType.Action) {
            PassInputActionToSelectedGroup();
        } else {
            PassInputValueChangeToSelectedGroup();
        }
    }

    void PassInputValueChangeToSelectedGroup() {
        PassPositiveValueChangeToSelectedGroup();
        PassNegativeValueChangeToSelectedGroup();
    }

    void PassNegativeValueChangeToSelectedGroup() {
        if (InputTransmitter.Instance.GetAxis(PlayerInput.MoveX) < -0.5f) {
            if (!_inputPrevHorizontalPressed) {
                // The latch is set only in Increments mode: a push from 0 to -0.7 steps once and
                // re-arms only when the axis rises above -0.1, while other modes step every frame
                // the axis stays below -0.5.
                _inputPrevHorizontalPressed = valueChangeType == ValueChangeType.Increments;
                // For any language other than English the directions swap, so left selects the
                // next value.
                if (LocalizeHandler.Instance.CurrentLanguage == Language.English) {
                    selectedButtonGroup.SelectPrevValue();
                } else {
                    selectedButtonGroup.SelectNextValue();
                }
            }
        }
        if (InputTransmitter.Instance.GetAxis(PlayerInput.MoveX) > -0.1f) {
            _inputPrevHorizontalPressed = false;
        }
    }

    void PassPositiveValueChangeToSelectedGroup() {
        // Mirror of the negative side: fires past 0.5 and re-arms below 0.1.
        if (InputTransmitter.Instance.GetAxis(PlayerInput.MoveX) > 0.5f) {
            if (!_inputNextHorizontalPressed) {
                _inputNextHorizontalPressed = valueChangeType == ValueChangeType.Increments;
                if (LocalizeHandler.Instance.CurrentLanguage == Language.English) {
                    selectedButtonGroup.SelectNextValue();
                } else {
                    selectedButtonGroup.SelectPrevValue();
                }
            }
        }
        if (InputTransmitter.Instance.GetAxis(PlayerInput.MoveX) < 0.1f) {
            _inputNextHorizontalPressed = false;
        }
    }

    void PassInputActionToSelectedGroup() {
        if (InputTransmitter.Instance.GetButtonDown(PlayerInput.Submit)) {
            selectedButtonGroup.SelectAction();
        }
    }
}
