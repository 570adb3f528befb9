/*
 * Serializable flags choosing how content starts and stops: autoplay, collider, looking or
 * interacting.
 */
using System;

[Serializable]
public class ContentControlsOptions {

    public bool AutoPlay, PlayByEnteringCollider, StopByExitingCollider,
                PlayByLooking, StopByLookingAway, PlayByInteracting;
}
