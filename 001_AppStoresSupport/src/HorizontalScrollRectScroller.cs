/*
 * Moves a horizontal ScrollRect toward the position of a selected item. UpdateScroll sets a target
 * from 0 to 1, and Update eases toward it each frame unless mouse control or a mobile platform is
 * active.
 */
using UnityEngine;
using UnityEngine.UI;

public class HorizontalScrollRectScroller : MonoBehaviour
{
    public UI_Panels handlerPanel;
    //hidden
    private float _normalizedDesiredVelocity;
    private float _normalizedDesiredTarget;

    //serialized
    [SerializeField] private ScrollRect _sr;

    private Vector2 _normalizedDesired = new Vector2(1, 0);

    //core
    private int _totalItems;
    public float smoothTime = 0.2f;

    public void Initialize(int count, int selectedIndex = 0)
    {
        // The count is stored first because UpdateScroll divides by it.
        _totalItems = count;
        UpdateScroll((selectedIndex));
    }

    public void UpdateScroll(int currentItemIndex, bool instant = false)
    {
        if (!UIManager.Instance.GetPanel(handlerPanel).isVisible)
        {
            // While the panel is hidden, the view resets to (1, 1) and no new target is set.
            _sr.normalizedPosition = Vector2.one;

            return;
        }

        // Maps index to 0..1, e.g. item 2 of 5 gives 0.5. A single item gives 0.
        _normalizedDesiredTarget = Mathf.Clamp01((currentItemIndex) / (float)Mathf.Max(1, _totalItems - 1));

        // Instant moves jump now; otherwise Update eases toward the target.
        if (instant)
        {
            _normalizedDesired.x = _normalizedDesiredTarget;
            _sr.normalizedPosition = _normalizedDesired;
        }
    }


    public void Update()
    {
        if (!UIManager.Instance.GetPanel(handlerPanel).isVisible ||
            InputManager.Instance.CurrentActiveControlModule == LastActiveControlModule.Mouse || GameManager.IsMobilePlatform)
        {
            return;
        }

        // SmoothDamp gets a fixed step of 1/30 s and a speed cap of 100, so each frame advances as
        // if 1/30 s had passed, whatever the real frame time. Only x is driven; y stays at 0.
        _normalizedDesired.x = Mathf.SmoothDamp(_sr.normalizedPosition.x, _normalizedDesiredTarget,
            ref _normalizedDesiredVelocity, smoothTime, 100f, 1f / 30f);

        _sr.normalizedPosition = _normalizedDesired;
    }
}
