using System.Collections.Generic;

/// <summary>
/// The editables of an entity as last built, which later copies of that entity take their settings
/// from (see RoomManager.RegisterFieldList).
/// </summary>
public class EditablesList
{
    public List<IEditable> fields;

    public EditablesList(IEditable[] editables)
    {
        fields = new List<IEditable>(editables);
    }
}
