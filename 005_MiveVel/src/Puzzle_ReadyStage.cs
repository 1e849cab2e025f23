/*
 * Drives the pre-stage popup of the puzzle mode: when registered it checks the server version,
 * sets up the canvas, fills in item counts and character bonus turns, decides whether a rewarded
 * ad may be offered, and picks the stage to show. SetPuzzleReady then requests that stage's data
 * asynchronously, and Get_PuzzleStageMissionInfo fills in score and mission icons before the
 * window is shown. Arrow clicks change UserInfo.Puzzle_Select_Stage and rerun SetPuzzleReady. Item
 * toggles mark consumables for the next run or open the shop. Play either resumes a saved puzzle
 * or starts a new one through Begin_Puzzle. The ad path flows from OnClick_UnityAD through
 * HandleShowResult and Send_OwlServer to HandleAction_UnityAD, which grants one random item.
 */
using Petito_Share;
using Petito_Share.ClientServerPacket;
using Petito_Share.ClientServerPacket.ShareFormat;
using ToClient = Petito_Share.ClientServerPacket.ToClient;
using ToServer = Petito_Share.ClientServerPacket.ToServer;
using static Petito_Share.Petito_Enum;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Puzzle_ReadyStage : UI_Component_PopUp
{
    private const string rewarded_video_id = "rewardedVideo";
    private const string android_game_id = "YOUR_ANDROID_GAME_ID";
    private const string ios_game_id = "YOUR_IOS_GAME_ID";
    #region 유니티 인스펙터 연결
    public Transform Effects_HeartDecrease;
    public Button Button_Play;

    public Custom_BitmapNumber BitmapNumber_Stage;
    public Transform Mission_Group;
    public Text Item_Desc;

    public GameObject NoBonus;
    public GameObject icon_add;
    public GameObject MiddleButtons;
    public Custom_BitmapNumber BitmapNumber_Score;
    public Custom_BitmapNumber BitmapNumber_LineBomb;
    public Custom_BitmapNumber BitmapNumber_AreaBomb;
    public Custom_BitmapNumber BitmapNumber_Rainbow;

    public GameObject FX_LineBomb;
    public GameObject FX_AreaBomb;
    public GameObject FX_Rainbow;

    public Transform Group_Items;

    public Transform Char_Bonus;
    public Custom_BitmapNumber BitmapNumber_Bonus;

    public GameObject Btn_AD;
    public Text Text_AD;

    public Text Text_Start;

    #endregion
    #region 필드

    /// <summary>
    /// Set true at the end of Reset_Item_Count, so BitmapNumberPos shifts the item numbers only on
    /// the first refresh; later refreshes leave the positions alone.
    /// </summary>
    bool OneTime = false;

    /// <summary>
    /// Today's count for the CONSUMABLE_ITEM ad reward, read from UserInfo.UnityAD in
    /// Handle_Regist; once it reaches 5, no ad is offered or shown.
    /// </summary>
    int Consumable_Item_count;
    /// <summary>
    /// The item type chosen in Send_OwlServer (1 line bomb, 2 area bomb, 3 rainbow), kept so the
    /// response handler can build the toast and the local reward.
    /// </summary>
    int Consumable_type;
    /// <summary>
    /// Guards against sending the reward request twice for one ad view; OnClick_UnityAD clears it
    /// and HandleShowResult sets it before sending.
    /// </summary>
    bool owlServer = false;
    #endregion

    #region 이벤트 핸들러 : 정적객체 할당 스태틱으로 만들어서 ...
    public override void Handle_Regist(OwlLibForUnity.EventUtil.EventCommunicator communicator)
    {
        // 인터넷 연결 상태 확인
        DataBox._VersionChecker.Set_VersionUrl(DataBox.url_Server_Resources, DataBox.Get_DeviceCode().ToString(), "version.cfg");
        // The check runs asynchronously; only Server_Fail leads to the update-scene error, and
        // every other state lets the popup carry on.
        DataBox.VersionCheck_Server((VersionChecker.Version_State state, string arg_Result) =>
        {
            Debug.Log("Version_State : " + state);
            if (state == VersionChecker.Version_State.Server_Fail)
            {
                DataBox.Message_Error_Goto_UpdateScene(267);
            }
            else {
                return;
            }
        });

        Item_Desc.text = DB.Get_DBText(167);
        Canvas canvas = GetComponent<Canvas>();
        if (canvas != null)
        {
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
            canvas.worldCamera = Camera.main;
            canvas.sortingLayerName = "UI_2";
        }

        Reset_Item_Count();
        Set_BonusTurn();


        // Takes the count from the first CONSUMABLE_ITEM entry; if there is none, the field keeps
        // its default of 0.
        for (int i = 0; i < UserInfo.UnityAD.Count; i++)
        {
            if (UserInfo.UnityAD[i].UnityRewardType == UnityRewardTypes.CONSUMABLE_ITEM)
            {
                Consumable_Item_count = UserInfo.UnityAD[i].Count;
                break;
            }
        }

        Debug.Log("Consumable_Item_count : " + Consumable_Item_count);
        // The ad button needs three things: an ad ready to play, fewer than 5 rewards today, and
        // no ad already watched for this attempt (AD_Once, cleared when a puzzle begins).
        if (Advertisement.IsReady(rewarded_video_id) && Consumable_Item_count < 5)
        {
            Text_AD.text = string.Format(DB.Get_DBText(236), Consumable_Item_count);
            if (UserInfo.AD_Once==false)
            {
                Btn_AD.SetActive(true);
            }
        }
        Text_Start.text = DB.Get_DBText(101);

        // A save file on disk marks a puzzle left unfinished, so the Play button switches to the
        // resume text.
        if(System.IO.File.Exists(Const.SavePuzzlePath()))
        {
            UnityEngine.Debug.Log("!!!! Save Puzzle");
			UserInfo.SavePuzzle = true;

            int data_gamecount = -1;
            data_gamecount = DataBox.LoadLocal_Prefs<int>(Const.User_Key.GAME_START_COUNT.GetDescription());
            UnityEngine.Debug.Log("!!!! Save GameStart_Count : " + data_gamecount + " / Server GameStart_Count : " + UserInfo.GameStart_Count);
            // -1 is the local initial value, so the locally saved game start count overrides the
            // server value only when prefs returned something else.
            if(data_gamecount != -1)
            {
                if(UserInfo.GameStart_Count != data_gamecount)
                {
                    UserInfo.GameStart_Count = data_gamecount;
                }
            }
            Text_Start.text = DB.Get_DBText(282);
        }

        // Unless this is a replay, the popup opens on the highest unlocked stage.
        if(!Bridge_PuzzleData.ReGame)
        {
            UserInfo.Puzzle_Select_Stage = UserInfo.Puzzle_Max_Stage;
        }
        // Stages stop at 300; a max stage above that is shown as 300 and treated as a replay.
        if(UserInfo.Puzzle_Select_Stage > 300)
        {
            UserInfo.Puzzle_Select_Stage = 300;
            Bridge_PuzzleData.ReGame = true;
        }

        SetPuzzleReady();
    }

    /// <summary>
    /// A stage of 0 means the currently selected stage. The result comes back later through
    /// Get_PuzzleStageMissionInfo.
    /// </summary>
    public void SetPuzzleReady(int stage = 0)
    {
        // Arrow visibility depends on the selected stage, so it is refreshed before each stage
        // load.
        ArrowActive();
        if (stage == 0)
        {
            stage = UserInfo.Puzzle_Select_Stage;
        }
        Debug.Log("SetPuzzleReady stage : " + stage);
        BitmapNumber_Stage.Set_Number(stage);
        // Moves the stage label left by 10 per digit plus 5 to keep it centred, e.g. stage 42 has
        // 2 digits, so x = -25.
        BitmapNumber_Stage.transform.parent.localPosition = new Vector3((-10 * BitmapNumber_Stage.Number_Count(stage)) - 5, BitmapNumber_Stage.transform.parent.localPosition.y, 0);

        Bridge_PuzzleData.GetStageData(stage, Get_PuzzleStageMissionInfo);
    }

    public override void Handle_Dispose(OwlLibForUnity.EventUtil.EventCommunicator communicator)
    {
    }
    #endregion

    /// <summary>
    /// Walks the character table row by row alongside the Char_Bonus child icons, stopping once
    /// every icon slot has been used. For each character the user has enabled, the slot shows its
    /// head icon and the row's reward_add_turn is added to the total. Disabled characters hide
    /// their slot. Character uid 1 hides its own icon and shows NoBonus; any other enabled
    /// character does the reverse, so the last enabled row sets those two objects. The sum is shown
    /// and stored in UserInfo.User_AddTurn for the puzzle.
    /// </summary>
    void Set_BonusTurn()
    {
        int bonus_temp = 0;
        int count = 0;

        SQLiteQuery rs = DBManager.Instance.GET_data("select * from character_list where '1=1'");
        while (rs.Step())
        {
            if (UserInfo.User_Characters.IsEnable(rs.GetInteger("uid")))
            {
                Char_Bonus.GetChild(count).GetComponent<Image>().sprite = Utils.SpriteAtlas.GetSprite("Acc", string.Format("headicon_{0}", rs.GetInteger("uid")));
                bonus_temp += rs.GetInteger("reward_add_turn");
                if(rs.GetInteger("uid") == 1)
                {
                    Char_Bonus.GetChild(count).gameObject.SetActive(false);
                    NoBonus.SetActive(true);
                    icon_add.SetActive(false);
                }
                else
                {
                    NoBonus.SetActive(false);
                    icon_add.SetActive(true);
                }
            }
            else
            {
                Char_Bonus.GetChild(count).gameObject.SetActive(false);
            }
            count += 1;

            // Stops before GetChild(count) would go past the last icon slot.
            if (Char_Bonus.childCount <= count)
            {
                break;
            }
        }
        rs.Release();
        BitmapNumber_Bonus.Set_Number(bonus_temp);
        UserInfo.User_AddTurn = bonus_temp;
    }

    /// <summary>
    /// Callback passed to Bridge_PuzzleData.GetStageData. It reads the selected stage from UserInfo
    /// rather than from the data, so arrow clicks and this callback must agree on
    /// UserInfo.Puzzle_Select_Stage.
    /// </summary>
    void Get_PuzzleStageMissionInfo(Puzzle_Data.Data_Level data, bool regame)
    {
        int savestage = PlayerPrefs.GetInt(Const.User_Key.SaveStage.GetDescription());
        // The resume text only applies when the saved puzzle belongs to the stage now selected;
        // browsing to another stage shows the normal start text.
        if(UserInfo.SavePuzzle && UserInfo.Puzzle_Select_Stage == savestage)
        {
            Text_Start.text = DB.Get_DBText(282);
        }
        else
        {
            Text_Start.text = DB.Get_DBText(101);
        }

        int score = UserInfo.GetStageScore(UserInfo.Puzzle_Select_Stage);
        BitmapNumber_Score.Set_Number(score);
        // Moves the score left by 17 for each extra digit, e.g. score 1234 gives x = 72 - 17*3 =
        // 21.
        BitmapNumber_Score.transform.localPosition = new Vector3(72-17*(BitmapNumber_Score.Number_Count(score)-1), BitmapNumber_Score.transform.localPosition.y, 0f);

        Puzzle_Data.MissionData missionData = data.mission_data;
        // Hides every mission icon first, so icons from a previously shown stage don't stay
        // visible.
        for (int i = 0 ; i < Mission_Group.childCount; i++)
        {
            Mission_Group.GetChild(i).gameObject.SetActive(false);
        }

        if (missionData.Mission_Contains(Puzzle_Data.Mission_Type.Mission_Tile_Break))
        {
            // The tile-break target is the number of Decrease tiles in the level itself; a level
            // with none drops the mission so no zero-count icon appears.
            int mission_Blocks = data.List_Block.FindAll(x => x.Tile_kind == Tile_Puzzle.Tile_Kind.Decrease).Count;
            if (mission_Blocks > 0)
            {
                Mission_Group.Find(Puzzle_Data.Mission_Type.Mission_Tile_Break.GetDescription()).gameObject.SetActive(true);
                missionData.Mission_Blocks_Set(Puzzle_Data.Mission_Type.Mission_Tile_Break, mission_Blocks);
            }
            else
            {
                missionData.Mission_Set(false, Puzzle_Data.Mission_Type.Mission_Tile_Break);
            }
        }

        // The first seven mission types are single bits 1<<0 to 1<<6, and child i of Mission_Group
        // is matched to bit i by position, so the child order must follow the bit order.
        for (int i = 0; i < 7; i++)
        {
            Puzzle_Data.Mission_Type mType = (Puzzle_Data.Mission_Type)((short)(1 << i));
            int cnt = missionData.Mission_Blocks_Get(mType);
            if (cnt > 0)
            {
                Mission_Group.GetChild(i).gameObject.SetActive(true);
                Mission_Group.GetChild(i).GetComponent<Custom_BitmapNumber>().Set_Number(cnt);
            }
        }

        //== 스페셜 미션 파싱 : UI 표시부(비트맵넘버링) ==//
        Puzzle_Data.Mission_Type mType1 = Puzzle_Data.Mission_Type.Mission_Ice;
        // Special missions are the six bit flags starting at Mission_Ice, each shifted left once
        // per pass; their icons are found by the type's description name, not by index.
        for (int i = 0; i < 6; i++)
        {
            if (missionData.Mission_Contains(mType1))
            {
                Mission_Group.Find(mType1.GetDescription()).gameObject.SetActive(true);
                Mission_Group.Find(mType1.GetDescription()).GetComponent<Custom_BitmapNumber>().Set_Number(missionData.Mission_Blocks_Get(mType1));
            }

            mType1 = (Puzzle_Data.Mission_Type)((short)mType1 << 1);
        }

        Show_Window();
        // In build scene 5 the user-state bar is lowered while this popup is open; OnClick_Close
        // and Begin_Puzzle raise it again.
        if (SceneManager.GetActiveScene ().buildIndex == 5)
        {
            GameObject.Find ("Canvas_PuzzleUI").GetComponentInChildren<UserState_UI>().UserStateDown ();
        }
    }

    /// <summary>
    /// The buy marker is looked up two levels above the number object, so the item prefab must keep
    /// that hierarchy.
    /// </summary>
    void SetActive_PlusIcon (Transform tran, bool val)
    {
        tran.parent.parent.Find("Image_need_buy").gameObject.SetActive(val);
    }

    /// <summary>
    /// Public so the shop can call it back (see Check_Shop) and the ad reward can refresh counts.
    /// An item with 0 stock shows the buy marker.
    /// </summary>
    public void Reset_Item_Count()
    {
        int num = UserInfo.PuzzleItem_Count (UserInfo.Item_Kind.OutGame_LineBomb);
        int num2 = UserInfo.PuzzleItem_Count (UserInfo.Item_Kind.OutGame_AreaBomb);
        int num3 = UserInfo.PuzzleItem_Count (UserInfo.Item_Kind.OutGame_Rainbow);

        SetActive_PlusIcon (BitmapNumber_LineBomb.transform, num == 0);
        SetActive_PlusIcon (BitmapNumber_AreaBomb.transform, num2 == 0);
        SetActive_PlusIcon (BitmapNumber_Rainbow.transform, num3 == 0);

        BitmapNumber_LineBomb.Set_Number(num);
        BitmapNumber_AreaBomb.Set_Number(num2);
        BitmapNumber_Rainbow.Set_Number(num3);

        BitmapNumberPos(BitmapNumber_LineBomb.transform, UserInfo.Item_Kind.OutGame_LineBomb);
        BitmapNumberPos(BitmapNumber_AreaBomb.transform, UserInfo.Item_Kind.OutGame_AreaBomb);
        BitmapNumberPos(BitmapNumber_Rainbow.transform, UserInfo.Item_Kind.OutGame_Rainbow);
        OneTime = true;
    }

    /// <summary>
    /// Shifts a number right by 9 for each digit short of 3, e.g. a count of 5 has 1 digit, so x
    /// moves by 9*(3-1) = 18; a 3-digit count does not move.
    /// </summary>
    void BitmapNumberPos(Transform obj, UserInfo.Item_Kind val)
    {
        if (OneTime)
            return;

        int num = 9;
        int pos = 3;
        Custom_BitmapNumber number = new Custom_BitmapNumber();
        int temp = num * (pos - number.Number_Count(UserInfo.PuzzleItem_Count(val)));
        obj.localPosition += new Vector3(temp, 0, 0);
    }

    /// <summary>
    /// The button's object name selects the direction. The stage is clamped to 1..300, and
    /// SetPuzzleReady then reruns ArrowActive, which hides a button at either end.
    /// </summary>
    public void OnClick_Arrow(GameObject obj)
    {
        string name = obj.name;
        switch (name)
        {
            case "Button_Right":
                UserInfo.Puzzle_Select_Stage++;
                if(UserInfo.Puzzle_Select_Stage > 300)
                {
                    UserInfo.Puzzle_Select_Stage = 300;
                }
                break;
            case "Button_Left":
                UserInfo.Puzzle_Select_Stage--;
                if(UserInfo.Puzzle_Select_Stage < 1)
                {
                    UserInfo.Puzzle_Select_Stage = 1;
                }
                if(UserInfo.Puzzle_Select_Stage == 1)
                {
                    obj.SetActive(false);
                }
                break;
        }
        SetPuzzleReady();
    }

    /// <summary>
    /// Turns every middle button on, then hides Right at stage 300 or at the highest unlocked
    /// stage, so browsing never goes past progress, and hides Left at stage 1.
    /// </summary>
    void ArrowActive()
    {
        for(int i = 0; i < MiddleButtons.transform.childCount; i++)
        {
            MiddleButtons.transform.GetChild(i).gameObject.SetActive(true);
        }
        if(UserInfo.Puzzle_Select_Stage == 300)
        {
            MiddleButtons.transform.Find("Button_Right").gameObject.SetActive(false);
        }
        else if(UserInfo.Puzzle_Select_Stage == UserInfo.Puzzle_Max_Stage)
        {
            MiddleButtons.transform.Find("Button_Right").gameObject.SetActive(false);
        }
        if(UserInfo.Puzzle_Select_Stage == 1)
        {
            MiddleButtons.transform.Find("Button_Left").gameObject.SetActive(false);
        }
    }

    // clicked : 아이템 클릭 이펙트
    public void OnClick_Item(Toggle sel)
    {
        // Turning a toggle off restores the default description before the per-item handling.
        if (!sel.isOn)
            Item_Desc.text = DB.Get_DBText(167);
        string name = sel.name;
        switch (name)
        {
            case "Item_LineBomb":
                // With no stock the toggle is forced back off and the shop opens instead, so an
                // item the user doesn't own is never marked for use.
                if (!Check_Shop (UserInfo.Item_Kind.OutGame_LineBomb)) {
                    sel.isOn = false;
                    return;
                }

                FX_LineBomb.SetActive(sel.isOn);

                // Off records 0 of this consumable for the next run and returns, leaving the
                // default description; on records 1.
                if (!sel.isOn)
                {
                    Bridge_PuzzleData.SetPuzzleItem_ConsumeList(ConsumableItemTypes.STRAIGHT_LINE, 0);
                    return;
                }
                Bridge_PuzzleData.SetPuzzleItem_ConsumeList(ConsumableItemTypes.STRAIGHT_LINE, 1);
                Item_Desc.text = DB.Get_DBText(168);
                break;
            case "Item_AreaBomb":
                if (!Check_Shop (UserInfo.Item_Kind.OutGame_AreaBomb)) {
                    sel.isOn = false;
                    return;
                }

                FX_AreaBomb.SetActive(sel.isOn);

                if (!sel.isOn)
                {
                    Bridge_PuzzleData.SetPuzzleItem_ConsumeList(ConsumableItemTypes.RANGE, 0);
                    return;
                }
                Bridge_PuzzleData.SetPuzzleItem_ConsumeList(ConsumableItemTypes.RANGE, 1);
                Item_Desc.text = DB.Get_DBText(169);
                break;
            case "Item_Rainbow":
                if (!Check_Shop (UserInfo.Item_Kind.OutGame_Rainbow)) {
                    sel.isOn = false;
                    return;
                }

                FX_Rainbow.SetActive(sel.isOn);

                if (!sel.isOn)
                {
                    Bridge_PuzzleData.SetPuzzleItem_ConsumeList(ConsumableItemTypes.CHOICE, 0);
                    return;
                }
                Bridge_PuzzleData.SetPuzzleItem_ConsumeList(ConsumableItemTypes.CHOICE, 1);
                Item_Desc.text = DB.Get_DBText(170);
                break;
        }
    }

    /// <summary>
    /// Returns false and opens the item shop scrolled to this kind when stock is 0 or less. The
    /// shop's Dispose_Action is set to Reset_Item_Count so counts and buy markers update after a
    /// purchase.
    /// </summary>
    private bool Check_Shop (UserInfo.Item_Kind kind)
    {
        if (UserInfo.PuzzleItem_Count (kind) <= 0) {
            Debug.Log ("@@ Go shop");
            Shop_UI.Set_ShopType (Const.ShopType.Item);
            Shop_UI.Set_ShopScroll (kind);
            Const.Prefabs.Shop.InstantiateFromResources ().GetComponent<Shop_CL> ().Dispose_Action = Reset_Item_Count;
            if (SceneManager.GetActiveScene ().buildIndex == 5) {
                GameObject.Find ("Canvas_PuzzleUI").GetComponentInChildren<UserState_UI> ().UserStateDown ();
            }
            return false;
        }
        SoundManager.instance.Effect_Play (SoundManager.SE_.Click);
        return true;
    }

    // clicked : 스테이지 플레이
    public void OnClick_Play()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
        string SaveData = Const.SavePuzzlePath();
		
        int stage = PlayerPrefs.GetInt(Const.User_Key.SaveStage.GetDescription());
        // A save for the selected stage asks whether to resume. One callback discards the save and
        // switches back to the start text; the other resumes through Begin_Puzzle without going
        // through the begin request.
        if(UserInfo.SavePuzzle && UserInfo.Puzzle_Select_Stage == stage)
		{
            UI_Global.UI_MessageBox_X MessageBox = new UI_Global.UI_MessageBox_X(string.Empty, DB.Get_DBText(287), DB.Get_DBText(288),
                DB.Get_DBText(282), true, () =>
                {
                    UserInfo.SavePuzzle = false;
                    Text_Start.text = DB.Get_DBText(101);
                    _BinaryFormatter.DeleteFile(SaveData);
                }, () =>
                {
			        Begin_Puzzle(true, 0);
                });
		    this.ExecuteCommand_UI(MessageBox);
        }
		else
		{
            // Play stays disabled while the begin request runs; it is enabled again here only when
            // there are not enough hearts.
            Button_Play.interactable = false;
            if (!UserInfo.Check_Heart_Enough())
            {
                Button_Play.interactable = true;
                return;
            }
            // Replaying a stage below the highest unlocked one resets the fail counter.
            if (UserInfo.Puzzle_Select_Stage < UserInfo.Puzzle_Max_Stage)
            {
                UserInfo.User_StageFailCount = 0;
            }
			// Starting fresh discards any old save before the begin request goes out; Begin_Puzzle
			// receives the result.
			_BinaryFormatter.DeleteFile(SaveData);
			DataBox.Excute_ExternalEventCommand_CL(new Bridge_PuzzleData.PuzzleBegin(Begin_Puzzle));
		}
    }

    /// <summary>
    /// In the puzzle scene the user-state bar lowered on show is raised again before the popup
    /// closes.
    /// </summary>
    public override void OnClick_Close()
    {
        if (SceneManager.GetActiveScene().name.Equals(LoadSceneManager.Scene.Scene_Puzzle.GetDescription()))
        {
            GameObject.Find("Canvas_PuzzleUI").GetComponentInChildren<UserState_UI>().UserStateUp();
        }
        base.OnClick_Close();
    }
    /// <summary>
    /// Callback for the begin request and for resuming a save. On success it clears the per-attempt
    /// ad flag and loads the puzzle scene; on failure it just closes the popup.
    /// </summary>
    public void Begin_Puzzle(bool IsSucess, int result)
    {
        if (IsSucess)
        {
            UserInfo.AD_Once = false;

            SoundManager.instance.Stop_Voice();
            LoadSceneManager.Instance.LoadScene(LoadSceneManager.Scene.Scene_Puzzle);
            if (SceneManager.GetActiveScene().buildIndex == 5)
            {
                GameObject.Find("Canvas_PuzzleUI").GetComponentInChildren<UserState_UI>().UserStateUp();
            }
        }
        else
        {
            OnClick_Close();
        }
    }

    /// <summary>
    /// Random.Range with ints excludes the upper bound, so num is 1..99. With probability 10: 1..9
    /// gives rainbow (9 of 99), 10..59 gives line bomb (50) and 60..99 gives area bomb (40).
    /// </summary>
    private int Choose_by_rainbow(int probability)
    {
        int result; //  1 = lineBomb, 2 = areaBomb, 3 = rainbow

        int num = UnityEngine.Random.Range(1, 100);
        if(num < probability)
        {
            result = 3;
        }
        else if(num < 60)
        {
            result = 1;
        }
        else
        {
            result = 2;
        }
        return result;
    }

    #region 스테이지 선택팝업
    /// <summary>
    /// 스테이지 선택 팝업
    /// </summary>
    public void OnClick_ChoiceStage()
    {
        Debug.Log("Choice Stage");
        Const.Prefabs.Canvas_StageSelect.InstantiateFromResources();
    }
    #endregion
    #region 유니티광고
    public void OnClick_UnityAD()
    {
        // Matches the 5-per-day limit checked in Handle_Regist.
        if(Consumable_Item_count >= 5)
        {
            return;
        }
        
        // Marks an ad as used for this attempt so Handle_Regist won't offer the button again until
        // Begin_Puzzle clears it.
        UserInfo.AD_Once = true;
        owlServer = false;
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;
        Advertisement.Show(rewarded_video_id, options);
        
    }

    /// <summary>
    /// Picks the reward item and asks the server to count one CONSUMABLE_ITEM ad reward.
    /// Consumable_type must be set before the request, because HandleAction_UnityAD reads it when
    /// the response arrives.
    /// </summary>
    private void Send_OwlServer()
    {
        ToServer.UserUnityRewardItemUpdateRequest request = new ToServer.UserUnityRewardItemUpdateRequest();
        Consumable_type = Choose_by_rainbow(10);
        request.ItemType = Consumable_type;

        request.UnityReward = new UnityReward {UnityRewardType = UnityRewardTypes.CONSUMABLE_ITEM, Count = 1};
        Debug.Log("Consumable_type : " + (UserInfo.Item_Kind) Consumable_type);
        HttpManager.Instance.RunRequest_User<ToServer.UserUnityRewardItemUpdateRequest, ToClient.UserUnityRewardItemUpdateResponse>(request, HandleAction_UnityAD, null);
    }

    private void HandleAction_UnityAD(ToClient.UserUnityRewardItemUpdateResponse response,
        ToServer.UserUnityRewardItemUpdateRequest request)
    {
        Debug.Log($"HandleResponse_UserUnityRewardItemUpdateResponse2 : result({(int)response.ResultNumber:D})");
        switch ((ToClient.UserUnityRewardItemUpdateResponse.Results)response.ResultNumber)
        {
            case ToClient.UserUnityRewardItemUpdateResponse.Results.NOT_SUPPORT_SHARE_LOGIC_VERSION:
                DataBox.Message_Error_Goto_UpdateScene (43);
                break;
            case ToClient.UserUnityRewardItemUpdateResponse.Results.INVALID_AD_REWARD:
                DataBox.Message_Error_Server(response.ResultNumber);
                break;
            case ToClient.UserUnityRewardItemUpdateResponse.Results.SUCCESS:
                // On success the server's limit list replaces the local one. The item is then
                // added locally, counts are refreshed and the ad button is hidden for this popup.
                UserInfo.UnityAD = response.UnityRewardLimitList;
                SoundManager.instance.Effect_Play(SoundManager.SE_.Click.GetDescription());
                string consume_str = string.Empty;
                Debug.Log("Consumable_type : " + Consumable_type);
                // Maps the chosen type to its item name for the toast; any other value leaves the
                // name empty.
                switch (Consumable_type)
                {
                    case 1:
                        consume_str = DB.Get_DBText(238);
                        break;
                    case 2:
                        consume_str = DB.Get_DBText(239);
                        break;
                    case 3:
                        consume_str = DB.Get_DBText(240);
                        break;
                    default:
                        break;
                }
                DataBox.Message_Toast(string.Format(DB.Get_DBText(237), consume_str));

                RewardItem reward = new RewardItem();
                reward.RewardType = RewardTypes.CONSUMABLE_ITEM;
                reward.ItemCount = 1;
                reward.ItemType = Consumable_type;

                UserInfo.Add_User_Item(reward);
                Reset_Item_Count();
                Btn_AD.SetActive(false);
                break;
            case ToClient.UserUnityRewardItemUpdateResponse.Results.NOT_EXIST_ACCOUNT_FROM_UUID:
                DataBox.Message_NoneTitle(DB.Get_DBText(196));
                break;
            case ToClient.UserUnityRewardItemUpdateResponse.Results.INVALID_INPUT_PARAMMETER:
            default:
                DataBox.Message_Error_Server(response.ResultNumber);
                break;
        }
    }

    /// <summary>
    /// Only a fully watched ad sends the reward request, and only once per show because of
    /// owlServer. Skipped gives nothing, and Failed shows a message.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                // 광고 시청완료
                Debug.Log("AD Finished");
                if(owlServer == false)
                {
                    owlServer = true;
                    Send_OwlServer();
                }
                break;
            case ShowResult.Skipped:
                Debug.Log("AD Skipped");
                break;
            case ShowResult.Failed:
                Debug.Log("AD Failed");
                DataBox.Message_NoneTitle(DB.Get_DBText(180));
                break;
        }
    }
    #endregion
}
