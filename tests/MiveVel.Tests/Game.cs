// The game as the Player runs it, for the game tests: the stand-in server in this process, a closed and reopened game,
// and a new user's first start through the Player's own session (stubs/Player/new-user.txt).
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using GameServerStandIn;
using UnityEngine;
using Xunit;

static class Game
{
    static readonly string Repo = Path.GetFullPath(Path.Combine(SourceDir(), "..", ".."));
    static string SourceDir([CallerFilePath] string file = "") => Path.GetDirectoryName(file);
    static readonly string[] Session = File.ReadAllLines(Path.Combine(Repo, "stubs", "Player", "new-user.txt"));
    static readonly object serverGate = new object();
    static string assets;   // null: the project's Assets, as the Player reads them

    /// <summary>The stand-in server in this process (once for all tests), on the port the game's settings name. When
    /// another program holds that port (a Player session), it runs on a free port and the game reads a copy of its
    /// settings naming that port (the other assets are links to the project's).</summary>
    internal static void StartServer()
    {
        lock (serverGate)
        {
            if (Program.Api != null) return;
            int port = 18080;
            if (PortOpen(port))
            {
                var l = new TcpListener(System.Net.IPAddress.Loopback, 0); l.Start(); port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port; l.Stop();
                assets = CopyAssetsForPort(port);
            }
            new Thread(() => Program.Main(new[] { "--port", port.ToString() })) { IsBackground = true }.Start();
            // waits for the listening socket without connecting to it (a connection that arrives while HttpListener starts can crash it)
            for (int i = 0; i < 100 && !System.Net.NetworkInformation.IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners().Any(e => e.Port == port); i++) Thread.Sleep(100);
        }
    }

    static bool PortOpen(int port)
    {
        try { using (new TcpClient("127.0.0.1", port)) return true; } catch (SocketException) { return false; }
    }

#pragma warning disable SYSLIB0011
    static string CopyAssetsForPort(int port)
    {
        string src = Path.Combine(Repo, "005_MiveVel", "Assets"), dst = Path.Combine(Path.GetTempPath(), "game-assets-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(dst, "Resources"));
        foreach (var dir in Directory.GetDirectories(src).Where(d => Path.GetFileName(d) != "Resources"))
            Directory.CreateSymbolicLink(Path.Combine(dst, Path.GetFileName(dir)), dir);
        foreach (var entry in Directory.GetFileSystemEntries(Path.Combine(src, "Resources")).Where(e => Path.GetFileName(e) != "dbp.bytes"))
            Directory.CreateSymbolicLink(Path.Combine(dst, "Resources", Path.GetFileName(entry)), entry);
        var bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        string json;
        using (var f = File.OpenRead(Path.Combine(src, "Resources", "dbp.bytes"))) json = (string)bf.Deserialize(f);
        using (var f = File.Create(Path.Combine(dst, "Resources", "dbp.bytes"))) bf.Serialize(f, json.Replace(":18080/", ":" + port + "/"));
        return dst;
    }
#pragma warning restore SYSLIB0011

    /// <summary>A closed game: the engine forgets its objects, the game its statics (a new process has no observers:
    /// Host.Reset destroys the last game's UI after its event hub, so its handlers stay in that static); the files stay.</summary>
    internal static void Reset()
    {
        Host.Reset();
        DataBox.Reset_instance();
        UserInfo.Reset_instance();
        typeof(MiveVel.Observer.ObserverManager).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        typeof(UI_Component_Base).GetField("IsDisposeUnable", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);   // set by the last game's quit
        Host.EchoLog = false;
    }

    /// <summary>The Player's start on a persistent-data folder (a fresh one is a new user).</summary>
    internal static void Start(string persistent) => Player.Start(persistent, assets);

    /// <summary>A Player command; fails on a refused one.</summary>
    internal static string Do(string line)
    {
        var answer = Player.Do(line);
        Assert.False(answer.StartsWith("!"), line + " -> " + answer + "\n" + Host.Screen() + string.Join("\n", Host.Log.TakeLast(30)));
        return answer;
    }

    /// <summary>Starts the Player as a new user and runs the new-user session with this nickname, to the lobby or up to
    /// (not including) the line that begins with <paramref name="stop"/>.</summary>
    internal static void NewUser(string persistent, string nick, string stop = null)
    {
        Start(persistent);
        foreach (var line in Session.Select(l => l.Replace("Alice", nick)).TakeWhile(l => stop == null || !l.StartsWith(stop)))
            Do(line);
    }
}

/// <summary>A game test: the stand-in server, a fresh persistent-data folder and a nickname not taken yet; the game is
/// closed and the folder removed after the test.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string persistent;
    protected readonly string nick;

    protected GameTest(string name)
    {
        persistent = Path.Combine(Path.GetTempPath(), name + "-" + Guid.NewGuid().ToString("N"));
        nick = char.ToUpperInvariant(name[0]) + Guid.NewGuid().ToString("N").Substring(0, 8);
        Game.StartServer();
        Game.Reset();
    }

    public void Dispose()
    {
        Game.Reset();
        try { Directory.Delete(persistent, true); } catch (IOException) { }
    }
}
