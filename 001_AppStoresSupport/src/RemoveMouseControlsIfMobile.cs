/*
 * On Start, disables the Default mouse map of the Rewired player at index 1 in AllPlayers.
 */
using Rewired;
using UnityEngine;

public class RemoveMouseControlsIfMobile : MonoBehaviour
{
    void Start()
    {
        ReInput.players.AllPlayers[1].controllers.maps.GetMap(ControllerType.Mouse, 0, "Default", "Default").enabled = false;
    }
}
