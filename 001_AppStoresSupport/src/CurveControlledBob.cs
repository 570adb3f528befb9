using System;
using UnityEngine;

/// <summary>
/// Head bob for a camera: the bob curve, run over one stride, gives the sideways and vertical
/// offsets around the camera's rest position; the vertical one runs faster by the ratio.
/// </summary>
[Serializable]
public class CurveControlledBob
{
    public float HorizontalBobRange = 0.1f;
    public float VerticalBobRange = 0.4f;
    public AnimationCurve Bobcurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f),
                                                        new Keyframe(1f, 0f), new Keyframe(1.5f, -1f),
                                                        new Keyframe(2f, 0f));
    public float VerticaltoHorizontalRatio = 2f;

    private float _cyclePositionX;
    private float _cyclePositionY;
    private float _curveEnd;
    private Transform _camera;

    /// <summary>
    /// Safe to call every frame: the cycle restarts only for a new camera (e.g. after a scene
    /// load).
    /// </summary>
    public void Setup(Vector3 restPosition, Transform camera, float bobBaseInterval)
    {
        _curveEnd = Bobcurve.keys[Bobcurve.keys.Length - 1].time;
        if (_camera != camera)
        {
            _camera = camera;
            _cyclePositionX = 0;
            _cyclePositionY = 0;
        }
    }

    /// <summary>
    /// Returns the camera's x and y for this frame around the rest position and moves the cycle on
    /// by speed over the stride interval.
    /// </summary>
    public Vector2 DoHeadBob(Vector3 restPosition, float speed, float strideInterval)
    {
        float x = restPosition.x + Bobcurve.Evaluate(_cyclePositionX) * HorizontalBobRange;
        float y = restPosition.y + Bobcurve.Evaluate(_cyclePositionY) * VerticalBobRange;

        float step = speed * Time.deltaTime / strideInterval;
        _cyclePositionX = (_cyclePositionX + step) % _curveEnd;
        _cyclePositionY = (_cyclePositionY + step * VerticaltoHorizontalRatio) % _curveEnd;

        return new Vector2(x, y);
    }
}
