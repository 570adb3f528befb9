using Rewired;
using UnityEngine;
using UnityEngine.UI;

public class ControllerIconSwitcher : MonoBehaviour
{
	public Pole axisContribution;

	private Image _controllerIconimage;
	private bool _initialized;

	[ActionIdProperty(typeof(RewiredConsts.Action))]
	public int buttonInput = -1;

	public void Awake()
	{
        // On mobile the object is deactivated, so no subscription or icon lookup ever happens
        // there.
        if(GameManager.IsMobilePlatform)
        {
            // do not do anything on mobile
            this.gameObject.SetActive(false);
            return;
        }
		Initialize();
	}

	private void Initialize()
	{
		// A buttonInput of -1 means no action is assigned. The component then stays uninitialized
		// and retries on each later call.
		if (_initialized || buttonInput == -1)
			return;
		_controllerIconimage = GetComponent<Image>();
		EventManager.StartListening (Events.ControllerChanged, OnControllerChange);
		_initialized = true;
		OnControllerChange();
	}

    public void OnEnable()
    {
        if (GameManager.IsMobilePlatform)
        {
            // do not do anything on mobile
            return;
        }
        Initialize();
        EventManager.StartListening (Events.ControllerChanged, OnControllerChange);   
        OnControllerChange();
    }

	public void OnDisable() {
        if (GameManager.IsMobilePlatform)
        {
            // do not do anything on mobile
            return;
        }
        EventManager.StopListening (Events.ControllerChanged, OnControllerChange);
	}

	public void OnDestroy() {
        if (GameManager.IsMobilePlatform)
        {
            // do not do anything on mobile
            return;
        }
        EventManager.StopListening (Events.ControllerChanged, OnControllerChange);
	}

    private void OnControllerChange()
    {
        
        // Lets UpdateIconImage work even if Awake has not initialized the component.
        if (!_initialized)
            Initialize();

        if (buttonInput == -1)
            return;
        
        Sprite icon = InputManager.Instance.GetActionSprite(buttonInput, axisContribution);
        // A missing sprite hides the image by zeroing its alpha while keeping the old sprite; a
        // found one shows it again.
        if(icon == null)
        {
            _controllerIconimage.color = new Color(1f,1f,1f,0f);
        }
        else
        {
            _controllerIconimage.sprite = icon;
            _controllerIconimage.color = Color.white;
        }
    }

    public void UpdateIconImage()
    {
        OnControllerChange();
    }
}
