// Stand-in for Unity's physics (PhysX): box and sphere colliders, Rigidbody as state, raycasts and
// box overlaps with real geometry against the active colliders of the scene (boxes as oriented
// boxes in world space), and trigger messages (OnTriggerEnter/Stay/Exit) checked once a frame for
// pairs where one side has a Rigidbody, as Unity requires. Nothing moves by itself: no forces, no
// gravity, no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public class Collider : Component
    {
        bool on = true;
        public bool enabled { get => on; set { if (!value) Physics.Forget(this); on = value; } }
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
    }

    public class Rigidbody : Component
    {
        public bool useGravity { get; set; } = true;
    }

    public struct RaycastHit
    {
        internal Collider m_Collider;
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider => m_Collider;
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2, DefaultRaycastLayers = ~IgnoreRaycastLayer, AllLayers = ~0;
        public static bool queriesHitTriggers { get; set; } = true;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity,
            int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            var hits = Cast(ray, maxDistance, layerMask, queryTriggerInteraction);
            hitInfo = hits.FirstOrDefault();
            return hits.Count > 0;
        }

        /// <summary>Fills results nearest first; returns how many were written.</summary>
        public static int RaycastNonAlloc(Vector3 origin, Vector3 direction, RaycastHit[] results, float maxDistance = Mathf.Infinity,
            int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            // Unity's RaycastNonAlloc leaves the order of its results unspecified; this stub
            // always writes them nearest first, because Cast sorts by distance.
            var hits = Cast(new Ray(origin, direction), maxDistance, layerMask, queryTriggerInteraction);
            int n = Math.Min(hits.Count, results.Length);
            hits.CopyTo(0, results, 0, n);
            return n;
        }

        public static int OverlapBoxNonAlloc(Vector3 center, Vector3 halfExtents, Collider[] results, Quaternion orientation = default,
            int mask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            if (orientation.x == 0 && orientation.y == 0 && orientation.z == 0 && orientation.w == 0) orientation = Quaternion.identity;
            var box = new Shape(center, orientation, halfExtents);
            int n = 0;
            foreach (var c in Colliders(mask, queryTriggerInteraction))
                if (n < results.Length && Overlap(box, ShapeOf(c))) results[n++] = c;
            return n;
        }

        static IEnumerable<Collider> Colliders(int mask, QueryTriggerInteraction q)
            => Engine.Find(typeof(Collider), false).Cast<Collider>().Where(c => c.enabled && (mask & 1 << c.gameObject.layer) != 0
                && (!c.isTrigger || q == QueryTriggerInteraction.Collide || q == QueryTriggerInteraction.UseGlobal && queriesHitTriggers));

        static List<RaycastHit> Cast(Ray ray, float max, int mask, QueryTriggerInteraction q)
        {
            var hits = new List<RaycastHit>();
            foreach (var c in Colliders(mask, q))
                if (Hit(ShapeOf(c), ray, out float t, out Vector3 normal) && t <= max)
                    hits.Add(new RaycastHit { m_Collider = c, point = ray.GetPoint(t), normal = normal, distance = t });
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }

        /// <summary>A collider in world space: a sphere (r) or an oriented box (unit axes a, half sizes h).</summary>
        sealed class Shape
        {
            internal Vector3 c;
            internal readonly Vector3[] a = new Vector3[3];
            internal readonly float[] h = new float[3];
            internal float r = -1;
            internal Shape(Vector3 center, float radius) { c = center; r = radius; }
            internal Shape(Vector3 center, Quaternion rot, Vector3 half)
            {
                c = center;
                a[0] = rot * Vector3.right; a[1] = rot * Vector3.up; a[2] = rot * Vector3.forward;
                h[0] = Mathf.Abs(half.x); h[1] = Mathf.Abs(half.y); h[2] = Mathf.Abs(half.z);
            }
        }

        static Shape ShapeOf(Collider col)
        {
            var t = col.transform;
            var s = t.lossyScale;
            if (col is SphereCollider sc)
                return new Shape(t.TransformPoint(sc.center), sc.radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))));
            var b = (BoxCollider)col;
            return new Shape(t.TransformPoint(b.center), t.rotation, Vector3.Scale(b.size, s) * 0.5f);
        }

        /// <summary>Where the ray enters the shape; a ray starting inside hits nothing, as in Unity.</summary>
        static bool Hit(Shape s, Ray ray, out float t, out Vector3 normal)
        {
            t = 0; normal = default;
            var m = ray.origin - s.c;
            if (s.r >= 0)
            {
                float b = Vector3.Dot(m, ray.direction), cc = Vector3.Dot(m, m) - s.r * s.r, disc = b * b - cc;
                if (cc <= 0 || disc < 0 || (t = -b - Mathf.Sqrt(disc)) < 0) return false;
                normal = (ray.GetPoint(t) - s.c).normalized;
                return true;
            }
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float o = Vector3.Dot(m, s.a[i]), d = Vector3.Dot(ray.direction, s.a[i]);
                if (Mathf.Abs(d) < 1e-8f) { if (Mathf.Abs(o) > s.h[i]) return false; continue; }
                float t1 = (-s.h[i] - o) / d, t2 = (s.h[i] - o) / d;
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > tmin) { tmin = t1; normal = s.a[i] * (d > 0 ? -1f : 1f); }
                tmax = Mathf.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            t = tmin;
            return tmin > 0;
        }

        static bool Overlap(Shape p, Shape q)
        {
            if (p.r >= 0 && q.r >= 0) return (p.c - q.c).sqrMagnitude <= (p.r + q.r) * (p.r + q.r);
            if (p.r >= 0) (p, q) = (q, p);
            var d = q.c - p.c;
            if (q.r >= 0)
            {
                float dist2 = 0;
                for (int i = 0; i < 3; i++)
                {
                    float o = Vector3.Dot(d, p.a[i]), e = Mathf.Abs(o) - p.h[i];
                    if (e > 0) dist2 += e * e;
                }
                return dist2 <= q.r * q.r;
            }
            var axes = new List<Vector3>(p.a.Concat(q.a));
            foreach (var x in p.a) foreach (var y in q.a) axes.Add(Vector3.Cross(x, y));
            foreach (var l in axes)
            {
                if (l.sqrMagnitude < 1e-10f) continue;
                float rp = 0, rq = 0;
                for (int i = 0; i < 3; i++) { rp += p.h[i] * Mathf.Abs(Vector3.Dot(p.a[i], l)); rq += q.h[i] * Mathf.Abs(Vector3.Dot(q.a[i], l)); }
                if (Mathf.Abs(Vector3.Dot(d, l)) > rp + rq) return false;
            }
            return true;
        }

        // ---- trigger messages ----
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        internal static void Forget(Collider c) => contacts.RemoveWhere(p => ReferenceEquals(p.Item1, c) || ReferenceEquals(p.Item2, c));

        /// <summary>Run by the engine once a frame after FixedUpdate: sends the trigger messages to both sides
        /// (and to a Rigidbody's object when the collider sits on a child). A collider that is disabled,
        /// deactivated or destroyed inside a trigger leaves without OnTriggerExit, as in Unity.</summary>
        internal static void Step()
        {
            var all = Engine.Find(typeof(Collider), false).Cast<Collider>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider, Collider)>();
            foreach (var a in all)
                if (a.isTrigger)
                    foreach (var b in all)
                        if (b != a && (!b.isTrigger || a.GetInstanceID() < b.GetInstanceID()) && a.attachedRigidbody != b.attachedRigidbody
                            && Overlap(ShapeOf(a), ShapeOf(b)))
                            now.Add((a, b));
            var old = contacts;
            contacts = now;
            foreach (var p in old)
                if (!now.Contains(p) && all.Contains(p.Item1) && all.Contains(p.Item2)) Send(p, "OnTriggerExit");
            foreach (var p in now) Send(p, old.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
        }

        static void Send((Collider, Collider) pair, string message)
        {
            void To(Collider self, Collider other)
            {
                if (!self) return;
                self.gameObject.SendMessage(message, other);
                var body = self.attachedRigidbody;
                if (body && body.gameObject != self.gameObject) body.gameObject.SendMessage(message, other);
            }
            To(pair.Item1, pair.Item2);
            To(pair.Item2, pair.Item1);
        }
    }
}
