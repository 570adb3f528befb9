// Stand-in for Photon Bolt's global event listeners: MonoBehaviours whose virtual callbacks
// BoltNetwork (BoltNetwork.cs) raises on every active one.
using System;
using System.Collections.Generic;
using UdpKit;
using UnityEngine;

namespace BoltInternal
{
    public abstract class GlobalEventListenerBase : MonoBehaviour
    {
        public virtual void BoltStartBegin() { }
        public virtual void BoltStartDone() { }
        public virtual void BoltShutdownBegin() { }
        public virtual void SessionListUpdated(Dictionary<Guid, UdpSession> sessionList) { }
        public virtual void Connected(BoltConnection connection) { }
        public virtual void ConnectRefused(UdpEndPoint endpoint) { }
        public virtual void SceneLoadLocalDone(string scene) { }
    }
}

namespace Bolt
{
    public abstract class GlobalEventListener : BoltInternal.GlobalEventListenerBase { }
}
