/*
 * Sets up a Bolt player entity when it attaches: the transform and animator are bound to the
 * state, and root motion, PlayerManager and both IK components run only on the owner, while
 * proxies lose their VirtualController components. The owner publishes its character name as
 * PlayerId, and in multiplayer every other player's copy gets a name tag showing that id and a
 * flag.
 */
using UnityEngine;
using Bolt;
using RootMotion.FinalIK;
using Dissonance.Integrations.PhotonBolt.Demo.Scripts;

public class PlayerBehaviour : Bolt.EntityBehaviour<IPlayerState> {
    public override void Attached() {
        state.SetTransforms(state.Transform, transform);
        state.SetAnimator(GetComponent<Animator>());
        state.Animator.applyRootMotion = entity.isOwner;

        GetComponent<PlayerManager>().enabled = entity.isOwner;
        GetComponent<LookAtIK>().enabled = entity.isOwner;
        GetComponent<FullBodyBipedIK>().enabled = entity.isOwner;
        if (!entity.isOwner) {
            foreach (var controller in GetComponents<VirtualController>()) {
                Destroy(controller);
            }
        }

        if (entity.isOwner) {
            state.PlayerId = GameManager.CurrentCharacterName;
            GameManager.IsLoadingNewScene = false;
        }

        if (GameManager.SessionType == SessionType.MultiPlayer && !entity.isOwner) {
            NameTag nameTag = Instantiate(Resources.Load<NameTag>("NameTag"), transform, false);
            nameTag.SetName(state.PlayerId);
            nameTag.SetFlag(BoltPhotonInit.currentCountry);
        }
    }
}
