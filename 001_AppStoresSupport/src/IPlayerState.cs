using Bolt;
using UnityEngine;

/// <summary>
/// A player's networked state, as Bolt generates it from the project's PlayerState asset: the
/// synced transform and animator, the player's name and the player's voice chat id.
/// </summary>
public interface IPlayerState
{
    NetworkTransform Transform { get; }
    Animator Animator { get; }
    string PlayerId { get; set; }
    string DissonancePlayerId { get; set; }

    /// <summary>
    /// Syncs the networked transform from the given one.
    /// </summary>
    void SetTransforms(NetworkTransform networkTransform, Transform simulate);

    void SetAnimator(Animator animator);
}
