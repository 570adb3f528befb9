// Stand-in for Dissonance voice and text chat: DissonanceComms with its text channel and the voice
// broadcast trigger keep their state; the Photon Bolt player tracker keeps the player's id in the
// player's Bolt state. There is no voice and no network transport: a text message goes to every
// DissonanceComms of this process, so local chat arrives as the other side would see it.
using System;
using UnityEngine;
using Dissonance.Networking;

namespace Dissonance
{
    public enum ChannelType { Player, Room }
    public enum CommTriggerTarget { Room, Player, Self }

    public class DissonanceComms : MonoBehaviour
    {
        /// <summary>The name that the next DissonanceComms to wake takes as its local player name.</summary>
        public static string LocalPlayerNameAtStart;

        string localName;
        /// <summary>Taken from LocalPlayerNameAtStart (or a new id) at Start or first use.</summary>
        public string LocalPlayerName
        {
            get => localName ??= LocalPlayerNameAtStart ?? Guid.NewGuid().ToString();
            set => localName = value;
        }
        public TextChat Text { get; }

        public DissonanceComms() { Text = new TextChat(this); }

        void Start() => _ = LocalPlayerName;
    }

    public sealed class TextChat
    {
        readonly DissonanceComms comms;
        internal TextChat(DissonanceComms comms) { this.comms = comms; }

        public event Action<TextMessage> MessageReceived;

        /// <summary>Sends a message to a room: every comms of this process receives it.</summary>
        public void Send(string roomName, string message) => Receive(comms.LocalPlayerName, roomName, message);

        /// <summary>A message from that sender to a room arrives at every comms of this process (a test
        /// sends one as another player).</summary>
        public static void Receive(string sender, string roomName, string message)
        {
            var msg = new TextMessage(sender, ChannelType.Room, roomName, message);
            foreach (var c in UnityEngine.Object.FindObjectsOfType<DissonanceComms>()) c.Text.MessageReceived?.Invoke(msg);
        }
    }

    public class VoiceBroadcastTrigger : MonoBehaviour
    {
        public CommTriggerTarget ChannelType { get; set; }
        public bool UseColliderTrigger { get; set; }
    }
}

namespace Dissonance.Networking
{
    public struct TextMessage
    {
        public string Sender { get; }
        public ChannelType RecipientType { get; }
        public string Recipient { get; }
        public string Message { get; }
        public TextMessage(string sender, ChannelType recipientType, string recipient, string message)
        {
            Sender = sender; RecipientType = recipientType; Recipient = recipient; Message = message;
        }
    }
}

namespace Dissonance.Integrations.PhotonBolt
{
    /// <summary>Tracks a networked player for Dissonance: on attach the owner writes the local
    /// player's name into the state through the accessors it is given; every player reads its id from there.</summary>
    public class BoltPlayer<TState> : Bolt.EntityBehaviour<TState>
    {
        public readonly string PlayerIdPropertyName;
        readonly Func<TState, string> getId;
        readonly Action<TState, string> setId;
        public string PlayerId { get; private set; }

        public BoltPlayer(string playerIdPropertyName, Func<TState, string> getId, Action<TState, string> setId)
        {
            PlayerIdPropertyName = playerIdPropertyName;
            this.getId = getId;
            this.setId = setId;
        }

        public override void Attached()
        {
            if (entity.isOwner) setId(state, FindObjectOfType<DissonanceComms>().LocalPlayerName);
            PlayerId = getId(state);
        }
    }
}
