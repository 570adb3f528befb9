/*
 * Scene-wide teleport helper: Awake stores the latest instance statically, and Teleport sets an
 * object's world position.
 */
using UnityEngine;


public class LocalTeleporter : MonoBehaviour
{
    public static LocalTeleporter Instance;

    void Awake()
    {
        Instance = this;
    }

    public void Teleport(GameObject teleportedObject, Vector3 point)
    {
        teleportedObject.transform.position = point;
    }
}
