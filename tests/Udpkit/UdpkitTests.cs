/*
 * Exercises the Photon UDP platform, its punch routines and its logging. N1 drives real loopback
 * sockets through direct packets, packets sent to port 0, and STUN requests before and after
 * `PunchAPI.Initiate`. N2 steps `RoutineManager` by hand with `Service`. N3 captures `UdpLog`
 * output.
 */
using System.Collections.Generic;
using System.Net;
using System.Threading;
using UdpKit;
using udpkit.plataform.photon.puncher;
using udpkit.platform.photon;
using udpkit.plataform.photon.puncher.coroutine;
using Xunit;

public class UdpkitTests
{
    /// <summary>
    /// Port 0 lets the OS choose a port on bind, and later serves as a send target with no fixed
    /// port.
    /// </summary>
    static readonly UdpEndPoint Local = new UdpEndPoint(IPAddress.Loopback, 0);

    /// <summary>
    /// Polls once and then reads, so a test sees -1 when nothing has arrived.
    /// </summary>
    static int Recv(UdpPlatformSocket s, byte[] buf, out UdpEndPoint from)
    {
        from = default;
        s.RecvPoll(1000);
        return s.RecvFrom(buf, buf.Length, ref from);
    }

    [Fact] // N1
    public void PunchSocketRoutesDirectRelayAndSignalling()
    {
        var platform = new PhotonPlatform(new PhotonPlatformConfig());
        UdpPlatformSocket a = platform.CreateSocket(false), b = platform.CreateSocket(false);
        a.Bind(Local); b.Bind(Local);
        var buf = new byte[64];

        a.SendTo(new byte[] { 1, 2, 3 }, 3, b.EndPoint);
        Assert.Equal(3, Recv(b, buf, out var from));
        Assert.Equal(a.EndPoint.Port, from.Port);

        a.SendTo(new byte[] { 7 }, 1, b.EndPoint);
        Thread.Sleep(100);
        // After the direct packet, this packet to port 0 reaches `b` first and reports port 0 as
        // its sender, ahead of the 1-byte packet.
        a.SendTo(new byte[] { 9, 9 }, 2, Local);
        Assert.Equal(2, Recv(b, buf, out from));
        Assert.Equal((0, 9), (from.Port, buf[0]));
        Assert.Equal(1, Recv(b, buf, out from));

        // b was created last, so PunchAPI answers on its socket; c, a broadcast socket, is plain.
        var c = platform.CreateBroadcastSocket(Local);
        Assert.IsType<DotNetSocket>(c);
        var stun = new byte[20];
        // A 20-byte STUN binding request: type 0x0001, magic cookie 0x2112A442 in bytes 4-7, and a
        // transaction ID ending in 5.
        stun[1] = 1; stun[4] = 0x21; stun[5] = 0x12; stun[6] = 0xA4; stun[7] = 0x42; stun[19] = 5;
        c.SendTo(stun, 20, b.EndPoint);
        // Before `Initiate` the request passes to `b` as ordinary data.
        Assert.Equal(20, Recv(b, buf, out from));
        PunchAPI.Initiate(null);
        c.SendTo(stun, 20, b.EndPoint);
        Assert.Equal(-1, Recv(b, buf, out from));
        Assert.Equal(32, Recv(c, buf, out from));
        // The 32-byte reply is a binding success (0x0101) that echoes transaction byte 5, and its
        // XOR-mapped port at bytes 26-27 XORed with 0x2112 equals `c`'s port.
        Assert.Equal((0x0101, 5, c.EndPoint.Port), (buf[0] << 8 | buf[1], (int)buf[19], (buf[26] << 8 | buf[27]) ^ 0x2112));
        // A game packet shorter than a STUN header, read into a buffer that still holds one, is game data.
        a.SendTo(new byte[] { 1, 2, 3 }, 3, b.EndPoint);
        Assert.Equal(3, Recv(b, buf, out from));
    }

    [Fact] // N2
    public void RoutineManagerRunsWaitForOnceOver()
    {
        int steps = 0;
        // `Waits` adds 1 after a 50 wait; `Nulls` would add 10 after yielding null.
        IEnumerator<IYieldInstance> Waits() { yield return new WaitFor(50); steps++; }
        IEnumerator<IYieldInstance> Nulls() { yield return null; steps += 10; }
        RoutineManager.StartCoroutine(Waits());
        RoutineManager.StartCoroutine(Nulls());
        RoutineManager.Service();
        Assert.Equal(0, steps);
        Thread.Sleep(100);
        RoutineManager.Service();
        RoutineManager.Service();
        // Only the `WaitFor` routine's step is counted; the +10 never lands.
        Assert.Equal(1, steps);
    }

    [Fact] // N3
    public void LoggerPrefixesEveryLevel()
    {
        var lines = new List<string>();
        UdpLog.Writer = lines.Add;
        Logger.LogDev("a{0}", 1); Logger.LogDebug("b"); Logger.LogInfo("c"); Logger.LogWarn("d"); Logger.LogError("e"); Logger.LogFatal("f");
        // The console writer is restored before asserting, so a failing check leaves logging
        // intact for later tests.
        UdpLog.Writer = System.Console.WriteLine;
        // Format arguments are applied ("a1"), and every level carries the same prefix, which is
        // stripped here.
        Assert.Equal(new[] { "a1", "b", "c", "d", "e", "f" }, lines.ConvertAll(l => l.Replace(">>>> [PUNCH] >>>> Logger >>>> ", "")));
    }
}
