using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Marks an interactable object as Editable so that it could be displayed
/// and modified in MaterialPanel and EditPanel via ConfiguratorPanel helper.
/// Check the object fields for modifiable values and return them to the method
/// GetFields().
/// </summary>
public interface IEditable {
    List<EntityField> GetFields();

    int GetOrder { get; }
}
