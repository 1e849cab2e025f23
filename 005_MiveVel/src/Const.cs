/*
 * Gathers the game's fixed settings in one static class: numeric defaults, plus enums whose
 * members carry Description attributes holding the actual strings used as bundle file names,
 * prefab names, and stored preference or settings keys. Callers turn a member into its string with
 * GetDescription(), as AssetBundle_Manager does for bundle names and the language preference key.
 * PuzzleData_BundleName maps a stage number to the file name of the puzzle data pack that holds
 * it, and SavePuzzlePath gives the save file location.
 */
using UnityEngine;


public static class Const
{
    // 최대 화면 표시율 기준
    public static readonly float Max_DisplayRatio = 1f;

    // PuzzleData 번들 에셋 하나당 스테이지 갯수
    public static readonly int Default_PuzzleData_bundlePackCount = 50;

    // 처음 한번만 받는 Assetbudle list
    public enum AssetBundles
    {
        /// <summary>
        /// Each Description is a file name that AssetBundle_Manager appends to
        /// persistentDataPath/&lt;language&gt;/ and also uses as its cache key, so editing it
        /// changes both the file read and the name callers must pass.
        /// </summary>
        [System.ComponentModel.Description("ui_common.unity3d")]
        UI_Common,

        [System.ComponentModel.Description("tex_puzzle.unity3d")]
        Puzzle_Texture,

        [System.ComponentModel.Description("help.unity3d")]
        Help_Texture,

        [System.ComponentModel.Description("staff_roll.unity3d")]
        StaffRoll,

        [System.ComponentModel.Description("mand_stand.unity3d")]
        Mand_Stand,

        /// <summary>
        /// Mand_SD and Mand_Icon are the pair PreLoad_SD loads one after the other.
        /// </summary>
        [System.ComponentModel.Description("sd_character.unity3d")]
        Mand_SD,

        [System.ComponentModel.Description("sd_icon.unity3d")]
        Mand_Icon,

        [System.ComponentModel.Description("voice_character_scripts.unity3d")]
        Voice_Character_Scripts,

        /// <summary>
        /// Unlike the other members this Description is a composite format string, not a file name;
        /// PuzzleData_BundleName fills {0} with the pack index padded to four digits.
        /// </summary>
        [System.ComponentModel.Description("dp{0:D4}.unity3d")]
        PuzzleData_bundleName
    }

    /// <summary>
    /// Integer division groups stages into packs of Default_PuzzleData_bundlePackCount (50): levels
    /// 1 to 50 give index 0 and 51 to 100 give 1, so level 120 gives 119 / 50 = 2 and the name
    /// dp0002.unity3d.
    /// </summary>
    public static string PuzzleData_BundleName(int current_level)
    {
        // Division truncates toward zero, so level 0 also yields index 0 rather than -1, while
        // level -50 yields -51 / 50 = -1, formatted as -0001.
        var bundle_Count = ((current_level - 1) / Default_PuzzleData_bundlePackCount);
        
        return string.Format(Const.AssetBundles.PuzzleData_bundleName.GetDescription(), bundle_Count);
    }

	////// 퍼즐 저장 위치

	public static string SavePuzzlePath()
	{
		// Gives persistentDataPath + "/SavePuzzle.cfg", the folder that also holds the
		// per-language bundle subfolders read by AssetBundle_Manager.
		return string.Format ("{0}/SavePuzzle.cfg", Application.persistentDataPath);
    }

    // 프리팹 목록
    public enum Prefabs
    {
        /// <summary>
        /// Descriptions are the prefab names and differ from the member names, e.g. Option maps to
        /// Canvas_Option, while the last three members repeat the Canvas_ prefix in their own
        /// names.
        /// </summary>
        [System.ComponentModel.Description("Canvas_Option")]
        Option,

        [System.ComponentModel.Description("Canvas_Notice")]
        Notice,

        [System.ComponentModel.Description("Canvas_Mail")]
        Mail,

        [System.ComponentModel.Description("Canvas_Quest")]
        Quest,

        [System.ComponentModel.Description("Canvas_Shop")]
        Shop,

        [System.ComponentModel.Description("Canvas_DailyReward")]
        DailyReward,

        [System.ComponentModel.Description("Canvas_Coupon")]
        Coupon,

        [System.ComponentModel.Description("Canvas_Help")]
        Help,

        [System.ComponentModel.Description("Canvas_StaffRoll")]
        StaffRoll,

        [System.ComponentModel.Description("Canvas_Opening")]
        Opening,

        [System.ComponentModel.Description("Canvas_HelpPopUp")]
        Help_popup,

        [System.ComponentModel.Description("Canvas_Setting")]
        Setting,

        [System.ComponentModel.Description("Canvas_SplendidNotice")]
        SplendidNotice,

        [System.ComponentModel.Description("Canvas_Message")]
        Message,

        [System.ComponentModel.Description("Canvas_Toast")]
        Toast,

        [System.ComponentModel.Description("Canvas_Terms")]
        Terms,

        [System.ComponentModel.Description("Canvas_SalePackage")]
        SalePackage,

        [System.ComponentModel.Description("Canvas_SaleItems")]
        SaleItem,

        [System.ComponentModel.Description("Canvas_ReadyPuzzle")]
        ReadyPuzzle,

        [System.ComponentModel.Description("Canvas_Login")]
        Login,

        [System.ComponentModel.Description("Canvas_CreateAccount")]
        CreateAccount,

        [System.ComponentModel.Description("Canvas_OpenStory")]
        OpenStory,

        [System.ComponentModel.Description("Canvas_BuyStory")]
        BuyStory,

        [System.ComponentModel.Description("Canvas_OpenCharStory")]
        OpenCharStory,

        [System.ComponentModel.Description("Canvas_VoiceGet")]
        VoiceGet,

        [System.ComponentModel.Description("Canvas_NoHeart")]
        NoHeart,

        [System.ComponentModel.Description("Canvas_EndPuzzle")]
        EndPuzzle,

        [System.ComponentModel.Description("Canvas_Message_X")]
        Canvas_Message_X,

        [System.ComponentModel.Description("Canvas_Language")]
        Canvas_Language,

        [System.ComponentModel.Description("Canvas_StageSelect")]
        Canvas_StageSelect,
    }

    /// <summary>
    /// No explicit values: members number from 0 in declaration order (PuzzleClear = 0 through
    /// GameFail = 4), so inserting or reordering members shifts the numbers of those after it
    /// wherever these values are stored or compared as ints.
    /// </summary>
    public enum QuestType
    {
        PuzzleClear,
        StoryOpen,
        ItemUse,
        MandAlbum,
        GameFail,
    }

    /// <summary>
    /// None is 0, the default of any ShopType field not yet assigned; the rest follow in order up
    /// to SalePackage = 6.
    /// </summary>
    public enum ShopType
    {
        None,
        Heart,
        Item,
        Star,
        Package,
        Character,
        SalePackage,
    }

    // PlayerPrefs Key
    public enum User_Key
    {
        /// <summary>
        /// The Description text, not the member name, is the preference key; AssetBundle_Manager
        /// reads Language this way. Some keys differ from their members (GAME_START_COUNT is
        /// GameStartCount), and changing a Description leaves values saved under the old key
        /// unreachable.
        /// </summary>
        [System.ComponentModel.Description("UUID")]
        UUID,

        [System.ComponentModel.Description("USER_KEY")]
        USER_KEY,

        [System.ComponentModel.Description("SERVICE_SERIAL")]
        SERVICE_SERIAL,

        [System.ComponentModel.Description("ACCOUNT_TYPE")]
        ACCOUNT_TYPE,

        [System.ComponentModel.Description("REP_CHARACTER")]
        REP_CHARACTER,

        [System.ComponentModel.Description("REP_ILLUST")]
        REP_ILLUST,

        [System.ComponentModel.Description("GameStartCount")]
        GAME_START_COUNT,

        [System.ComponentModel.Description("LocalizingCodeKey")]
        Localizing_CodeKey,

        [System.ComponentModel.Description("LocalizingVersionKey")]
        Localizing_VersionKey,

        [System.ComponentModel.Description("LocalizingID")]
        Localizing_ID,

        [System.ComponentModel.Description("Bender")]
        Bender,

        [System.ComponentModel.Description("StageFailCount")]
        StageFailCount,

        [System.ComponentModel.Description("Language")]
        Language,

        [System.ComponentModel.Description("SaveStage")]
        SaveStage,

        [System.ComponentModel.Description("SaveScore")]
        SaveScore,

        [System.ComponentModel.Description("SaveContinueCount")]
        SaveContinueCount,
    }

    // PlayerPrefs Key
    public enum Version_Key
    {
        /// <summary>
        /// Key strings equal the member names here, so renaming a member without touching its
        /// Description keeps the stored key the same.
        /// </summary>
        [System.ComponentModel.Description("Contents")]
        Contents,

        [System.ComponentModel.Description("Policies")]
        Policies,

        [System.ComponentModel.Description("Notice")]
        Notice,
    }
    
    /// <summary>
    /// Values are explicit and unordered; a cast such as (int)Const.Limit.Player_Max_Star yields
    /// 9999999, well inside int range, and Player_Level = 0 is the enum's default. Player_Max_Heart
    /// and Default_Heart_MaxCount are separate values that both hold 5.
    /// </summary>
    public enum Limit
    {
        Player_Level = 0,
        Player_Max_Heart = 5,
        Player_Max_Star = 9999999,
        Player_Max_Level = 999,
    }

    /// <summary>
    /// Descriptions hold the setting key text, mostly lowercase, while member casing varies
    /// (Account_EnableKey_Google beside puzzle_add_chance_star_count). The last member has no
    /// trailing comma, so a member appended after it needs one added.
    /// </summary>
    public enum GameSetting_Key
    {
        [System.ComponentModel.Description("account_enable_GooglePlus")]
        Account_EnableKey_Google,

        [System.ComponentModel.Description("account_enable_FaceBook")]
        Account_EnableKey_FaceBook,

        [System.ComponentModel.Description("account_enable_Syderex")]
        Account_EnableKey_Syderex,

        [System.ComponentModel.Description("account_enable_Guest")]
        Account_EnableKey_Guest,

        [System.ComponentModel.Description("Max_MainStory_Chapter")]
        Max_MainStory_Chapter,

        [System.ComponentModel.Description("max_stage")]
        Max_Puzzle_Stage,

        [System.ComponentModel.Description("puzzle_clear_star_value")]
        Puzzle_clear_star_value,

        [System.ComponentModel.Description("mail_page_items_count")]
        Mail_page_items_count,

        [System.ComponentModel.Description("mail_max_pages_count")]
        Mail_max_pages_count,

        [System.ComponentModel.Description("store_aos_developer_page")]
        Store_aos_developer_page,

        [System.ComponentModel.Description("store_ios_developer_page")]
        Store_ios_developer_page,

        [System.ComponentModel.Description("store_aos_product_page")]
        Store_aos_product_page,

        [System.ComponentModel.Description("store_ios_product_page")]
        Store_ios_product_page,

        [System.ComponentModel.Description("contact_page")]
        Contact_page,

        [System.ComponentModel.Description("contact_page_new")]
        Contact_page_new,

        [System.ComponentModel.Description("twitter_url")]
        Twitter,

        [System.ComponentModel.Description("rating_url_android")]
        Rating_url_android,

        [System.ComponentModel.Description("rating_url_ios")]
        Rating_url_ios,

        [System.ComponentModel.Description("puzzle_add_chance_star_start_count")]
        Puzzle_add_chance_star_start_count,

        [System.ComponentModel.Description("puzzle_add_chance_star_count")]
        puzzle_add_chance_star_count,

        [System.ComponentModel.Description("puzzle_add_chance_star_max")]
        puzzle_add_chance_star_max,

        [System.ComponentModel.Description("change_nickname_cost")]
        Change_nickname_cost,

        [System.ComponentModel.Description("google_signin_client_id")]
        Google_signin_client_id,

        [System.ComponentModel.Description("mission_denine_limit_count")]
        Mission_denine_limit_count,

        [System.ComponentModel.Description("nickname_limit_length")]
        Nickname_limit_length,

        [System.ComponentModel.Description("unity_ad_reward_heart_max")]
        unity_ad_reward_heart_max,

        [System.ComponentModel.Description("unity_ad_reward_consumable_item_max")]
        unity_ad_reward_consumable_item_max,

        [System.ComponentModel.Description("unity_ad_reward_last_boom_max")]
        unity_ad_reward_last_boom_max,

        [System.ComponentModel.Description("coupon_enable")]
        coupon_enable,

        [System.ComponentModel.Description("tapjoy_offerwall")]
        tapjoy_offerwall

    }

    /// <summary>
    /// None = 0 is the default, then IAP = 1 and Star = 2.
    /// </summary>
    public enum PriceType
    {
        None,
        IAP,
        Star,
    }

    public enum Enable_Key
    {
        /// <summary>
        /// Two more preference keys whose Description text equals the member names.
        /// </summary>
        [System.ComponentModel.Description("Push_Notification")]
        Push_Notification,

        [System.ComponentModel.Description("Notice_DontShow_IDs")]
        Notice_DontShow_IDs,
    }

    // 기본 애니메이션 수행시간
    public static readonly float Default_Animation_Time = 0.125f;

    // 기본 창이 제 위치에서 Out된 위치
    public static readonly float Default_ScreenOut_PosY = 1500f;

    // 기본 하트 충전 시간 (초 단위)
    public static readonly float Default_Heart_Restore_Sec = 1800f;

    // 기본 하트 획득시 추가되는 값
    public static readonly int Default_Heart_MaxCount = 5;

    // 동적 생성 캐릭터 기본 스케일
    public static readonly Vector3 Default_SpriteScale = new Vector3(100, 100, 1);

    // 라이브러리 컨텐츠 풀 사이즈
    public static readonly int  Library_Contents_Pool_Count = 120;
}
