/*
 * Sets up a puzzle stage when the communicator registers this component, and handles turn and
 * in-game item commands for the puzzle scene. Handle_Regist stores the singleton, creates the two
 * item-count subjects, subscribes to Item_AddChance, picks the stage, sizes both cameras and
 * requests the stage data. The data callback loads the level and starts GameUI_Initialize, which
 * sends missions, the stage and the character to the UI as commands. The item counts live in
 * subjects that hold scaled values, so they exist only after Handle_Regist has run. Handle_Dispose
 * removes the subscription added at registration.
 */
using OwlLibForUnity.EventUtil;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiveVel.Observer;

public class PuzzleManager_CL : CL_Component_Base
{
    /// <summary>
    /// Assigned first thing in Handle_Regist so other classes and the stage callback can reach the
    /// registered instance.
    /// </summary>
    public static PuzzleManager_CL Instance;
    public Camera Cam1, Cam2;
    private int Stage;

    /// <summary>
    /// Holds the block-break item count multiplied by 17; read and write it only through
    /// Count_InGameItem_BlockBreak.
    /// </summary>
    private Subject<int> Count_inGameItem_blockBreak;

    public int Count_InGameItem_BlockBreak
    {
        get
        {
            // Integer division undoes the scaling: a stored 51 reads back as 3.
            return Count_inGameItem_blockBreak.Get_value() / 17;
        }
        set
        {
            Count_inGameItem_blockBreak.Set_value(value * 17);
        }
    }

    /// <summary>
    /// Holds the shuffle item count multiplied by 8; go through Count_InGameItem_BoardSuffle.
    /// </summary>
    private Subject<int> Count_inGameItem_boardSuffle;

    public int Count_InGameItem_BoardSuffle
    {
        get
        {
            return Count_inGameItem_boardSuffle.Get_value() / 8;
        }
        set
        {
            // Setting 4 stores 32 in the subject.
            Count_inGameItem_boardSuffle.Set_value(value * 8);
        }
    }

    #region CommandHandling ======================================================================
    public override void Handle_Regist(EventCommunicator communicator)
    {
        Instance = this;

        Debug.Log("GameManager_CL : Handle_Regist");

        Count_inGameItem_blockBreak = new Subject<int>(0, StaticID.INGAME_ITEM_BLOCKBREAK);
        Count_inGameItem_boardSuffle = new Subject<int>(0, StaticID.INGAME_ITEM_BOARDSUFFLE);

        communicator.Regist<Item_AddChance>(Handle);


        // A replay uses the stage the player picked; otherwise play goes to the highest stage
        // reached.
        if (Bridge_PuzzleData.ReGame)
        {
            Stage = UserInfo.Puzzle_Select_Stage;
        }
        else
        {
            Stage = UserInfo.Puzzle_Max_Stage;
        }

        Debug.Log("Current Stage : " + Stage);

        float targetaspect = 0.5625f;
        // On a 1080x2340 screen the ratio is 0.4615, scale is 1.219 and the size is about 10.1. A
        // 0.75 ratio gives 6.2, which the clamp raises to 8.3.
        var scale = targetaspect / ((float)Screen.width / (float)Screen.height);
        var size = Mathf.Clamp(8.3f * scale, 8.3f, 15f);
        Cam1.orthographicSize = size;
        Cam2.orthographicSize = size;
        // Level loading and UI setup happen only inside the callback, so GameUI_Initialize starts
        // after LoadLevel has received the fetched data.
        Bridge_PuzzleData.GetStageData(Stage, (data, regame) =>
        {
            StageLoader.Instance.LoadLevel(data);
            StartCoroutine(GameUI_Initialize());
        });
    }

    /// <summary>
    /// Removes the same handler Handle_Regist added, so the command no longer reaches this
    /// component.
    /// </summary>
    public override void Handle_Dispose(EventCommunicator communicator)
    {
        communicator.UnRegist<Item_AddChance>(Handle);
    }
    #endregion ==================================================================================

    #region CommandHandling ======================================================================
    public void Handle(Item_AddChance command)
    {
        // Sets the pending extra turns to a fixed 5, then plays the add-turn effect.
        UserInfo.User_AddTurn = 5;
        PuzzleBoard_UI.Instance.FXAddTurn();
    }
    #endregion ==================================================================================

    #region GameUI에서 거쳐가는 타임라인
    public class Item_AddChance : EventCommandObject<Item_AddChance>
    {
        public Item_AddChance(int _addmove)
        {
            AddMove = _addmove;
        }

        public int AddMove;
    }

    #region 유저 대표 캐릭터 큰 그림 첨부
    public class Get_UserRepresent_Cutin : EventCommandObject<Get_UserRepresent_Cutin>
    {
        public Get_UserRepresent_Cutin(System.Action<Sprite/*이미지*/> _action)
        {
            action = _action;
        }
        public System.Action<Sprite> action;
    }
    #endregion

    #endregion

    private IEnumerator GameUI_Initialize()
    {
        // Waits until the end of the current frame before any UI work.
        yield return new WaitForEndOfFrame();

        SoundManager.instance.BG_Play(SoundManager.BGM.Puzzle, true);

        List<string> keys = new List<string>();

        // Collects each mission's description for the UI and writes each mission's current value
        // back through Set_value.
        foreach (var d in BoardData.MissionManager.missions.Keys)
        {
            keys.Add(d.GetDescription());
            BoardData.MissionManager.missions[d].Set_value(BoardData.MissionManager.missions[d].Get_value());
        }
        ComboScore.Clear();
        BoardData.Turn.Set_value(BoardData.Turn.Get_value());

        // Called with None only to refresh both item counts; the returned 0 is ignored.
        Set_InGameItem(UserInfo.Item_Kind.None);

        // 그 다음 UI 초기화
        ExecuteCommand_UI(new PuzzleBoard_UI.Mission_Initailize(keys));
        ExecuteCommand_UI(new PuzzleBoard_UI.StageSet(Stage));

        Set_SD_Character();
    }

    #region SD 캐릭터 셋팅
    public void Set_SD_Character()
    {
        var _sd = new PuzzleBoard_UI.Set_SDCharacter(UserInfo.User_RepCharacter);
        ExecuteCommand_UI(_sd);
    }

    /// <summary>
    /// Reloads both counts from UserInfo, then returns the count for kind; None and any other kind
    /// return 0.
    /// </summary>
    public int Set_InGameItem(UserInfo.Item_Kind kind = UserInfo.Item_Kind.None)
    {
        Count_InGameItem_BlockBreak = UserInfo.PuzzleItem_Count(UserInfo.Item_Kind.InGame_BreakBlock);
        Count_InGameItem_BoardSuffle = UserInfo.PuzzleItem_Count(UserInfo.Item_Kind.InGame_ShuffleBoard);

        switch (kind)
        {
            case UserInfo.Item_Kind.InGame_BreakBlock:
                return Count_InGameItem_BlockBreak;
            case UserInfo.Item_Kind.InGame_ShuffleBoard:
                return Count_InGameItem_BoardSuffle;
            default:
                return 0;
        }
    }
    #endregion

    #region SD 캐릭터 실행
    public void Play_SDCharacter(SD_Controller.Anim_State state)
    {
        // Searches for the canvas by name on each call.
        PuzzleBoard_UI _ui = GameObject.Find("Canvas_PuzzleUI").GetComponent<PuzzleBoard_UI>();
        _ui.SD_Control.Play_Animation(state);
    }
    #endregion

    #region SD 캐릭터 대화
    public void Excute_Idle(bool lucky = false)
    {
        var value = DB.Get_Character_sd_data(UserInfo.User_RepCharacter)["text"];
        var voice = DB.Get_Character_sd_data(UserInfo.User_RepCharacter)["asset_voice_name"];
    }

    #endregion

    #region 턴 추가 알림창
    public void Excute_AddChance()
    {
        // Each setting goes through int.Parse, which throws if the stored text is not an integer.
        int _max = int.Parse(DB.Get_DBSetting(Const.GameSetting_Key.puzzle_add_chance_star_max.GetDescription()));
        int _add = int.Parse(DB.Get_DBSetting(Const.GameSetting_Key.puzzle_add_chance_star_count.GetDescription()));

        int _startCount = int.Parse(DB.Get_DBSetting(Const.GameSetting_Key.Puzzle_add_chance_star_start_count.GetDescription()));

        // With a start count of 1, an add of 2 and 3 earlier add-chances, this gives 7, which a
        // max of 5 caps to 5.
        int currentstar = _startCount + _add * BoardData.AddChanceCount;

        if(currentstar >= _max)
        {
            currentstar = _max;
        }
        DataBox.Excute_ExternalEventCommand_UI(new Puzzle_AddChance.View(currentstar));
        // Lowers the user state panel once the add-chance view has been sent.
        GameObject.Find("Canvas_PuzzleUI").GetComponentInChildren<UserState_UI>().UserStateDown();
    }
    #endregion

    private void Listen_DialogueOutro(bool lucky)
    {
        Debug.Log("Listen_DialogueOutro");
        // Show_Controllable_Block is called only when lucky is false.
        if (!lucky)
        {
            PuzzleManager.Instance.Show_Controllable_Block();
        }
    }
}
