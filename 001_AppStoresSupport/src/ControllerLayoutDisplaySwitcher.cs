/*
 * Shows one of the keyboard, PS4 or Xbox layout objects to match the active input, and switches
 * again on each controller-change event. Awake subscribes through a guarded Initialize, OnEnable
 * refreshes the display, and OnDisable and OnDestroy unsubscribe. A switch first hides all three
 * layouts and then shows the chosen one.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class ControllerLayoutDisplaySwitcher : MonoBehaviour
{
	[FormerlySerializedAs("PS4ControllerLayout")] public GameObject ps4ControllerLayout;
   [FormerlySerializedAs("XboxControllerLayout")]    public GameObject xboxControllerLayout;
   [FormerlySerializedAs("KeyboardControllerLayout")] public GameObject keyboardControllerLayout;
    public GameObject MobileControllerLayout;

	private bool _initialized;

	public void Awake()
	{
		Initialize();
	}

	public void UpdateIconImage()
	{
		OnControllerChange();
	}

	private void Initialize()
	{
		// The flag makes the subscription here happen once, however often Awake, OnEnable or an
		// event calls this.
		if (_initialized) return;
		EventManager.StartListening(Events.ControllerChanged, OnControllerChange);
		_initialized = true;
	}

	public void OnEnable()
	{
		Initialize();
		EventManager.StartListening(Events.ControllerChanged, OnControllerChange);

		OnControllerChange();
	}

	private void OnDisable()
	{
		EventManager.StopListening(Events.ControllerChanged, OnControllerChange);
	}

    private void OnDestroy()
    {
        EventManager.StopListening(Events.ControllerChanged, OnControllerChange);
    }

	private void OnControllerChange()
	{
		Initialize();
		// Hiding all three first keeps a previous layout from staying visible alongside the new
		// one.
		DisableAllLayouts();

		// Keyboard and mouse share one layout; any joystick type other than PS4 falls through to
		// the Xbox layout.
		if(InputManager.Instance.CurrentActiveControlModule == LastActiveControlModule.Keyboard
            || InputManager.Instance.CurrentActiveControlModule == LastActiveControlModule.Mouse)
		{            
			if(!keyboardControllerLayout.activeInHierarchy)
				keyboardControllerLayout.SetActive(true);
        }else if(InputManager.JoystickType == JoysticType.PS4Controller)
        {
            if(!ps4ControllerLayout.activeInHierarchy)
                ps4ControllerLayout.SetActive(true);
        }else
        {
            //XBox
            if(!xboxControllerLayout.activeInHierarchy)
                xboxControllerLayout.SetActive(true);
        }
	}

	void DisableAllLayouts()
	{
		if(keyboardControllerLayout.activeInHierarchy)
			keyboardControllerLayout.SetActive(false);
		if(ps4ControllerLayout.activeInHierarchy)
            ps4ControllerLayout.SetActive(false);
		if(xboxControllerLayout.activeInHierarchy)
            xboxControllerLayout.SetActive(false);
	}
}
