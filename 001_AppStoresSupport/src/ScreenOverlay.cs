using UnityEngine;

/// <summary>
/// The screen UI drawn over the game: UIManager adds this to its canvas, and 3D panels hide the
/// overlay while the camera looks at them.
/// </summary>
public class ScreenOverlay : MonoBehaviour
{
    private CanvasGroup canvasGroup;

    private void Awake()
    {
        canvasGroup = GetComponent<CanvasGroup>();
        if (canvasGroup == null)
        {
            canvasGroup = gameObject.AddComponent<CanvasGroup>();
        }
    }

    public void Show()
    {
        canvasGroup.alpha = 1f;
        canvasGroup.interactable = true;
    }

    public void Hide()
    {
        canvasGroup.alpha = 0f;
        canvasGroup.interactable = false;
    }
}
