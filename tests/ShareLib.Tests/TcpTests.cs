// TCP AsyncConnection and a connectionless request/response on loopback.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Petito_Share.ClientServerPacket.ToServer;
using ShareLib.Encript.StaticSizeEncripter;
using ShareLib.Network.Packet;
using ShareLib.Network.Packet.DataSerializer;
using ShareLib.Network.Packet.Headers;
using ShareLib.Network.Tcp;
using Xunit;

namespace ShareLib.Tests;

public class TcpTests
{
    /// <summary>
    /// The step runs before each 5 ms sleep and never runs if done is already true; the final
    /// done() call decides the result even after the time runs out.
    /// </summary>
    internal static bool WaitFor(Func<bool> done, Action step = null, int seconds = 10)
    {
        var sw = Stopwatch.StartNew();
        while (!done() && sw.Elapsed < TimeSpan.FromSeconds(seconds)) { step?.Invoke(); Thread.Sleep(5); }
        return done();
    }

    [Fact]
    public void AsyncConnection_ConnectsSendsReceivesEchoAndReportsClose()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        // Reads exactly five bytes across partial reads, writes them back, and closes when the
        // using disposes the peer.
        var serverTask = Task.Run(() =>
        {
            using var peer = listener.AcceptTcpClient();
            var s = peer.GetStream();
            var buf = new byte[5];
            int got = 0;
            while (got < 5) got += s.Read(buf, got, 5 - got);
            s.Write(buf, 0, 5); // echo, then close
        });

        // sendReady is raised with Interlocked because the callbacks may run off the test thread;
        // received is filled and read under a lock.
        AsyncConnection created = null; int sendReady = 0; bool closed = false;
        var received = new List<byte>();
        var result = AsyncConnection.Create("127.0.0.1", port, 64, 64,
            (c, r) => created = c,
            (c, r) => Interlocked.Increment(ref sendReady),
            (c, b, o, n) => { lock (received) received.AddRange(new ArraySegment<byte>(b, o, n)); return 0; },
            c => closed = true);

        Assert.NotNull(result);
        // One send-ready callback comes after connecting, before anything is sent.
        Assert.True(WaitFor(() => created != null && sendReady == 1));
        // A non-null result means the send was accepted.
        Assert.NotNull(created.Send(new byte[] { 1, 2, 3, 4, 5 }, 0, 5));
        Assert.True(WaitFor(() => closed));
        Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, received.ToArray());
        // At least one more send-ready callback follows the completed send.
        Assert.True(sendReady >= 2);
        serverTask.Wait();
        listener.Stop();
    }

    /// <summary>
    /// A fixed 16-byte key under encrypt type 1, shared by the clients and ServeOnce so both ends
    /// XOR the same way.
    /// </summary>
    internal static StaticSizeEncripterStore<byte> XorStore()
    {
        var store = new StaticSizeEncripterStore<byte>();
        store.Regist(1, new XORStaticSizeEncripter(new byte[] { 9, 8, 7, 6, 5, 4, 3, 2, 1, 0, 11, 12, 13, 14, 15, 16 }));
        return store;
    }

    /// <summary>
    /// Unlike the HTTP framing, this one carries the packet size in its header, which ServeOnce
    /// reads to know where a frame ends.
    /// </summary>
    internal static PacketSerializer<PacketBinaryHeader> Framing() => new(new PacketBinaryHeaderSerializer(), new ProtoBufSerializer());

    // A one-shot server: reads one framed request, answers with a framed reply built from it.
    internal static Task<NickNameCheckRequest> ServeOnce(TcpListener listener, Func<NickNameCheckRequest, NickNameCheckRequest> reply, int replyPacketId, bool closeAtOnce = false)
    {
        // Runs on the thread pool; the task's result is the decoded request, so a test can check
        // what arrived.
        return Task.Run(() =>
        {
            using var peer = listener.AcceptTcpClient();
            var s = peer.GetStream();
            // Loops until n bytes have arrived and throws if the peer closes first.
            byte[] ReadExact(int n) { var b = new byte[n]; int got = 0; while (got < n) { int r = s.Read(b, got, n - got); if (r <= 0) throw new EndOfStreamException(); got += r; } return b; }
            var head = ReadExact(4);
            // The first four bytes are enough to give the total frame size, and that size includes
            // those four bytes.
            int size = PacketBinaryHeaderSerializer.GetPacketSize(head, 0, 4);
            var whole = new byte[size];
            head.CopyTo(whole, 0);
            ReadExact(size - 4).CopyTo(whole, 4);
            var header = new PacketBinaryHeaderSerializer().Deserialize(whole, 0);
            // Decrypts the body in place, using the type and key the client put in the header.
            XorStore().Decript(header.EncriptType, whole, PacketBinaryHeader.HEADER_SIZE, size - PacketBinaryHeader.HEADER_SIZE, header.EntriptKey);
            var ms = new MemoryStream(whole) { Position = PacketBinaryHeader.HEADER_SIZE };
            var request = new ProtoBufSerializer().Deserialize<NickNameCheckRequest>(ms);

            var answer = reply(request);
            var outHeader = new PacketBinaryHeader { EncriptType = 1, EntriptKey = 0x33, m_PacketId = replyPacketId };
            var outStream = new MemoryStream();
            Framing().Serialize(outStream, outHeader, ref answer);
            var bytes = outStream.ToArray();
            // The framing writes a plain body, so it is XORed here with key 0x33, the key the
            // reply header names.
            XorStore().Encript(1, bytes, PacketBinaryHeader.HEADER_SIZE, bytes.Length - PacketBinaryHeader.HEADER_SIZE, 0x33);
            s.Write(bytes, 0, bytes.Length);
            // Unless closeAtOnce is set, the connection stays open until the client closes it (a
            // read of 0 or an IOException). Otherwise returning disposes the peer right after the
            // write.
            if (!closeAtOnce)
                try { while (s.Read(new byte[16], 0, 16) > 0) { } } catch (IOException) { } // until the client closes
            return request;
        });
    }

    [Fact]
    public void ConnectionlessNormal_SendsFramedRequest_AndReceivesReplyLargerThanItsBuffer()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        // The reply is over 600 characters, well past both 64- and 32-byte client buffers, so it
        // has to be put together over several reads.
        var server = ServeOnce(listener, r => new NickNameCheckRequest { NickName = r.NickName + new string('x', 600) }, 42);

        PacketBinaryHeader gotHeader = null; NickNameCheckRequest got = null; var errors = new List<ConnectionlessNormal.ConnectionlessNormalError>();
        // 5 is the send timeout and 30 the keep-alive, in the same places NewClient passes
        // timeoutSecond and 60.
        var client = new ConnectionlessNormal("127.0.0.1", port, 64, 32, 5, 30, Framing(), Framing(),
            (h, stream) => { gotHeader = h; got = new ProtoBufSerializer().Deserialize<NickNameCheckRequest>(stream); return true; },
            e => errors.Add(e), XorStore(), XorStore());

        var header = new PacketBinaryHeader { EncriptType = 1, EntriptKey = 0x44, m_PacketId = 7 };
        Assert.True(client.Send(new PacketWrapper<PacketBinaryHeader, NickNameCheckRequest>(header, new NickNameCheckRequest { NickName = "hello" })));
        Assert.True(WaitFor(() => got != null || errors.Count > 0, () => client.Update(0.01)));

        Assert.Empty(errors);
        // The id comes from the server's reply header (42), not from the request's id 7.
        Assert.Equal(42, gotHeader.PacketID);
        Assert.Equal("hello" + new string('x', 600), got.NickName);
        // Closing the client lets the server's read loop end, so server.Result does not block.
        client.Reset();
        Assert.Equal("hello", server.Result.NickName);
        listener.Stop();
    }
}
