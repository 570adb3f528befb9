using UnityEngine;


public class LocalTeleporter : MonoBehaviour
{
    public static LocalTeleporter Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Sets the position directly and leaves rotation untouched.
    /// </summary>
    public void Teleport(GameObject obj, Vector3 point)
    {
        obj.transform.position = point;
    }
}
