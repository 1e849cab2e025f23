/*
 * Drives the in-game puzzle HUD: stage number, move counter, score, mission counters, SD character
 * animation and the two in-game item buttons. Event commands arrive through the communicator, and
 * value changes arrive through ObserverManager.PropertyChanged. Both are wired up in Handle_Regist
 * and must be undone in Handle_Dispose, which also stops the looping warning tween. An item is
 * used in steps: a button click checks stock (opening the shop at zero), Item_Select sends
 * InGameItem_Use, and HandleAction_ItemUse applies the effect when the result comes back. The Once
 * flag and BoardData.State keep those steps from overlapping.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

using UnityEngine;
using UnityEngine.UI;

using System;
using System.ComponentModel;
using System.Linq;

using OwlLibForUnity.EventUtil;
using MiveVel.Observer;
using DG.Tweening;
using UnityEngine.SceneManagement;
using Petito_Share;


public class PuzzleBoard_UI : UI_Component_Base
{
    /// <summary>
    /// Set on each Handle_Regist, so it points at the most recently registered board UI.
    /// </summary>
    public static PuzzleBoard_UI Instance;

    public Transform Mission_Group;
    public FadeInOut Image_Curtain;

    public SD_Controller SD_Control;
    public Image Move_Count_RedRect;

    public Custom_BitmapNumber Move_Count;
    public Custom_BitmapNumber StageNumber;
    public Custom_BitmapNumber Score;
    public Custom_BitmapNumber InGameItemCount_BlockBreak;
    public Custom_BitmapNumber InGameItemCount_BoardShuffle;

    public GameObject ItemChoice_BlockBreak;
    public GameObject ItemChoice_BoardShuffle;
    public GameObject Panel_TouchBlock;

    public Image Puzzle_Background;

    public GameObject Text_BreakBlock_Desc;
    public GameObject Btn_ForceClear;

    /// <summary>
    /// The item awaiting a result from InGameItem_Use; HandleAction_ItemUse reads it to decide
    /// which effect to play.
    /// </summary>
    UserInfo.Item_Kind Current_EnableItem;
    /// <summary>
    /// True while an item-use request is in flight; it blocks a second Item_Select until the
    /// callback clears it on success or failure.
    /// </summary>
    bool Once;
    /// <summary>
    /// The looping red-rect fade started at five moves left; it is kept so it can be killed before
    /// being replaced, and on dispose.
    /// </summary>
    Sequence RedRect_Seq;

    /// <summary>
    /// Item markers, the hammer hint and the force-clear button start hidden. The background is
    /// loaded after the subscriptions are in place.
    /// </summary>
    public override void Handle_Regist(EventCommunicator communicator)
    {
        Instance = this;

        Debug.Log("GameBoard_UI : Handle_Regist");

        Btn_ForceClear.SetActive(false);

        ItemChoice_BlockBreak.SetActive(false);
        ItemChoice_BoardShuffle.SetActive(false);

        Text_BreakBlock_Desc.SetActive(false);

        communicator.Regist<StageSet>(Handle);
        communicator.Regist<Mission_Initailize>(Handle);
        communicator.Regist<Set_SDCharacter>(Handle);
        communicator.Regist<Play_Idle>(Handle);
        communicator.Regist<Play_Action>(Handle);
        communicator.Regist<OnTouchBlock>(Handle);

        ObserverManager.instance.PropertyChanged += Puzzle_ValueChanged;

        Reset_Background();
    }

    /// <summary>
    /// Each Regist and the PropertyChanged subscription has a matching removal here. Leaving one
    /// out would keep this component reachable from ObserverManager after it is gone.
    /// </summary>
    public override void Handle_Dispose(EventCommunicator communicator)
    {
        communicator.UnRegist<StageSet>(Handle);
        communicator.UnRegist<Mission_Initailize>(Handle);
        communicator.UnRegist<Set_SDCharacter>(Handle);
        communicator.UnRegist<Play_Idle>(Handle);
        communicator.UnRegist<Play_Action>(Handle);
        communicator.UnRegist<OnTouchBlock>(Handle);

        ObserverManager.instance.PropertyChanged -= Puzzle_ValueChanged;

        if (RedRect_Seq != null)
        {
            RedRect_Seq.Kill();
            RedRect_Seq = null;
        }
    }

    /// <summary>
    /// With no representative illustration saved in local prefs, the default background is kept.
    /// Otherwise an ImageDownloader is added to the background object to fetch the file.
    /// </summary>
    void Reset_Background()
    {
        string Illust_Name = DataBox.LoadLocal_Prefs<string>(Const.User_Key.REP_ILLUST.GetDescription());
        if(string.IsNullOrEmpty(Illust_Name))
        {
            return;
        }

        string filepath = DB.Get_Illust_Filepath(Illust_Name);
        ImageDownloader IllustLoader = Puzzle_Background.gameObject.AddComponent<ImageDownloader>();
        IllustLoader.Load_Image(SetTexture_Background, filepath);
    }



    /// <summary>
    /// Only a successful download replaces the sprite, and SetNativeSize then resizes the image to
    /// the sprite's pixel size.
    /// </summary>
    void SetTexture_Background(Sprite sprite, ImageDownloader.RESULT result)
    {
        if (result == ImageDownloader.RESULT.SUCESS)
        {
            Puzzle_Background.sprite = sprite;
            Puzzle_Background.SetNativeSize();
        }
    }

    #region Event Handlers

    /// <summary>
    /// The stage number is moved left by ten units for each count that Number_Count returns for the
    /// stage.
    /// </summary>
    public void Handle(StageSet command)
    {
        StageNumber.Set_Number(command.currentStage);
        StageNumber.transform.localPosition += new Vector3(-10 * StageNumber.Number_Count(command.currentStage), 0, 0);

        // SavePuzzle is a one-shot flag: it is cleared here and the bonus-turn effect is skipped
        // for this stage set.
        if (UserInfo.SavePuzzle)
        {
            UserInfo.SavePuzzle = false;
            return;
        }

        // 스테이지 시작 시, 회복 캐쉬 터짐.
        if (UserInfo.User_AddTurn > 0)
        {
            FXAddTurn();
        }
    }


    public void FXAddTurn()
    {
        // The coroutine is started by name, so the string has to stay equal to the method name
        // FX_AddTurn.
        StartCoroutine("FX_AddTurn");
    }

    /// <summary>
    /// After a 0.6 s intro, one turn moves from UserInfo.User_AddTurn onto BoardData.Turn every 0.1
    /// s. For example, 3 pending turns add 3 moves, finishing about 0.9 s after the start.
    /// </summary>
    IEnumerator FX_AddTurn()
    {
        FXPlayer.Instance.Show(UIFxType.ADD_MOVE);
        SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Item_Addmove);

        yield return new WaitForSeconds(0.6f);

        while (UserInfo.User_AddTurn > 0)
        {
            yield return new WaitForSeconds(0.1f);

            BoardData.Turn.Set_value( BoardData.Turn.Get_value() + 1);

            FXPlayer.Instance.Show(FXType.PLUS_ONE, new Vector2(2.6f, 5), true);
            UserInfo.User_AddTurn --;
        }
    }


    /// <summary>
    /// Only turns on the mission slots whose object names are in Keys; slots already active stay
    /// on.
    /// </summary>
    public void Handle(Mission_Initailize command)
    {
        for (var i = 0; i < Mission_Group.childCount; i++)
        {
            if (command.Keys.Contains(Mission_Group.GetChild(i).name))
            {
                Mission_Group.GetChild(i).gameObject.SetActive(true);
            }
        }
    }


    public void Handle(Set_SDCharacter command)
    {
        SD_Control.Initialize(DB.Get_Character_sd_bundlename(command.mand_id), DB.Get_Character_sd_name(command.mand_id));
    }

    public void Handle(Play_Idle command)
    {
        SD_Control.Play_Animation(SD_Controller.Anim_State.Idle);
    }

    public void Handle(Play_Action command)
    {
        SD_Control.Play_Animation(SD_Controller.Anim_State.Action);
    }


    public void OnClick_ForceClear()
    {
        BoardData.MissionManager.Force_Mission_Clear();
    }

    #endregion

    #region GameItem

    /// <summary>
    /// Does nothing while the shuffle marker is showing, so the two items are never armed together.
    /// Arming requires stock (see Check_Shop) and sets BoardController hammer mode; a second click
    /// disarms it.
    /// </summary>
    public void OnClick_Item_BlockBreak()
    {
        if (ItemChoice_BoardShuffle.activeSelf)
        {
            return;
        }

        Debug.Log("OnClick_Item_BlockBreak");

        // 아이템 사용창 불렀다 껏다.
        if(! ItemChoice_BlockBreak.activeSelf)
        {
            SoundManager.instance.Effect_Play(SoundManager.SE_.Click);

            if (! Check_Shop(UserInfo.Item_Kind.InGame_BreakBlock))
            {
                return;
            }

            ItemChoice_BlockBreak.SetActive(true);

            Text_BreakBlock_Desc.SetActive(true);

            BoardController.Instance.Hammer = true;
        }
        else
        {
            ItemChoice_BlockBreak.SetActive(false);
            Text_BreakBlock_Desc.SetActive(false);

            BoardController.Instance.Hammer = false;
        }
    }

    /// <summary>
    /// Disarms the hammer and hides its marker and hint; HandleAction_ItemUse calls it after a
    /// hammer hit.
    /// </summary>
    public void InActive_BreakBlock()
    {
        if(Text_BreakBlock_Desc.activeSelf)
        {
            Text_BreakBlock_Desc.SetActive(false);
        }

        ItemChoice_BlockBreak.SetActive(false);
        BoardController.Instance.Hammer = false;
    }

    /// <summary>
    /// At zero stock, opens the shop scrolled to this item and pushes the user state panel down.
    /// Inside the puzzle scene it also sets the board to UI state. Reset_Item_Count is set to run
    /// when the shop is disposed, and false tells the caller to stop.
    /// </summary>
    bool Check_Shop(UserInfo.Item_Kind kind)
    {
        // 아이템 개수 0개일때
        if (UserInfo.PuzzleItem_Count(kind) <= 0)
        {
            Debug.Log("@@ Go shop");

            Shop_UI.Set_ShopType(Const.ShopType.Item);
            Shop_UI.Set_ShopScroll(kind);
            Const.Prefabs.Shop.InstantiateFromResources().GetComponent<Shop_CL>().Dispose_Action = Reset_Item_Count;
            GameObject.Find("Canvas_PuzzleUI").GetComponentInChildren<UserState_UI>().UserStateDown();

            if (SceneManager.GetActiveScene().name.Equals(LoadSceneManager.Scene.Scene_Puzzle.GetDescription  ()))
            {
                BoardData.State = BoardState.UI;
            }

            return false;
        }

        return true;
    }

    void Reset_Item_Count()
    {
        PuzzleManager_CL.Instance.Set_InGameItem(UserInfo.Item_Kind.None);
    }



    /// <summary>
    /// Mirrors the hammer button but asks for confirmation first. Only the confirm callback shows
    /// the marker and calls Item_Select; cancel does nothing. A click while the marker is showing
    /// just hides it.
    /// </summary>
    public void OnClick_Item_BlockSuffle()
    {
        if (ItemChoice_BlockBreak.activeSelf)
        {
            return;
        }

        Debug.Log("OnClick_Item_BlockSuffle");

        // 아이템 사용창 불렀다 껏다.
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);

        if (!Check_Shop(UserInfo.Item_Kind.InGame_ShuffleBoard))
        {
            return;
        }

        else if (!ItemChoice_BoardShuffle.activeSelf)
        {
            DataBox.Message_NoneTitle(DB.Get_DBText(272),
                                    () =>
                                    {
                                        ItemChoice_BoardShuffle.SetActive(true);
                                        Item_Select(UserInfo.Item_Kind.InGame_ShuffleBoard);
                                    },
                                    () =>
                                    {

                                    });
        }

        else
        {
            ItemChoice_BoardShuffle.SetActive(false);
        }
    }






    /// <summary>
    /// Rejects the request unless the board is IDLE and no request is pending. For a shuffle, the
    /// board is put into UI state before the request. Kinds other than BreakBlock and ShuffleBoard
    /// are sent as NONE.
    /// </summary>
    public void Item_Select(UserInfo.Item_Kind item)
    {
        if (BoardData.State != BoardState.IDLE)
        {
            return;
        }

        if (Once)
        {
            return;
        }

        Once = true;
        if(item == UserInfo.Item_Kind.InGame_ShuffleBoard)
        {
            BoardData.State = BoardState.UI;
        }

        Current_EnableItem = item;

        var ItemType = Petito_Enum.ConsumableItemTypes.NONE;

        if(item == UserInfo.Item_Kind.InGame_BreakBlock)
        {
            ItemType = Petito_Enum.ConsumableItemTypes.ONE_BLOCK;
        }
        else if(item == UserInfo.Item_Kind.InGame_ShuffleBoard)
        {
            ItemType = Petito_Enum.ConsumableItemTypes.SHUFFLE;
        }

        ExecuteCommand_CL(new Bridge_PuzzleData.InGameItem_Use(ItemType, Petito_Enum.InGameItemUseTypes.ITEM, HandleAction_ItemUse));
    }

    /// <summary>
    /// Once is cleared on both outcomes. A failed shuffle also hides its marker and returns the
    /// board to IDLE, because Item_Select had set the UI state.
    /// </summary>
    void HandleAction_ItemUse(bool IsSuccess, int result)
    {
        if (!IsSuccess)
        {
            Once = false;
            if (Current_EnableItem == UserInfo.Item_Kind.InGame_ShuffleBoard)
            {
                ItemChoice_BoardShuffle.SetActive(false);
                BoardData.State = BoardState.IDLE;
            }
            return;
        }

        Once = false;

        Debug.Log("@@ Use item!! / " + IsSuccess);
        Debug.Log("@@ Current_EnableItem : " + Current_EnableItem);

        var NumberofMove = 0;

        switch (Current_EnableItem)
        {
            case UserInfo.Item_Kind.InGame_BreakBlock:
                {
                    Debug.Log("@@ InGame_BreakBlock");
                    // The hammer hit comes first; InActive_BreakBlock then disarms the board and
                    // hides the hammer UI.
                    BlockBoard.Instance.HitHammer();
                    GameObject.Find("Canvas_PuzzleUI").GetComponent<PuzzleBoard_UI>().InActive_BreakBlock();

                    PuzzleManager_CL.Instance.Set_InGameItem(UserInfo.Item_Kind.InGame_BreakBlock);
                }
                break;
            case UserInfo.Item_Kind.InGame_ShuffleBoard:
                {
                    Debug.Log("@@ InGame_ShuffleBoard");

                    PuzzleManager_CL.Instance.Set_InGameItem(UserInfo.Item_Kind.InGame_ShuffleBoard);
                    SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Shake_Block);

                    BlockBoard.Instance.Shuffle(false);
                    BlockRotator.Instance.Animate();
                    FXPlayer.Instance.Show(UIFxType.SHUFFLE);

                    // The board stays in UI state for two seconds while the shuffle animates;
                    // Finish_Shuffle then hides the marker and restores IDLE.
                    StartCoroutine(Finish_Shuffle());
                }
                break;
        }
    }

    IEnumerator Finish_Shuffle()
    {
        yield return new WaitForSeconds(2);

        ItemChoice_BoardShuffle.SetActive(false);
        BoardData.State = BoardState.IDLE;
    }

    public void Item_BlockBreak_State(bool IsEnable)
    {
        ItemChoice_BlockBreak.SetActive(IsEnable);
    }

    public void Item_BoarShuffle_State(bool IsEnable)
    {
        ItemChoice_BoardShuffle.SetActive(IsEnable);
    }

    /// <summary>
    /// The buy icon is looked up as a sibling of the count display, under its parent, by the name
    /// "Image_need_buy".
    /// </summary>
    void SetActive_PlusIcon(Transform tran, bool val)
    {
        tran.parent.Find("Image_need_buy").gameObject.SetActive(val);
    }
    #endregion

    #region PuzzleData Change
    /// <summary>
    /// PropertyName must name a StaticID member, or Enum.Parse throws an ArgumentException. For the
    /// item counts, the buy icon is shown exactly when the count is zero.
    /// </summary>
    public void Puzzle_ValueChanged(object sender, PropertyChangedEventArgs e)
    {
        var ItemCount = 0;
        StaticID key = (StaticID)Enum.Parse(typeof(StaticID), e.PropertyName);
        switch (key)
        {
            case StaticID.INGAME_ITEM_BLOCKBREAK:
                ItemCount = UserInfo.PuzzleItem_Count(UserInfo.Item_Kind.InGame_BreakBlock);
                InGameItemCount_BlockBreak.Set_Number(ItemCount);

                SetActive_PlusIcon(InGameItemCount_BlockBreak.transform, (ItemCount == 0));
                break;
            case StaticID.INGAME_ITEM_BOARDSUFFLE:
                ItemCount = UserInfo.PuzzleItem_Count(UserInfo.Item_Kind.InGame_ShuffleBoard);
                InGameItemCount_BoardShuffle.Set_Number(ItemCount);

                SetActive_PlusIcon(InGameItemCount_BoardShuffle.transform, ItemCount == 0);
                break;
            case StaticID.Level_Move_Count:
                {
                    // 5회 남은 상황
                    if(BoardData.Turn.Get_value() == 5 && BoardData.State != BoardState.BONUS)
                    {
                        SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Last_FiveChance.GetDescription());

                        Move_Count.Reset_Resources("Image/Number/Red");
                        if (RedRect_Seq != null)
                        {
                            RedRect_Seq.Kill();
                        }
                        var seq = DOTween.Sequence();
                        RedRect_Seq = seq;
                        seq.Append(Move_Count_RedRect.DOFade(1, Const.Default_Animation_Time * 1.5f));
                        seq.Append(Move_Count_RedRect.DOFade(0, Const.Default_Animation_Time * 1.5f));
                        seq.SetLoops(-1);
                        seq.Play();
                    }

                    Move_Count.Set_Number(BoardData.Turn.Get_value());
                }
                break;
                #region Normal_block
            case StaticID.Blocks_Normal_0:
            case StaticID.Blocks_Normal_1:
            case StaticID.Blocks_Normal_2:
            case StaticID.Blocks_Normal_3:
            case StaticID.Blocks_Normal_4:
            case StaticID.Blocks_Normal_5:
            case StaticID.Blocks_Normal_6:

            case StaticID.Mission_Ice:
            case StaticID.Mission_Vine:
            case StaticID.Mission_Box:
            case StaticID.Mission_NoneBlock:
            case StaticID.Mission_Tile_Break:
            case StaticID.Mission_Item_Drop:
                {
                    // These property names are parsed again as Puzzle_Data.Mission_Type, so each
                    // listed StaticID name must also exist there. The counter is the second child
                    // of the mission slot whose name is that type's description; a missing slot is
                    // skipped.
                    var Type = (Puzzle_Data.Mission_Type)Enum.Parse(typeof(Puzzle_Data.Mission_Type), e.PropertyName);
                    var sp = Mission_Group.Find(Type.GetDescription());
                    if (sp != null)
                    {
                        sp.GetChild(1).GetComponent<Custom_BitmapNumber>()
                            .Set_Number(BoardData.MissionManager.missions[Type].Get_value());
                    }
                }
                break;
                #endregion
            case StaticID.Combo_Score :
                Score.Set_Number(ComboScore.Score.Get_value());
                break;
        };

    }
    #endregion

    void Handle(OnTouchBlock command)
    {
        Panel_TouchBlock.SetActive(command.IsOn);
    }

    public void OnClick_Pause()
    {
        Debug.Log("OnClick_Pause");

        this.ExecuteCommand_UI(new Puzzle_Pause.View());
    }

    /// <summary>
    /// Left empty, so the base close behaviour never runs for the board.
    /// </summary>
    public override void OnClick_Close()
    {
    }

    #region 것.
    /// <summary>
    /// Payloads for the communicator; each type is handled by the Handle overload with the same
    /// parameter type that Handle_Regist registers.
    /// </summary>
    public class StageSet : EventCommandObject<StageSet>
    {
        public int currentStage;

        public StageSet(int _currentStage)
        {
            currentStage = _currentStage;
        }
    }

    public class Mission_Initailize : EventCommandObject<Mission_Initailize>
    {
        public List<string> Keys;

        public Mission_Initailize(List<string> keys)
        {
            Keys = keys;
        }
    }


    public class Set_SDCharacter : EventCommandObject<Set_SDCharacter>
    {
        public string mand_id;

        public Set_SDCharacter(string _mand_id)
        {
            mand_id = _mand_id;
        }
    }

    public class Play_Idle : EventCommandObject<Play_Idle>
    {
        public Play_Idle()
        {
        }
    }

    public class Play_Action : EventCommandObject<Play_Action>
    {
        public Play_Action()
        {
        }
    }

    public class OnTouchBlock : EventCommandObject<OnTouchBlock>
    {
        public bool IsOn;

        public OnTouchBlock(bool _IsOn)
        {
            IsOn = _IsOn;
        }
    }
    #endregion
}
