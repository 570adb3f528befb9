/*
 * Drives the normalized position of the ScrollRect on the same GameObject. While the panel is
 * visible, each frame uses the first that applies: mouse actions step by a row, a stick axis
 * nudges the view, or the view eases toward a target set by UpdateScroll. _t holds the current 0
 * to 1 position shared by all three.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollRectScroller : MonoBehaviour
{
    public bool directScrolling;

    public UiPanel handler; //The panel holding this slider

    //hidden
    private float _normalizedDesiredVelocity;
    private float _normalizedDesiredTarget;
    [SerializeField] private bool _updateScroll = false;
    private ScrollRect _sr;

    public int totalItems;
    private float _t = 1;
    public float directScrollDelta = 0.02f;
    public int itemsPerLine = 1;

    public float smoothTime = 0.2f;

    private Vector2 _normalizedDesired = new Vector2(0, 1);
    

    public void Awake()
    {
        _sr = gameObject.GetComponent<ScrollRect>();
    }

    public void UpdateScroll(int currentItemIndex, int totalNumber = -1)
    {
        // A hidden panel snaps the view to (1, 1) and sets no target.
        if (!handler.isVisible)
        {
            _sr.normalizedPosition = Vector2.one;

            return;
        }

        // With a count, the target is only stored, and Update eases toward it when _updateScroll
        // is on; without a count, the view jumps there now.
        if (totalNumber !=  -1)
        {
            totalItems = totalNumber;
            // Row-based: with 3 per line and 12 items there are 4 rows, so item 7 is row 2 and the
            // target is 1 - 2/3, about 0.33. One row stays at the top.
            _t = _normalizedDesiredTarget = 1f - Mathf.Clamp01((Mathf.Floor(currentItemIndex / (float)itemsPerLine)) / Mathf.Max(1, Mathf.Ceil(totalNumber / (float)itemsPerLine) - 1));
        
        }
        else
        {
            // Per item, with 1 for the first: with 5 items, index 3 gives 1 - 3/4 = 0.25.
            _t = _normalizedDesired.y = _normalizedDesiredTarget = 1f - Mathf.Clamp01((currentItemIndex) / (float)Mathf.Max(1, totalItems - 1));
            _sr.normalizedPosition = _normalizedDesired;
        }
    }

    public void Update()
    {
        if(!handler.isVisible)
        {
            return;
        }

        // Mouse stepping comes first; a directScrollDelta of 0 or less turns it off.
        if (InputManager.Instance.CurrentActiveControlModule == LastActiveControlModule.Mouse && directScrollDelta > 0)
        {
            AddMouseScrollInput();
        }
        else if (directScrolling){
            AddDirectScrollingVerticalInput();
        }else if (_updateScroll) {
            _t = _normalizedDesired.y = Mathf.SmoothDamp(_sr.normalizedPosition.y ,_normalizedDesiredTarget, ref _normalizedDesiredVelocity, smoothTime, 100f, 1f / 30f);
            _sr.normalizedPosition = _normalizedDesired;
        }
    }

    private void AddDirectScrollingVerticalInput()
    {
        // Past the 0.3 deadzone, the position moves by the axis times directScrollDelta each
        // frame; a full push of 1 at 0.02 crosses the whole range in 50 frames.
        if (InputTransmitter.Instance.GetAxis(RewiredConsts.Action.Scroll) > 0.3f) // 0.3 most of the joysttickcs have a deadzone ranging from 0.1-0.3
        {
            _t = Mathf.Clamp01(_t + InputTransmitter.Instance.GetAxis(RewiredConsts.Action.Scroll) * directScrollDelta);
            _normalizedDesired.y = _t;
            _sr.normalizedPosition = _normalizedDesired;
        }

        // The mirror of the branch above: an axis of -0.5 lowers _t by 0.01 at the default delta.
        if (InputTransmitter.Instance.GetAxis(RewiredConsts.Action.Scroll) < -0.3f) // 0.3 most of the joysttickcs have a deadzone ranging from 0.1-0.3
        {
            _t = Mathf.Clamp01(_t - InputTransmitter.Instance.GetAxis(RewiredConsts.Action.Scroll) * -1 * directScrollDelta);
            _normalizedDesired.y = _t;
            _sr.normalizedPosition = _normalizedDesired;
        }
    }

    private void AddMouseScrollInput()
    {
        if (InputTransmitter.Instance.GetAxis(RewiredConsts.Action.Drag_Scroll_d_Wallet) > 0.1f)
        {
            // A step is itemsPerLine / totalItems of the range, e.g. 12 items at 3 per line move
            // 0.25 per action. With totalItems 0 the step is infinite, and the clamp sends _t
            // straight to 1 or 0.
            _t = Mathf.Clamp01(_t + (1 / ((float)totalItems / (float)itemsPerLine)));
            // The value goes only to the axes the ScrollRect scrolls; a disabled axis is set to 0.
            _normalizedDesired.y = _t * (!_sr.vertical ? 0 : 1);
            _normalizedDesired.x = _t * (!_sr.horizontal ? 0 : 1);
            _sr.normalizedPosition = _normalizedDesired;
        }

        if (InputTransmitter.Instance.GetAxis(RewiredConsts.Action.Drag_Scroll_u_Wallet) > 0.1f)
        {
            _t = Mathf.Clamp01(_t - (1 / ((float)totalItems / (float)itemsPerLine)));
            _normalizedDesired.y = _t * (!_sr.vertical ? 0 : 1);
            _normalizedDesired.x = _t * (!_sr.horizontal ? 0 : 1);
            _sr.normalizedPosition = _normalizedDesired;
        }
    }
}
