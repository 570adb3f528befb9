using UnityEngine;

/// <summary>
/// The screen UI drawn over the game: UIManager adds this to its canvas, and 3D panels hide the
/// overlay while the camera looks at them.
/// </summary>
public class ScreenOverlay : MonoBehaviour
{
    private Canvas canvas;

    private void Awake()
    {
        canvas = GetComponent<Canvas>();
    }

    public void Show()
    {
        canvas.enabled = true;
    }

    public void Hide()
    {
        canvas.enabled = false;
    }
}
