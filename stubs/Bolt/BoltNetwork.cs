// Stand-in for Photon Bolt's launcher and network API (BoltLauncher, BoltNetwork, BoltConnection,
// BoltUtils, IProtocolToken), in one process: StartServer opens a socket through the UdpKit
// platform and SetServerInfo publishes this process's session; StartClient opens another socket
// and lists the published sessions (SessionListUpdated on a following frame); Connect sends a
// connect packet to the session's socket, which accepts while it has room (Connected on both
// sides) and names its scene, which the client then loads; LoadScene loads through SceneManager.
// The server keeps the entities it instantiated in its scene; once a joined client's scene is
// loaded, each appears there as a proxy (BoltEntity.cs), where the owner's entity last stood.
// Photon's cloud is not rebuilt: the list of sessions lives in this process. Callbacks go to the
// active GlobalEventListenerBase components.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using Bolt;
using UdpKit;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Bolt
{
    public interface IProtocolToken
    {
        void Read(UdpPacket packet);
        void Write(UdpPacket packet);
    }
}

/// <summary>Marks a class that Bolt adds, when it starts, to a GameObject kept across scenes.</summary>
[AttributeUsage(AttributeTargets.Class)]
public sealed class BoltGlobalBehaviourAttribute : Attribute { }

public class BoltConnection
{
    public UdpEndPoint RemoteEndPoint { get; }
    internal BoltConnection(UdpEndPoint ep) { RemoteEndPoint = ep; }
}

public static class BoltUtils
{
    public static string Join<T>(IEnumerable<T> items, string separator) => string.Join(separator, items);
    public static T[] CloneArray<T>(T[] array) => (T[])array.Clone();
}

public static class BoltLauncher
{
    internal static UdpPlatform Platform = new DotNetPlatform();

    public static void SetUdpPlatform(UdpPlatform platform) => Platform = platform;
    /// <summary>A port below 0 means any free port.</summary>
    public static void StartServer(int port = -1) => BoltNetwork.Start(true, port);
    public static void StartClient(int port = -1) => BoltNetwork.Start(false, port);
    public static void Shutdown() => BoltNetwork.Stop();
}

public static class BoltNetwork
{
    /// <summary>Sessions published in this process (the stand-in for the cloud's list).</summary>
    static readonly Dictionary<Guid, UdpSession> published = new Dictionary<Guid, UdpSession>();
    static readonly List<Type> tokenClasses = new List<Type>();
    static Dictionary<Guid, UdpSession> listed = new Dictionary<Guid, UdpSession>();
    static UdpPlatformSocket serverSocket, clientSocket;
    static UdpSession hosted, joining, joined;
    static GameObject globals;
    static string loading, serverScene;
    static List<Type> globalBehaviours;
    /// <summary>The entities the server instantiated in its scene (kept when the host's scene goes).</summary>
    static readonly List<(GameObject prefab, BoltEntity entity)> serverEntities = new List<(GameObject, BoltEntity)>();
    /// <summary>Connections a hosted session accepts.</summary>
    internal static int MaxConnections = 10;

    public static bool isRunning => serverSocket != null || clientSocket != null;
    public static bool isServer => serverSocket != null;
    public static bool isClient => clientSocket != null;
    public static bool isConnected => isServer || joined != null;
    /// <summary>The sessions listed by a running client, refreshed each frame.</summary>
    public static Dictionary<Guid, UdpSession> SessionList => listed;

    public static void RegisterTokenClass<T>() where T : IProtocolToken, new()
    {
        if (!tokenClasses.Contains(typeof(T))) tokenClasses.Add(typeof(T));
    }

    public static void SetServerInfo(string serverName, IProtocolToken token)
    {
        if (hosted == null) { Debug.LogError("Bolt: SetServerInfo needs a running server"); return; }
        hosted.HostName = serverName;
        hosted.Token = WriteToken(token);
        published[hosted.Id] = hosted;
    }

    public static void Connect(UdpSession session)
    {
        if (clientSocket == null) { Debug.LogError("Bolt: Connect needs a running client"); return; }
        joining = session;
        Send(clientSocket, 1, session.Id, session.EndPoint);
    }

    public static void LoadScene(string scene)
    {
        loading = scene;
        if (isServer && joined == null) { serverScene = scene; serverEntities.Clear(); }
        SceneManager.LoadScene(scene);
    }

    public static BoltEntity Instantiate(GameObject prefab)
    {
        var go = UnityEngine.Object.Instantiate(prefab);
        var entity = go.GetComponent<BoltEntity>() ?? go.AddComponent<BoltEntity>();
        entity.Attach();
        if (isServer && joined == null) serverEntities.Add((prefab, entity));
        return entity;
    }

    // ---- tokens: the index of the registered class, then what the token writes ----
    static byte[] WriteToken(IProtocolToken token)
    {
        if (token == null) return null;
        int i = tokenClasses.IndexOf(token.GetType());
        if (i < 0) { Debug.LogError("Bolt: token class " + token.GetType().Name + " is not registered"); return null; }
        var packet = new UdpPacket();
        packet.Data[0] = (byte)i;
        packet.Position = 1;
        token.Write(packet);
        return packet.Data.AsSpan(0, packet.Position).ToArray();
    }

    internal static IProtocolToken ReadToken(byte[] data)
    {
        if (data == null || data[0] >= tokenClasses.Count) return null;
        var token = (IProtocolToken)Activator.CreateInstance(tokenClasses[data[0]]);
        token.Read(new UdpPacket(data) { Position = 1 });
        return token;
    }

    // ---- start, run, stop ----
    internal static void Start(bool server, int port)
    {
        if (server ? isServer : isClient) return;
        if (globals == null)
        {
            globals = new GameObject("BoltGlobals");
            UnityEngine.Object.DontDestroyOnLoad(globals);
            globals.AddComponent<BoltRunner>();
            SceneManager.sceneLoaded += (scene, mode) =>
            {
                if (scene.name != loading || !isRunning) return;
                loading = null;
                Raise(l => l.SceneLoadLocalDone(scene.name));
                if (joined == null || scene.name != serverScene) return;
                foreach (var (prefab, owner) in serverEntities)
                {
                    var go = UnityEngine.Object.Instantiate(prefab, owner.transform.position, owner.transform.rotation);
                    (go.GetComponent<BoltEntity>() ?? go.AddComponent<BoltEntity>()).Attach(owner);
                }
            };
        }
        globalBehaviours ??= AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(Types)
            .Where(t => t.IsDefined(typeof(BoltGlobalBehaviourAttribute)) && typeof(MonoBehaviour).IsAssignableFrom(t)).ToList();
        foreach (var t in globalBehaviours)
            if (globals.GetComponent(t) == null) globals.AddComponent(t);
        var socket = BoltLauncher.Platform.CreateSocket(false);
        socket.Bind(new UdpEndPoint(IPAddress.Loopback, (ushort)Math.Max(port, 0)));
        if (server)
        {
            serverSocket = socket;
            hosted = new UdpSession { Id = Guid.NewGuid(), ConnectionsMax = MaxConnections, EndPoint = socket.EndPoint };
        }
        else clientSocket = socket;
        Raise(l => l.BoltStartBegin());
        Raise(l => l.BoltStartDone());
    }

    static IEnumerable<Type> Types(Assembly a)
    {
        try { return a.GetTypes(); }
        catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
    }

    internal static void Stop()
    {
        if (!isRunning) return;
        Raise(l => l.BoltShutdownBegin());
        foreach (var s in new[] { serverSocket, clientSocket }) (s as DotNetSocket)?.Close();
        if (hosted != null) published.Remove(hosted.Id);
        serverSocket = clientSocket = null;
        hosted = joining = joined = null;
        listed = new Dictionary<Guid, UdpSession>();
        loading = serverScene = null;
        serverEntities.Clear();
    }

    /// <summary>A packet: its kind, the session's id and any text (the server's scene in an accept).</summary>
    static void Send(UdpPlatformSocket socket, byte kind, Guid id, UdpEndPoint to, string text = "")
    {
        var packet = new[] { kind }.Concat(id.ToByteArray()).Concat(System.Text.Encoding.UTF8.GetBytes(text)).ToArray();
        socket.SendTo(packet, packet.Length, to);
    }

    /// <summary>Each frame: refreshes a client's session list and handles the packets that arrived.</summary>
    internal static void Poll()
    {
        if (isClient && !listed.Keys.ToHashSet().SetEquals(published.Keys))
        {
            listed = new Dictionary<Guid, UdpSession>(published);
            Raise(l => l.SessionListUpdated(listed));
        }
        var buffer = new byte[256];
        var from = default(UdpEndPoint);
        int length = 0;
        while (serverSocket != null && serverSocket.RecvFrom(buffer, buffer.Length, ref from) == 17)
        {
            if (buffer[0] != 1 || new Guid(buffer.AsSpan(1, 16)) != hosted.Id) continue;
            bool room = hosted.ConnectionsCurrent < hosted.ConnectionsMax;
            Send(serverSocket, room ? (byte)2 : (byte)3, hosted.Id, from, serverScene ?? "");
            if (!room) continue;
            hosted.ConnectionsCurrent++;
            var ep = from;
            Raise(l => l.Connected(new BoltConnection(ep)));
        }
        while (clientSocket != null && (length = clientSocket.RecvFrom(buffer, buffer.Length, ref from)) >= 17)
        {
            if (joining == null || new Guid(buffer.AsSpan(1, 16)) != joining.Id) continue;
            var ep = from;
            if (buffer[0] == 2)
            {
                joined = joining;
                Raise(l => l.Connected(new BoltConnection(ep)));
                if (length > 17) LoadScene(System.Text.Encoding.UTF8.GetString(buffer, 17, length - 17));
            }
            else Raise(l => l.ConnectRefused(ep));
            joining = null;
        }
    }

    static void Raise(Action<BoltInternal.GlobalEventListenerBase> callback)
    {
        foreach (var l in UnityEngine.Object.FindObjectsOfType<BoltInternal.GlobalEventListenerBase>())
            try { callback(l); }
            catch (Exception e) { Debug.LogException(e); }
    }

    sealed class BoltRunner : MonoBehaviour
    {
        void Update() => Poll();
    }
}
