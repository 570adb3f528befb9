using System;

/// <summary>
/// Base of the state that an ISaveable writes with JsonUtility; each one keeps its own fields.
/// </summary>
[Serializable]
public class DataModel
{
}
