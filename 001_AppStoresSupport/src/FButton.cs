using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A Button whose click runs the virtual HandleSubmit, which plays the accept sound; being selected
/// plays the hover sound. Subclasses add their own work to HandleSubmit.
/// </summary>
public class FButton : Button
{
    protected override void Awake()
    {
        base.Awake();
        AddHandleSubmitListener();
    }

    /// <summary>
    /// Puts HandleSubmit back among the click listeners, e.g. after a panel removed them all.
    /// </summary>
    public void AddHandleSubmitListener()
    {
        onClick.AddListener(HandleSubmit);
    }

    public virtual void HandleSubmit()
    {
        PlayUiAudio(UiAudio.Accept);
    }

    public override void OnSelect(BaseEventData eventData)
    {
        base.OnSelect(eventData);
        PlayUiAudio(UiAudio.Hover);
    }

    /// <summary>
    /// A scene without an AudioManager plays no sound.
    /// </summary>
    static void PlayUiAudio(UiAudio uiAudio)
    {
        if (AudioManager.Instance != null)
        {
            AudioManager.Instance.PlayUiAudio(uiAudio);
        }
    }
}
