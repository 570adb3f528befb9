// Stand-in for Unity's player loop: the life cycle in Unity's order (Awake, OnEnable, Start,
// FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy), coroutines, Invoke, Destroy at the end of
// the frame, Instantiate as a deep copy, scene loading and Time. The example drives it: Frame()
// runs one frame of a fixed time step. As in Unity, a plain task continuation runs on the thread
// pool; the loop runs only the tasks queued to its scheduler (Firebase's ContinueWithOnMainThread).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        /// <summary>
        /// Each frame lasts exactly FrameTime seconds whatever real time passes, so deltaTime stays
        /// constant unless timeScale changes.
        /// </summary>
        public static float deltaTime => Engine.FrameTime * timeScale;
        public static float unscaledDeltaTime => Engine.FrameTime;
        /// <summary>
        /// Follows the frames' fixed step, not the wall clock as in Unity.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
        public static int frameCount { get; internal set; }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction { internal Engine.Routine routine; }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        public event Action<AsyncOperation> completed;
        internal void Finish() { progress = 1f; isDone = true; completed?.Invoke(this); }
    }

    public static class Engine
    {
        /// <summary>Seconds of game time that one frame advances.</summary>
        public static float FrameTime = 1f / 30f;
        /// <summary>While true, new GameObjects are assets (prefabs): no life cycle, not in a scene.</summary>
        public static bool BuildingAssets;
        /// <summary>Creates the root objects of the named scene; false when the scene is unknown.</summary>
        public static Func<string, bool> SceneBuilder = _ => false;
        /// <summary>The scenes in build order, for loads by index.</summary>
        public static List<string> Scenes = new List<string>();
        public static bool QuitRequested;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> live = new List<Component>(), pendingStart = new List<Component>();
        static List<Component> deferred;
        static readonly List<(Object obj, float at)> toDestroy = new List<(Object, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<(string name, SceneManagement.LoadSceneMode mode, AsyncOperation op, int frame)> loads
            = new List<(string, SceneManagement.LoadSceneMode, AsyncOperation, int)>();
        internal static readonly MainScheduler scheduler = new MainScheduler();
        static Thread mainThread;

        /// <summary>Runs an action on the loop's thread, which becomes the main thread.</summary>
        public static void Run(Action action)
        {
            mainThread ??= Thread.CurrentThread;
            action();
        }

        /// <summary>Unity's check on its objects: off the main thread they throw (logged here, so it shows).</summary>
        internal static void MainThreadOnly(string member)
        {
            // Until Run first records a thread, every thread passes this check.
            if (mainThread == null || Thread.CurrentThread == mainThread) return;
            var e = new InvalidOperationException(member + " can only be called from the main thread.");
            Debug.LogException(e);
            throw e;
        }

        /// <summary>Loads the first scene.</summary>
        public static void Start(string firstScene) => Run(() => LoadNow(firstScene, SceneManagement.LoadSceneMode.Single));

        /// <summary>Runs one frame; input, if given, runs in its update phase, as the event system
        /// delivers a click or a key.</summary>
        public static void Frame(Action input = null)
        {
            Exception error = null;
            Run(() => FrameBody(() => { try { input?.Invoke(); } catch (Exception e) { error = e; } }));
            if (error != null) throw error;
        }

        static void FrameBody(Action input)
        {
            Time.frameCount++;
            Time.time += Time.deltaTime;
            Time.unscaledTime += FrameTime;
            StartPending();
            // As in Unity, a load lands in a frame after the one that asked for it, before that frame's
            // updates; the new scene's objects start in the same frame.
            foreach (var l in loads.ToArray())
            {
                if (l.frame == Time.frameCount) continue;
                // Progress climbs by 0.3 a frame up to 0.9 whatever the scene's size: from 0 it
                // reads 0.3, 0.6 and 0.9 in the next three frames, and the scene loads in the
                // frame after that if activation is allowed; in Unity progress follows the actual
                // loading.
                if (l.op != null && l.op.progress < 0.9f) { l.op.progress = Math.Min(0.9f, l.op.progress + 0.3f); continue; }
                if (l.op != null && !l.op.allowSceneActivation) continue;
                loads.Remove(l);
                LoadNow(l.name, l.mode);
                l.op?.Finish();
                StartPending();
            }
            // FixedUpdate and the physics step run exactly once per frame, even with timeScale at
            // zero, whereas Unity runs them as often as its fixed step fits into the frame, and
            // not at all while time is stopped.
            ForLive("FixedUpdate");
            Physics.Step();
            ForLive("Update");
            input();
            DrainTasks();
            foreach (var inv in invokes.ToArray())
            {
                if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
                if (Time.time < inv.at) continue;
                invokes.Remove(inv);
                Call(inv.owner, inv.method);
            }
            StepRoutines(false);
            ForLive("LateUpdate");
            StepRoutines(true);
            foreach (var d in toDestroy.ToArray())
                if (Time.time >= d.at) { toDestroy.Remove(d); DestroyNow(d.obj); }
            Input.EndFrame();
        }

        static void StartPending()
        {
            foreach (var c in pendingStart.ToArray())
                if (c.destroyed) pendingStart.Remove(c);
                else if (IsLive(c)) { pendingStart.Remove(c); c.started = true; StartRoutineIfAny(c, Call(c, "Start")); }
        }

        static void ForLive(string message)
        {
            foreach (var c in live.ToArray())
                if (c.live && !c.destroyed && c.started && HasMethod(c.GetType(), message)) Call(c, message);
        }

        internal static bool IsLive(Component c) => c is Behaviour b ? b.isActiveAndEnabled : c.gameObject.activeInHierarchy;

        static void DrainTasks()
        {
            while (scheduler.queue.TryDequeue(out var task)) scheduler.Execute(task);
        }

        internal sealed class MainScheduler : TaskScheduler
        {
            internal readonly ConcurrentQueue<Task> queue = new ConcurrentQueue<Task>();
            protected override void QueueTask(Task task) => queue.Enqueue(task);
            protected override bool TryExecuteTaskInline(Task task, bool previouslyQueued)
                => Thread.CurrentThread == mainThread && TryExecuteTask(task);
            protected override IEnumerable<Task> GetScheduledTasks() => queue.ToArray();
            internal void Execute(Task task)
            {
                TryExecuteTask(task);
                if (task.IsFaulted) Debug.LogException(task.Exception.InnerException);
            }
        }

        // ---- messages ----
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethod)
                    .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = m;
        }
        static bool HasMethod(Type type, string name) => FindMethod(type, name) != null;

        internal static object Call(object target, string name, object arg = null)
        {
            var m = FindMethod(target.GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        static void StartRoutineIfAny(Component c, object result)
        {
            if (result is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e);
        }

        // ---- life cycle ----
        internal static void Register(GameObject go) { if (!go.isAsset) objects.Add(go); }

        internal static void Added(Component c)
        {
            if (c.gameObject.isAsset) { deferred?.Add(c); return; }
            if (deferred != null) { deferred.Add(c); return; }
            Serializer.Fill(c, c.transform.root);
            if (c.gameObject.activeInHierarchy) Wake(c);
        }

        static void Wake(Component c)
        {
            if (c.destroyed) return;
            if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
            if (!c.destroyed && IsLive(c) && !c.live) Enable(c);
        }

        static void Enable(Component c)
        {
            c.live = true;
            live.Add(c);
            if (!c.started && !pendingStart.Contains(c)) pendingStart.Add(c);
            Call(c, "OnEnable");
        }

        static void Disable(Component c)
        {
            c.live = false;
            live.Remove(c);
            Call(c, "OnDisable");
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform.children.ToArray())
                foreach (var g in Tree(child.gameObject)) yield return g;
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            foreach (var g in Tree(go).ToArray())
                foreach (var c in g.components.ToArray())
                {
                    if (nowActive && g.activeInHierarchy) Wake(c);
                    else if (!nowActive && c.live && !g.activeInHierarchy)
                    {
                        Disable(c);
                        if (c is MonoBehaviour mb) StopCoroutines(mb, null);
                    }
                }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.gameObject == null || b.gameObject.isAsset || !b.awoken) return;
            if (IsLive(b) && !b.live) Enable(b);
            else if (!IsLive(b) && b.live) Disable(b);
        }

        /// <summary>Builds objects with their life cycle held back, then fills, wakes and enables them.</summary>
        internal static void Deferred(Action build)
        {
            var outer = deferred;
            var list = deferred = new List<Component>();
            try { build(); }
            finally
            {
                for (int i = 0; i < list.Count; i++) Serializer.Fill(list[i], list[i].transform.root);
                deferred = outer;
            }
            foreach (var c in list)
                if (!c.gameObject.isAsset && c.gameObject.activeInHierarchy) Wake(c);
        }

        /// <summary>Makes a prefab: an asset GameObject that build fills in; it is in no scene.</summary>
        public static GameObject Prefab(string name, Action<GameObject> build)
        {
            GameObject root = null;
            bool outer = BuildingAssets;
            BuildingAssets = true;
            try { Deferred(() => { root = new GameObject(name); build(root); }); }
            finally { BuildingAssets = outer; }
            return root;
        }

        // ---- destroy ----
        internal static void Destroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            toDestroy.Add((obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (var c in go.components.ToArray().Reverse()) DestroyComponent(c);
                go.transform.parent?.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.live) Disable(c);
            if (c.awoken) Call(c, "OnDestroy");
            c.destroyed = true;
            pendingStart.Remove(c);
            routines.RemoveAll(r => r.owner == c);
            invokes.RemoveAll(i => i.owner == c);
        }

        /// <summary>Every live object of a type in the loaded scenes, inactive ones included.</summary>
        public static IEnumerable<Object> FindAll(Type type) => Find(type, true);
        public static IEnumerable<GameObject> Roots() => objects.Where(g => g.transform.parent == null).ToArray();

        internal static IEnumerable<Object> Find(Type type, bool includeInactive)
        {
            foreach (var go in objects.ToArray())
            {
                if (go.destroyed || (!includeInactive && !go.activeInHierarchy)) continue;
                if (type == typeof(GameObject)) yield return go;
                else foreach (var c in go.components)
                        if (type.IsInstanceOfType(c) && !c.destroyed) yield return c;
            }
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original, Transform parent, bool worldStays, bool place = false,
            Vector3 position = default, Quaternion rotation = default)
        {
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                Serializer.Copy(so, copy, null);
                copy.name = so.name + "(Clone)";
                return copy;
            }
            var srcRoot = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject root = null;
            Deferred(() =>
            {
                bool outer = BuildingAssets;
                BuildingAssets = false;
                try { root = CopyTree(srcRoot, map); }
                finally { BuildingAssets = outer; }
                foreach (var pair in map.ToArray()) if (pair.Key is Component) Serializer.Copy(pair.Key, pair.Value, map);
                root.name = srcRoot.name + "(Clone)";
                if (place) { root.transform.position = position; root.transform.rotation = rotation; }
                if (parent != null) root.transform.SetParent(parent, worldStays);
                if (place && parent != null) { root.transform.position = position; root.transform.rotation = rotation; }
            });
            return original is GameObject ? root : map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            go.SetActive(src.activeSelf);
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (var c in src.components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
                deferred.Add(copy);
            }
            foreach (var child in src.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        // ---- scenes ----
        internal static void QueueLoad(string name, SceneManagement.LoadSceneMode mode, AsyncOperation op)
            => loads.Add((name, mode, op, Time.frameCount));

        static void LoadNow(string name, SceneManagement.LoadSceneMode mode)
        {
            if (mode == SceneManagement.LoadSceneMode.Single)
                foreach (var go in objects.ToArray())
                    if (go.transform.parent == null && !go.kept) DestroyNow(go);
            bool known = true;
            Deferred(() => known = SceneBuilder(name));
            if (!known) { Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not in the build settings"); return; }
            var scene = SceneManagement.SceneManager.Loaded(name);
            SceneManagement.SceneManager.RaiseLoaded(scene, mode);
        }

        // ---- coroutines ----
        internal sealed class Routine
        {
            internal MonoBehaviour owner;
            internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            internal object wait;
            internal float until;
            internal int lastFrame;
            internal bool done;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator e)
        {
            if (e == null) return null;
            var r = new Routine { owner = owner };
            r.stack.Push(e);
            var handle = new Coroutine { routine = r };
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return handle;
            }
            routines.Add(r);
            Step(r);
            return handle;
        }

        static void Step(Routine r)
        {
            r.lastFrame = Time.frameCount;
            while (true)
            {
                var top = r.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); moved = false; r.stack.Clear(); }
                if (!moved)
                {
                    if (r.stack.Count > 0) r.stack.Pop();
                    if (r.stack.Count == 0) { r.done = true; routines.Remove(r); return; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { r.stack.Push(nested); continue; }
                r.wait = y;
                if (y is WaitForSeconds ws) r.until = Time.time + ws.seconds;
                return;
            }
        }

        static bool Ready(Routine r)
        {
            switch (r.wait)
            {
                case WaitForSeconds _: return Time.time >= r.until;
                case Coroutine c: return c.routine.done;
                case AsyncOperation op: return op.isDone;
                case CustomYieldInstruction cy: return !cy.keepWaiting;
                // A yielded Task holds the coroutine until it completes; Unity treats an object it
                // doesn't recognise as a wait of one frame.
                case Task t: return t.IsCompleted;
                default: return true;
            }
        }

        static void StepRoutines(bool endOfFrame)
        {
            foreach (var r in routines.ToArray())
            {
                if (r.done || (r.wait is WaitForEndOfFrame) != endOfFrame) continue;
                if (!endOfFrame && r.lastFrame == Time.frameCount) continue;
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
                if (Ready(r)) Step(r);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, Coroutine handle)
        {
            foreach (var r in routines.ToArray())
                if (r.owner == owner && (handle == null || handle.routine == r))
                {
                    r.done = true;
                    routines.Remove(r);
                }
        }

        // ---- Invoke ----
        sealed class Invocation { internal MonoBehaviour owner; internal string method; internal float at; }

        internal static void Invoke(MonoBehaviour owner, string method, float time)
            => invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + time });
    }
}
