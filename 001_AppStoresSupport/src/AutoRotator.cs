/*
 * Spins this object each frame by fixed per-axis degrees, so the rotation speed follows the frame
 * rate.
 */
using UnityEngine;

public class AutoRotator : MonoBehaviour
{
    [SerializeField]
    float xRotateSpeed, yRotateSpeed = 1, zRotateSpeed;
    Transform tr;
    private void Awake()
    {
        tr = transform;
    }

    void Update()
    {
        tr.Rotate(xRotateSpeed, yRotateSpeed, zRotateSpeed);
    }
}
