// Stand-in for Photon Bolt's entities: BoltEntity, EntityBehaviour<TState> and NetworkTransform.
// A state (Bolt generates one class per state interface) is made at run time for any interface
// by a DispatchProxy that keeps property values by name; a SetX(..) method stores its last argument
// as X (SetAnimator fills Animator) and points a NetworkTransform argument at the given Transform.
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

    /// <summary>Makes this process the owner and attaches the entity's behaviours.</summary>
    internal void Attach()
    {
        isOwner = true;
        states = new Dictionary<Type, object>();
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
