/*
 * On Awake, makes the assigned Rewired touch controller ignore mouse input while it is enabled.
 */
using UnityEngine;
using Rewired.ComponentControls;

public class DisableMouseInputOnTouchInputIfMobile : MonoBehaviour {

	[SerializeField]
	TouchController touchController;

	void Awake () {
        touchController.disableMouseInputWhenEnabled = true;
	}
}
