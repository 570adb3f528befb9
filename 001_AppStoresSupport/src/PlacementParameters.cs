/*
 * Mutable position and rotation pair that EntityPlacementHelper refills every frame for the
 * placement object.
 */
using UnityEngine;

public class PlacementParameters
{
    public Vector3 position;
    public Quaternion rotation;

    public PlacementParameters()
    {
    }

    public PlacementParameters(Vector3 pos, Quaternion rot)
    {
        this.position = pos;
        this.rotation = rot;
    }
}
