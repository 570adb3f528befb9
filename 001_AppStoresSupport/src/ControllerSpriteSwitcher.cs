/*
 * Sets its Image to a sprite for the active input. The mobile sprite is applied first as a
 * default. Off mobile, the sprite then follows the control module: keyboard or mouse give the PC
 * sprite, and otherwise the joystick type picks the PS4 or Xbox sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControllerSpriteSwitcher : MonoBehaviour
{
    [SerializeField] Sprite ps4ControllerSprite;
    [SerializeField] Sprite xboxControllerSprite;
    [SerializeField] Sprite pcControllerSprite;
    [SerializeField] Sprite mobileControllerSprite;

    private Image imageComponent;

    void Awake()
    {
        Initialize();
    }

    void Initialize()
    {
        // Fetched before SetMobileSprite because every sprite setter writes through this Image.
        imageComponent = GetComponent<Image>();

        SetMobileSprite();

        // Mobile never subscribes, so it keeps the mobile sprite. Other platforms show the current
        // controller's sprite at once and follow each change.
        if (!GameManager.IsMobilePlatform)
        {
            EventManager.StartListening(Events.ControllerChanged, OnControllerChange);
            OnControllerChange();
        }
    }


    void OnDestroy()
    {
        EventManager.StopListening(Events.ControllerChanged, OnControllerChange);
    }
    void SetMobileSprite()
    {
        imageComponent.sprite = mobileControllerSprite;
    }

    void OnControllerChange()
    {
        if (IsUsingPcController())
        {
            SetSprite(pcControllerSprite);
        }
        else
        {
            SetControllerSprite();
        }
    }

    /// <summary>
    /// A joystick type that is neither PS4 nor Xbox leaves the sprite unchanged, so the previous
    /// sprite stays; at first this is the mobile one.
    /// </summary>
    private void SetControllerSprite()
    {
        if (IsUsingPS4Controller())
        {
            SetSprite(ps4ControllerSprite);
        }
        else if (IsUsingXboxController())
        {
            SetSprite(xboxControllerSprite);
        }
    }

    bool IsUsingPcController()
    {
        return InputManager.Instance.CurrentActiveControlModule == LastActiveControlModule.Keyboard
            || InputManager.Instance.CurrentActiveControlModule == LastActiveControlModule.Mouse;
    }
    bool IsUsingPS4Controller()
    {
        return InputManager.JoystickType == JoysticType.PS4Controller;
    }

    bool IsUsingXboxController()
    {
        return InputManager.JoystickType == JoysticType.XB1Controller;
    }

    void SetSprite(Sprite newSprite)
    {
        imageComponent.sprite = newSprite;
    }
}
