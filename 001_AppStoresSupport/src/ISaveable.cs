using UnityEngine;

/// <summary>
/// An interface you should add to an interactable that is to be serialized in a DataModel.
/// </summary>
public interface ISaveable {


    void Initialize();


    DataModel SaveToDataModel();
    /// <summary>
    /// Loading takes a string while saving returns a DataModel, so each implementer parses its own
    /// data.
    /// </summary>
    void LoadFromDataModel(string data);
}
