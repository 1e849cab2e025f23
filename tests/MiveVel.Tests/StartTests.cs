// Game jobs G1-G4 (issue 9): the Player's start (stubs/Player) on a fresh persistent-data folder, as a new user, against
// the stand-in game server on loopback, driven by the Player's own commands and the session of stubs/Player/new-user.txt.
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("Engine")]
public class StartTests : IDisposable
{
    static readonly string Repo = Path.GetFullPath(Path.Combine(SourceDir(), "..", ".."));
    static string SourceDir([CallerFilePath] string file = "") => Path.GetDirectoryName(file);
    static readonly string[] Session = File.ReadAllLines(Path.Combine(Repo, "stubs", "Player", "new-user.txt"));

    readonly string persistent = Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N"));
    readonly string nick = "S" + Guid.NewGuid().ToString("N").Substring(0, 8);

    public StartTests()
    {
        MenuJobsTests.StartServer();   // the stand-in server in this process, once for all test classes
        Reset();
    }

    public void Dispose()
    {
        Reset();
        try { Directory.Delete(persistent, true); } catch (IOException) { }
    }

    static void Reset()
    {
        Host.Reset();
        DataBox.Reset_instance();
        UserInfo.Reset_instance();
        Host.EchoLog = false;
    }

    /// <summary>Starts the Player and runs the new-user session up to (not including) the line that begins with <paramref name="stop"/>.</summary>
    void NewUserUntil(string stop)
    {
        Player.Start(persistent);
        foreach (var line in Session.Select(l => l.Replace("Alice", nick)).TakeWhile(l => !l.StartsWith(stop)))
            Do(line);
    }

    static string Do(string line)
    {
        var answer = Player.Do(line);
        Assert.False(answer.StartsWith("!") && line != "click Btn_Next", line + " -> " + answer + "\n" + Host.Screen() + string.Join("\n", Host.Log.TakeLast(30)));
        return answer;
    }

    static string TextOf(string path) => Host.Find(path)?.GetComponent<Text>().text;

    [Fact]
    public void G1_start_up_downloads_and_loads_the_data_then_shows_the_title()
    {
        NewUserUntil("wait Privacy policy");
        Do("waitlog POLICIES_VERSION");

        Assert.Equal("Scene_Update", Host.ActiveScene);
        Assert.Equal("Client ver 1.0.0 Test", TextOf("Canvas_Title/Text_ClientVersion"));
        Assert.Equal("Contents ver 1.0.0", TextOf("Canvas_Title/Text_ContentsVersion"));
        Assert.True(File.Exists(Path.Combine(persistent, "English", "db.unity3d")), "the data bundle is downloaded");
        Assert.Equal(1, DataBox.Current_ContentsVersionCode);
        Assert.False(string.IsNullOrEmpty(DB.Get_DBText(19)), "the downloaded game data is open");
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void G2_first_run_asks_the_language_and_the_terms_must_all_be_agreed()
    {
        NewUserUntil("click Btn_AgreeAll");

        Assert.Equal("English", PlayerPrefs.GetString(Const.User_Key.Language.GetDescription()));
        Assert.StartsWith("! ", Player.Do("click Btn_Next"));   // not interactable before every term is agreed
        Do("click Btn_AgreeAll");
        Do("click Btn_Next");
        Do("until Button_Guest");
        Assert.Equal("1", DataBox.LoadLocal_Prefs<string>(Const.Version_Key.Policies.GetDescription()));
    }

    [Fact]
    public void G3_a_guest_account_needs_a_nickname_that_passes_the_checks()
    {
        NewUserUntil("type InputValue");
        Do("type InputValue");
        Do("frames 10");
        Assert.Null(Host.Find("Canvas_CreateAccount/Check"));
        Do("type InputValue mybadwordname");
        Do("frames 10");
        Assert.Equal(DB.Get_DBText(37), TextOf("Canvas_Message(Clone)/Text_Inner"));
        Do("click Button_Ok");
        Assert.Null(Host.Find("Canvas_CreateAccount/Check"));

        Do("type InputValue " + nick);
        Do("until Button_Confirm 100");
        Do("click Button_Confirm");
        Do("waitlog FINISH_LAUNCHING");

        Assert.Equal(nick, UserInfo.User_Nickname);
        Assert.True(DataBox.IsExist_Key(Const.User_Key.UUID.GetDescription()), "the account is saved");
    }

    [Fact]
    public void G4_login_and_the_load_chain_lead_to_the_lobby_again_on_a_second_start()
    {
        NewUserUntil("screen");
        AssertLobby();
        long key = UserInfo.User_KEY;

        Reset();
        Player.Start(persistent);
        Do("waitlog FINISH_LAUNCHING");
        Assert.Null(Host.Find("Canvas_Login"));
        Do("click Btn_Start");
        Do("wait Stage 1 / 3");
        AssertLobby();
        Assert.Equal(key, UserInfo.User_KEY);
    }

    void AssertLobby()
    {
        Assert.Equal("Scene_Lobby", Host.ActiveScene);
        Assert.Equal(nick, UserInfo.User_Nickname);
        var stories = Host.Find("StoryList/Item_Parent").transform.Cast<Transform>().Select(t => t.Find("Text").GetComponent<Text>().text);
        Assert.Equal(new[] { "Stage 1 / 3", "The Quiet Library - A New Keeper" }, stories);
        Assert.Equal("100", TextOf("UserState/Label_Cash"));
        Assert.Equal("3", TextOf("UserState/Label_Key"));
        Assert.Equal("MAX", TextOf("UserState/Label_HeartTimer"));
        Assert.Equal(5, UserInfo.Consumer_Heart);
        Assert.Empty(Host.Errors);
    }
}
