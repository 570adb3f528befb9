/*
 * Hides this object on awake unless project settings enable guest login.
 */
using UnityEngine;

public class GuestLoginToggle : MonoBehaviour
{
    void Awake()
    {
        if (!GameManager.ProjectSettings.enableGuestLogin)
            gameObject.SetActive(false);
    }
}
