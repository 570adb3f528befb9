/*
 * Shows its GameObject only while the input scheme is Drone. It subscribes to the transmitter's
 * scheme-change event in Awake, applies the current scheme at once, and unsubscribes on destroy.
 */
using UnityEngine;



public class DroneRiseFallButton : MonoBehaviour
{


    private void Awake()
    {
        InputTransmitter.Instance.OnSchemeChanged += HideOrShow;

        HideOrShow(InputTransmitter.Instance.GetCurrentScheme());
    }

    private void OnDestroy()
    {
        // The transmitter may already be gone during teardown, so this check skips the unsubscribe
        // then.
        if (InputTransmitter.Instance)
        {
            InputTransmitter.Instance.OnSchemeChanged -= HideOrShow;
        }
    }

    private void HideOrShow(ControllerScheme scheme)
    {
        if (scheme == ControllerScheme.Drone)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
