// Stand-in for Photon Bolt's entities: BoltEntity, EntityBehaviour<TState> and NetworkTransform.
// A state (Bolt generates one class per state interface) is made at run time for any interface
// by a DispatchProxy that keeps property values by name; a SetX(..) method stores its last argument
// as X (SetAnimator fills Animator) and points a NetworkTransform argument at the given Transform.
// An entity of another player's is a proxy: not owned, with a copy of the owner's state values.
using System;
using System.Collections.Generic;
using System.Reflection;
using Bolt;
using UnityEngine;

public class BoltEntity : MonoBehaviour
{
    Dictionary<Type, object> states;
    public bool isOwner { get; private set; }
    public bool isAttached => states != null;

    /// <summary>Attaches the entity's behaviours, owned by this process, or as a proxy of the owner's entity
    /// with a copy of its state values (what Bolt sends: not the owner's Unity objects).</summary>
    internal void Attach(BoltEntity owner = null)
    {
        isOwner = owner is null;
        states = new Dictionary<Type, object>();
        if (owner is not null) // a destroyed owner (the host left its scene) still holds its state
            foreach (var s in owner.states) states[s.Key] = ((StateProxy)s.Value).Copy(s.Key);
        foreach (var b in GetComponentsInChildren<EntityBehaviour>(true)) b.Attached();
    }

    public T GetState<T>()
    {
        if (!states.TryGetValue(typeof(T), out var s))
            states[typeof(T)] = s = DispatchProxy.Create(typeof(T), typeof(StateProxy));
        return (T)s;
    }
}

namespace Bolt
{
    public abstract class EntityBehaviour : MonoBehaviour
    {
        public BoltEntity entity => GetComponentInParent<BoltEntity>();
        public virtual void Attached() { }
    }

    public abstract class EntityBehaviour<TState> : EntityBehaviour
    {
        public TState state => entity.GetState<TState>();
    }

    public class NetworkTransform
    {
        public Transform Simulate { get; internal set; }
    }

    internal class StateProxy : DispatchProxy
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        internal object Copy(Type state)
        {
            var copy = (StateProxy)Create(state, typeof(StateProxy));
            foreach (var v in values)
                if (!(v.Value is NetworkTransform || v.Value is UnityEngine.Object)) copy.values[v.Key] = v.Value;
            return copy;
        }

        protected override object Invoke(MethodInfo method, object[] args)
        {
            var name = method.Name;
            if (name.StartsWith("get_"))
            {
                name = name.Substring(4);
                if (!values.TryGetValue(name, out var v))
                    values[name] = v = method.ReturnType == typeof(NetworkTransform) ? new NetworkTransform()
                        : method.ReturnType.IsValueType ? Activator.CreateInstance(method.ReturnType) : null;
                return v;
            }
            if (name.StartsWith("set_")) values[name.Substring(4)] = args[0];
            else if (name.StartsWith("Set") && args.Length > 0)
            {
                values[name.Substring(3)] = args[args.Length - 1];
                if (args[0] is NetworkTransform nt && args[args.Length - 1] is Transform t) nt.Simulate = t;
            }
            return method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;
        }
    }
}
