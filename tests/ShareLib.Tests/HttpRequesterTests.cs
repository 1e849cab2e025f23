// A typed game request over HTTP, answered on loopback.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Petito_Share;
using Petito_Share.ClientServerPacket.ToClient;
using Petito_Share.ClientServerPacket.ToServer;
using Petito_Share.ClientSupport;
using ShareLib.Network.Http;
using ShareLib.Network.Packet;
using ShareLib.Network.Packet.DataSerializer;
using ShareLib.Network.Packet.Headers;
using Xunit;

namespace ShareLib.Tests;

/// <summary>
/// LoopbackHttpServer listens on a free loopback port and answers each request through a callback
/// that takes the page name and the body text. The test builds the server-side reader and writer
/// from the project's own framing and encryption classes. It sends a typed ServerTimeRequest
/// through PetitoHttpGameRequester, and the server decodes it, records the page and header, and
/// encodes a ServerTimeResponse. Pump drives the requester's Update until the success or error
/// callback fires, and the test then checks what each side saw.
/// </summary>
public sealed class LoopbackHttpServer : IDisposable
{
    readonly HttpListener listener = new();
    readonly Func<string, string, string> answer; // (page, request body) -> response body, null = never answer
    public string Host { get; }
    public const string Fail = "\u0000500"; // answer with HTTP 500

    public LoopbackHttpServer(Func<string, string, string> answer)
    {
        this.answer = answer;
        // Port 0 lets the OS pick a free port; the probe is stopped so that HttpListener can take
        // that port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Host = $"http://127.0.0.1:{port}";
        listener.Prefixes.Add(Host + "/");
        listener.Start();
        // The loop runs on the thread pool, so the constructor returns right away.
        Task.Run(Loop);
    }

    async Task Loop()
    {
        while (listener.IsListening)
        {
            HttpListenerContext ctx;
            // GetContextAsync throws once the listener is stopped, and that ends the loop.
            try { ctx = await listener.GetContextAsync(); } catch { return; }
            string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
            string reply = answer(ctx.Request.Url!.AbsolutePath.TrimStart('/'), body);
            if (reply == null) continue; // keep the connection open, never answer
            if (reply == Fail) { ctx.Response.StatusCode = 500; ctx.Response.Close(); continue; }
            var bytes = System.Text.Encoding.UTF8.GetBytes(reply);
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }

    public void Dispose() { try { listener.Stop(); listener.Close(); } catch { } }
}

public class HttpRequesterTests
{
    /// <summary>
    /// The request and response models wrap the precompiled protobuf type models.
    /// </summary>
    static IDataSerializer RequestModel() => new ProtoBufSerializerWithTypeModel(new PetitoClientPacketDataSerializerRequest());
    static IDataSerializer ResponseModel() => new ProtoBufSerializerWithTypeModel(new PetitoClientPacketDataSerializerResponse());

    // The server side of the framing, built from the project's own classes.
    internal static HttpBasicSerializer ServerReader() => new(new PakcetSerializerWithNoPacketSize<FixedSizeHttpBinaryHeader>(
        new FixedSizeHttpBinaryHeaderSerializer(), RequestModel(), PetitoPacketEncripterStore.CreateToServerEncripterStore()));
    internal static HttpBasicSerializer ServerWriter() => new(new PakcetSerializerWithNoPacketSize<FixedSizeHttpBinaryHeader>(
        new FixedSizeHttpBinaryHeaderSerializer(), ResponseModel(), PetitoPacketEncripterStore.CreateToClientEncripterStore()));

    /// <summary>
    /// Calls Update with a fixed step about every 5 ms of real time until done() holds or the limit
    /// passes, 10 s by default. done() is checked once more at the end, so a result that arrives on
    /// the last pass still counts.
    /// </summary>
    static bool Pump(PetitoHttpGameRequester requester, Func<bool> done, TimeSpan step, int seconds = 10)
    {
        var sw = Stopwatch.StartNew();
        while (!done() && sw.Elapsed < TimeSpan.FromSeconds(seconds))
        {
            requester.Update(step);
            Thread.Sleep(5);
        }
        return done();
    }

    [Fact]
    public void TypedRequest_IsAnsweredOverLoopback_AndReachesResponseHandlerTyped()
    {
        string seenPage = null; ServerTimeRequest seenRequest = null; FixedSizeHttpBinaryHeader seenHeader = null;
        var utc = new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Utc);
        using var server = new LoopbackHttpServer((page, body) =>
        {
            seenPage = page;
            seenRequest = ServerReader().Deserializer<ServerTimeRequest>(body, out seenHeader);
            var reply = new ServerTimeResponse { ResultNumber = 0, ServerUtcDatetime = utc, TimezoneAdjustInMins = TimeSpan.FromMinutes(540) };
            // The reply goes through ServerWriter, the same framing the client reads responses
            // with.
            return ServerWriter().Serializer(new FixedSizeHttpBinaryHeader { EncriptType = 1, EntriptKey = 77, LogicVersion = 1, ContentsVersion = 7 }, reply);
        });

        // The last argument, 7, becomes the header's ContentsVersion, as the asserts below check.
        var requester = PetitoHttpGameRequesterCreator.Create(server.Host, (m, e) => { }, RequestModel(), ResponseModel(), 7);
        ServerTimeResponse got = null; string delivered = null; HttpRequesterBase.ResponseState? error = null;
        // "delivery" is handed back as the success callback's second argument.
        requester.RequestNormal<ServerTimeRequest, ServerTimeResponse, string>(new ServerTimeRequest { RandomValue = 1234 }, "delivery",
            (r, d) => { got = r; delivered = d; }, (s, m) => error = s, TimeSpan.FromSeconds(5), 0, false);

        // The wait ends on either callback, so a failure stops it early and shows up as a non-null
        // error.
        Assert.True(Pump(requester, () => got != null || error != null, TimeSpan.FromMilliseconds(5)));
        Assert.Null(error);
        Assert.Equal(ServerTimeRequest.PAGE_NAME, seenPage);
        Assert.Equal(1234, seenRequest.RandomValue);
        Assert.Equal(1, seenHeader.EncriptType);
        // The requester writes the shared logic version constant into each request header.
        Assert.Equal(GlobalConsts.CURRENT_LOGIC_VERSION, seenHeader.LogicVersion);
        Assert.Equal(7, seenHeader.ContentsVersion);
        Assert.Equal("delivery", delivered);
        Assert.Equal(utc, got.ServerUtcDatetime);
        Assert.Equal(TimeSpan.FromMinutes(540), got.TimezoneAdjustInMins);
    }
}
