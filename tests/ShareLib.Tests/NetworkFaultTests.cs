// Faults in the rules the network jobs rest on: typed HTTP requests, packet framing, TCP connections.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Petito_Share.ClientServerPacket.ToClient;
using Petito_Share.ClientServerPacket.ToServer;
using Petito_Share.ClientSupport;
using ShareLib.Network.Http;
using ShareLib.Network.Packet;
using ShareLib.Network.Packet.DataSerializer;
using ShareLib.Network.Packet.Headers;
using ShareLib.Network.Tcp;
using Xunit;

namespace ShareLib.Tests;

public class NetworkFaultTests
{
    /// <summary>
    /// Delegates to TcpTests.WaitFor, which polls done, runs step and sleeps 5 ms between checks
    /// for up to the given seconds, then returns done() once more, so a result that lands right at
    /// the deadline still counts.
    /// </summary>
    static bool WaitFor(Func<bool> done, Action step = null, int seconds = 10) => TcpTests.WaitFor(done, step, seconds);

    [Fact]
    public void Http_TimeoutWhileTheRequestIsStillBeingSent_ReachesTheErrorHandler()
    {
        using var server = new LoopbackHttpServer((page, body) => null);
        // Catches anything sent to the requester-wide error callback, and wraps a message-only
        // report in an Exception so that the later assertion can print it.
        Exception unhandled = null;
        var requester = PetitoHttpGameRequesterCreator.Create(server.Host, (m, e) => unhandled = e ?? new Exception(m),
            new ProtoBufSerializerWithTypeModel(new PetitoClientPacketDataSerializerRequest()),
            new ProtoBufSerializerWithTypeModel(new PetitoClientPacketDataSerializerResponse()), 1);
        // Nullable so that WaitFor can tell that no outcome has come yet from any ResponseState
        // value.
        HttpRequesterBase.ResponseState? error = null;
        // The fifth argument is 0 here; the next tests pass 1 and 2 there and see 2 and 3 server
        // calls, so this request gets a single attempt against a 1 s timeout.
        requester.RequestNormal<ServerTimeRequest, ServerTimeResponse, object>(new ServerTimeRequest(), null,
            (r, d) => { }, (s, m) => error = s, TimeSpan.FromSeconds(1), 0, false);

        // No pause between frames: the timeout falls on the second Update, while the request is
        // still connecting or writing its body.
        requester.Update(TimeSpan.FromSeconds(1));
        requester.Update(TimeSpan.FromSeconds(1));
        // After the two forced Updates, keeps updating until the per-request handler or the
        // requester-wide handler has fired.
        Assert.True(WaitFor(() => error != null || unhandled != null, () => requester.Update(TimeSpan.FromSeconds(1))));

        // Fails with the caught exception's text, so a timeout that escapes to the requester-wide
        // handler shows what was thrown.
        Assert.True(unhandled == null, unhandled?.ToString());
        // The timeout must come back through the request's own error callback as RequestCanceled.
        Assert.Equal(HttpRequesterBase.ResponseState.RequestCanceled, error);
    }

    [Fact]
    public void Http_FailedAttemptIsRetried_AndTheNextAnswerReachesTheHandler()
    {
        int calls = 0;
        // The first server call answers Fail and every later one answers a serialized
        // ServerTimeResponse with ResultNumber 3, so the reply can only arrive if the request is
        // tried a second time.
        using var server = new LoopbackHttpServer((page, body) => ++calls == 1 ? LoopbackHttpServer.Fail
            : HttpRequesterTests.ServerWriter().Serializer(new FixedSizeHttpBinaryHeader { EncriptType = 1, EntriptKey = 9 }, new ServerTimeResponse { ResultNumber = 3 }));
        var requester = PetitoHttpGameRequesterCreator.Create(server.Host, (m, e) => { },
            new ProtoBufSerializerWithTypeModel(new PetitoClientPacketDataSerializerRequest()),
            new ProtoBufSerializerWithTypeModel(new PetitoClientPacketDataSerializerResponse()), 1);
        ServerTimeResponse got = null; HttpRequesterBase.ResponseState? error = null;
        // A retry value of 1 allows one more attempt after the failed one.
        requester.RequestNormal<ServerTimeRequest, ServerTimeResponse, object>(new ServerTimeRequest(), null,
            (r, d) => got = r, (s, m) => error = s, TimeSpan.FromSeconds(5), 1, false);

        Assert.True(WaitFor(() => got != null || error != null, () => requester.Update(TimeSpan.FromMilliseconds(5))));
        Assert.Null(error);
        Assert.Equal(3, got.ResultNumber);
        // Two calls: the failed attempt plus the one retry that got the answer.
        Assert.Equal(2, calls);
    }

    [Fact]
    public void Http_EveryAttemptFailing_ReachesTheErrorHandlerOnce()
    {
        int calls = 0;
        // Every call fails, so all attempts are used up.
        using var server = new LoopbackHttpServer((page, body) => { calls++; return LoopbackHttpServer.Fail; });
        var requester = PetitoHttpGameRequesterCreator.Create(server.Host, (m, e) => { },
            new ProtoBufSerializerWithTypeModel(new PetitoClientPacketDataSerializerRequest()),
            new ProtoBufSerializerWithTypeModel(new PetitoClientPacketDataSerializerResponse()), 1);
        var errors = new List<HttpRequesterBase.ResponseState>();
        // A retry value of 2 allows three attempts in total.
        requester.RequestNormal<ServerTimeRequest, ServerTimeResponse, object>(new ServerTimeRequest(), null,
            (r, d) => { }, (s, m) => errors.Add(s), TimeSpan.FromSeconds(5), 2, false);

        Assert.True(WaitFor(() => errors.Count > 0, () => requester.Update(TimeSpan.FromMilliseconds(5))));
        // Keeps updating after the first error, so that a second report of the same failure would
        // be caught before the assertion.
        for (int i = 0; i < 20; i++) { requester.Update(TimeSpan.FromMilliseconds(5)); Thread.Sleep(5); }
        // Exactly one error, ProtocolError, for the whole request and not one per attempt.
        Assert.Equal(new[] { HttpRequesterBase.ResponseState.ProtocolError }, errors);
        // Three calls: the first attempt plus two retries.
        Assert.Equal(3, calls);
    }

    [Fact]
    public void Http_UserRequest_IsRetriedAsOftenAsTheRequesterIsSetTo()
    {
        int calls = 0;
        // Calls 1 to 3 fail and call 4 answers with GameStartCount 7.
        using var server = new LoopbackHttpServer((page, body) => ++calls <= 3 ? LoopbackHttpServer.Fail
            : HttpRequesterTests.ServerWriter().Serializer(new FixedSizeHttpBinaryHeader { EncriptType = 1, EntriptKey = 9 }, new UserGameStartCountResponse { GameStartCount = 7 }));
        var requester = PetitoHttpGameRequesterCreator.Create(server.Host, (m, e) => { },
            new ProtoBufSerializerWithTypeModel(new PetitoClientPacketDataSerializerRequest()),
            new ProtoBufSerializerWithTypeModel(new PetitoClientPacketDataSerializerResponse()), 1);
        // RequestUser takes no retry argument, so this default sets how often it may try again.
        requester.DefaultReTryCount = 4;
        requester.SetUserAccessInfo(1, "uuid");
        UserGameStartCountResponse got = null; HttpRequesterBase.ResponseState? error = null;
        requester.RequestUser<UserGameStartCountRequest, UserGameStartCountResponse, object>(new UserGameStartCountRequest(), null,
            (r, d) => got = r, (s, m) => error = s, false);

        Assert.True(WaitFor(() => got != null || error != null, () => requester.Update(TimeSpan.FromMilliseconds(5))));
        Assert.Null(error);
        Assert.Equal(7, got.GameStartCount);
        // Four calls: three failures plus the success. DefaultReTryCount 4 would allow up to five
        // attempts, so this also shows that no attempt follows a success.
        Assert.Equal(4, calls);
    }

    [Fact]
    public void FrameReadAtAnOffset_DecodesAsFromItsStart_AndLeavesTheBufferAsItWas()
    {
        // Framing with no size prefix: header, then protobuf body XORed by the shared store.
        var framing = new PakcetSerializerWithNoPacketSize<FixedSizeHttpBinaryHeader>(new FixedSizeHttpBinaryHeaderSerializer(), new ProtoBufSerializer(), TcpTests.XorStore());
        var frame = new System.IO.MemoryStream();
        var request = new NickNameCheckRequest { NickName = "petito" };
        framing.Serialize(frame, new FixedSizeHttpBinaryHeader { EncriptType = 1, EntriptKey = 0x5A }, ref request);
        // Five spare bytes before the frame, so decoding only works if Deserialize honours the
        // offset.
        var buffer = new byte[5 + frame.Length];
        frame.ToArray().CopyTo(buffer, 5);
        // Copy of the input, kept to show afterwards that decoding did not write into the caller's
        // buffer.
        var sent = (byte[])buffer.Clone();

        framing.Deserialize(buffer, 5, (int)frame.Length, out FixedSizeHttpBinaryHeader header, out NickNameCheckRequest got);

        Assert.Equal("petito", got.NickName);
        // The buffer is byte-for-byte unchanged, so the XOR decryption worked on its own copy and
        // not in place.
        Assert.Equal(sent, buffer);
    }

    /// <summary>
    /// Builds a loopback client with 256-byte buffers. timeoutSecond is the send timeout and 60 is
    /// the keep-alive. Each reply is decoded into got and accepted by returning true, and each
    /// error is appended to errors. Both framings and stores match what ServeOnce uses.
    /// </summary>
    static (ConnectionlessNormal client, List<NickNameCheckRequest> got, List<ConnectionlessNormal.ConnectionlessNormalError> errors) NewClient(int port, double timeoutSecond)
    {
        var got = new List<NickNameCheckRequest>();
        var errors = new List<ConnectionlessNormal.ConnectionlessNormalError>();
        var client = new ConnectionlessNormal("127.0.0.1", port, 256, 256, timeoutSecond, 60, TcpTests.Framing(), TcpTests.Framing(),
            (h, stream) => { got.Add(new ProtoBufSerializer().Deserialize<NickNameCheckRequest>(stream)); return true; },
            e => errors.Add(e), TcpTests.XorStore(), TcpTests.XorStore());
        return (client, got, errors);
    }

    /// <summary>
    /// Every request uses encrypt type 1, key 0x21 and packet id 1; only the nickname varies.
    /// </summary>
    static PacketWrapper<PacketBinaryHeader, NickNameCheckRequest> Packet(string text) =>
        new(new PacketBinaryHeader { EncriptType = 1, EntriptKey = 0x21, m_PacketId = 1 }, new NickNameCheckRequest { NickName = text });

    [Fact]
    public void Connectionless_ReplySentRightBeforeTheServerCloses_IsStillDelivered()
    {
        // Port 0 lets the OS choose a free port, which is read back from LocalEndpoint.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // Answers with "re:" plus the nickname under packet id 5, then closes the socket right
        // after writing.
        var server = TcpTests.ServeOnce(listener, r => new NickNameCheckRequest { NickName = "re:" + r.NickName }, 5, closeAtOnce: true);
        var (client, got, errors) = NewClient(((IPEndPoint)listener.LocalEndpoint).Port, 5);

        client.Send(Packet("ping"));
        Assert.True(WaitFor(() => server.IsCompleted, () => client.Update(0.01)));
        Assert.True(WaitFor(() => !client.IsConnected)); // the close has been seen before the next frame
        // One more Update after the close has been seen, so the reply bytes that came with the
        // close get processed.
        client.Update(0.01);

        Assert.Empty(errors);
        // The reply is delivered exactly once and no error is raised, even though the connection
        // ended right behind it.
        Assert.Equal("re:ping", Assert.Single(got).NickName);
        listener.Stop();
    }

    [Fact]
    public void Connectionless_AfterTheReply_NoSendTimeoutIsLeftToFire()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // An echo server that keeps the connection open until the client closes it.
        var server = TcpTests.ServeOnce(listener, r => r, 5);
        var (client, got, errors) = NewClient(((IPEndPoint)listener.LocalEndpoint).Port, 3);

        client.Send(Packet("ping"));
        Assert.True(WaitFor(() => got.Count > 0 || errors.Count > 0, () => client.Update(0.01)));
        for (int i = 0; i < 10; i++) client.Update(1.0); // 10 s idle, over the 3 s send timeout; keep-alive is 60 s

        Assert.Single(got);
        Assert.Empty(errors);
        // A reply that has arrived leaves no pending send, so 10 idle seconds neither fire the 3 s
        // timeout nor drop the connection.
        Assert.True(client.IsConnected);
        // Closing the client ends the server's read loop, so its task can finish.
        client.Reset();
        listener.Stop();
    }

    [Fact]
    public void Connectionless_ConnectsAgainForEachRequest_WhenTheServerClosesAfterEveryReply()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // One client serves all ten rounds; only the server side is replaced each round.
        var (client, got, errors) = NewClient(((IPEndPoint)listener.LocalEndpoint).Port, 5);

        for (int i = 0; i < 10; i++)
        {
            // Each round accepts a fresh connection and closes it after the reply, so the client
            // must connect again for every send.
            var server = TcpTests.ServeOnce(listener, r => r, 5, closeAtOnce: true);
            client.Send(Packet("n" + i));
            // got.Count > i waits for this round's reply; for example round 0 needs count 1.
            Assert.True(WaitFor(() => got.Count > i || errors.Count > 0, () => client.Update(0.01)));
            Assert.Empty(errors);
            // Waits for this round's server task to finish before the next ServeOnce calls
            // AcceptTcpClient.
            server.Wait();
        }

        Assert.Equal(10, got.Count);
        client.Reset();
        listener.Stop();
    }

    [Fact]
    public void ConnectionlessOriented_RefusedConnect_ReachesTheErrorHandlerEveryTime()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        // The port was just bound and is now free, so nothing answers on it.
        listener.Stop(); // nothing listens: each connect is refused at once

        for (int i = 0; i < 20; i++)
        {
            var errors = new List<ConnectionlessOriented.ConnectionlessOrientedError>();
            // A new client every round shows that each fresh connect failure is reported, not just
            // the first.
            var client = new ConnectionlessOriented("127.0.0.1", port, 256, 256, 5, 0, 0, 60, TcpTests.Framing(), (h, s) => true, e => errors.Add(e));
            client.ReserveSend(Packet("ping"));
            // The message names the round that timed out.
            Assert.True(WaitFor(() => errors.Count > 0, () => client.Update(0.01), 5), "connect " + i);
            Assert.Equal(ConnectionlessOriented.ConnectionlessOrientedError.FAILED_CONNECT, errors[0]);
        }
    }
}
