/*
 * Bridges the puzzle scene to the game server and to local stage storage. Event commands
 * registered on a communicator send HTTP requests to begin a game, start a stage, use an in-game
 * item and end a stage. Each response handler writes server values back into UserInfo and then
 * calls the callback carried by the command. A typical run loads stage data through the static
 * GetStageData, which also sets the static ReGame flag, then sends PuzzleBegin, PuzzleStart, any
 * InGameItem_Use commands and finally PuzzleEnd. ReGame decides which stage number and which end
 * request are used, and callbacks wait in instance fields until their response arrives.
 */
using Puzzle_Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Petito_Share.ClientServerPacket;
using Petito_Share.ClientServerPacket.ToClient;
using Petito_Share.ClientServerPacket.ToServer;
using Petito_Share.ClientServerPacket.ShareFormat;
using static Petito_Share.Petito_Enum;

/// <summary>
/// Component that receives puzzle event commands; Handle_Regist must run before commands reach it,
/// and Handle_Dispose removes the same four handlers.
/// </summary>
public class Bridge_PuzzleData : CL_Component_Base
{
    /// <summary>
    /// Command for the pre-game request; its callback receives a success flag and the server result
    /// number.
    /// </summary>
    public class PuzzleBegin : OwlLibForUnity.EventUtil.EventCommandObject<PuzzleBegin>
    {
        public System.Action<bool, int> action;

        public PuzzleBegin(System.Action<bool, int> _action)
        {
            action = _action;
        }
    }

    /// <summary>
    /// Command for the stage start request; the callback gets true with 0 on success, otherwise
    /// false with the result number.
    /// </summary>
    public class PuzzleStart : OwlLibForUnity.EventUtil.EventCommandObject<PuzzleStart>
    {
        public System.Action<bool, int> action;

        public PuzzleStart(System.Action<bool, int> _action)
        {
            action = _action;
        }
    }

    /// <summary>
    /// Command for the end-of-stage request. On a first play restCount and itemCount are added into
    /// the clear bonus stars, and the callback later receives a flag, the regame flag, reward stars
    /// and the reward item.
    /// </summary>
    public class PuzzleEnd : OwlLibForUnity.EventUtil.EventCommandObject<PuzzleEnd>
    {
        public System.Action<bool,bool, int, RewardItem> action;
        public bool isClear;
        public int restCount;
        public int itemCount;
        
        public PuzzleEnd(System.Action<bool, bool, int, RewardItem> _action, bool _isClear, int _restCount, int _itemcount)
        {
            action = _action;
            isClear = _isClear;
            restCount = _restCount;
            itemCount = _itemcount;
        }
    }

    /// <summary>
    /// Command to spend a consumable during play; the owned count of that type is read when the
    /// request is built and sent to the server.
    /// </summary>
    public class InGameItem_Use : OwlLibForUnity.EventUtil.EventCommandObject<InGameItem_Use>
    {
        public ConsumableItemTypes consumable_type;
        public InGameItemUseTypes ingameItem_type;
        public System.Action<bool,int> action_return;

        public InGameItem_Use(ConsumableItemTypes _consumable_type, InGameItemUseTypes _ingameItem_type, System.Action<bool, int> _action_return)
        {
            consumable_type = _consumable_type;
            ingameItem_type = _ingameItem_type;
            action_return = _action_return;
        }
    }

    /// <summary>
    /// Carries a stage number and a callback that takes one flag.
    /// </summary>
    public class Stagedata_Dowload : OwlLibForUnity.EventUtil.EventCommandObject<Stagedata_Dowload>
    {
        public System.Action<bool> action;
        public int stage;

        public Stagedata_Dowload(System.Action<bool> _action, int _stage)
        {
            action = _action;
            stage = _stage;
        }
        
    }




    private System.Action<bool> action;
    /// <summary>
    /// Shared by PuzzleBegin, PuzzleStart and InGameItem_Use: whichever command arrived last
    /// decides which callback a pending response invokes.
    /// </summary>
    private System.Action<bool, int> action_return;
    /// <summary>
    /// Set by PuzzleEnd and invoked from CheckSaleItem or from the failure path of the first-play
    /// end handler.
    /// </summary>
    private System.Action<bool, bool, int, RewardItem> action_return_puzzleEnd;

    /// <summary>
    /// Three fixed slots whose indexes 0, 1 and 2 are bound to STRAIGHT_LINE, RANGE and CHOICE in
    /// Handle_Regist; SetPuzzleItem_ConsumeList relies on the same index order. Until Handle_Regist
    /// runs, the slots keep their default types.
    /// </summary>
    public static List<ConsumableItem> ConsumeList = new List<ConsumableItem>(new ConsumableItem[] { new ConsumableItem(), new ConsumableItem(), new ConsumableItem() });

    /// <summary>
    /// Static so the bundle-load callback in GetStageData can reach them; a second GetStageData
    /// call before the first load finishes overwrites both, and the pending load then reads the
    /// newer level and callback.
    /// </summary>
    static System.Action<Data_Level, bool> action_puzzleData;
    static int Temp_level;
    /// <summary>
    /// Set by GetStageData to true when the loaded level differs from Puzzle_Max_Stage; the start
    /// and end handlers read it to choose Puzzle_Select_Stage and the replay end request.
    /// </summary>
    public static bool ReGame = false;
    public Bridge_PuzzleData() : base()
    {
    }

    /// <summary>
    /// Besides registering the four handlers, assigns the item type of each ConsumeList slot, so
    /// the list only carries the right types after a registration has run.
    /// </summary>
    public override void Handle_Regist(OwlLibForUnity.EventUtil.EventCommunicator communicator)
    {
        communicator.Regist<PuzzleBegin>(Handle);
        communicator.Regist<PuzzleStart>(Handle);
        communicator.Regist<PuzzleEnd>(Handle);
        communicator.Regist<InGameItem_Use>(Handle);

        ConsumeList[0].ConsumableItemType = ConsumableItemTypes.STRAIGHT_LINE;
        ConsumeList[1].ConsumableItemType = ConsumableItemTypes.RANGE;
        ConsumeList[2].ConsumableItemType = ConsumableItemTypes.CHOICE;

    }
    
    public override void Handle_Dispose(OwlLibForUnity.EventUtil.EventCommunicator communicator)
    {
        communicator.UnRegist<PuzzleBegin>(Handle);
        communicator.UnRegist<PuzzleStart>(Handle);
        communicator.UnRegist<PuzzleEnd>(Handle);
        communicator.UnRegist<InGameItem_Use>(Handle);
    }

    /// <summary>
    /// Stores the callback before sending, because the response handler reads it from the field and
    /// not from the command.
    /// </summary>
    public void Handle(PuzzleBegin command)
    {
        action_return = command.action;
        BeginGamePacket();
    }

    /// <summary>
    /// Sends the items queued in ConsumeList, the current heart count and GameStart_Count plus one;
    /// for example a stored count of 4 is sent as 5, and a successful response writes the server's
    /// count back. Also resent as the continuation of a data sync.
    /// </summary>
    private void BeginGamePacket()
    {
        Debug.Log("PuzzleBegin request Heart : " + UserInfo.Consumer_Heart);
        var request = new BeginGameStartRequest();
        request.UseItemList = GetPuzzleItem_ConsumeList();
        request.GameStartCount = UserInfo.GameStart_Count + 1;
        request.Heart = UserInfo.Consumer_Heart;
        Debug.Log("@@@@@ BeginGameStartRequest GameStartCount : " + request.GameStartCount);
        HttpManager.Instance.RunRequest_User<BeginGameStartRequest, BeginGameStartResponse>(request, HandleAction_PuzzleBegin);
    }

    private void HandleAction_PuzzleBegin(BeginGameStartResponse response, BeginGameStartRequest request)
    {
        Debug.Log(string.Format("HandleAction_PuzzleBegin : result code : " + response.ResultNumber));

        // Results 400 and 402, 2002 and any unlisted result report failure to the callback; 404
        // and 2001 instead run a SyncData command whose continuation resends this request. C#
        // matches the cases regardless of where default sits.
        switch (response.ResultNumber)
        {
            case 400:
               
                action_return.Invoke(false, response.ResultNumber);
                DataBox.Message_NoneTitle(DB.Get_DBText(126));

                break;
            case MsgDefine.Success:
                Debug.Log("PuzzleBegin response Heart : " + response.Heart);

                // The server's heart and start counts replace the local ones; the following
                // PuzzleStart request sends that start count back.
                UserInfo.Consumer_Heart = response.Heart;
                UserInfo.GameStart_Count = response.GameStartCount;
                action_return.Invoke(true, response.ResultNumber);
                break;
            default:
                action_return.Invoke(false, response.ResultNumber);
                HttpManager.Instance.ErrorSupport.ExceptionProccess(response.ResultNumber);
                break;

            // No callback runs here; action_return stays in place so the resent request's response
            // can invoke it.
            case 404:
            case 2001:

                DataBox.Excute_ExternalEventCommand_CL(new Bridge_UserData.SyncData(response.ResultNumber, () => { BeginGamePacket(); }, true));
                break;
           

            // After reporting failure, refreshes the user's puzzle stage data and only then shows
            // the retry message, through the local function below that captures this response.
            case MsgDefine.AlreadyGameStarted:  // 402
                action_return.Invoke(false, response.ResultNumber);
                DataBox.Excute_ExternalEventCommand_CL(new Bridge_UserData.GetUserPuzzleStage(_FetchStage_UserDataGet));
                
                void _FetchStage_UserDataGet(bool arg1, int arg2)
                {
                    DataBox.Message_ReTry(response.ResultNumber);
                }

                break;

            case MsgDefine.Not_Exist_Heart: // 2002
                // no Heart 2002
                action_return.Invoke(false, response.ResultNumber);
                DataBox.Message_Error_Server(response.ResultNumber);

                break;

           
        }
    }

    /// <summary>
    /// A replay uses the stage the player picked and a first play uses the highest reached stage.
    /// GameStart_Count is sent unchanged, so it must already hold the value written by the
    /// PuzzleBegin response.
    /// </summary>
    public void Handle(PuzzleStart command)
    {
        action_return = command.action;

        var request = new GameStartV2Request();
        if(ReGame == true)
        {
            request.Stage = UserInfo.Puzzle_Select_Stage;
        }
        else
        {
            request.Stage = UserInfo.Puzzle_Max_Stage;
        }
        request.GameStartCount = UserInfo.GameStart_Count;
        Debug.Log($"@@@@@ GameStartV2Request : {request.GameStartCount} / {request.Stage}");

        HttpManager.Instance.RunRequest_User<GameStartV2Request, GameStartV2Response>(request, HandleAction_PuzzleStart);
    }

    private void HandleAction_PuzzleStart(GameStartV2Response response, GameStartV2Request request)
    {
        Debug.Log(string.Format("HandleAction_PuzzleStart : result code : " + response.ResultNumber));

        // The named 1000, 50 and 100 cases are stacked onto default, so they share its failure
        // path: callback with false, then the error processor.
        switch (response.ResultNumber)
        {
            case MsgDefine.GameStarted: // 1000
            case MsgDefine.WrongStage_OverStage:    // 50
            case MsgDefine.WrongStage_Highstage:    // 100
            default:
                action_return.Invoke(false, response.ResultNumber);
                HttpManager.Instance.ErrorSupport.ExceptionProccess(response.ResultNumber);
                break;
            case MsgDefine.Success:
                UserInfo.GameStart_Count = response.GameStartCount;
                Debug.Log("@@@@@ GameStartV2Response UserInfo.GameStart_Count : " + UserInfo.GameStart_Count);

                // Each inventory entry returned by the server overwrites the local count for its
                // item type.
                foreach (var i in response.ItemInventory)
                {
                    UserInfo.Set_User_Item(i.ConsumableItemType, i.Count);
                }

                // Posts the current item-use quest count to the item leaderboard after the
                // inventory update.
                int value = QuestData.Get_CurrentCountByQuestType(Const.QuestType.ItemUse);
                Firebase_Manager.Instance.GameServices_PostLeaderBoard(Firebase_Manager.LEADERBOARD.Used_puzzle_item, value);

                UserInfo.Consumer_Heart = response.Heart;
                // When the server reports exactly 4 hearts the regeneration timer is set 30
                // minutes ahead; any other value leaves the timer as it was.
                if (response.Heart == 4)
                {
                    TimeItemInfo.User_Heart_Generate_Timer = DateTime.Now.AddMinutes(30);
                }
                else
                {
                    TimeItemInfo.User_Heart_Generate_Timer = TimeItemInfo.User_Heart_Generate_Timer;
                }

                action_return.Invoke(true, 0);
                break;
            // For 400 to 403 only the server error message is shown; the stored callback is not
            // invoked in this branch.
            case 400:
            case 401:
            case 402:
            case 403:
                // 400 403
                DataBox.Message_Error_Server(response.ResultNumber);
                break;
        }
    }

    public void Handle(PuzzleEnd command)
    {
        Debug.Log("@@@@@@ PuzzleEnd @@@@@@");

        action_return_puzzleEnd = command.action;

        // Reads the base clear-star value from the settings table; if it does not parse as an
        // integer, the update-scene error is raised and the code continues with tempValue at 0.
        var target_id = Const.GameSetting_Key.Puzzle_clear_star_value.GetDescription();
        var setting = DB.Get_DBSetting(target_id);
        int tempValue = 0;
        if (int.TryParse((setting), out tempValue) == false)
        {
            DataBox.Message_Error_Goto_UpdateScene(19);
        }

        if (ReGame == false)    // GameEnd
        {
            var request = new GameEndRequest();
            // Bonus stars add the base setting to the remaining turns and item count, e.g. a
            // setting of 3 with 5 turns and 2 items sends 3 + 5 + 2 = 10.
            request.ClearBonusStar = tempValue + command.restCount + command.itemCount;
            request.TheRestTurnCount = command.restCount;
            request.TheRestBlockCount = command.itemCount;
            request.Clear = command.isClear;
            request.Stage = UserInfo.Puzzle_Max_Stage;
            // The reward is looked up for Puzzle_Max_Stage, the same stage this request names.
            request.RewardItem = GetPuzzleClear_RewardItem(UserInfo.Puzzle_Max_Stage);
            request.ClearScore = ComboScore.Score.Get_value();
            Debug.Log(" request.ClearBonusStar : " + request.ClearBonusStar);
            Debug.Log(" request.TheRestTurnCount : " + request.TheRestTurnCount);
            Debug.Log(" request.TheRestBlockCount : " + request.TheRestBlockCount);
            Debug.Log(" request.Clear : " + request.Clear);
            Debug.Log(" request.Stage : " + request.Stage);
            Debug.Log($" request.RewardItem : {request.RewardItem.ItemType} / {request.RewardItem.ItemCount}");

            HttpManager.Instance.RunRequest_User<GameEndRequest, GameEndResponse>(request, HandleAction_PuzzleEnd);
        }
        else               // ReGame
        {
            // A replay sends only the clear flag, the picked stage and the score; no bonus stars,
            // reward item or remaining counts are included.
            var request = new GameEndReGameRequest();
            request.Clear = command.isClear;
            request.Stage = UserInfo.Puzzle_Select_Stage;
            request.ClearScore = ComboScore.Score.Get_value();
            Debug.Log("request.Clear : " + request.Clear);
            Debug.Log("request.Stage : " + request.Stage);
            Debug.Log("request.ClearScore : " + request.ClearScore);

            HttpManager.Instance.RunRequest_User<GameEndReGameRequest, GameEndReGameResponse>(request, HandleAction_GameEndReGame);
        }
           
    }

    private void HandleAction_GameEndReGame(GameEndReGameResponse response, GameEndReGameRequest request)
    {
        Debug.Log(string.Format("GameEndReGameResponse result : " + response.ResultNumber));

        // On success removes any saved in-progress puzzle file, takes the key and heart counts
        // from the server and, for a cleared replay, stores the score for the selected stage.
        switch (response.ResultNumber)
        {
            case MsgDefine.Success:
                string savePath = Const.SavePuzzlePath();
                if (File.Exists(savePath))
                {
                    _BinaryFormatter.DeleteFile(savePath);
                }

                UserInfo.Consumer_Key = response.Key;
                UserInfo.Consumer_Heart = response.Heart;

                Debug.Log("@@ GameEndReGameResponse Puzzle_Select_Stage : " + UserInfo.Puzzle_Select_Stage);
                Debug.Log("@@ request.Clear : " + request.Clear);
                // For a replay the request's own clear flag decides the outcome passed to
                // CheckSaleItem, with regame set and no stars or reward.
                bool Proc = request.Clear;
                if (Proc == true)
                {
                    UserInfo.SaveStageScore(UserInfo.Puzzle_Select_Stage, ComboScore.Score.Get_value());
                   
                    // When the server reports 5 hearts the regeneration timer is set to the
                    // current time.
                    if(response.Heart == 5)
                    {
                        TimeItemInfo.User_Heart_Generate_Timer = DateTime.Now;
                    }
                }

                CheckSaleItem(Proc, true, 0);
                break;
            default:
                HttpManager.Instance.ErrorSupport.ExceptionProccess(response.ResultNumber);
                break;
        }
    }

    private void HandleAction_PuzzleEnd(GameEndResponse response, GameEndRequest request)
    {
        Debug.Log(string.Format("HandleAction_Puzzle_End_Success : result code : " + response.ResultNumber));

        switch (response.ResultNumber)
        {
            // Result 100 is handled the same as success. Any other result leaves the switch and
            // reaches the block below, which reports failure with no stars or reward.
            case MsgDefine.Success:
            case 100:
                string savePath = Const.SavePuzzlePath();
                if (File.Exists(savePath))
                {
                    _BinaryFormatter.DeleteFile(savePath);
                }

                UserInfo.Consumer_Key = response.Key;
                UserInfo.Consumer_Heart = response.Heart;
                UserInfo.Consumer_Star = response.Star;
                // Counts one more local play on every successful end response, whether or not the
                // stage was cleared.
                UserInfo.user_gameplay_count++;

                // The boolean returned by Set_PuzzleStage for the server's stage, not the
                // request's clear flag, decides whether the score is saved and which branch
                // CheckSaleItem takes.
                bool Proc = UserInfo.Set_PuzzleStage(response.Stage, false);
                if (Proc == true)
                {
                    UserInfo.SaveStageScore(UserInfo.Puzzle_Select_Stage, ComboScore.Score.Get_value());
                    if (response.Heart == 5)
                    {
                        TimeItemInfo.User_Heart_Generate_Timer = DateTime.Now;
                    }
                }

                CheckSaleItem(Proc, false, response.RewardStar, response.RewardItem);
                // Returns so the failure block after the switch runs only for unmatched results.
                return;

            default:
                break;
        }

        {
            action_return_puzzleEnd.Invoke(false, false, 0, null);
            DataBox.Message_Error_Server(response.ResultNumber);
        }
    }

    /// <summary>
    /// Like the other handlers, replaces the shared action_return before sending.
    /// </summary>
    private void Handle(InGameItem_Use command)
    {
        Debug.Log("@@ Handle InGameItem_Use");
        action_return = command.action_return;
        var request = new GameInItemUseItemRequest();
        request.ConsumableItemType = command.consumable_type;
        request.GameStartCount = UserInfo.GameStart_Count;
        Debug.Log("@@@@@ GameInItemUseItemRequest UserInfo.GameStart_Count : " + UserInfo.GameStart_Count);
        request.InGameItemUseType = command.ingameItem_type;
        // Sends the count currently held for the item type, together with the GameStart_Count last
        // written by a response.
        request.ItemCount = UserInfo.PuzzleItem_Count(command.consumable_type);

        HttpManager.Instance.RunRequest_User<GameInItemUseItemRequest, GameInItemUseItemResponse>(request, HandleAction_InGameItem_Use);
    }

    private void HandleAction_InGameItem_Use(GameInItemUseItemResponse response, GameInItemUseItemRequest request)
    {
        Debug.Log("@@ GameInItemUseItemResponse ResultNumber : " + response.ResultNumber);

        switch (response.ResultNumber)
        {
            // On 706 the callback gets failure first, then a data sync runs with an empty
            // continuation, so the item request is not resent.
            case 706:
                action_return.Invoke(false, response.ResultNumber);
                ExecuteCommand_CL(new Bridge_UserData.SyncData(response.ResultNumber, () => { }, false));
                break;
            case MsgDefine.Success:
                // On success the server's start count and the new owned count for the item type
                // replace the local values before the leaderboard post and callback.
                UserInfo.GameStart_Count = response.GameStartCount;
                Debug.Log("@@@@@ GameInItemUseItemResponse UserInfo.GameStart_Count : " + UserInfo.GameStart_Count);

                UserInfo.Set_User_Item(response.ConsumableItemType, response.ItemCount);

                int value = QuestData.Get_CurrentCountByQuestType(Const.QuestType.ItemUse);
                Firebase_Manager.Instance.GameServices_PostLeaderBoard(Firebase_Manager.LEADERBOARD.Used_puzzle_item, value);
                action_return.Invoke(true, response.ResultNumber);
                break;
            default:
                action_return.Invoke(false, response.ResultNumber);
                break;
        }
    }

    /// <summary>
    /// Final step of both success paths: decides on sale popups and leaderboard posts, then invokes
    /// action_return_puzzleEnd. In every branch the callback's first argument is true; clear only
    /// selects the branch.
    /// </summary>
    private void CheckSaleItem(bool clear, bool regame, int star = 0, RewardItem reward = null)
    {
        Debug.Log("CheckSaleItem regame : " + regame);

        if (clear == true)
        {
            if (regame == false)
            {
                // Inside this branch regame is false, so stage resolves to Puzzle_Max_Stage.
                int stage = (regame == false) ? UserInfo.Puzzle_Max_Stage : UserInfo.Puzzle_Select_Stage;
                Debug.Log("CheckSaleItem stage : " + stage);

                // Looks up a time-limited shop entry for the stage; if a row exists, its
                // time_interval parsed as a TimeSpan sets the purchase deadline from now, its
                // shop_uid is stored and the sale package prefab is instantiated.
                string query = string.Format("select * from Shop_TimeLimit where stage={0}", stage);
                SQLiteQuery da = DBManager.Instance.GET_data(query);

                if (da.Step())
                {
                    var interval = System.TimeSpan.Parse(da.GetString("time_interval"));
                    TimeItemInfo.TimeLimit_Purchase_Timer = DateTime.Now.Add(interval);
                    TimeItemInfo.TimeLimit_Purchase_Id = da.GetInteger("shop_uid");

                    SmallFeature_Extensions.InstantiateFromResources(Const.Prefabs.SalePackage);
                }
                // Released whether or not a row was found.
                da.Release();

                int value = QuestData.Get_CurrentCountByQuestType(Const.QuestType.PuzzleClear);
                // Posts the clear quest count plus one, e.g. 7 recorded clears post 8.
                Firebase_Manager.Instance.GameServices_PostLeaderBoard(Firebase_Manager.LEADERBOARD.Puzzle_stage,(value + 1));

                action_return_puzzleEnd.Invoke(true, regame, star, reward);
                

            }
            else
            {
                // A cleared replay skips the sale lookup and the leaderboard post.
                action_return_puzzleEnd.Invoke(true, regame, star, reward);
            }
        }
        else
        {
            // The game-over count is increased first, so the check below already includes this
            // failure.
            QuestData.Increase_GameOverCount();
            int temp_number = int.Parse(DB.Get_DBSetting("gameover_count_for_sale"));
            int get_count = QuestData.Get_CurrentCountByQuestType(Const.QuestType.GameFail);
            Firebase_Manager.Instance.GameServices_PostLeaderBoard(Firebase_Manager.LEADERBOARD.Puzzle_gameover_count, get_count);
            Debug.Log(get_count + "/" + temp_number);
            // The sale item popup appears each time the failure count reaches a multiple of the
            // setting, e.g. with a setting of 3 after failures 3, 6 and 9; the callback is invoked
            // before the popup is created.
            if (get_count % temp_number == 0)
            {
                action_return_puzzleEnd.Invoke(true, regame, star, reward);
                SmallFeature_Extensions.InstantiateFromResources(Const.Prefabs.SaleItem);
                // The instantiated popup is found by its canvas name, and its close callback is
                // set to do nothing.
                SaleItems_UI s = GameObject.Find("Canvas_SaleItems").GetComponent<SaleItems_UI>();
                s.OnEndClose = delegate { };
            }
            else
            {
                action_return_puzzleEnd.Invoke(true, regame, star, reward);
            }
        }
    }

    /// <summary>
    /// Sets the count of the ConsumeList slot that matches the type; types other than the three
    /// bound ones are ignored.
    /// </summary>
    public static void SetPuzzleItem_ConsumeList(ConsumableItemTypes type, int count)
    {
        Debug.Log("@@ UserInfo.Consume_Items : " + type);
        switch (type)
        {
            case ConsumableItemTypes.STRAIGHT_LINE:
                ConsumeList[0].Count = count;
                break;
            case ConsumableItemTypes.RANGE:
                ConsumeList[1].Count = count;
                break;
            case ConsumableItemTypes.CHOICE:
                ConsumeList[2].Count = count;
                break;
        }
    }

    /// <summary>
    /// Returns the shared list itself, so BeginGamePacket sends whatever counts were last set.
    /// </summary>
    public static List<ConsumableItem> GetPuzzleItem_ConsumeList()
    {
        return ConsumeList;
    }

    /// <summary>
    /// Zeroes every slot's count but keeps the slot types.
    /// </summary>
    public static void Reset_ConsumeList()
    {
        for(int i=0; i< ConsumeList.Count; i++)
        {
            ConsumeList[i].Count = 0;
        }
    }

    /// <summary>
    /// Builds the clear reward for a stage: an id of zero or below gives a NONE reward with id and
    /// count 0, otherwise one unit of that consumable, e.g. id 3 gives CONSUMABLE_ITEM, 3, 1.
    /// </summary>
    public RewardItem GetPuzzleClear_RewardItem(int stageNumber)
    {
        var item_id = DB.Get_PuzzleStageReward(stageNumber);
        Debug.Log("GetPuzzleClear_RewardItem : stageNumber="+ stageNumber + ", item id="+ item_id);
        if(item_id <= 0)
        {
            return new RewardItem(RewardTypes.NONE, 0, 0);
        }
        return new RewardItem(RewardTypes.CONSUMABLE_ITEM, item_id, 1);
    }

    /// <summary>
    /// Loads stage data and hands it to the callback with the regame flag, either from the saved
    /// in-progress puzzle or from the stage's asset bundle. The callback gets null when the bundle
    /// fails to load or decoding throws.
    /// </summary>
    public static void GetStageData(int level, System.Action<Data_Level, bool> action)
    {
        action_puzzleData = action;
        Temp_level = level;
        string temp = string.Empty;
      
        string bundleName = Const.PuzzleData_BundleName(Temp_level);

        // Sets the static ReGame as a side effect, e.g. level 7 while Puzzle_Max_Stage is 9 gives
        // true and level 9 gives false; the start and end handlers read it later.
        bool regame = ReGame = (level != UserInfo.Puzzle_Max_Stage)? true : false;

        // PlayerPrefs.GetInt returns 0 when the key is absent.
        int save_stage = PlayerPrefs.GetInt(Const.User_Key.SaveStage.GetDescription());
        // The saved in-progress puzzle is used only when saving is on and the level matches the
        // stored stage; if the saved text is empty, only a log is written and the callback is not
        // invoked.
        if (UserInfo.SavePuzzle && level == save_stage)
        {
            string load_data = SmallFeature_Extensions.ReadJson_string(Const.SavePuzzlePath());

            if (string.IsNullOrEmpty(load_data) == false)
            {
                Debug.Log("!!! Save data");
                action_puzzleData.Invoke(JsonUtility.FromJson<Data_Level>(load_data), regame);
                _BinaryFormatter.DeleteFile(load_data);
            }
            else
            {
                Debug.Log("!!! Save data is null or empty");
            }
        }
        else
        {
            // Asynchronous: the lambda reads the static Temp_level and action_puzzleData when the
            // bundle finishes, but uses the regame value computed in this call.
            AssetBundle_Manager.instance.LoadAssetBundle_OfName((bool IsSuccess) =>
            {
                if (IsSuccess == true)
                {
                    TextAsset test = AssetBundle_Manager.instance.LoadAsset_TextAsset(Const.PuzzleData_BundleName(Temp_level)
                                 , DataManaging.Filename_Level(Temp_level, false));

                    if (test == null)
                    {
                        DataBox.Message_Error_Goto_UpdateScene(19);
                    }

                    // The asset bytes are decrypted into a JSON string and parsed into Data_Level;
                    // any exception is logged and reported to the callback as a null result.
                    try
                    {
                        Stream stream = new MemoryStream(test.bytes);
                        BinaryFormatter formatter = new BinaryFormatter();
                        temp = _BinaryFormatter.File_Decrypt<string>(formatter, stream);
                        action_puzzleData.Invoke(JsonUtility.FromJson<Data_Level>(temp), regame);
                    }
                    catch (Exception e)
                    {
                        Debug.Log(e.Message);
                        action_puzzleData.Invoke(null, regame);
                    }
                }
                else
                {
                    action_puzzleData.Invoke(null, regame);
                }
            }, true, bundleName);
        }
        
    }


}
