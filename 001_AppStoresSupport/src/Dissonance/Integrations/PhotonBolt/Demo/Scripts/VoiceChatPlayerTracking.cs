/*
 * Lets Dissonance track Bolt players by giving the base class the player state's
 * DissonancePlayerId property name, a getter and a setter.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Dissonance.Integrations.PhotonBolt.Demo.Scripts 
{
    public class VoiceChatPlayerTracking : BoltPlayer<global::IPlayerState>
    {
        public VoiceChatPlayerTracking()
            : base("DissonancePlayerId",
                state => state.DissonancePlayerId,
                (state, id) => { state.DissonancePlayerId = id; })
        {
        }
    }
}
