// Game jobs G5-G10 (issue 10) from the Player's start against the stand-in game server on loopback.
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

[Collection("Engine")]
public class LobbyJobsTests : IDisposable
{
    static readonly string Repo = Path.GetFullPath(Path.Combine(SourceDir(), "..", ".."));
    static string SourceDir([CallerFilePath] string file = "") => Path.GetDirectoryName(file);
    static int serverStarted;

    readonly string persistent = Path.Combine(Path.GetTempPath(), "lobby-jobs-" + Guid.NewGuid().ToString("N"));
    readonly ITestOutputHelper output;

    public LobbyJobsTests(ITestOutputHelper output)
    {
        this.output = output;
        if (Interlocked.Exchange(ref serverStarted, 1) == 0)
            new Thread(() => GameServerStandIn.Program.Main(new string[0])) { IsBackground = true }.Start();
        Host.Reset();
        Host.EchoLog = false;
        Host.AssetsRoot = Path.Combine(Repo, "005_MiveVel", "Assets");
        Host.PersistentDataPath = persistent;
        Host.SceneOrder = Enum.GetNames(typeof(LoadSceneManager.Scene)).ToList();
        Host.Platform = RuntimePlatform.Android;
    }

    public void Dispose()
    {
        Host.Reset();
        try { Directory.Delete(persistent, true); } catch (IOException) { }
    }

    void Dump(string what)
    {
        output.WriteLine("==== " + what);
        output.WriteLine(Host.Screen());
        output.WriteLine(string.Join("\n", Host.Log.TakeLast(60)));
    }

    [Fact]
    public void Explore()
    {
        Thread.Sleep(1000);
        Host.LoadFirstScene("Scene_Logo");
        bool ok = Host.RunUntil(() => Host.Find("Button_English") != null, 1500);
        Dump("language " + ok);
        UnityEngine.Object.FindObjectOfType<UI_Component_Language>().OnClick_Buttons(Host.Find("Button_English"));
        Host.RunFrames(300);
        Dump("after language");
        var terms = UnityEngine.Object.FindObjectOfType<Terms_UI>();
        output.WriteLine("terms " + (terms != null));
        terms.OnClick_AgreeAll();
        Host.RunFrames(100);
        Dump("after agree");
    }
}
