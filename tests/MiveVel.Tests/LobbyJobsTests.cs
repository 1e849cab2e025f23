// Account link / unlink, the lobby, the puzzle, the library, the characters and the albums, from the Player's start
// as a new guest (the Player's new-user session) against the stand-in game server on loopback. Buttons are pressed by
// calling the handler that the scene wires to them (what a click runs); results are read off the screen, UserInfo /
// PlayerPrefs and the server's answers to the client's own requests.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Petito_Share.ClientServerPacket.ToClient;
using Petito_Share.ClientServerPacket.ToServer;
using ShareLib.Network.Http;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Petito_Share.Petito_Enum;

/// <summary>
/// xUnit runs the tests of one collection one after another, which matters because these tests
/// drive the static engine, host, game statics and in-process server.
/// </summary>
[Collection("Engine")]
public class LobbyJobsTests : GameTest
{
    public LobbyJobsTests() : base("lobby-jobs") { }

    static T Find<T>() where T : Component => UnityEngine.Object.FindObjectOfType<T>();
    /// <summary>
    /// A new object in the current scene, made only to carry a name to handlers that read which
    /// button sent them.
    /// </summary>
    static GameObject Named(string name) => new GameObject(name);
    static string TextOf(string path) => Host.Find(path)?.GetComponent<Text>().text;

    /// <summary>The message box on top, answered (OK / Yes, or No); its text, null when none is up.</summary>
    static string Answer(bool yes = true)
    {
        // With no box up the method returns null without pressing anything, so Assert.Null and
        // Assert.NotNull on its result tell whether a box appeared.
        var box = Host.Find("Canvas_Message(Clone)")?.GetComponent<Custom_MessageBox>();
        if (box == null) return null;
        // The text is read before the button is pressed, so it is the message as it was shown.
        string text = TextOf("Canvas_Message(Clone)/Text_Inner");
        box.User_Button(Named(yes ? "Button_Yes" : "Button_No"));
        Host.RunFrames(5);
        return text;
    }

    /// <summary>A new user's first start to the lobby; from there frames run unpaced and the waits below are in real time.</summary>
    void StartToLobby()
    {
        // The session's nickname is replaced with this test's unique one, so the server does not
        // refuse it as taken.
        Game.NewUser(persistent, nick);
        Host.PaceToRealTime = false;
        Host.RunFrames(60);
    }

    /// <summary>Runs frames until the condition holds or 20 seconds have passed (server answers come on their own time).</summary>
    static bool RunUntil(Func<bool> condition)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        // Each round runs five frames and then sleeps 2 ms, so server threads get time between
        // rounds.
        while (!condition() && clock.Elapsed.TotalSeconds < 20) { Host.RunFrames(5); Thread.Sleep(2); }
        // The condition is checked once more, so a condition met in the last round still gives
        // true; on timeout the callers' asserts fail with their message.
        return condition();
    }

    /// <summary>Sends a request through the client's HttpManager and runs frames until the answer.</summary>
    static RES Ask<REQ, RES>(REQ request) where REQ : IToServerPacketUser where RES : IToClientPacketBase
    {
        RES answer = default;
        // The callback only stores the answer; the frames run by RunUntil let HttpManager deliver
        // it.
        HttpManager.Instance.RunRequest_User<REQ, RES>(request, (res, req) => answer = res);
        Assert.True(RunUntil(() => answer != null), "the server answers " + typeof(REQ).Name);
        return answer;
    }

    // ---- account link / unlink ----

    [Fact]
    public void Linking_from_the_account_menu_shows_the_sign_in_failure()
    {
        StartToLobby();
        Find<LobbyManager_UI>().OnClick_Option();
        Host.RunFrames(30);
        // Each step runs 30 frames so that the opened menu and its components exist before Find
        // looks for them.
        Find<Option_UI>().OnClick_OptionItem(Named("Item_account"));
        Host.RunFrames(30);
        var login = Find<UI_Component_Login>();

        login.OnClick_Platform();
        Host.RunFrames(10);
        // Platform and Facebook sign-in each end in the same message box, and Answer closes it
        // before the next button is pressed.
        Assert.Equal("You are signed out.", Answer());
        login.OnClick_Facebook();
        Host.RunFrames(10);
        Assert.Equal("You are signed out.", Answer());

        // After both failures the account stays unlinked, and the guest button keeps its default
        // white colour.
        Assert.Equal((int)AcccountLinkBenderType.NONE, UserInfo.User_BenderType);
        Assert.Equal(Color.white, login.Button_Guest.color);
    }

    // ---- lobby ----

    [Fact]
    public void The_lobby_shows_shortcuts_the_main_character_line_and_refills_hearts()
    {
        StartToLobby();

        // Transform's enumerator copies the children first, so the shortcut list reflects the
        // children at that moment.
        var shortcuts = Host.Find("StoryList/Item_Parent").transform.Cast<Transform>().Select(t => t.Find("Text").GetComponent<Text>().text).ToList();
        Assert.Equal(new[] { "Stage 1 / 3", "The Quiet Library - A New Keeper" }, shortcuts);
        Assert.Equal("3", TextOf("UserState/Label_Key"));
        Assert.Equal("100", TextOf("UserState/Label_Cash"));
        Assert.Equal("MAX", TextOf("UserState/Label_HeartTimer"));
        // Duration makes the gap absolute, so a server clock running ahead or behind UtcNow passes
        // within one minute.
        Assert.True(RunUntil(() => (DataBox.Server_Time - DateTime.UtcNow).Duration().TotalMinutes < 1), "the server time");   // an HTTP answer, in real time

        Find<Lobby_RepCharacter>().OnClick_RepCharacter();
        Host.RunFrames(2);
        Assert.Equal("Hello! Ready for a puzzle?", TextOf("RepCharacter/Text_Scripts"));

        // The heart timer is set one second ahead with one heart short (4); after the refresh, the
        // 1.1 s sleep and two more frames, the regeneration must have added exactly one, giving 5.
        UserInfo.Consumer_Heart = 4;
        TimeItemInfo.User_Heart_Generate_Timer = DateTime.Now.AddSeconds(1);
        DataBox.Excute_ExternalEventCommand_UI(new UserState_UI.RefreshHeart());
        Host.RunFrames(2);
        Thread.Sleep(1100);
        Host.RunFrames(2);
        Assert.Equal(5, UserInfo.Consumer_Heart);
    }

    [Fact]
    public void A_story_shortcut_needs_the_keys_the_story_costs()
    {
        StartToLobby();
        System.Collections.Generic.List<Lobby_StoryList.StoryLink> links = null;

        UserInfo.Consumer_Key = 0;
        // Assert.Empty follows without running frames, so the list must come back inside this
        // call; if the callback were never run, links would stay null and Assert.Empty would
        // throw.
        DataBox.Excute_ExternalEventCommand_CL(new LobbyManager_CL.Get_Unlockable_StoryList(l => links = l));

        Assert.Empty(links);
    }

    [Fact]
    public void A_request_that_fails_does_not_hold_back_the_next()
    {
        StartToLobby();
        HttpRequesterBase.ResponseState? failed = null;
        ServerTimeResponse time = null;

        // A first answered request shows the requests queued since the start have been handled, so
        // the failure below is the only one pending.
        HttpManager.Instance.RunRequest_Normal<ServerTimeRequest, ServerTimeResponse>(new ServerTimeRequest(), (res, req) => time = res, (s, m) => { });
        Assert.True(RunUntil(() => time != null), "the requests before are answered");
        time = null;

        // the network is down for one request: its requester points at a port that nothing listens on
        var requester = HttpManager.Instance.GameRequester;
        // The listener takes a free loopback port and is stopped at once, leaving a port on which
        // no connection can succeed.
        var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        probe.Start();
        int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        HttpManager.Instance.GameRequester = Petito_Share.ClientSupport.PetitoHttpGameRequesterCreator.Create("http://127.0.0.1:" + port + "/", (m, e) => { },
            new ShareLib.Network.Packet.DataSerializer.ProtoBufSerializerWithTypeModel(new PetitoClientPacketDataSerializerRequest()),
            new ShareLib.Network.Packet.DataSerializer.ProtoBufSerializerWithTypeModel(new PetitoClientPacketDataSerializerResponse()), 1);
        // Only the failure callback is watched; it must be reached for the queue to move on.
        HttpManager.Instance.RunRequest_Normal<ServerTimeRequest, ServerTimeResponse>(new ServerTimeRequest(), (res, req) => { }, (s, m) => failed = s);
        Assert.True(RunUntil(() => failed != null), "the failure reaches the caller");

        // The working requester is put back; the third request must then be answered, which shows
        // the failed one no longer blocks the queue.
        HttpManager.Instance.GameRequester = requester;
        HttpManager.Instance.RunRequest_Normal<ServerTimeRequest, ServerTimeResponse>(new ServerTimeRequest(), (res, req) => time = res, (s, m) => { });
        Assert.True(RunUntil(() => time != null), "the next request is answered");
    }

    // ---- puzzle ----

    [Fact]
    public void Stage_scores_loaded_again_count_each_stage_once_in_the_total()
    {
        var scores = new System.Collections.Generic.Dictionary<int, int> { [1] = 100, [2] = 50 };
        // Loading the same two scores twice must still total 100 + 50 = 150, not 300.
        UserInfo.SetStageScores(scores);
        UserInfo.SetStageScores(scores);

        Assert.Equal(150, UserInfo.GetStageTotalScore());
    }

    static void Swap(int x1, int y1, int x2, int y2) =>
        Host.Drag(Host.WorldToScreen(new Vector3(x1, -y1)), Host.WorldToScreen(new Vector3(x2, -y2)));

    /// <summary>From the lobby: the ready popup with a line bomb chosen, Play, then the start popup's Confirm.</summary>
    static void PlayStageFromLobby()
    {
        Find<LobbyManager_UI>().OnClick_Puzzle();
        Host.RunFrames(30);
        var ready = Find<Puzzle_ReadyStage>();
        var lineBomb = Host.Find("Group_Items/Item_LineBomb").GetComponent<Toggle>();
        // The toggle is switched on and then handed to the item handler, as a click on it would
        // do.
        lineBomb.isOn = true;
        ready.OnClick_Item(lineBomb);
        ready.OnClick_Play();
        ConfirmStart("the game");
        // Up to ten tutorial lines are clicked, with 60 frames after each, until the tutorial's
        // text player is gone.
        for (int i = 0; i < 10 && Host.Find("Canvas_Tutorial/TextPlayer") != null; i++) { Host.Click("Canvas_Tutorial/TextPlayer"); Host.RunFrames(60); }   // the first stage's tutorial
        Swap(2, 2, 2, 1);   // its guided swap
        // The turn counter at 19 with the board idle shows the guided swap counted as a move.
        Assert.True(RunUntil(() => BoardData.State == BoardState.IDLE && BoardData.Turn.Get_value() == 19), "the tutorial's swap is a move");
    }

    /// <summary>The puzzle scene's start popup: Confirm, then runs frames until the server has started the game, with the force-clear button hidden.</summary>
    static void ConfirmStart(string game)
    {
        // Both the puzzle scene and its popup must exist before the click; the 30 frames after let
        // the popup finish showing.
        Assert.True(RunUntil(() => Host.ActiveScene == "Scene_Puzzle" && Host.Find("Canvas_StartPopup/Button_Confirm") != null), "the start popup of " + game);
        Host.RunFrames(30);
        Host.Click("Canvas_StartPopup/Button_Confirm");
        // The start is confirmed from the client's log line carrying the server's result code 0.
        Assert.True(RunUntil(() => Host.Log.Contains("HandleAction_PuzzleStartComplete : result code : 0")), game + " starts");
        Host.RunFrames(60);
        Assert.Null(Host.Find("Canvas_PuzzleUI/Button_ForceClear"));   // PuzzleBoard_UI hides it from players
    }

    /// <summary>Leaves the mission one block of the given colour (colour 0: stage 1's) and swaps down the board until a match of it ends the stage.</summary>
    static void ClearTheMission(Func<bool> ended, Puzzle_Data.Mission_Type colour = Puzzle_Data.Mission_Type.Blocks_Normal_0)
    {
        // After the forced clear the mission is reset to need one block of the given colour, so
        // the next match of that colour completes it.
        BoardData.MissionManager.Force_Mission_Clear();
        BoardData.MissionManager.mission_data.Mission_Blocks_Set(colour, 1);
        SwapUntil(ended);
    }

    /// <summary>Swaps each block with the one below and the one to its right, top to bottom, until the condition holds (a swap
    /// that matches nothing rolls back); up to three rounds, as the refills are random.</summary>
    static void SwapUntil(Func<bool> ended)
    {
        for (int round = 0; round < 3 && !ended(); round++)
        for (int y = 0; y < 7 && !ended(); y++)
            for (int x = 0; x < 7 && !ended(); x++)
                foreach (var (dx, dy) in new[] { (0, 1), (1, 0) })
                {
                    // Swaps that would leave the 7 by 7 board (index above 6) are skipped.
                    if (ended() || x + dx > 6 || y + dy > 6) continue;
                    // Swapping only on an idle board keeps a drag from landing during an earlier
                    // swap's cascade.
                    if (BoardData.State != BoardState.IDLE) RunUntil(() => BoardData.State == BoardState.IDLE);
                    Swap(x, y, x + dx, y + dy);
                    // A RunUntil timeout is ignored here; the loop just tries the next swap, and
                    // the caller's asserts decide.
                    RunUntil(() => ended() || BoardData.State == BoardState.IDLE);
                }
    }

    [Fact]
    public void A_stage_played_with_a_booster_and_cleared_is_saved_on_the_server_and_replayed_from_the_stage_select()
    {
        StartToLobby();
        // A fixed seed makes the random refills repeat from run to run, so the swap search finds
        // the same matches.
        UnityEngine.Random.InitState(6);
        PlayStageFromLobby();
        Assert.Equal(2, UserInfo.PuzzleItem_Count(UserInfo.Item_Kind.OutGame_LineBomb));   // BeginGameStart spent the line bomb
        Assert.Equal(4, UserInfo.Consumer_Heart);

        ClearTheMission(() => UserInfo.Puzzle_Max_Stage > 1);
        Assert.Equal(2, UserInfo.Puzzle_Max_Stage);
        Assert.True(UserInfo.Consumer_Star > 100, "the clear bonus is paid");
        // The server's stored score for stage 1 must be positive and equal to the client's own
        // copy.
        var scores = Ask<UserStageScoreRequest, UserStageScoreResponse>(new UserStageScoreRequest()).UserStageList;
        Assert.True(scores[1] > 0);
        Assert.Equal(UserInfo.GetStageScore(1), scores[1]);

        // chosen again: a replay, ended with GameEndReGame
        LoadSceneManager.Instance.LoadScene(LoadSceneManager.Scene.Scene_Lobby);
        Assert.True(RunUntil(() => Host.ActiveScene == "Scene_Lobby" && Find<LobbyManager_UI>() != null), "back in the lobby");
        Host.RunFrames(30);

        Find<LobbyManager_UI>().OnClick_Puzzle();
        Host.RunFrames(30);
        // After the clear the selection stands on stage 2; the left arrow steps back to stage 1,
        // which was already cleared, so Bridge_PuzzleData.ReGame must be set.
        Find<Puzzle_ReadyStage>().OnClick_Arrow(Named("Button_Left"));   // the stage select: one back, to stage 1
        Host.RunFrames(10);
        Assert.Equal(1, UserInfo.Puzzle_Select_Stage);
        Assert.True(Bridge_PuzzleData.ReGame);
        Find<Puzzle_ReadyStage>().OnClick_Play();
        ConfirmStart("the replay");
        // A replay ends through a different response, so the end is detected from its log line
        // rather than from a new maximum stage.
        ClearTheMission(() => Host.Log.Any(l => l.StartsWith("GameEndReGameResponse result : 0")));

        Assert.Contains(Host.Log, l => l.StartsWith("GameEndReGameResponse result : 0"));
        // The replay must not raise the maximum stage, and the server's score for stage 1 may stay
        // the same or go up but never drop.
        Assert.Equal(2, UserInfo.Puzzle_Max_Stage);
        Assert.True(Ask<UserStageScoreRequest, UserStageScoreResponse>(new UserStageScoreRequest()).UserStageList[1] >= scores[1]);
    }

    [Fact]
    public void An_in_game_item_then_out_of_moves_a_continue_costs_stars_and_giving_up_fails_the_stage()
    {
        StartToLobby();
        UnityEngine.Random.InitState(6);
        PlayStageFromLobby();
        Find<PuzzleBoard_UI>().Item_Select(UserInfo.Item_Kind.InGame_ShuffleBoard);
        // The shuffle's count is polled because it drops only once the server has answered.
        Assert.True(RunUntil(() => UserInfo.PuzzleItem_Count(UserInfo.Item_Kind.InGame_ShuffleBoard) == 2), "the shuffle is spent on the server");
        Assert.True(RunUntil(() => BoardData.State == BoardState.IDLE), "the board is shuffled");
        // With the counter at 19 after the tutorial's swap, 18 counted moves leave the single move
        // that SwapUntil then makes.
        for (int i = 0; i < 18; i++) BoardData.MoveCountUp();

        SwapUntil(() => BoardData.State == BoardState.UI);   // the last move: a match, but the mission stays
        Assert.Equal(BoardState.UI, BoardData.State);   // more moves are offered
        var chance = Find<Puzzle_AddChance>();
        chance.OnClick_BuyChance();
        Host.RunFrames(5);
        Assert.NotNull(Answer());   // yes, spend the stars
        // The new user's 100 stars drop to 90, so the continue costs 10.
        Assert.True(RunUntil(() => UserInfo.Consumer_Star == 90), "the continue is paid: " + UserInfo.Consumer_Star);
        Assert.True(RunUntil(() => BoardData.Turn.Get_value() == 5), "five more moves: " + BoardData.Turn.Get_value());

        chance.OnClick_GiveUp();
        Host.RunFrames(5);
        Assert.NotNull(Answer());   // yes, give up
        // On failure the message adds the last 30 log lines, leaving out the connection and wait
        // lines.
        Assert.True(RunUntil(() => Host.Log.Any(l => l.StartsWith("HandleAction_Puzzle_End_Success : result code : 0"))), "the failed game ends on the server\n" + string.Join("\n", Host.Log.Where(l => !l.StartsWith("CONNECTING") && !l.StartsWith("WAIT")).TakeLast(30)));
        Assert.Equal(1, UserInfo.Puzzle_Max_Stage);
        // A failed stage leaves the maximum stage at 1 and no score on the server.
        Assert.Empty(Ask<UserStageScoreRequest, UserStageScoreResponse>(new UserStageScoreRequest()).UserStageList);
    }

    /// <summary>Closes the first-clear reward notice and runs frames until the clear popup's SD comes on.</summary>
    static void ToClearPopup()
    {
        Assert.True(RunUntil(() => Find<SplendidNotice_UI>() != null), "the reward notice");
        Find<SplendidNotice_UI>().OnClick_Close();
        // The clear popup is recognised by its SD animation's log line.
        Assert.True(RunUntil(() => Host.Log.Contains("@@ SD_Animation")), "the clear popup");
    }

    [Fact]
    public void The_last_stage_cleared_shows_its_clear_popup_with_no_next_stage()
    {
        StartToLobby();
        UnityEngine.Random.InitState(6);
        PlayStageFromLobby();
        ClearTheMission(() => UserInfo.Puzzle_Max_Stage > 1);
        // Stages 2 and 3 each need a different block colour to finish their mission, so each pair
        // gives the stage and the colour left for it.
        foreach (var (stage, colour) in new[] { (2, Puzzle_Data.Mission_Type.Blocks_Normal_1), (3, Puzzle_Data.Mission_Type.Blocks_Normal_3) })
        {
            ToClearPopup();
            // The log is cleared so the next ToClearPopup waits for the new popup's SD line, not
            // one left from the stage before.
            Host.Log.Clear();
            Find<Puzzle_StageClear>().OnClick_Next_Puzzle();
            Host.RunFrames(30);
            Find<Puzzle_ReadyStage>().OnClick_Play();
            ConfirmStart("stage " + stage);
            ClearTheMission(() => UserInfo.Puzzle_Max_Stage > stage, colour);
        }
        ToClearPopup();
        // After stage 3, the last stage, the next-stage button must be disabled and read Coming
        // soon.
        Assert.False(Find<Puzzle_StageClear>().Button_NextStage.interactable);
        Assert.Equal("Coming soon", TextOf("Button_NextStage/Text"));
    }

    /// <summary>Clicks the tutorial's line or finger, whichever shows, until the condition holds.</summary>
    static void FollowTutorial(Func<bool> until)
    {
        for (int i = 0; i < 10 && !until(); i++)
        {
            // Each step waits for the tutorial's line or finger (or the goal), then runs 30 frames
            // before clicking; the line is clicked when both show.
            Assert.True(RunUntil(() => until() || Host.Find("Canvas_Tutorial/TextPlayer") != null || Host.Find("Canvas_Tutorial/Finger") != null), "the tutorial's next step");
            Host.RunFrames(30);
            if (!until()) Host.Click(Host.Find("Canvas_Tutorial/TextPlayer") != null ? "Canvas_Tutorial/TextPlayer" : "Canvas_Tutorial/Finger");
        }
        Assert.True(until(), "the tutorial's end");
    }

    [Fact]
    public void The_tutorial_leads_to_the_first_stage_and_after_its_clear_to_the_first_story()
    {
        StartToLobby();
        // The tutorial itself walks from the lobby to the start popup; only the tutorial's own
        // prompts are clicked on the way.
        FollowTutorial(() => Host.Find("Canvas_StartPopup/Button_Confirm") != null);   // the lobby's Puzzle, then Play
        ConfirmStart("the game");
        FollowTutorial(() => Host.Find("Canvas_Tutorial/TextPlayer") == null);
        Swap(2, 2, 2, 1);   // its guided swap
        ClearTheMission(() => UserInfo.Puzzle_Max_Stage > 1);
        ToClearPopup();

        // After the clear popup the tutorial continues to the library and opens the first story,
        // which shows its title card in Scene_Library.
        FollowTutorial(() => Host.Log.Contains("DialogueTitle_UI.Handle_Title"));   // to the library, the first story, Open
        Assert.Equal("A New Keeper", TextOf("Canvas_DialogueTitle/subtitle"));
        Assert.Equal("Scene_Library", Host.ActiveScene);
    }

    // ---- library ----

    [Fact]
    public void Story_text_keeps_a_bracket_that_opens_no_tag()
    {
        // A lone '<' that starts no tag comes back as a piece of its own between the surrounding
        // text.
        Assert.Equal(new[] { "a", "<", "b" }, TextSplitter.Instance.SplitText("a<b"));
    }

    static void OpenLibraryAndFirstStory()
    {
        Find<LobbyManager_UI>().OnClick_Library();
        // The library is ready only when its content panel has at least one story item, so
        // GetChild(0) below has a target.
        Assert.True(RunUntil(() => Host.ActiveScene == "Scene_Library" && Host.Find("Panel_Contents") != null && Host.Find("Panel_Contents").transform.childCount > 0), "the library");
        Host.RunFrames(30);
        Host.Find("Panel_Contents").transform.GetChild(0).GetComponent<Story_Item_UI>().OnClick_Story_Item();   // the first story
        Host.RunFrames(10);
    }

    [Fact]
    public void A_story_opened_with_a_key_is_read_to_the_end()
    {
        StartToLobby();
        OpenLibraryAndFirstStory();
        // Opening costs one key: the new user's 3 become 2, shown both in UserInfo and on the
        // navigator label.
        Find<OpenStory_UI>().OnClick_Open();
        Assert.True(RunUntil(() => Host.Log.Contains("DialogueTitle_UI.Handle_Title")), "the story opens");

        Assert.Equal(2, UserInfo.Consumer_Key);
        Assert.Equal("2", TextOf("Canvas_Navigator/Label_Key"));
        var books = Ask<UserStoryBookRequest, UserStoryBookResponse>(new UserStoryBookRequest()).StoryBookList;
        // The server's book for the main story records story 1 as opened.
        Assert.Equal(1, books.Single(b => b.StoryType == StoryTypes.MAIN_STORY).OpenStoryId);
        Assert.Equal("A New Keeper", TextOf("Canvas_DialogueTitle/subtitle"));

        Assert.True(RunUntil(() => Host.Find("Canvas_DialogueTitle/Button_Next").GetComponent<Button>().interactable), "Next comes with the title card's clip");
        Game.Do("click Canvas_DialogueTitle/Button_Next");
        var talk = Find<TalkPlayer>();
        var lines = new System.Collections.Generic.List<string>();
        for (int i = 0; i < 10 && Host.Find("Canvas_Dialogue") != null; i++)
        {
            Host.RunFrames(60);
            lines.Add(TextOf("Canvas_Dialogue/talk/text"));
            // When a choice is shown the first option is taken; otherwise the line advances, at
            // most ten times while the dialogue canvas exists.
            if (Host.Find("talk/options/option0") != null) talk.OnClick_Option(0); else talk.OnClick_Next();
            Host.RunFrames(60);
        }
        Assert.Equal(new[] { "The library was quiet that morning.", "Oh! You must be the new keeper.", "Shall I show you around?", "Follow me, then!" }, lines);
        Assert.Null(Host.Find("Canvas_DialogueTitle"));   // the end: the title card closes the story, back in the library
    }

    [Fact]
    public void A_sub_story_bought_with_stars_is_opened_with_a_key()
    {
        StartToLobby();
        OpenLibraryAndFirstStory();
        Find<OpenStory_UI>().OnClick_Open();
        // Each opened story adds one OpenStory response log line, so counting them to 1, 2 and 3
        // marks each open in turn.
        Assert.True(RunUntil(() => Host.Log.Count(l => l.StartsWith("devlog / HandleResponse_OpenStory")) == 1), "story 1");
        Host.Find("Panel_Contents").transform.GetChild(1).GetComponent<Story_Item_UI>().OnClick_Story_Item();   // story 2 opens the sub chapter's sale
        Host.RunFrames(10);
        Find<OpenStory_UI>().OnClick_Open();
        Assert.True(RunUntil(() => Host.Log.Count(l => l.StartsWith("devlog / HandleResponse_OpenStory")) == 2), "story 2");

        Find<Library_Panel_UI>().OnClick_SwitchStoryCategory(Host.Find("Group_Category/cat_Sub"));
        Host.RunFrames(10);
        Find<BuyStory_UI>().OnClick();
        // Buying the sub chapter costs 30 stars, 100 to 70.
        Assert.True(RunUntil(() => UserInfo.Consumer_Star == 70), "bought for 30 stars: " + UserInfo.Consumer_Star);
        Host.RunFrames(30);
        Host.Find("Panel_Contents").transform.GetChild(0).GetComponent<Story_Item_UI>().OnClick_Story_Item();
        Host.RunFrames(10);
        Find<OpenStory_UI>().OnClick_Open();
        Assert.True(RunUntil(() => Host.Log.Count(l => l.StartsWith("devlog / HandleResponse_OpenStory")) == 3), "sub story 1");

        // Three opens spend all three keys; the server's sub book is chapter 1001 with story 1
        // open.
        Assert.Equal(0, UserInfo.Consumer_Key);
        var sub = Ask<UserStoryBookRequest, UserStoryBookResponse>(new UserStoryBookRequest()).StoryBookList.Single(b => b.StoryType == StoryTypes.SUB_STORY);
        Assert.Equal((1001, 1), (sub.Chapter, sub.OpenStoryId));
    }

    [Fact]
    public void A_story_is_not_opened_without_enough_keys()
    {
        StartToLobby();
        UserInfo.Consumer_Key = 0;
        OpenLibraryAndFirstStory();

        // With no keys the Open button is disabled and the panel reads Keys: 0.
        Assert.False(Host.Find("Canvas_OpenStory/Panel_Window/Buttons/Open").GetComponent<Button>().interactable);
        Assert.Equal("Keys: 0", TextOf("Canvas_OpenStory/Current"));
    }

    // ---- characters ----

    /// <summary>The characters scene with one character in the middle (its navigator icon pressed).</summary>
    static Mand_UI ShowCharacter(string id)
    {
        // The scene is entered only when not already in it, so a second call just changes the
        // character in the middle.
        if (Host.ActiveScene != "Scene_Mand")
        {
            Find<LobbyManager_UI>().OnClick_Mand();
            Assert.True(RunUntil(() => Host.ActiveScene == "Scene_Mand" && Host.Log.Contains("MandScroll_UI.1")), "the characters\n" + string.Join("\n", Host.Log.TakeLast(40)));
            Host.RunFrames(30);
        }
        // The navigator handler is given a transform named with the character id, as a click on
        // that id's icon would give it.
        Find<MandNavigator_UI>().OnClick_Reset_Mand(Named(id).transform);
        // The character is in the middle when the name label matches the name DB gives for that
        // id; on timeout the message adds the last reset, scroll and exception log lines.
        Assert.True(RunUntil(() => Find<Mand_UI>().Label_MandName.text == DB.Get_Character_name(id)), "character " + id + " in the middle\n" + string.Join("\n", Host.Log.Where(l => l.Contains("Reset_") || l.Contains("MandScroll") || l.Contains("Exception") || l.StartsWith("   at ")).TakeLast(30)));
        return Find<Mand_UI>();
    }

    [Fact]
    public void A_character_bought_with_stars_becomes_the_main_character_with_its_voices()
    {
        StartToLobby();
        for (int story = 1; story <= 3; story++)   // the stories the character needs (chapter 2 opens), opened as the library opens them
            Assert.Equal(0, Ask<StoryOpenRequest, StoryOpenResponse>(new StoryOpenRequest { ChapterId = 1, StoryId = story, StoryType = StoryTypes.MAIN_STORY, Key = 4 - story, UseKey = 1 }).ResultNumber);
        var mand = ShowCharacter("2");
        Assert.Equal("Toto", mand.Label_MandName.text);
        // Only the active voice items count, so character 2 shows voices 3 and 4.
        Assert.Equal(new[] { "3", "4" }, Host.Find("VoiceList/Item_Parent").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));

        mand.OnClick_Buy();
        mand.Message_AskBuy_OnClickYes();
        Assert.True(RunUntil(() => UserInfo.User_Characters.IsEnable(2)), "bought");
        // Buying character 2 leaves 50 of the 100 stars.
        Assert.Equal(50, UserInfo.Consumer_Star);
        mand.OnClick_SelectRepMand();
        Assert.True(RunUntil(() => UserInfo.User_RepCharacter == "2"), "chosen");

        var owned = Ask<UserCharacterRequest, UserCharacterResponse>(new UserCharacterRequest()).CharacterList[0].RowList;
        // The server's character rows are read back through the same storage type as UserInfo,
        // which must show character 2 enabled.
        Assert.True(new Petito_Share.LinearDataStorageWithEnable("CHARACTER", owned, 60).IsEnable(2));
    }

    [Fact]
    public void A_character_is_not_bought_without_enough_stars()
    {
        StartToLobby();
        UserInfo.Consumer_Star = 10;
        var mand = ShowCharacter("2");

        mand.OnClick_Buy();
        mand.Message_AskBuy_OnClickYes();
        // The purchase is refused on the client: the no-stars box shows, no loading cover stays up
        // and no buy request is logged.
        Host.RunFrames(10);

        Assert.Equal("Not enough stars.", Answer());
        Assert.False(UserInfo.User_Characters.IsEnable(2));
        Assert.Null(Host.Find("LoadSceneManager/Panel_Loading"));   // the refusal leaves no loading cover
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("HandleAction_BuyCharacter"));   // refused before asking the server
    }

    // ---- albums ----

    [Fact]
    public void The_albums_list_and_show_what_is_owned_and_an_illustration_becomes_the_title_background()
    {
        StartToLobby();
        for (int story = 1; story <= 3; story++)   // story 3 gives illustration 1; as the library hands out story rewards
        {
            var opened = Ask<StoryOpenRequest, StoryOpenResponse>(new StoryOpenRequest { ChapterId = 1, StoryId = story, StoryType = StoryTypes.MAIN_STORY, Key = 4 - story, UseKey = 1, StoryRewardList = DB.Get_StoryRewards(1, story) });
            // The rewards are applied by hand: illustrations go to User_Illusts and every other
            // reward type to User_SDs.
            foreach (var r in opened.StoryRewardList)
                if (r.StoryRewardType == StoryRewardTypes.ILLUST) UserInfo.User_Illusts.SetEnable(r.OpenId); else UserInfo.User_SDs.SetEnable(r.OpenId);
        }
        Assert.True(UserInfo.User_Illusts.IsEnable(1));

        ShowCharacter("1").OnClick_MandAlbum();
        Assert.True(RunUntil(() => Host.ActiveScene == "Scene_AlbumMand" && Host.Find("Book/Content") != null), "the SD album");
        Host.RunFrames(30);
        // The SD album must show three active pages.
        Assert.Equal(3, Host.Find("Book/Content").transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));   // one page a character with SDs

        Find<MandAlbum_Info_UI>().OnClose();
        Assert.True(RunUntil(() => Host.ActiveScene == "Scene_Mand" && Host.Log.Contains("MandScroll_UI.1")), "back to the characters");
        Host.RunFrames(30);
        Find<Mand_UI>().OnClick_IllustAlbum();
        // The illustration album is ready when illustration 1's name shows, and its painter label
        // is checked next.
        Assert.True(RunUntil(() => Host.ActiveScene == "Scene_AlbumIllust" && TextOf("Label_PaintingName") == "The Painted Door"), "the illustration album");
        Assert.Equal("Painted by Rue", TextOf("Label_PainterName"));

        Host.Click("Button_RepIllust");
        // Choosing the illustration stores its id, 1, in the local preferences under the
        // REP_ILLUST key.
        Assert.Equal("1", DataBox.LoadLocal_Prefs<string>(Const.User_Key.REP_ILLUST.GetDescription()));
    }
}
