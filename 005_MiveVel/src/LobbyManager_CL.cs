/*
 * Answers lobby UI requests through commands that carry callbacks. It builds the list of story
 * chapters the player can open next and can afford, produces the current puzzle mission entry, and
 * loads the terms text for Terms_UI. A Daily_Reward_Enable command starts a coroutine that counts
 * server time forward and calls back when the day changes. Start initializes the Tapjoy handler
 * before the base start, and Handle_Regist and Handle_Dispose pair each command type with its
 * overload of Handle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using OwlLibForUnity.EventUtil;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using Petito_Share.ClientServerPacket.ToServer;
using Petito_Share.ClientServerPacket.ToClient;
using Petito_Share.ClientServerPacket.ShareFormat;
using UnityEngine;

public class LobbyManager_CL : CL_Component_Base
{
    public class Get_Unlockable_StoryList : EventCommandObject<Get_Unlockable_StoryList> {
        public Action<List<Lobby_StoryList.StoryLink>> action;
        public Get_Unlockable_StoryList(Action<List<Lobby_StoryList.StoryLink>> _action) {
            action = _action;
        }
    }
    public class Get_PuzzleStageMissionInfo : EventCommandObject<Get_PuzzleStageMissionInfo> {
        public Action<List<Lobby_StoryList.StoryLink>> action;
        public Get_PuzzleStageMissionInfo(Action<List<Lobby_StoryList.StoryLink>> _action) {
            action = _action;
        }
    }
    public class Verification_Coupon_Serial : EventCommandObject<Verification_Coupon_Serial> {
        public Action<bool> action;
        public Verification_Coupon_Serial(Action<bool> _action) {
            action = _action;
        }
    }
    public class Set_Terms : EventCommandObject<Set_Terms> {
        public Set_Terms() {

        }
    }
    public class Daily_Reward_Enable : EventCommandObject<Daily_Reward_Enable> {
        public Action action;
        public Daily_Reward_Enable(Action _action) {
            action = _action;
        }
    }

    private Action<List<Lobby_StoryList.StoryLink>> action_stringList;

    public override void Start() {
        // Requires a scene object named TapjoyUnity that carries a TapJoyHandler; GameObject.Find
        // returns null when no such object exists.
        GameObject.Find("TapjoyUnity").GetComponent<TapJoyHandler>().Initialize();

        base.Start();
    }

    public override void Handle_Regist(EventCommunicator communicator) {
        Debug.Log("LobbyManager_CL : Handle_Regist");
        communicator.Regist<Get_Unlockable_StoryList>(Handle);
        communicator.Regist<Get_PuzzleStageMissionInfo>(Handle);
        communicator.Regist<Verification_Coupon_Serial>(Handle);
        communicator.Regist<Daily_Reward_Enable>(Handle);
        communicator.Regist<Set_Terms>(Handle);
    }
    public override void Handle_Dispose(EventCommunicator communicator) {
        communicator.UnRegist<Get_Unlockable_StoryList>(Handle);
        communicator.UnRegist<Get_PuzzleStageMissionInfo>(Handle);
        communicator.UnRegist<Verification_Coupon_Serial>(Handle);
        communicator.UnRegist<Daily_Reward_Enable>(Handle);
        communicator.UnRegist<Set_Terms>(Handle);
    }

    private void Handle(Get_Unlockable_StoryList command) {
        var list = new List<Lobby_StoryList.StoryLink>();

        // 메인스토리 챕터 처리
        var MainStory = UserInfo.User_StoryBook.Find(x => x.StoryType == Petito_Share.Petito_Enum.StoryTypes.MAIN_STORY);
        // Expects a main-story entry in the story book; LastStory_Ch is the same chapter as
        // MainStory.Chapter.
        var LastStory_Ch = UserInfo.User_StoryBook.Find(x => x.StoryType == Petito_Share.Petito_Enum.StoryTypes.MAIN_STORY).Chapter;
        var MaxStory_Ch = int.Parse(DB.Get_DBSetting(Const.GameSetting_Key.Max_MainStory_Chapter.GetDescription()));

        // && binds tighter than ||, so any chapter below the maximum passes. The maximum chapter
        // passes only while its open story id differs from that chapter's last story id.
        if (LastStory_Ch < MaxStory_Ch || LastStory_Ch == MaxStory_Ch && MainStory.OpenStoryId != DB.Get_StoryMaxId(LastStory_Ch, true)) {
            var ChapterName = DBManager.Instance.GET_value("storyset", "chapter_id", MainStory.Chapter.ToString(), "title");
            if (!string.IsNullOrEmpty(ChapterName)) {
                // Looks up the story after the last opened one: chapter 3 with OpenStoryId 5 asks
                // for story 6.
                var Story_Info = string.Format("select * from story_main where chapter_id = '{0}' and story_id='{1}'", MainStory.Chapter, MainStory.OpenStoryId + 1);
                var Story_q = DBManager.Instance.GET_data(Story_Info);

                // With no row for that id, it falls back to story 1 of the next chapter and uses
                // that chapter's title.
                if (!Story_q.Step()) {
                    Story_q.Release();
                    Story_Info = string.Format("select * from story_main where chapter_id = '{0}' and story_id='{1}'", MainStory.Chapter + 1, 1);
                    Story_q = DBManager.Instance.GET_data(Story_Info);
                    ChapterName = DBManager.Instance.GET_value("storyset", "chapter_id", (MainStory.Chapter + 1).ToString(), "title");
                    Story_q.Step();
                }

                var SubTitle = Story_q.GetString("subtitle");
                var NeedCost = Story_q.GetInteger("cost");

                // A story is listed only if the player's Consumer_Key count covers its cost.
                if (UserInfo.Consumer_Key >= NeedCost) {
                    // Id comes from the query row, so after the fallback it is the next chapter's
                    // id.
                    list.Add(new Lobby_StoryList.StoryLink() {
                        Id = Story_q.GetInteger("chapter_id"),
                        Name = string.Format(DB.Get_DBText(47), ChapterName, SubTitle),
                        T = Lobby_StoryList.StoryLink.Type.STORY_MAIN
                    });
                }
                Story_q.Release();
            }
        }

        // 서브스토리 챕터 처리
        var SubList = UserInfo.User_StoryBook.FindAll(x => x.StoryType == Petito_Share.Petito_Enum.StoryTypes.SUB_STORY);
        foreach (var sub in SubList) {
            // Sub stories appear once their open time has passed. Chapters above 2000 appear
            // regardless and are tagged STORY_CHAR instead of STORY_SUB.
            if (sub.story_opentime < DateTime.Now || sub.Chapter > 2000) {
                var ChapterName = DBManager.Instance.GET_value("storyset", "chapter_id", sub.Chapter.ToString(), "title");
                string Story_Info = string.Format("select * from story_sub where chapter_id='{0}' and story_id='{1}'", sub.Chapter, sub.OpenStoryId + 1);
                var Story_q = DBManager.Instance.GET_data(Story_Info);

                if (Story_q.Step()) {
                    // Skips chapters whose open story already equals their last story id.
                    if (sub.OpenStoryId != DB.Get_StoryMaxId(sub.Chapter, false)) {
                        var SubTitle = Story_q.GetString("subtitle");
                        var NeedCost = Story_q.GetInteger("cost");

                        if (UserInfo.Consumer_Key >= NeedCost) {
                            list.Add(new Lobby_StoryList.StoryLink() {
                                Id = sub.Chapter,
                                Name = string.Format(DB.Get_DBText(47), ChapterName, SubTitle),
                                T = sub.Chapter <= 2000 ?
                                    Lobby_StoryList.StoryLink.Type.STORY_SUB : Lobby_StoryList.StoryLink.Type.STORY_CHAR
                            });
                        }
                    }
                }
                Story_q.Release();
            }
        }
        // The callback receives the list even when it is empty.
        command.action(list);
    }
    private void Handle(Get_PuzzleStageMissionInfo command) {
        action_stringList = command.action;
        var list = new List<Lobby_StoryList.StoryLink>();
        // max_stage is read from settings as a string and parsed on each call. With stage 42 and a
        // setting of "100", the entry has Id 42 and text 189 filled with both numbers. Past the
        // maximum, a fixed entry with Id 300 and text 245 is used instead.
        if (UserInfo.Puzzle_Max_Stage <= int.Parse(DB.Get_DBSetting("max_stage"))) {
            list.Add(new Lobby_StoryList.StoryLink() {
                Id = UserInfo.Puzzle_Max_Stage,
                Name = string.Format(DB.Get_DBText(189), UserInfo.Puzzle_Max_Stage, DB.Get_DBSetting("max_stage")),
                T = Lobby_StoryList.StoryLink.Type.MISSION
            });
        }
        else {
            list.Add(new Lobby_StoryList.StoryLink() {
                Id = 300,
                Name = DB.Get_DBText(245),
                T = Lobby_StoryList.StoryLink.Type.MISSION
            });
        }
        action_stringList(list);
    }
    private void Handle(Verification_Coupon_Serial command) {
        command.action(false);
    }

    private void Handle(Set_Terms command) {
        // Fetches terms.cfg under the localizing server path; Handle_SetTerms receives the
        // resulting state and the text.
        DataBox.VersionCheck_GetPolicies(DataBox.url_Server_Localizing.Path_Combine("terms.cfg"), Handle_SetTerms);
    }
    private void Handle_SetTerms(VersionChecker.Version_State result, string values) {
        switch (result) {
            case VersionChecker.Version_State.Policies_Text_Success:
                // Any exception while building the terms command goes to the catch, which handles
                // it the same way as a failed download.
                try {
                    string[] textSplit = values.Split(';');

                    // Passes the user's currently agreed terms version as a string, together with
                    // the full terms text.
                    ExecuteCommand_UI<Terms_UI.Terms_Set>(
                        new Terms_UI.Terms_Set(false,
                        UserInfo.Get_User_AgreeTermsVersion().ToString(),
                        values, (string version) => { }));
                }
                catch (Exception) {
                    action_terms?.Invoke(null, null);
                    DataBox.Message_TryAgain();
                }
                break;
            case VersionChecker.Version_State.Network_Unstable:
            case VersionChecker.Version_State.WWW_Error:
            case VersionChecker.Version_State.Policies_Text_Fail:
            default:
                action_terms?.Invoke(null, null);
                DataBox.Message_TryAgain();
                break;
        }
    }
    private Action<string, string> action_terms;

    private Action Call_DailyEnable;
    private void Handle(Daily_Reward_Enable command) {
        Call_DailyEnable = command.action;
        StartCoroutine(Scene_Timer());
    }
    /// <summary>
    /// Keeps its own clock: starting from DataBox.Server_Time, it adds one second per real second,
    /// unaffected by Time.timeScale. When the calendar day of the counted time differs from
    /// startTime, as from 23:59:59 to 00:00:00, it calls Call_DailyEnable and compares against the
    /// new day from then on. It runs until Unity stops the coroutine, for example when this
    /// component's object is destroyed.
    /// </summary>
    private IEnumerator Scene_Timer() {
        DateTime startTime = DataBox.Server_Time;
        DateTime ElapsedTime = DataBox.Server_Time;

        while (true) {
            ElapsedTime = ElapsedTime.AddSeconds(1f);
            if (startTime.Day != ElapsedTime.Day) {
                Debug.Log("Daily_Reward_Enable.Scene_Timer : " + startTime.ToString("yy MM dd hh:mm:ss") + " -> " + ElapsedTime.ToString("yy MM dd hh:mm:ss"));
                Call_DailyEnable?.Invoke();
                startTime = ElapsedTime;
            }

            yield return new WaitForSecondsRealtime(1f);
        }
    }
}
