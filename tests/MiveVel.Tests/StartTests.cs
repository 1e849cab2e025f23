// Start-up, language and terms, the guest account and login to the lobby: the Player's start on a fresh
// persistent-data folder, as a new user, against the stand-in game server on loopback, driven by the Player's own
// commands and the session of stubs/Player/new-user.txt.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Checks start-up, language choice, terms, guest account and login by sending the Player's text
/// commands through Game on GameTest's persistent folder and nickname. Most tests run the new-user
/// session up to a given command, take over from there, and check the scene, UI texts, prefs and
/// DB. A second start on the same folder must reach the lobby with the same account. The last test
/// checks that ObserverManager keeps the newer Subject registered under an id after an older one
/// with that id is garbage-collected.
/// </summary>
[Collection("Engine")]
public class StartTests : GameTest
{
    public StartTests() : base("start") { }

    /// <summary>
    /// The session stops before the given command, and the test then gives that command itself, as
    /// the tests below do.
    /// </summary>
    void NewUserUntil(string stop) => Game.NewUser(persistent, nick, stop);
    static string Do(string line) => Game.Do(line);

    /// <summary>
    /// Returns null when the path is not found; when it is found, the object must carry a Text.
    /// </summary>
    static string TextOf(string path) => Host.Find(path)?.GetComponent<Text>().text;

    [Fact]
    public void Start_up_downloads_and_loads_the_data_then_shows_the_title()
    {
        NewUserUntil("wait Privacy policy");
        Do("waitlog POLICIES_VERSION");

        Assert.Equal("Scene_Update", Host.ActiveScene);
        Assert.Equal("Client ver 1.0.0 Test", TextOf("Canvas_Title/Text_ClientVersion"));
        Assert.Equal("Contents ver 1.0.0", TextOf("Canvas_Title/Text_ContentsVersion"));
        Assert.True(File.Exists(Path.Combine(persistent, "English", "db.unity3d")), "the data bundle is downloaded");
        Assert.Equal(1, DataBox.Current_ContentsVersionCode);
        // DB text 19 being readable shows the downloaded DB is open.
        Assert.False(string.IsNullOrEmpty(DB.Get_DBText(19)), "the downloaded game data is open");
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void First_run_asks_the_language_and_the_terms_must_all_be_agreed()
    {
        NewUserUntil("click Btn_AgreeAll");

        Assert.Equal("English", PlayerPrefs.GetString(Const.User_Key.Language.GetDescription()));
        // Sent through Player.Do, whose reply starts with "! " when the click is refused; this is
        // the check that the button is still blocked.
        Assert.StartsWith("! ", Player.Do("click Btn_Next"));   // not interactable before every term is agreed
        Do("click Btn_AgreeAll");
        Do("click Btn_Next");
        Do("until Button_Guest");
        // The agreed policies version is stored in the local prefs as "1".
        Assert.Equal("1", DataBox.LoadLocal_Prefs<string>(Const.Version_Key.Policies.GetDescription()));
    }

    [Fact]
    public void A_guest_account_needs_a_nickname_that_passes_the_checks()
    {
        NewUserUntil("type InputValue");
        // Typing with no name shows no Check object.
        Do("type InputValue");
        Do("frames 10");
        Assert.Null(Host.Find("Canvas_CreateAccount/Check"));
        Do("type InputValue mybadwordname");
        Do("frames 10");
        // A name that fails the check shows a message with DB text 37.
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
    public void Login_and_the_load_chain_lead_to_the_lobby_again_on_a_second_start()
    {
        // With no stop command, the whole new-user session runs to the lobby.
        Game.NewUser(persistent, nick);
        Assert.Equal("Scene_Lobby", Host.ActiveScene);
        long key = UserInfo.User_KEY;

        Game.Reset();
        // Starts again on the same persistent folder, so the saved account skips the login canvas.
        Game.Start(persistent);
        Do("waitlog FINISH_LAUNCHING");
        Assert.Null(Host.Find("Canvas_Login"));
        Do("click Btn_Start");
        Do("wait Stage 1 / 3");
        Assert.Equal("Scene_Lobby", Host.ActiveScene);
        Assert.Equal((key, nick), (UserInfo.User_KEY, UserInfo.User_Nickname));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void A_collected_progress_value_leaves_the_newer_one_of_its_id_registered()
    {
        // NoInlining on the helper means its Subject is unreachable once the call returns, so the
        // GC can collect it while now stays alive until KeepAlive.
        MakeAndDropProgressValue();
        var now = new MiveVel.Observer.Subject<float>(0.5f, StaticID.UPDATE_STATE_VALUE);
        GC.Collect();
        // Waiting for finalizers makes sure any finalizer of the dropped subject has run before
        // the value is read.
        GC.WaitForPendingFinalizers();
        // The value is compared as text, formatted by 0.5f.ToString() in the current culture.
        Assert.Equal(0.5f.ToString(), MiveVel.Observer.ObserverManager.instance.Get_Property_Value(StaticID.UPDATE_STATE_VALUE));
        GC.KeepAlive(now);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static void MakeAndDropProgressValue() => new MiveVel.Observer.Subject<float>(0.25f, StaticID.UPDATE_STATE_VALUE);
}
