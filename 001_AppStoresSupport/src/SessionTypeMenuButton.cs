/*
 * Records the chosen session type and resets the interaction mode; choosing multiplayer also
 * starts a Bolt client.
 */
using UnityEngine;
using UnityEngine.UI;
using Bolt;
using Og;

public class SessionTypeMenuButton : MonoBehaviour
{
    public SessionType sessionType;

	public void ShowPanel () {
        InteractablesSystem.ActiveMode = InteractablesSystem.InteractableMode.Default;
        GameManager.SessionType = sessionType;
        if (sessionType == SessionType.MultiPlayer) {
			BoltLauncher.StartClient (-1);
        }
	}
}
