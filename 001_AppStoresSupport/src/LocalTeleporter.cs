using UnityEngine;


public class LocalTeleporter : MonoBehaviour
{
    public static LocalTeleporter Instance;

    /// <summary>
    /// Sets the position directly and leaves rotation untouched.
    /// </summary>
    public void Teleport(GameObject obj, Vector3 point)
    {
        obj.transform.position = point;
    }
}
