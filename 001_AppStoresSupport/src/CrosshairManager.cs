/*
 * Subscribes to CamManager's mode changes in Start. It shows the drone crosshair only when the new
 * mode is exactly DroneCam, and the walking crosshair for every other mode.
 */
using UnityEngine;

public class CrosshairManager : MonoBehaviour
{
    [SerializeField]
    private CrosshairUi walkingCross, droneCross;

    void Start()
    {
        CamManager.Instance.ModeChanged += changeCrosshair;
    }

    void changeCrosshair(CamMode camMode)
    {
        if(camMode.GetType() == typeof(DroneCam))
        {
            droneCross.Show();
            walkingCross.Hide();
        }
        else
        {
            walkingCross.Show();
            droneCross.Hide();
        }
    }
} 
