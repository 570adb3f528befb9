// Stands in for the Firebase Realtime Database client (Firebase.Database): one JSON tree in memory,
// loaded from and written back to a JSON file when FirebaseDatabase.StorePath names one; references,
// queries and listeners as the game uses them. Every call completes at once.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using static Firebase.Database.FirebaseDatabase;

namespace Firebase.Database;

public class FirebaseDatabase
{
    public static FirebaseDatabase DefaultInstance { get; } = new FirebaseDatabase();
    static string storePath;
    internal readonly object Gate = new object();
    Dictionary<string, object> data = new Dictionary<string, object>();
    // Kind: 1 ChildAdded, 2 ChildChanged, 3 ChildRemoved.
    readonly List<(Query Q, int Kind, Delegate H)> listeners = new List<(Query, int, Delegate)>();

    /// <summary>The JSON file that keeps the tree. Setting it reloads the tree from the file (empty
    /// when there is none); each change is written back to it.</summary>
    public static string StorePath
    {
        get => storePath;
        set
        {
            lock (DefaultInstance.Gate)
            {
                storePath = value;
                DefaultInstance.data = (value != null && File.Exists(value) ? FromJson(JsonDocument.Parse(File.ReadAllText(value)).RootElement) : null)
                    as Dictionary<string, object> ?? new Dictionary<string, object>();
            }
        }
    }

    public DatabaseReference RootReference => new DatabaseReference(new string[0]);
    public DatabaseReference GetReference(string path) => RootReference.Child(path);

    internal static string[] Split(string path) => (path ?? "").Split('/', StringSplitOptions.RemoveEmptyEntries);
    internal static object Walk(object n, IEnumerable<string> path)
    {
        foreach (var k in path) n = n is Dictionary<string, object> d && d.TryGetValue(k, out var c) ? c : null;
        return n;
    }

    // Firebase's orders: integer keys first, by number; values null, false, true, numbers, strings, maps.
    internal static int KeyCmp(string a, string b)
    {
        bool ia = int.TryParse(a, out var x) && x.ToString() == a, ib = int.TryParse(b, out var y) && y.ToString() == b;
        return ia && ib ? x.CompareTo(y) : ia != ib ? (ia ? -1 : 1) : string.CompareOrdinal(a, b);
    }
    internal static readonly IComparer<string> Keys = Comparer<string>.Create(KeyCmp);
    static int Rank(object v) => v switch { null => 0, bool b => b ? 2 : 1, long or double => 3, string => 4, _ => 5 };
    internal static int ValCmp(object a, object b)
    {
        int r = Rank(a).CompareTo(Rank(b));
        return r != 0 ? r : a is string s ? string.CompareOrdinal(s, (string)b) : Rank(a) == 3 ? Convert.ToDouble(a).CompareTo(Convert.ToDouble(b)) : 0;
    }

    // A stored copy of a value: maps by sorted key (lists as maps by index), long for whole numbers,
    // double, bool, string; null for nothing (empty maps drop out).
    internal static object Norm(object v)
    {
        switch (v)
        {
            case null or string or bool: return v;
            case double or float or decimal:
                var x = Convert.ToDouble(v);
                return x == Math.Floor(x) && Math.Abs(x) < 9e15 ? (object)(long)x : x;
            case sbyte or byte or short or ushort or int or uint or long or ulong: return Convert.ToInt64(v);
            case IDictionary m: return Map(m.Keys.Cast<object>().Select(k => (k.ToString(), m[k])).OrderBy(e => e.Item1, Keys));
            case IEnumerable l: return Map(l.Cast<object>().Select((e, i) => (i.ToString(), e)));
            default: throw new ArgumentException("The database cannot store a " + v.GetType());
        }
    }
    static Dictionary<string, object> Map(IEnumerable<(string, object)> items)
    {
        var d = new Dictionary<string, object>();
        foreach (var (k, v) in items) if (Norm(v) is object n) d[k] = n;
        return d.Count == 0 ? null : d;
    }

    // What Value shows: a map keyed 0..n with more than half present is a List<object>, as
    // Firebase gives arrays back.
    internal static object Out(object n)
    {
        if (!(n is Dictionary<string, object> d)) return n;
        int max = -1;
        foreach (var k in d.Keys) max = int.TryParse(k, out var i) && i >= 0 && i.ToString() == k ? Math.Max(max, i) : int.MaxValue;
        if (max >= 2 * d.Count - 1) return d.ToDictionary(p => p.Key, p => Out(p.Value));
        var l = new List<object>(new object[max + 1]);
        foreach (var p in d) l[int.Parse(p.Key)] = Out(p.Value);
        return l;
    }

    static object FromJson(JsonElement e) => e.ValueKind switch
    {
        JsonValueKind.Object => Norm(e.EnumerateObject().ToDictionary(p => p.Name, p => FromJson(p.Value))),
        JsonValueKind.Array => Norm(e.EnumerateArray().Select(FromJson).ToList()),
        JsonValueKind.String => e.GetString(),
        JsonValueKind.Number => e.TryGetInt64(out var l) ? l : e.GetDouble(),
        JsonValueKind.True => true,
        JsonValueKind.False => false,
        _ => null
    };
    internal static string ToJson(object v, bool indent = false) => JsonSerializer.Serialize(v, new JsonSerializerOptions { WriteIndented = indent });

    static object Put(object node, string[] s, int i, object v)
    {
        if (i == s.Length) return v;
        var d = node as Dictionary<string, object> ?? new Dictionary<string, object>();
        if (Put(d.GetValueOrDefault(s[i]), s, i + 1, v) is object n) d[s[i]] = n; else d.Remove(s[i]);
        return d.Count == 0 ? null : d;
    }

    internal DataSnapshot Snap(Query q)
    {
        var node = Walk(data, q.Segs);
        var r = new DatabaseReference(q.Segs);
        if (!(node is Dictionary<string, object> d)) return new DataSnapshot(r, node);
        var kids = q.Run(d);
        return new DataSnapshot(r, Map(kids.Select(p => (p.Key, p.Value))), kids.Select(p => p.Key));
    }

    // Sets each path to its value (null removes), saves the tree, then tells listeners what changed.
    internal Task Write(IEnumerable<(string[] Path, object Value)> changes)
    {
        var raise = new List<(Query, int, Delegate, DataSnapshot)>();
        try
        {
            lock (Gate)
            {
                var norm = changes.Select(c => (c.Path, Value: Norm(c.Value))).ToList();
                var before = listeners.Select(l => Snap(l.Q)).ToList();
                foreach (var c in norm) data = Put(data, c.Path, 0, c.Value) as Dictionary<string, object> ?? new Dictionary<string, object>();
                if (storePath != null)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(storePath)));
                    File.WriteAllText(storePath, ToJson(data, true));
                }
                for (int i = 0; i < listeners.Count; i++)
                {
                    var (q, kind, h) = listeners[i];
                    DataSnapshot a = before[i], b = Snap(q);
                    var was = a.Children.ToDictionary(c => c.Key);
                    var now = b.Children.ToDictionary(c => c.Key);
                    var hit = kind == 3 ? a.Children.Where(c => !now.ContainsKey(c.Key))
                        : b.Children.Where(c => kind == 1 ? !was.ContainsKey(c.Key) : was.TryGetValue(c.Key, out var o) && ToJson(o.Node) != ToJson(c.Node));
                    raise.AddRange(hit.Select(s => (q, kind, h, s)));
                }
            }
        }
        catch (Exception e) { return Task.FromException(e); }
        foreach (var (q, kind, h, s) in raise) Fire(q, kind, h, s);
        return Task.CompletedTask;
    }

    // A new ChildAdded listener hears each present child.
    internal void Listen(Query q, int kind, Delegate h)
    {
        DataSnapshot s;
        lock (Gate) { listeners.Add((q, kind, h)); s = Snap(q); }
        if (kind == 1) foreach (var c in s.Children) Fire(q, 1, h, c);
    }
    internal void Unlisten(Query q, int kind, Delegate h)
    {
        lock (Gate) listeners.Remove(listeners.FirstOrDefault(l => l.Kind == kind && Equals(l.H, h) && l.Q.Same(q)));
    }
    static void Fire(Query q, int kind, Delegate h, DataSnapshot s)
    {
        try
        {
            ((EventHandler<ChildChangedEventArgs>)h)(q, new ChildChangedEventArgs { Snapshot = s });
        }
        catch (Exception e) { Console.WriteLine("Firebase.Database: a listener failed: " + e); }
    }
}

public class Query
{
    internal readonly string[] Segs;
    internal readonly Spec S;
    static readonly object None = new object();
    // Child: the ordering child's path, null to order by key. Start/End: bounds (None: none).
    internal sealed record Spec(string Child, object Start, object End);
    internal Query(string[] segs, Spec s) { Segs = segs; S = s ?? new Spec(null, None, None); }
    static FirebaseDatabase Db => DefaultInstance;
    internal bool Same(Query q) => Segs.SequenceEqual(q.Segs) && S.Equals(q.S);
    Query Q(Spec s) => new Query(Segs, s);

    public Query OrderByChild(string path) => Q(S with { Child = path ?? "" });
    public Query EqualTo(string v) => Q(S with { Start = v, End = v });

    public Task<DataSnapshot> GetValueAsync() { lock (Db.Gate) return Task.FromResult(Db.Snap(this)); }

    public event EventHandler<ChildChangedEventArgs> ChildAdded { add => Db.Listen(this, 1, value); remove => Db.Unlisten(this, 1, value); }
    public event EventHandler<ChildChangedEventArgs> ChildChanged { add => Db.Listen(this, 2, value); remove => Db.Unlisten(this, 2, value); }
    public event EventHandler<ChildChangedEventArgs> ChildRemoved { add => Db.Listen(this, 3, value); remove => Db.Unlisten(this, 3, value); }

    /// <summary>The children of the node that this query keeps, in its order.</summary>
    internal List<KeyValuePair<string, object>> Run(Dictionary<string, object> node)
    {
        object At(KeyValuePair<string, object> p) => Walk(p.Value, Split(S.Child));
        int Cmp(KeyValuePair<string, object> p, object bound) => S.Child == null
            ? KeyCmp(p.Key, Convert.ToString(bound, System.Globalization.CultureInfo.InvariantCulture)) : ValCmp(At(p), Norm(bound));
        var r = S.Child == null ? node.OrderBy(p => p.Key, Keys) : node.OrderBy(At, Comparer<object>.Create(ValCmp)).ThenBy(p => p.Key, Keys);
        return r.Where(p => (S.Start == None || Cmp(p, S.Start) >= 0) && (S.End == None || Cmp(p, S.End) <= 0)).ToList();
    }
}

public class DatabaseReference : Query
{
    const string Abc = "-0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ_abcdefghijklmnopqrstuvwxyz";
    static long lastTime, seq;
    internal DatabaseReference(string[] segs) : base(segs, null) { }

    /// <summary>The last part of the path; null for the root.</summary>
    public string Key => Segs.Length == 0 ? null : Segs[^1];
    public DatabaseReference Child(string path) => new DatabaseReference(Segs.Concat(Split(path)).ToArray());

    /// <summary>A child under a new unique key: 8 characters of time (ms), 4 of a count within the
    /// same ms, 8 random, in ASCII order, so keys sort in the order that they were made.</summary>
    public DatabaseReference Push()
    {
        var c = new char[20];
        lock (DefaultInstance.Gate)
        {
            long t = Math.Max(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), lastTime);
            seq = t == lastTime ? seq + 1 : 0;
            lastTime = t;
            for (int i = 7; i >= 0; i--, t >>= 6) c[i] = Abc[(int)(t & 63)];
            for (int i = 11; i >= 8; i--) c[i] = Abc[(int)(seq >> (6 * (11 - i)) & 63)];
        }
        for (int i = 12; i < 20; i++) c[i] = Abc[Random.Shared.Next(64)];
        return Child(new string(c));
    }

    public Task SetValueAsync(object value) => DefaultInstance.Write(new[] { (Segs, value) });
    /// <summary>Sets each given child; a key may be a path below this reference.</summary>
    public Task UpdateChildrenAsync(IDictionary<string, object> update) =>
        DefaultInstance.Write(update.Select(p => (Segs.Concat(Split(p.Key)).ToArray(), p.Value)).ToList());
    public Task RemoveValueAsync() => SetValueAsync(null);
}

public class DataSnapshot
{
    internal readonly object Node;
    readonly List<string> order;
    object value;
    internal DataSnapshot(DatabaseReference r, object node, IEnumerable<string> order = null)
    {
        Reference = r;
        Node = node;
        this.order = (order ?? (node as Dictionary<string, object>)?.Keys ?? Enumerable.Empty<string>()).ToList();
    }
    public DatabaseReference Reference { get; }
    public string Key => Reference.Key;
    /// <summary>A map as Dictionary&lt;string, object&gt; (in the query's order), an array as
    /// List&lt;object&gt;, long, double, bool or string; null when nothing is there.</summary>
    public object Value => value ??= Out(Node);
    public bool Exists => Node != null;
    public IEnumerable<DataSnapshot> Children => order.Select(Child);
    public DataSnapshot Child(string path) => new DataSnapshot(Reference.Child(path), Walk(Node, Split(path)));
}

public class ChildChangedEventArgs : EventArgs { public DataSnapshot Snapshot { get; internal set; } }
