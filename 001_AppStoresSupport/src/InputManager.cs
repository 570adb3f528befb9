/*
 * Turns configured button presses into named UnityEvents that other code subscribes to by key, and
 * skips them while typing mode is on. It also works out whether keyboard, mouse or joystick was
 * used last and picks matching prompt sprites. The component is a singleton found lazily in the
 * scene. The first read of Instance runs Init, which starts a coroutine that polls Rewired every
 * half real second and broadcasts controller-change events through EventManager. GetActionSprite
 * uses the detected module and joystick family to choose an icon: keyboard and mouse icons come
 * from Rewired element maps, and controller icons come from serialized binding tables, with PS4
 * icons mapped from Xbox key names. A separate cooldown flag, set from outside through
 * ButtonCooldown, clears itself after 0.1 seconds of unscaled time.
 */
using System.Collections;
using System.Collections.Generic;
using Rewired;
using Rewired.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SocialPlatforms;

public class InputManager : MonoBehaviour
{
    #region Private Fields
    /// <summary>
    /// Cooldown length in seconds; it is counted with unscaled delta time, so it still runs out
    /// when Time.timeScale is zero.
    /// </summary>
    private float _coolingTime = 0.1f;
    /// <summary>
    /// Request flag that callers set; _buttonCoolingDown marks a running countdown, so setting the
    /// request again mid-count does not reset the timer.
    /// </summary>
    private bool _buttonCooldown;
    private bool _buttonCoolingDown;
    private float _coolingTimer;
    private float _mouseSensitivity = 1f;
    /// <summary>
    /// Null unless the last active controller is a joystick; written only by GetLatestController.
    /// </summary>
    public static JoysticType? JoystickType;
    private LastActiveControlModule _currentActiveControlModule; 
    private LastActiveControlModule _lastActiveControlModule;

    [SerializeField]
    private string[] DesiredKeys;
    bool isInTypingMode;

    #endregion

    #region Properties
    public bool ButtonCooldown { get => _buttonCooldown; set => _buttonCooldown = value; }
    public LastActiveControlModule CurrentActiveControlModule { get => _currentActiveControlModule; }

    #endregion
    /// <summary>
    /// One UnityEvent per key holds all listeners for that key; it is created in Init.
    /// </summary>
    private Dictionary<string, UnityEvent> eventDictionary;

    private static InputManager inputManager;
    private bool initialized = false;
    public static InputManager Instance
    {
        get
        {
            // Unity's overloaded null check also treats a destroyed instance as missing. When no
            // InputManager exists in the scene, Instance returns null.
            if (!inputManager)
            {
                inputManager = FindObjectOfType(typeof(InputManager)) as InputManager;
                if (inputManager != null)
                {
                    inputManager.Init();
                }
            }
            return inputManager;
        }
    }

    void Init()
    {
        // The guard makes repeat calls harmless, for example when the instance is found again
        // after being destroyed and recreated.
        if (initialized)
            return;

        if (eventDictionary == null)
        {
            eventDictionary = new Dictionary<string, UnityEvent>();
        }

        // Control detection starts only here, so it begins once something first reads Instance.
        StartCoroutine(UpdateCurrentControl());
        initialized = true;

    }

    /// <summary>
    /// The first listener for a key creates its event, and later listeners join the same event.
    /// Going through Instance may trigger the scene search and Init.
    /// </summary>
    public static void StartListening(string keyName, UnityAction listener)
    {
        UnityEvent thisEvent = null;
        if (Instance.eventDictionary.TryGetValue(keyName, out thisEvent))
        {
            thisEvent.AddListener(listener);
        }
        else
        {
            thisEvent = new UnityEvent();
            thisEvent.AddListener(listener);
            Instance.eventDictionary.Add(keyName, thisEvent);
        }
    }

    public static void StopListening(string keyName, UnityAction listener)
    {
        // Checks the cached field rather than Instance, so removing a listener never searches the
        // scene or initializes a manager.
        if (inputManager == null) return;
        UnityEvent thisEvent = null;
        if (Instance.eventDictionary.TryGetValue(keyName, out thisEvent))
        {
            thisEvent.RemoveListener(listener);
        }
    }
    /// <summary>
    /// Keys that have no listeners are ignored.
    /// </summary>
    public static void Trigger(string keyName)
    {
        UnityEvent thisEvent = null;
        if (Instance.eventDictionary.TryGetValue(keyName, out thisEvent))
        {
            thisEvent.Invoke();
        }
    }

    private void OnEnable()
    {
        // Typing events toggle isInTypingMode; OnDisable removes the same two handlers.
        EventManager.StartListening(Events.TypingStarted, EnterTypingMode);
        EventManager.StartListening(Events.TypingEnded, ExitTypingMode);
    }
    private void OnDisable()
    {
        EventManager.StopListening(Events.TypingStarted, EnterTypingMode);
        EventManager.StopListening(Events.TypingEnded, ExitTypingMode);
    }

    private void EnterTypingMode()
    {
        isInTypingMode = true;
    }
    private void ExitTypingMode()
    {
        isInTypingMode = false;
    }


    private void Update()
    {
        // Input is read before the cooldown advances within the same frame.
        HandleInput();
        HandleButtonPressCoolDown();
    }

    private void HandleButtonPressCoolDown()
    {
        // At 60 fps each frame adds about 0.0167, so the timer nears 0.1 after about six frames,
        // and a following frame clears both flags.
        if (_buttonCooldown && !_buttonCoolingDown)
        {
            _buttonCoolingDown = true;
            _coolingTimer = 0;
        }

        if (_buttonCoolingDown)
        {
            if (_coolingTimer < _coolingTime)
            {
                _coolingTimer += Time.unscaledDeltaTime;
            }
            else
            {
                _coolingTimer = 0f;
                _buttonCooldown = false;
                _buttonCoolingDown = false;
            }
        }
    }

    private void HandleInput()
    {
        // Button polling is skipped while typing, so keystrokes in a text field do not fire button
        // events.
        if (IsReceivingUiKeyboardCalls())
        {
            ReadKeyBoardInput();
        }
    }

    private void ReadKeyBoardInput()
    {
        foreach (var buttonName in DesiredKeys)
        {
            // GetButtonDown is true only on the frame the button goes down, so holding a button
            // triggers once.
            if (Input.GetButtonDown(buttonName))
            {
                InputManager.Trigger(buttonName);
            }
        }
    }

    public bool IsReceivingUiKeyboardCalls()
    {
        return !isInTypingMode;
    }

    public static void SetMouseSensitivity(float sensitivity)
    {
        Instance._mouseSensitivity = sensitivity;
    }

    #region Managing Controls
    private IEnumerator UpdateCurrentControl()
    {
        // The cursor is confined again on every pass, and the loop ends when Application.isPlaying
        // becomes false.
        while (Application.isPlaying)
        {
            Cursor.lockState = CursorLockMode.Confined;
            yield return StartCoroutine(WaitForRealSeconds(0.5f));
            SetCurrentControlModule();
        }
    }

    /// <summary>
    /// Uses realtimeSinceStartup, so timeScale does not stretch the wait. Started at 10.0 with 0.5,
    /// it resumes on the first frame at or after 10.5.
    /// </summary>
    public static IEnumerator WaitForRealSeconds(float delay)
    {
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + delay)
        {
            yield return null;
        }
    }

    private void SetCurrentControlModule()
    {
        var latestController = GetLatestController();
        // Acts only on a change. Keyboard to Mouse fires only ControllerChanged; Mouse to
        // Controller, or Controller to Keyboard, also fires UpdateControllerBasedUi.
        if (_currentActiveControlModule != latestController)
        {
            _lastActiveControlModule = _currentActiveControlModule;
            _currentActiveControlModule = latestController;
            if (_lastActiveControlModule == LastActiveControlModule.Controller || _currentActiveControlModule == LastActiveControlModule.Controller)
            { 
                EventManager.Trigger(Events.UpdateControllerBasedUi);
            }
            EventManager.Trigger(Events.ControllerChanged);
        }
    }

    private LastActiveControlModule GetLatestController()
    {
        if (ReInput.controllers.GetLastActiveController() == null)
        {
            // No device has been used yet, so the current module is kept; it starts at the enum's
            // default value.
            return _currentActiveControlModule;
        }

        var controllerType = ReInput.controllers.GetLastActiveController().type;

        switch (controllerType)
        {
            case ControllerType.Keyboard:
                JoystickType = null;
                return LastActiveControlModule.Keyboard;
            case ControllerType.Mouse:
                JoystickType = null;
                return LastActiveControlModule.Mouse;
            case ControllerType.Joystick:
                var controllerName = ReInput.controllers.GetLastActiveController().name;
                // A joystick name containing "Sony" selects PS4 icons; any other joystick is
                // treated as Xbox.
                JoystickType = controllerName.Contains("Sony") ? JoysticType.PS4Controller : JoysticType.XB1Controller;

                return LastActiveControlModule.Controller;
        }

        // Any other controller type falls back to Mouse and clears the joystick family.
        JoystickType = null;
        return LastActiveControlModule.Mouse;
    }

    #endregion
    #region Icon Bindings

    /// <summary>
    /// Serialized icon tables are searched linearly, and the first matching entry wins.
    /// </summary>
    public IconBinding[] iconBindings;
    public KeyboardIcon[] keyboardSprites;
    public Xbox1Icon[] XBoxSprites;
    public PS4Icon[] PS4Sprites;
    public Sprite emptyBindingIcon;


    private IconBinding _iconBinding;

    /// <summary>
    /// For keyboard or mouse, the keyboard map for the given pole is tried before the mouse map.
    /// GetKeyboardIcon returns emptyBindingIcon rather than null, so once a keyboard element
    /// matches, the mouse map is not consulted. For a controller, the sprite comes from
    /// iconBindings keyed by action id, not from Rewired's joystick maps.
    /// </summary>
    public Sprite GetActionSprite(int actionId, Pole pole)
    {
        if (_currentActiveControlModule == LastActiveControlModule.Keyboard || _currentActiveControlModule == LastActiveControlModule.Mouse)
        {
            _controllerSprite =  GetKeyboardSprite(actionId, pole);
            if (_controllerSprite != null)
            {
                return _controllerSprite;
            }
            _controllerSprite = GetMouseSprite(actionId);

            if (_controllerSprite != null)
            {
                return _controllerSprite;
            }
        }
        else
        {
            _iconBinding = GetControllerIconBinding(actionId);

            if (_iconBinding == null)
            {
                Debug.LogError("Empty Binding " + actionId);
                return emptyBindingIcon;
            }

            _controllerSprite = GetControllerSprite();

            if (_controllerSprite != null)
            {
                return _controllerSprite;
            }
        }

        return emptyBindingIcon;
    }

    /// <summary>
    /// Returns null when no binding has this action id; GetActionSprite logs that and returns
    /// emptyBindingIcon.
    /// </summary>
    private IconBinding GetControllerIconBinding(int actionId)
    {
        for (int i = 0; i < iconBindings.Length; i++)
        {
            if (iconBindings[i].buttonInput == actionId)
            {
                return iconBindings[i];
            }
        }
        return null;
    }

    /// <summary>
    /// These two fields act as scratch values shared by the lookup methods and are overwritten on
    /// each call.
    /// </summary>
    private IEnumerable<ActionElementMap> _actionElementMaps;
    private Sprite _controllerSprite;

    private Sprite GetKeyboardSprite(int actionId, Pole pole)
    {
        _actionElementMaps = InputTransmitter.Controllers.maps.ElementMapsWithAction(ControllerType.Keyboard, actionId, false);

        foreach (var aem in _actionElementMaps)
        {
            // The pole selects which side of an axis action to show, so the positive and negative
            // directions of one axis can return different keys.
            if (aem.axisContribution == pole)
            {
                return GetKeyboardIcon(aem.keyCode);
            }
        }

        return null;
    }

    private Sprite GetMouseSprite(int actionId)
    {
        _actionElementMaps = InputTransmitter.Controllers.maps.ElementMapsWithAction(ControllerType.Mouse, actionId, false);

        // Only the first element map is used, because every branch returns. Mouse axes reuse the
        // AltGr entry in keyboardSprites as their icon.
        foreach (var aem in _actionElementMaps)
        {
            if (aem.elementIdentifierName == "Left Mouse Button")
            {
                return GetKeyboardIcon(KeyCode.Mouse0);
            }
            else if (aem.elementIdentifierName == "Right Mouse Button")
            {
                return GetKeyboardIcon(KeyCode.Mouse1);
            }
            else if (aem.elementIdentifierName == "Mouse Horizontal" || aem.elementIdentifierName == "Mouse Vertical")
            {
                return GetKeyboardIcon(KeyCode.AltGr);
            }
            else
            {
                return GetKeyboardIcon(aem.keyCode);
            }
        }

        return null;
    }

    private Sprite GetControllerSprite()
    {
        // For Xbox the binding is used as is. For PS4, or when JoystickType is null, face,
        // shoulder, trigger and menu keys are renamed to their PS4 equivalents, and the remaining
        // keys fall back to the Xbox icon.
        if (JoystickType == JoysticType.XB1Controller)
        {
            return GetXb1Icon(_iconBinding.xBoxControllerKeys);
        }

        switch (_iconBinding.xBoxControllerKeys)
        {
            case XBoxControllerKeys.B:
                return GetPs4Icon(PS4ControllerKeys.Circle);
            case XBoxControllerKeys.Y:
                return GetPs4Icon(PS4ControllerKeys.Triangle);
            case XBoxControllerKeys.X:
                return GetPs4Icon(PS4ControllerKeys.Square);
            case XBoxControllerKeys.A:
                return GetPs4Icon(PS4ControllerKeys.Cross);
            case XBoxControllerKeys.Start:
                return GetPs4Icon(PS4ControllerKeys.Options);
            case XBoxControllerKeys.Options:
                return GetPs4Icon(PS4ControllerKeys.Share);
            case XBoxControllerKeys.RTrigger:
                return GetPs4Icon(PS4ControllerKeys.R2);
            case XBoxControllerKeys.LTrigger:
                return GetPs4Icon(PS4ControllerKeys.L2);
            case XBoxControllerKeys.RShoulder:
                return GetPs4Icon(PS4ControllerKeys.R1);
            case XBoxControllerKeys.LShoulder:
                return GetPs4Icon(PS4ControllerKeys.L1);
        }

        return GetXb1Icon(_iconBinding.xBoxControllerKeys);
    }

    /// <summary>
    /// A missing key yields emptyBindingIcon, while the PS4 and Xbox lookups below return null, and
    /// GetActionSprite turns that null into emptyBindingIcon.
    /// </summary>
    private Sprite GetKeyboardIcon(KeyCode keyboardKey)
    {
        for (var i = 0; i < keyboardSprites.Length; i++)
        {
            if (keyboardSprites[i].keyboardKey == keyboardKey)
            {
                return keyboardSprites[i].sprite;
            }
        }

        return emptyBindingIcon;
    }

    private Sprite GetPs4Icon(PS4ControllerKeys pS4ControllerKey)
    {
        for (var i = 0; i < PS4Sprites.Length; i++)
        {
            if (PS4Sprites[i].PS4Key == pS4ControllerKey)
            {
                return PS4Sprites[i].sprite;
            }
        }

        return null;
    }

    private Sprite GetXb1Icon(XBoxControllerKeys xBoxControllerKey)
    {
        for (var i = 0; i < XBoxSprites.Length; i++)
        {
            if (XBoxSprites[i].XBoxKey == xBoxControllerKey)
            {
                return XBoxSprites[i].sprite;
            }
        }

        return null;
    }

    #endregion
}
