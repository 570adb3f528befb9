using UnityEngine;

/// <summary>
/// Marks a scene object whose saveables the author changed, so SaveManager keeps them with the
/// room.
/// </summary>
public class SaveableMonoBehaviour : MonoBehaviour
{
    public bool isUserGenerated;
}
