/*
 * Building-scheme controller with four public input flags; its ReadInput and ShutOffController
 * bodies are empty, so nothing here sets or clears those flags.
 */
using UnityEngine;

public class BuildingController : VirtualController
{
    public bool PlaceBuild;

    public bool RotateBuild_Positive;

    public bool RotateBuild_Nagitive;

    public bool CancelBuild;




    internal override void SetAllowedSchemes()
    {
        AllowedSchemes.Add(ControllerScheme.Building);
    }


    internal override void ReadInput()
    {
       
    }

    internal override void ShutOffController()
    {
    }
}
