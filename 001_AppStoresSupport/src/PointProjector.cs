/*
 * Stores the latest projected point; CommitTeleport moves the assigned object there via
 * LocalTeleporter, or to the origin if nothing was projected.
 */
using UnityEngine;


public class PointProjector : MonoBehaviour
{

    Vector3 projectedPoint;
    [SerializeField] GameObject teleportedObject = default;
    public void ProjectOn(Vector3 point)
    {
        projectedPoint = point;
    }

    public void CommitTeleport()
    {
        LocalTeleporter.Instance.Teleport(teleportedObject, projectedPoint);
    }
}
