/*
 * Serializable InfoPanel3D settings: facing, opening speed, offset from the trigger, and whether
 * input switches to the panel.
 */
using System;
using UnityEngine;


[Serializable]
public class InfoPanelOptions
{

    public bool RotatePanelOnlyOnY;
    [Range(.5f, 2f)]
    public float OpeningSpeed = 1;
    public Vector3 PositionAwayFromTrigger = new Vector3(0, 1f, 0);
    public bool TakePlayerControls = true;
}
