/*
 * Scales its GameObject between its starting scale and that scale times scaleMultiplier, using a
 * small state machine. Play starts a change from either rest state, and Pause always heads back to
 * the original. UpdateContent, called by the panel each frame, moves every axis by 0.01 ×
 * scaleSpeed until the x component passes the target, then snaps to it.
 */
using UnityEngine;

public class ScaleContent : PanelContent
{
#pragma warning disable 0649
    [SerializeField]
    private float scaleMultiplier;
#pragma warning restore 0649

    [SerializeField]
    private float scaleSpeed = 1f;
    private Transform objectTransform;
    private Vector3 originalScale;
    private State state = State.Original;

    public override bool IsPlaying
    {
        get
        {
            // Scaling up or down, and the scaled state it ends in, count as playing.
            return state == State.Scaled || state == State.ScalingUp || state == State.ScalingDown;
        }
    }

    private Vector3 ScaledTo { get { return originalScale * scaleMultiplier; } }

    private void Start()
    {
        objectTransform = transform;
        // Captured in Start, so the scale at that moment is the one that Pause and a second Play
        // return to.
        originalScale = objectTransform.localScale;
    }

    public override void UpdateContent()
    {
        if (state == State.ScalingUp)
        {
            ScaleUp();
        }
        else if (state == State.ScalingDown)
        {
            ScaleDown();
        }
        else if (state == State.ScalingBackToOriginal)
        {
            ScaleToOriginal();
        }
    }

    public override void Play()
    {
        // Play during any scaling state is ignored; from Scaled it starts the return instead.
        if (state == State.Original)
        {
            if (scaleMultiplier > 1f)
            {
                state = State.ScalingUp;
            }
            else if (scaleMultiplier < 1f)
            {
                state = State.ScalingDown;
            }
        }
        else if (state == State.Scaled)
        {
            state = State.ScalingBackToOriginal;
        }
    }

    public override void Pause()
    {
        state = State.ScalingBackToOriginal;
    }

    public override void Stop()
    {}

    private void ScaleUp()
    {
        // With scale 1, multiplier 1.5 and speed 1, x passes 1.5 after about 50 frames and is then
        // snapped to exactly 1.5.
        transform.localScale += new Vector3(0.01f, 0.01f, 0.01f) * scaleSpeed;

        if (transform.localScale.x > ScaledTo.x)
        {
            transform.localScale = ScaledTo;
            state = State.Scaled;
            isPlaying = false;
        }
    }

    private void ScaleDown()
    {
        transform.localScale -= new Vector3(0.01f, 0.01f, 0.01f) * scaleSpeed;

        if (transform.localScale.x < ScaledTo.x)
        {
            transform.localScale = ScaledTo;
            state = State.Scaled;
            isPlaying = false;
        }
    }

    private void ScaleToOriginal()
    {
        // Shrinks from a scaled-up size and grows from a scaled-down one, until it passes the
        // original.
        bool shrinking = transform.localScale.x > originalScale.x;
        transform.localScale += new Vector3(0.01f, 0.01f, 0.01f) * scaleSpeed * (shrinking ? -1f : 1f);

        // Finishes once x crosses the original in the direction of travel; when starting from the
        // original itself, as after Pause at rest, it grows one step and snaps straight back.
        if (shrinking == transform.localScale.x < originalScale.x)
        {
            transform.localScale = originalScale;
            state = State.Original;
            isPlaying = false;
        }
    }

    /// <summary>
    /// Scaled and Original are rest states; the other three advance once per UpdateContent.
    /// </summary>
    private enum State {
        Scaled,
        Original,
        ScalingUp,
        ScalingDown,
        ScalingBackToOriginal
    }
}
