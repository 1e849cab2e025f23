/*
 * Holds the signed-in player's state in one process-wide place: account identity, currencies, item
 * stock, story progress, stage scores, puzzle stage and "new" markers for SD characters and
 * voices. Per-account identity, the previous login time and the three currency counters live on a
 * single private instance, which Reset_instance swaps out; everything else is static. Set_UserData
 * fills most of this from a LoginResponse, and later gameplay reads and changes it through the
 * static helpers. Identity and settings go to local prefs via DataBox or PlayerPrefs, while the
 * item and story lookups read the local SQLite tables through DBManager.
 */
using Petito_Share;
using Petito_Share.ClientServerPacket;
using Petito_Share.ClientServerPacket.ShareFormat;
using Petito_Share.ClientServerPacket.ToClient;
using static Petito_Share.Petito_Enum;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using MiveVel.Observer;

/// <summary>
/// Used as a static facade: every public member is static, and the per-account fields are reached
/// through the private instance.
/// </summary>
public class UserInfo
{
    public System.String PushToken = string.Empty;
    /// <summary>
    /// Backing object for the identity fields, the previous login time and the three currency
    /// subjects. Reset_instance replaces it, so those values return to their defaults while the
    /// static lists, scores and stage numbers keep their contents.
    /// </summary>
    private static UserInfo instance = new UserInfo();
    public static Int32 User_AddTurn = 0;

    /// <summary>
    /// The three subjects start at 0 with their own StaticID. They hold the scaled value described
    /// on the Consumer_ properties, not the plain count the game shows.
    /// </summary>
    Subject<long> Consumer_star = new Subject<long>(0, StaticID.CONSUMER_STAR);
    Subject<long> Consumer_key = new Subject<long>(0, StaticID.CONSUMER_KEY);
    Subject<long> Consumer_heart = new Subject<long>(0, StaticID.CONSUMER_HEART);

    /// <summary>
    /// Currency scaling base used by the Consumer_ properties. It stays 1 until UserInfo_Initialize
    /// assigns a value from 1 to 9.
    /// </summary>
    static Int32 Consumer_Rand = 1;
    public UserInfo()
    {
    }

    public static void Reset_instance()
    {
        instance = new UserInfo();
    }

    public static void UserInfo_Initialize() {
        // The seed is the current second (0 to 59), and Next(1, 10) excludes 10, so Consumer_Rand
        // ends up between 1 and 9. Call this before any currency is set: changing the factor
        // afterwards makes the getters divide stored values by a different number than the one
        // they were multiplied by.
        System.Random rand = new System.Random(DateTime.Now.Second);
        Consumer_Rand = rand.Next(1, 10);
    }

    [Flags]
    public enum Item_Kind
    {
        None,
        OutGame_LineBomb,
        OutGame_AreaBomb,
        OutGame_Rainbow,
        InGame_BreakBlock,
        InGame_ShuffleBoard,
        InGame_NoNamed
    }

    public static Int32 User_StageFailCount = 0;


    //게임 시작 카운트용.
    public static Int32 user_gameplay_count;

    private static float hint_Timer;
    public static float Hint_Timer
    {
        get
        {
            // The in-memory value is passed as the default, so if the key is missing the last
            // known value is returned. A stored or default 0 becomes 15 seconds, but that fallback
            // is not written back to prefs.
            hint_Timer = PlayerPrefs.GetFloat("Hint_Timer", hint_Timer);
            if (hint_Timer == 0) hint_Timer = 15f;
            return hint_Timer;
        }
        set
        {
            hint_Timer = value;
            PlayerPrefs.SetFloat("Hint_Timer", hint_Timer);
        }
    }

    public static LanguageCodeTypes User_Language;

    Int64 user_key;
    public static Int64 User_KEY
    {
        get { return instance.user_key; }
        private set { instance.user_key = value; }
    }

    string user_uuid;
    public static String User_UUID
    {
        get { return instance.user_uuid; }
        private set { instance.user_uuid = value; }
    }

    string user_svkey;
    public static String User_SVKey
    {
        get { return instance.user_svkey; }
        private set { instance.user_svkey = value; }
    }
    
    Int32 user_benderType;
    public static Int32 User_BenderType
    {
        get { return instance.user_benderType; }
        private set { instance.user_benderType = value; }
    }

    /// <summary>
    /// Persists only the bender value. The other identity fields stay as they are.
    /// </summary>
    public static void Set_BenderType(int user_benderType)
    {
        User_BenderType = user_benderType;
        DataBox.SaveLocal_Prefs(Const.User_Key.Bender.GetDescription(), user_benderType);
    }
    /// <summary>
    /// Writes the four identity values in memory and saves them under their Const.User_Key names,
    /// so Load_User_IdentifyInfomation can restore them on a later launch.
    /// </summary>
    public static void Set_UserAccount(Int64 user_key, String user_uuid, String user_svkey, Int32 user_benderType)
    {
        User_KEY = user_key;
        User_UUID = user_uuid;
        User_SVKey = user_svkey;
        User_BenderType = user_benderType;

        DataBox.SaveLocal_Prefs(Const.User_Key.SERVICE_SERIAL.GetDescription(), User_SVKey);
        DataBox.SaveLocal_Prefs(Const.User_Key.USER_KEY.GetDescription(), User_KEY);
        DataBox.SaveLocal_Prefs(Const.User_Key.UUID.GetDescription(), User_UUID);
        DataBox.SaveLocal_Prefs(Const.User_Key.Bender.GetDescription(), user_benderType);
    }
    /// <summary>
    /// Reverses Set_UserAccount by reading the same keys. It also restores the stage fail count,
    /// which is saved elsewhere.
    /// </summary>
    public static void Load_User_IdentifyInfomation()
    {
        User_KEY = DataBox.LoadLocal_Prefs<Int64>(Const.User_Key.USER_KEY.GetDescription());
        User_UUID = DataBox.LoadLocal_Prefs<String>(Const.User_Key.UUID.GetDescription());
        User_SVKey = DataBox.LoadLocal_Prefs<String>(Const.User_Key.SERVICE_SERIAL.GetDescription());
        User_BenderType = DataBox.LoadLocal_Prefs<Int32>(Const.User_Key.Bender.GetDescription());
        User_StageFailCount = DataBox.LoadLocal_Prefs<Int32>(Const.User_Key.StageFailCount.GetDescription());

        Debug.Log("Load_User UserInfo.User_StageFailCount : " + User_StageFailCount);
    }

    /// <summary>
    /// Changes only the in-memory service key. Nothing is written to prefs here, so a later
    /// Load_User_IdentifyInfomation brings back the last value saved by Set_UserAccount.
    /// </summary>
    public static void Set_User_SVKey(String temp)
    {
        User_SVKey = temp;
    }

    public static void Set_User_Bender(AcccountLinkBenderType type)
    {
    }

    public static String User_RepCharacter { get; private set; }
    public static String User_Nickname { get; set; }
    /// <summary>
    /// Stored on the instance, so Reset_instance clears it back to TimeSpan.Zero.
    /// </summary>
    public static TimeSpan User_PrevLoginTime { get { return instance.user_PrevLoginTime; } set { instance.user_PrevLoginTime = value; } }

    TimeSpan user_PrevLoginTime;

    public static Int32 User_Story_UnlockChapter;   // 스토리 해금 진행도 ( 데이터 체크 필요 )
    public static Int32 User_Story_UnlockStory;     // 스토리 해금 진행도 ( 데이터 체크 필요 )
    
    public static LinearDataStorageWithEnable User_Illusts;

    public static List<Int32> User_Voices;

    public static LinearDataStorageWithEnable User_SDs;

    public static LinearDataStorageWithEnable User_Characters;

    public static List<ConsumableItem> User_ItemInventory;

    public static List<Int32> User_ShopRecord;

    public static List<StoryBookWrap> User_StoryBook { get; set; }

    
    public static List<UnityReward> UnityAD;
    public static Int32 MailCount;


    /// <summary>
    /// 푸시 사용여부
    /// </summary>
    public static Boolean Is_UsingPush
    {   get { return DataBox.LoadLocal_Prefs<bool>(Const.Enable_Key.Push_Notification.GetDescription()); } }

    /// <summary>
    /// The setter logs every change. Reading and writing go through the public savePuzzle field,
    /// which can also be set directly without the log.
    /// </summary>
    public static bool SavePuzzle
    {
        get { return savePuzzle; }
        set
        {
            Debug.Log("SavePuzzle : " + value);
            savePuzzle = value;
        }
    }

    public static Boolean savePuzzle = false;

    public static bool AD_Once = false;

    static Boolean bestScore = false;

    /// <summary>
    /// Reports only the result of the most recent SaveStageScore call.
    /// </summary>
    public static Boolean BestScore { get {    return bestScore; } }

    /// <summary>
    /// Writes the same prefs key that Is_UsingPush reads, so the getter sees the new value right
    /// away.
    /// </summary>
    public static void Setting_UsingPush(bool isOn)
    {
        DataBox.SaveLocal_Prefs(Const.Enable_Key.Push_Notification.GetDescription(), isOn);
    }

    /// <summary>
    /// Stores the count multiplied by Consumer_Rand + 7 and divides on read. With Consumer_Rand 4,
    /// setting 10 stores 110, and reading gives 110 / 11 = 10. Key and heart follow the same
    /// pattern with + 2 and + 3.
    /// </summary>
    public static int Consumer_Star
    {
        get { return (int)(instance.Consumer_star.Get_value() / (Consumer_Rand + 7)); }
        set { instance.Consumer_star.Set_value( val: value * (Consumer_Rand + 7)); }
    }
    public static int Consumer_Key
    {
        get { return (int)(instance.Consumer_key.Get_value() / (Consumer_Rand + 2)); }
        set { instance.Consumer_key.Set_value(value * (Consumer_Rand + 2)); }
    }

    public static Int32 Consumer_Heart
    {
        get { return (Int32)(instance.Consumer_heart.Get_value() / (Consumer_Rand + 3)); }
        // Every heart change, including += in Add_User_Item, logs the new total before it is
        // scaled and stored.
        set { Debug.Log("Consumer_Heart set : " + value);
            instance.Consumer_heart.Set_value(value * (Consumer_Rand + 3)); }
    }

    /// <summary>
    /// Returns true when the story is still locked. Chapters below 1000 are compared with the
    /// main-story progress: a later chapter is locked, and in the current chapter any story past
    /// User_Story_UnlockStory is locked. Other chapters are locked if the player has no StoryBook
    /// entry for them, or if the story id is past that entry's OpenStoryId. Example: progress 2/5
    /// means 3/1 is locked, 2/6 is locked and 2/5 is open.
    /// </summary>
    public static Boolean Check_Story_Locked(Int32 chapter_id, Int32 story_id) {
        // 메인챕터 확인.
        if (chapter_id < 1000) {
            if (chapter_id > User_Story_UnlockChapter)
                return true;
            else if (chapter_id == User_Story_UnlockChapter)
                if (story_id > User_Story_UnlockStory)
                    return true;
        } else {
            // 서브 챕터 확인.
            StoryBook wrap = User_StoryBook.Find(x => x.Chapter == chapter_id);
            if (wrap == null)
                return true;
            if (story_id > wrap.OpenStoryId)
                return true;
        }
        return false;
    }
    /// <summary>
    /// Chapters up to 1000 are locked once they pass User_Story_UnlockChapter. Chapters above 2000
    /// are always reported unlocked. The chapters in between are locked until a StoryBook entry
    /// exists for them, for example one added by Add_User_Item.
    /// </summary>
    public static Boolean Check_Chapter_Locked(Int32 chapter_id) {
        if (chapter_id <= 1000)
        {
            if(User_Story_UnlockChapter < chapter_id) 
                return true;
        }
        else
        {
            if (chapter_id > 2000)//잠긴 컨텐츠는 구지 잠금표시 안해도됨.
                return false;

            StoryBook wrap = User_StoryBook.Find(x => x.Chapter == chapter_id);
            if (wrap == null)
                return true;
        }
        return false;
    }
    /// <summary>
    /// For main chapters the storyId argument is ignored: progress moves forward by exactly one
    /// story, and Check_Story_MaxId may then roll it into the next chapter. For sub chapters the
    /// chapter must already be in User_StoryBook, and its OpenStoryId is set to storyId even if
    /// that value is lower.
    /// </summary>
    public static void UnLock_Story(Int32 chapterId, Int32 storyId) {
        // MainStory Up
        if (chapterId <= 1000) {
            User_Story_UnlockStory += 1;
            Check_Story_MaxId();
        }
        else { // Sub Wrap Up
            User_StoryBook.Find(x => x.Chapter == chapterId).OpenStoryId = storyId;
        }
    }
    /// <summary>
    /// Once the story counter reaches the DB maximum for the current main chapter, the chapter
    /// advances and the story counter goes back to 0. If the chapter would pass the configured last
    /// chapter, it is clamped and the story counter is left at its maximum. Example with a last
    /// chapter of 5: 3/max becomes 4/0, but 5/max stays 5/max.
    /// </summary>
    public static void Check_Story_MaxId() {
        if (User_Story_UnlockStory >=
            DB.Get_StoryMaxId(chapterId:User_Story_UnlockChapter, isMain:true)) {
            String max_chapter = Const.GameSetting_Key.Max_MainStory_Chapter.GetDescription();
            Int32 max_chapter_num = Int32.Parse(DB.Get_DBSetting(id:max_chapter));

            User_Story_UnlockChapter += 1;
            if (User_Story_UnlockChapter > max_chapter_num)
                User_Story_UnlockChapter = max_chapter_num;
            else
                User_Story_UnlockStory = 0;
        }
        Debug.Log("dev / main // " + User_Story_UnlockChapter + " " + User_Story_UnlockStory);
    }

    /// <summary>
    /// Returns true if buying this shop product would push any consumable item stack above 999.
    /// Example: holding 995 of an item that the product grants 10 of gives 1005, so the purchase is
    /// flagged. Other reward types are not checked. If the product row is missing, the result is
    /// false.
    /// </summary>
    public static bool Check_Item_MaxCount(Int32 shopUid) {
        bool is_max = false;

        String product_q = String.Format(format: "select * from shop where uid = {0}",
                arg0: shopUid);
        SQLiteQuery product_sql = DBManager.Instance.GET_data(product_q);
        if (product_sql.Step()) {
            String reward_str = product_sql.GetString("reward_item");
            List<RewardItem> reward = DB.StringToRewardItem(contents: reward_str);

            foreach (RewardItem item in reward) {
                // 인게임 부스터면 통과.
                if ((RewardTypes)item.RewardType == RewardTypes.CONSUMABLE_ITEM) {
                    // Looks up the stack by matching the reward's ItemType against the inventory
                    // entry's type, so that type is expected to be present in User_ItemInventory.
                    int have = User_ItemInventory.Find(
                        x=>(Int32)x.ConsumableItemType == item.ItemType).Count;
                    if (have + item.ItemCount > 999) {
                        is_max = true;
                        break;
                    }
                }
            }
            product_sql.Release();
        }
        return is_max;
    }

    /// <summary>
    /// 유료재화 체크
    /// </summary>
    /// <param name="val">가격</param>
    /// <returns>O/X</returns>
    public static bool Check_Cash_Enough(int val) {
        // The comparison uses the unscaled star count from Consumer_Star. A price equal to the
        // balance counts as enough.
        if (val > Consumer_Star) return false;
        return true;
    }


    /// <summary>
    /// 키 체크
    /// </summary>
    /// <param name="val">가격</param>
    /// <returns>O/X</returns>
    public static bool Check_Key_Enough(int val) {
        Debug.LogFormat("dev / Check_Key_Enough {0} : {1}", val, Consumer_Key);
        if (val > Consumer_Key) return false;
        return true;
    }

    /// <summary>
    /// 하트부족 체크.
    /// </summary>
    /// <returns>false or pass</returns>
    public static bool Check_Heart_Enough() {
        // When the player has no hearts left, this shows a popup and returns false; otherwise it
        // returns true and does nothing else.
        if (Consumer_Heart <= 0) {
            SoundManager.instance.Effect_Play(SoundManager.SE_.Fail);
            bool show_ad = false;
            UnityReward ad_heart = UnityAD.Find(x => x.UnityRewardType ==
                UnityRewardTypes.HEART);
            // The cap is read from the DB settings as an integer, so Int32.Parse throws if that
            // setting is not numeric.
            int ad_heart_max = Int32.Parse(DB.Get_DBSetting(Const.GameSetting_Key.unity_ad_reward_heart_max.GetDescription()));
            // The video-reward popup is offered only if an ad is ready and the HEART reward's
            // Count is still below the cap. Otherwise the heart shop opens.
            if (Advertisement.IsReady() == true
            && ad_heart.Count < ad_heart_max)
                show_ad = true;

            
            if (show_ad) {
                
                // 비디오를 보고 하트를 회복하세요. 팝업
                Const.Prefabs.NoHeart.InstantiateFromResources();
            } else {
                // 하트 판매 샵 팝업 올림.
                Shop_UI.Set_ShopType(Const.ShopType.Heart);
                // The shop type is set before the prefab is created so the new shop opens on the
                // heart tab.
                Const.Prefabs.Shop.InstantiateFromResources();
            }

            return false;
        }
        return true;
    }

    /// <summary>
    /// Scores by stage number. SetStageScores must assign this before SaveStageScore or
    /// GetStageScore is used. stageTotalScore is kept equal to the sum of its values.
    /// </summary>
    private static Dictionary<Int32, Int32> stageScores;
    private static Int32 stageTotalScore;
    public static void SaveStageScore(Int32 stage, Int32 score)
    {
        // bestScore is true only when the stage is new or the score beats the stored one. The
        // total moves by the difference: a stored 500 replaced by 700 adds 200. The leaderboard
        // receives the total on every call, including calls where nothing changed.
        bestScore = false;
        if (stageScores.ContainsKey(stage))
        {
            if (stageScores[stage] < score)
            {
                bestScore = true;
                stageTotalScore += (score - stageScores[stage]);
                stageScores[stage] = score;
            }
        }
        else
        {
            bestScore = true;
            stageTotalScore += score;
            stageScores.Add(stage, score);
        }
        Firebase_Manager.Instance.GameServices_PostLeaderBoard(Firebase_Manager.LEADERBOARD.Total_score, stageTotalScore);
    }
    public static Int32 GetStageScore(int stage)
    {
        if( stageScores.ContainsKey(stage) ) return stageScores[stage];
        else return 0;
    }
    

    public static Int32 GetStageTotalScore()
    {
        return stageTotalScore;
    }

    /// <summary>
    /// Keeps the caller's dictionary object itself, so later SaveStageScore calls change that same
    /// dictionary. The total is rebuilt from scratch.
    /// </summary>
    public static void SetStageScores(Dictionary<Int32, Int32> scores)
    {
        stageScores = scores;
        stageTotalScore = 0;
        foreach (KeyValuePair<Int32, Int32> _score in scores)
        {
            stageTotalScore += _score.Value;
        }
    }

    /// <summary>
    /// Relies on User_ItemInventory being ordered by slot, from index 0 for the line bomb to index
    /// 5. None and any other value give 0.
    /// </summary>
    public static Int32 PuzzleItem_Count(Item_Kind itemtype) {
        switch (itemtype) {
            case Item_Kind.OutGame_LineBomb:
                return User_ItemInventory[0].Count;
            case Item_Kind.OutGame_AreaBomb:
                return User_ItemInventory[1].Count;
            case Item_Kind.OutGame_Rainbow:
                return User_ItemInventory[2].Count;
            case Item_Kind.InGame_BreakBlock:
                return User_ItemInventory[3].Count;
            case Item_Kind.InGame_ShuffleBoard:
                return User_ItemInventory[4].Count;
            case Item_Kind.InGame_NoNamed:
                return User_ItemInventory[5].Count;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Uses the same slot order as the Item_Kind overload but covers only indexes 0 to 4. Other
    /// types give 0.
    /// </summary>
    public static Int32 PuzzleItem_Count(ConsumableItemTypes type) {
        switch (type) {
            case ConsumableItemTypes.STRAIGHT_LINE:
                return User_ItemInventory[0].Count;
            case ConsumableItemTypes.RANGE:
                return User_ItemInventory[1].Count;
            case ConsumableItemTypes.CHOICE:
                return User_ItemInventory[2].Count;
            case ConsumableItemTypes.ONE_BLOCK:
                return User_ItemInventory[3].Count;
            case ConsumableItemTypes.SHUFFLE:
                return User_ItemInventory[4].Count;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Applies one reward by type. Illustrations, SD characters and main characters are unlocked,
    /// while currencies and consumables are added to. Reward types not listed here are ignored.
    /// </summary>
    public static void Add_User_Item(RewardItem item)
    {
        Debug.Log("Add_User_Item " + item.RewardType + " / " + item.ItemType + " / " + item.ItemCount);
        switch ((RewardTypes)item.RewardType)
        {
            case RewardTypes.ILLUST:
                User_Illusts.SetEnable(item.ItemType);
                break;
            case RewardTypes.SD_CHARACTER:
                User_SDs.SetEnable(item.ItemType);
                // New SD characters are also added to the "new" marker list in prefs.
                Save_New_Sd(item.ItemType);
                break;
            case RewardTypes.HEART:
                // These += operators read through the scaled getter and write through the scaled
                // setter, so the amount is added in plain units.
                Consumer_Heart += item.ItemCount;
                break;
            case RewardTypes.CASH:
                Consumer_Star += item.ItemCount;
                break;
            case RewardTypes.CONSUMABLE_ITEM:
                // Consumable ItemType values 1 to 5 map to inventory slots 0 to 4. Any other
                // ItemType adds nothing.
                switch (item.ItemType) {
                    case 1:
                        User_ItemInventory[0].Count += item.ItemCount;
                        break;
                    case 2:
                        User_ItemInventory[1].Count += item.ItemCount;
                        break;
                    case 3:
                        User_ItemInventory[2].Count += item.ItemCount;
                        break;
                    case 4:
                        User_ItemInventory[3].Count += item.ItemCount;
                        break;
                    case 5:
                        User_ItemInventory[4].Count += item.ItemCount;
                        break;
                }
                break;
            case RewardTypes.KEY:
                Consumer_Key += item.ItemCount;
                break;

            case RewardTypes.MAIN_CHARACTER:         // 9. 캐릭터 해금
                User_Characters.SetEnable(item.ItemType);
                // Unlocking a main character also opens the sub chapter named in its
                // character_list row. The new sub-story entry is added only if that chapter is not
                // already in User_StoryBook.
                StoryBookWrap story_1 = new StoryBookWrap();
                story_1.StoryType = StoryTypes.SUB_STORY;

                SQLiteQuery char_sql = DBManager.Instance.GET_data(String.Format(
                    "select * from character_list where uid='{0}'",
                    item.ItemType));
                // The Step result is not checked, so the column is read from whatever row the
                // query returns.
                char_sql.Step();
                story_1.Chapter = char_sql.GetInteger("reward_sub_chapter_id");
                char_sql.Release();

                if (User_StoryBook.Find(x => x.Chapter == story_1.Chapter) == null)
                    User_StoryBook.Add(story_1);
                break;
            // Here ItemType is the sub chapter number itself. Duplicates are skipped in the same
            // way as for main characters.
            case RewardTypes.SUB_CHAPTER:             //7. 서브스토리 해금.
                StoryBookWrap story_2 = new StoryBookWrap();
                story_2.StoryType = StoryTypes.SUB_STORY;
                story_2.Chapter = item.ItemType;
                if (User_StoryBook.Find(x => x.Chapter == story_2.Chapter) == null)
                    User_StoryBook.Add(story_2);
                break;
        }
    }
    /// <summary>
    /// Mirrors the Add_User_Item mapping for reading. Unlock-type rewards, and consumable types
    /// outside 1 to 5, return 0.
    /// </summary>
    public static Int32 Get_User_ItemCount(RewardTypes rewardType, Int32 itemType)
    {
        Int32 count = 0;
        switch (rewardType)
        {
            case RewardTypes.HEART:
                count = Consumer_Heart;
                break;
            case RewardTypes.CASH:
                count = Consumer_Star;
                break;
            case RewardTypes.CONSUMABLE_ITEM:
                switch (itemType) {
                    case 1:
                        count = User_ItemInventory[0].Count;
                        break;
                    case 2:
                        count = User_ItemInventory[1].Count;
                        break;
                    case 3:
                        count = User_ItemInventory[2].Count;
                        break;
                    case 4:
                        count = User_ItemInventory[3].Count;
                        break;
                    case 5:
                        count = User_ItemInventory[4].Count;
                        break;
                }
                break;
            case RewardTypes.KEY:
                count = Consumer_Key;
                break;
            default:
                break;
        }
        return count;
    }

    /// <summary>
    /// Overwrites a stack instead of adding to it. Types outside the five listed are ignored.
    /// </summary>
    public static void Set_User_Item(ConsumableItemTypes type, int count) {
        switch (type) {
            case ConsumableItemTypes.STRAIGHT_LINE:
                User_ItemInventory[0].Count = count;
                break;
            case ConsumableItemTypes.RANGE:
                User_ItemInventory[1].Count = count;
                break;
            case ConsumableItemTypes.CHOICE:
                User_ItemInventory[2].Count = count;
                break;
            case ConsumableItemTypes.ONE_BLOCK:
                User_ItemInventory[3].Count = count;
                break;
            case ConsumableItemTypes.SHUFFLE:
                User_ItemInventory[4].Count = count;
                break;
        }
    }

    /// <summary>
    /// Appends "_" and the id to a prefs string. Starting from empty, ids 12 and then 40 give
    /// "_12_40". Adding the same id again stores it twice.
    /// </summary>
    public static void Save_New_Sd(int id) {
        string new_str = "new_sd_characters";
        string origin = PlayerPrefs.GetString(new_str);
        PlayerPrefs.SetString(new_str, origin + "_" + id);
    }
    public static List<string> Get_New_Sd()
    {
        List<string> return_list = null;
        string new_str = "new_sd_characters";
        string origin = PlayerPrefs.GetString(new_str);
        // RemoveEmptyEntries removes the leading or trailing underscores, so "_12_40" splits into
        // ["12", "40"], and an empty string gives an empty list, not null.
        return_list = origin.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        return return_list;
    }
    /// <summary>
    /// A non-numeric charId parses as 0. The result is true if any SD row belonging to the
    /// character has a uid in the new list.
    /// </summary>
    public static Boolean Has_New_Sd(String charId)
    {
        Boolean has_new = false;

        List<string> have_new = Get_New_Sd();

        Int32 char_uid = 0;
        Int32.TryParse(charId, out char_uid);

        SQLiteQuery sql = DBManager.Instance.GET_data(String.Format("select uid from SD_Character where character_uid={0}", char_uid));

        while (sql.Step()) {
            if (have_new.Contains(sql.GetInteger("uid").ToString())) {
                has_new = true;
                break;
            }
        }
        sql.Release();
        return has_new;
    }
    /// <summary>
    /// List.Remove drops only the first matching entry. The list is then rewritten with a trailing
    /// underscore, for example "40_". Get_New_Sd reads that back correctly because empty entries
    /// are removed.
    /// </summary>
    public static void Remove_New_Sd(String id) {   //send sdId
        string new_str = "new_sd_characters";
        string origin = PlayerPrefs.GetString(new_str);
        List<string> change = origin.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        change.Remove(id);

        StringBuilder sb = new StringBuilder();
        foreach (String item in change) {
            sb.Append(item + "_");
        }
        PlayerPrefs.SetString(new_str, sb.ToString());
    }


    /// <summary>
    /// Uses the same "_id" append format as Save_New_Sd, under a separate key.
    /// </summary>
    public static void Save_New_Voice(Int32 id) {
        string new_str = "new_voice_characters";
        string origin = PlayerPrefs.GetString(new_str);
        PlayerPrefs.SetString(new_str, origin + "_" + id);
    }
    /// <summary>
    /// Removes one occurrence of the id and rewrites the list in the same format as Remove_New_Sd.
    /// </summary>
    public static void Remove_New_Voice(String id) {   //id = tag_id
        string new_str = "new_voice_characters";
        string origin = PlayerPrefs.GetString(new_str);
        List<string> change = origin.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        change.Remove(id);

        StringBuilder sb = new StringBuilder();
        foreach (String item in change) {
            sb.Append(item + "_");
        }
        PlayerPrefs.SetString(new_str, sb.ToString());
    }

    public static List<String> Get_New_Voice()
    {
        List<string> return_list = null;
        string new_str = "new_voice_characters";
        string origin = PlayerPrefs.GetString(new_str);
        return_list = origin.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        return return_list;

    }

    //게임 시작 카운트용
    public static Int32 GameStart_Count { get; set; }

    public static Int32 Puzzle_Max_Stage;
    public static Int32 Puzzle_Select_Stage = 0;

    /// <summary>
    /// Returns true if the cleared stage equals the current pointer, that is, the stage at the
    /// pointer was cleared. Either way the pointer becomes the cleared stage + 1, capped at 300.
    /// Example: max 12 and cleared 12 gives true and a max of 13; cleared 5 gives false and a max
    /// of 6. With regame set, the same rule applies to Puzzle_Select_Stage instead.
    /// </summary>
    public static bool Set_PuzzleStage(int response_cleared_stage, bool regame = false) {
        bool return_flag;
        if (regame) {
            return_flag = ((Puzzle_Select_Stage) == response_cleared_stage);
            Puzzle_Select_Stage = response_cleared_stage + 1;
            if (Puzzle_Select_Stage > 300)
                Puzzle_Select_Stage = 300;
        }
        else {
            return_flag = (Puzzle_Max_Stage == response_cleared_stage);
            Puzzle_Max_Stage = response_cleared_stage + 1;
            if (Puzzle_Max_Stage > 300)
                Puzzle_Max_Stage = 300;
        }
        return return_flag;
    }
    /// <summary>
    /// Valid while Puzzle_Max_Stage does not pass the DB "max_stage" setting. If that setting is
    /// not numeric it reads as 0, so any positive stage is then reported invalid.
    /// </summary>
    public static bool IsValid_PuzzleLevel() {
        string max_aa = DB.Get_DBSetting("max_stage");
        Int32 max_stage = 0;
        Int32.TryParse(max_aa, out max_stage);

        if (max_stage < Puzzle_Max_Stage) {
            return false;
        }
        return true;
    }
    public static int Get_User_LocalizingServerCode()
    {
        // ToLower makes the match case-insensitive. Korean, English and Japanese map to 1, 2 and
        // 3; any other value, including a missing one, gives 0.
        string lang_key = PlayerPrefs.GetString(Const.User_Key.Language.GetDescription());
        string lang_key_2 = lang_key.ToLower();
        switch (lang_key_2) {
            case "korean":
                return 1;
            case "english":
                return 2;
            case "japanese":
                return 3;
        };
        return 0;
    }

    public static Int32 Get_User_AgreeTermsVersion()
    {
        string term = DataBox.LoadLocal_Prefs<string>(Const.Version_Key.Policies.GetDescription());
        // A missing or empty value counts as version 0. Any other non-numeric value makes
        // Int32.Parse throw.
        if (String.IsNullOrEmpty(term))
            term = "0";
        return Int32.Parse(term);
    }

    public static void Set_User_RepCharacter(String mand_id) {
        User_RepCharacter = mand_id;
    }

    /// <summary>
    /// Loads the server's login data in a fixed order. User_StoryBook is rebuilt before the
    /// main-story entry is looked up, so the response must contain a MAIN_STORY entry. Currencies
    /// go through the scaled setters, so Consumer_Rand should already be chosen. Check_Story_MaxId
    /// runs last, after progress is known, and may move it into the next chapter.
    /// </summary>
    public static void Set_UserData(LoginResponse response)
    {
        GameStart_Count = response.GameStartCount;

        Debug.Log("@@@@@ Set_UserData GameStartCount : " + GameStart_Count);

        user_gameplay_count = 0;
        Debug.Log("UserInfo.Set_UserData() 1");
        User_Nickname = response.NickName;

        User_StoryBook = new List<StoryBookWrap>();
        foreach (StoryBook item in response.StoryBookList) {
            Debug.Log("StoryList " + item.Chapter);
            Debug.Log("StoryList OpenStoryId : " + item.OpenStoryId);
            // OpenDelayTime is turned into an absolute local time by adding it to the current
            // moment.
            StoryBookWrap wrap = new StoryBookWrap {
                StoryType = item.StoryType,
                Chapter = item.Chapter,
                OpenStoryId = item.OpenStoryId,
                story_opentime = DateTime.Now.Add(item.OpenDelayTime)
            };

            User_StoryBook.Add(wrap);
        }
        var story_1 = User_StoryBook.Find(x => x.StoryType == StoryTypes.MAIN_STORY);
        User_Story_UnlockChapter = story_1.Chapter;
        User_Story_UnlockStory = story_1.OpenStoryId;

        // The server's list is used as-is. The slot-based helpers in this class assume it arrives
        // in slot order.
        User_ItemInventory = response.ItemInventory;
        foreach (ConsumableItem item in User_ItemInventory) {
            Debug.Log("ITEM " + item.ConsumableItemType + " / " + item.Count);
        }

        Consumer_Key = response.Key;
        Consumer_Star = response.Star;
        Consumer_Heart = response.Heart;

        Debug.Log("Consumer_Heart : " + Consumer_Heart);
        // The server sends a countdown in seconds, which is converted to an absolute local time
        // for when the next heart arrives.
        TimeItemInfo.User_Heart_Generate_Timer = DateTime.Now.Add(TimeSpan.FromSeconds(response.NextHeartRegenSecond));

        User_PrevLoginTime = response.PrevLoginTime;

        // A ChoiceCharacter of 0 falls back to character "1".
        User_RepCharacter = response.ChoiceCharacter != 0 ? response.ChoiceCharacter.ToString() : "1";

        Check_Story_MaxId();
        HttpManager.Instance.GameRequester.SetServerKey(response.ServerKey);

        Debug.Log("UserInfo.Set_UserData() : User_KEY : " + User_KEY);
        Debug.Log("UserInfo.Set_UserData() : User_UUID : " + User_UUID);
        Debug.Log("UserInfo.Set_UserData() : User_Nickname : " + User_Nickname);
        Debug.Log("UserInfo.Set_UserData() : LoginTime : " + response.LoginTime);
        Debug.Log("UserInfo.Set_UserData() : Wealth_Heart_Timer : " + response.NextHeartRegenSecond);
        Debug.Log("UserInfo.Set_UserData() : PrevLoginTime : " + response.PrevLoginTime);
        Debug.Log("UserInfo.Set_UserData() : Consumer_Heart : " + Consumer_Heart.ToString());
        Debug.Log("UserInfo.Set_UserData() : NextHeartRegenSecond : " + response.NextHeartRegenSecond.ToString());
        Debug.Log("UserInfo.Set_UserData() : Consumer_Key : " + Consumer_Key.ToString());
    }
}
