/// <summary>
/// Reads material-editing input into public flags under the Character or Drone schemes. Open,
/// cancel, apply and toggle use the press query GetButtonDown, while MassEditMaterial uses
/// GetButton.
/// </summary>
public class MaterialBuildController : VirtualController
{
    public bool OpenMaterialPressed;

    public bool Cancel;

    public bool Apply;

    public bool MassEditMaterial;

    public bool ToggleMassEdit;


    internal override void SetAllowedSchemes()
    {
        AllowedSchemes.Add(ControllerScheme.Character);
        AllowedSchemes.Add(ControllerScheme.Drone);
    }


    internal override void ReadInput()
    {
        OpenMaterialPressed = input.GetButtonDown(RewiredConsts.Action.OpenMaterialActions);
        Cancel = GetCancelPressed();
        Apply = input.GetButtonDown(RewiredConsts.Action.ApplyMaterial);
        MassEditMaterial = input.GetButton(RewiredConsts.Action.MassEditMaterials);
        ToggleMassEdit = input.GetButtonDown(RewiredConsts.Action.OpenMassEditMaterial);
    }



    /// <summary>
    /// Only OpenMaterialPressed is cleared here; Cancel, Apply, MassEditMaterial and ToggleMassEdit
    /// keep whatever values were last read.
    /// </summary>
    internal override void ShutOffController()
    {
        OpenMaterialPressed = false;
    }


    /// <summary>
    /// True when either the generic UI cancel action or the material-specific cancel action is
    /// pressed.
    /// </summary>
    private bool GetCancelPressed()
    {
        return input.GetButtonDown(RewiredConsts.Action.UI_Cancel) || input.GetButtonDown(RewiredConsts.Action.CancelMaterial);
    }

}
