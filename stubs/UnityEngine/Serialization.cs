// Stand-in for Unity's serialization: the fields that a scene or prefab would have filled
// (Fill), the copy that Instantiate makes (Copy), and JsonUtility over the same fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    internal static class Serializer
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Assembly stubs = typeof(Object).Assembly;

        /// <summary>The fields that Unity serializes: public or [SerializeField], not static, const or readonly.</summary>
        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            var seen = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(All | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType)
                        && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType))
                        seen.Add(f);
            return seen;
        }

        static bool Serializable(Type t)
        {
            // Element types are checked one level at a time, so a jagged array or a list of lists
            // passes here; Unity does not serialize such nested containers.
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsDefined(typeof(SerializableAttribute)) && !t.IsGenericTypeDefinition && !t.IsInterface)
                || (t.IsValueType && t.Namespace == "UnityEngine");
        }

        static bool Plain(Type t) => !t.IsValueType && !t.IsArray && t != typeof(string) && !typeof(Object).IsAssignableFrom(t)
            && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>));

        /// <summary>Fills the serialized fields still null, as a scene would have: a GameObject or engine
        /// component gets a child named after the field, a project component reuses one of its type under
        /// root or gets a child, a ScriptableObject or art asset gets a blank instance, arrays and lists
        /// are empty, strings are empty and serializable classes get an instance.</summary>
        internal static void Fill(object target, Transform root, int depth = 0)
        {
            if (target == null || depth > 6 || (target is Object o && o.GetType().Assembly == stubs)) return;
            foreach (var f in Fields(target.GetType()))
            {
                var value = f.GetValue(target);
                if (value != null) // a destroyed object stays: a missing reference, null to the code
                {
                    if (Plain(f.FieldType) && !(value is Object)) Fill(value, root, depth + 1);
                    continue;
                }
                var made = Make(f.FieldType, f.Name, target as Component, root, depth);
                if (made != null) f.SetValue(target, made);
            }
        }

        static object Make(Type t, string name, Component owner, Transform root, int depth)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (t.IsValueType) return null;
            if (!typeof(Object).IsAssignableFrom(t))
            {
                if (t.IsAbstract || t.GetConstructor(Type.EmptyTypes) == null && !t.IsGenericType) return null;
                var inst = Activator.CreateInstance(t, true);
                if (Plain(t)) Fill(inst, root, depth + 1);
                return inst;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(t))
                return t.IsAbstract ? null : ScriptableObject.CreateInstance(t);
            bool isGo = t == typeof(GameObject), isComponent = typeof(Component).IsAssignableFrom(t);
            if (!isGo && !isComponent)
                return t.IsAbstract || t.GetConstructor(All, null, Type.EmptyTypes, null) == null ? null : Activator.CreateInstance(t, true);
            if (owner == null)
            {
                if (t.IsAbstract) return null;
                var asset = Engine.Prefab(name, _ => { });
                return isGo ? asset : asset.AddComponent(t);
            }
            if (isComponent && t.Assembly != stubs && root != null)
            {
                var found = root.GetComponentsInChildren<Component>(true).FirstOrDefault(c => t.IsInstanceOfType(c) && c != owner);
                if (found != null) return found;
            }
            if (t.IsAbstract || t.IsInterface) return null;
            var child = new GameObject(name);
            child.isAsset = owner.gameObject.isAsset;
            child.transform.SetParent(owner.transform, false);
            if (isGo) return child;
            if (t == typeof(Transform) || t == typeof(RectTransform)) return child.transform;
            return child.AddComponent(t);
        }

        /// <summary>Copies an original's state into its clone, pointing references inside the copied
        /// hierarchy at the copies. Engine components copy all their state; project ones their
        /// serialized fields.</summary>
        internal static void Copy(object from, object to, Dictionary<Object, Object> map)
        {
            bool engine = from.GetType().Assembly == stubs;
            var fields = engine ? EngineFields(from.GetType()) : Fields(from.GetType());
            foreach (var f in fields) f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
        }

        static IEnumerable<FieldInfo> EngineFields(Type type)
        {
            for (var t = type; t != typeof(Component) && t != typeof(ScriptableObject) && t != null; t = t.BaseType)
                foreach (var f in t.GetFields(All | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType) && f.DeclaringType != typeof(Transform))
                        yield return f;
            if (typeof(Transform).IsAssignableFrom(type))
                foreach (var f in typeof(Transform).GetFields(All | BindingFlags.DeclaredOnly))
                    if (f.Name.Contains("local")) yield return f;
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map != null && map.TryGetValue(o, out var c) ? c : o;
                case string _: return v;
                case Events.UnityEvent e:
                    var calls = (Events.UnityEvent)Activator.CreateInstance(v.GetType(), true);
                    foreach (var call in e.persistent)
                        calls.persistent.Add(call.Target is Object target && map != null && map.TryGetValue(target, out var to) ? (Events.UnityAction)Delegate.CreateDelegate(typeof(Events.UnityAction), to, call.Method) : call);
                    return calls;
                // Events other than a UnityEvent come out of the copy with no persistent
                // listeners; Unity's Instantiate copies the persistent listeners of every
                // serialized UnityEvent.
                case Events.UnityEventBase _: return Activator.CreateInstance(v.GetType(), true);
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                    return arr;
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var item in l) list.Add(CopyValue(item, map, depth + 1));
                    return list;
            }
            var t = v.GetType();
            // Past depth 6 a serializable class instance is shared with the original instead of
            // copied; Unity's serializer copies nested classes by value down to a depth of 10.
            if (t.IsValueType || depth > 6 || !t.IsDefined(typeof(SerializableAttribute))) return v;
            var copy = Activator.CreateInstance(t, true);
            foreach (var f in t.GetFields(All)) if (!f.IsInitOnly) f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
            return copy;
        }

        // ---- JSON ----
        internal static JsonNode ToNode(object v, Type t)
        {
            // A null array, list or serializable class is written as JSON null here; Unity's
            // JsonUtility writes no null for these, giving an empty array or an object holding the
            // fields' default values.
            if (v == null) return t == typeof(string) ? JsonValue.Create("") : null;
            if (v is Object) return new JsonObject { ["instanceID"] = ((Object)v).GetInstanceID() };
            if (t.IsEnum) return JsonValue.Create(Convert.ToInt64(v));
            if (v is string || t.IsPrimitive) return JsonValue.Create(v);
            if (v is IList list)
            {
                var et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var arr = new JsonArray();
                foreach (var item in list) arr.Add(ToNode(item, et));
                return arr;
            }
            var obj = new JsonObject();
            foreach (var f in JsonFields(t)) obj[f.Name] = ToNode(f.GetValue(v), f.FieldType);
            return obj;
        }

        static IEnumerable<FieldInfo> JsonFields(Type t) => t.IsValueType && t.Namespace == "UnityEngine"
            ? t.GetFields(BindingFlags.Instance | BindingFlags.Public) : Fields(t);

        internal static object FromNode(JsonNode n, Type t, object into = null)
        {
            if (n == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return n.GetValueKind() == JsonValueKind.String ? n.GetValue<string>() : n.ToJsonString();
            if (t.IsEnum) return Enum.ToObject(t, n.GetValueKind() == JsonValueKind.String ? Enum.Parse(t, n.GetValue<string>()) : n.GetValue<long>());
            if (t == typeof(bool)) return n.GetValueKind() == JsonValueKind.True;
            if (t.IsPrimitive) return Convert.ChangeType(n.GetValue<JsonElement>().GetDouble(), t);
            // Project data names an asset by its Resources path, or writes a nested asset inline.
            if (typeof(Object).IsAssignableFrom(t) && into == null)
            {
                if (n.GetValueKind() == JsonValueKind.String) return Resources.Load(n.GetValue<string>());
                if (!typeof(ScriptableObject).IsAssignableFrom(t) || !(n is JsonObject)) return null;
                var asset = ScriptableObject.CreateInstance(t);
                return FromNode(n, t, asset);
            }
            if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
            {
                var et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var items = n.AsArray().Select(x => FromNode(x, et)).ToList();
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
                foreach (var item in items) list.Add(item);
                if (!t.IsArray) return list;
                var arr = Array.CreateInstance(et, list.Count);
                list.CopyTo(arr, 0);
                return arr;
            }
            var obj = into ?? (typeof(ScriptableObject).IsAssignableFrom(t) ? ScriptableObject.CreateInstance(t)
                : t.IsValueType || t.GetConstructor(All, null, Type.EmptyTypes, null) != null ? Activator.CreateInstance(t, true)
                : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t));
            if (n is JsonObject jo)
                foreach (var f in JsonFields(t))
                    if (jo.TryGetPropertyValue(f.Name, out var fn)) f.SetValue(obj, FromNode(fn, f.FieldType));
            return obj;
        }
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj, bool prettyPrint = false)
            => obj == null ? "" : Serializer.ToNode(obj, obj.GetType()).ToJsonString(new JsonSerializerOptions(JsonSerializerOptions.Default) { WriteIndented = prettyPrint });
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            // This stub lets a ScriptableObject through and builds one from the JSON; Unity's
            // FromJson refuses every UnityEngine.Object type, ScriptableObject included, and only
            // creates plain classes and structs.
            if (typeof(Object).IsAssignableFrom(type) && !typeof(ScriptableObject).IsAssignableFrom(type)) throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + "'.");
            return string.IsNullOrEmpty(json) ? null : Serializer.FromNode(JsonNode.Parse(json), type);
        }
    }
}
