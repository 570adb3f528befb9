/*
 * Asks the database whether chat is on and, if it is, adds a self-channel voice broadcast trigger
 * driven by a collider, then turns the sphere collider off and on again.
 */
using Dissonance;
using UnityEngine;

public class ChatEnabler : MonoBehaviour {
    VoiceBroadcastTrigger _voiceBroadcastTrigger;

    void Awake() {
        DatabaseManager.Instance.ChatEnabled(chatEnabled => {
            if (chatEnabled) {
                _voiceBroadcastTrigger = gameObject.AddComponent<VoiceBroadcastTrigger>();
                _voiceBroadcastTrigger.ChannelType = CommTriggerTarget.Self;
                _voiceBroadcastTrigger.UseColliderTrigger = true;
                var collider = GetComponent<SphereCollider>();
                collider.enabled = false;
                collider.enabled = true;
            }
        });
    }
}
