/*
 * Base for menu panels managed by UIManager: Open and Close go through the manager so its open
 * list and input scheme stay in step, while Show and Hide, called by the manager, set isVisible
 * and the active state before the AfterOpen and AfterClose hooks run. Subclasses choose the scheme
 * to switch to, a channel in which opening closes the first open panel, and what Back does, which
 * by default closes the panel.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UiPanel : MonoBehaviour {
    public Selectable firstSelectedUiElement;
    public UI_Panels PanelType;
    public int Channel;
    public bool OpenOnStart;
    public bool CloseAllPanelsOnOpen;
    [HideInInspector]
    public bool isVisible;
    
    public virtual ControllerScheme SchemeChangedToOnOpen {
        get {
            return ControllerScheme.InGameMenu;
        }
    }
    
    public void Close() {
        UIManager.Instance.ClosePanel(this);
    }

    public void Open() {
        UIManager.Instance.OpenPanel(this);
    }
    public virtual void AfterOpen() {
    }

    public virtual void AfterClose() {
    }

    public virtual void BackPressed() {
        Close();
    }

    internal virtual void Show() {
        Appear(true);
        AfterOpen();
    }

    internal virtual void Hide() {
        Appear(false);
        AfterClose();
    }

    internal virtual void Appear(bool appearance) {
        isVisible = appearance;
        gameObject.SetActive(appearance);
    }

    public virtual void Initialize() {
    }

    public void OpenClose() {
        if (isVisible) {
            Close();
        } else {
            Open();
        }
    }
}
