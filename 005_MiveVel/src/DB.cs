/*
 * Game data read from the SQLite database that DBManager holds: texts, settings, versions,
 * characters and their SDs and scripts, stories and their dialogue, illusts, shop items, quests,
 * help, tutorial and opening scripts. Each lookup reads its table row by row and picks the rows
 * in code, so no looked-up value is written into SQL text. Initialize reloads the database from
 * the contents asset bundle.
 */
using System;
using System.Collections.Generic;
using Petito_Share.ClientServerPacket.ShareFormat;
using UnityEngine;
using static Petito_Share.Petito_Enum;

/// <summary>
/// Each public lookup scans whole tables through Rows on every call, so helpers that call other
/// lookups, such as Get_Reward_SDInfomation, Get_StoryInfos and Get_ItemShopIndex, scan more than
/// one table per call.
/// </summary>
public static class DB
{
    // 서버 설정으로 정해지는 값들 (VersionChecker)
    public static bool Is_iOS_Review = false;
    public static bool ShowNaverPlug = false;
    /// <summary>
    /// Starts empty. A language with no entry makes the indexer throw KeyNotFoundException, so
    /// readers use ContainsKey or TryGetValue for languages that may be missing.
    /// </summary>
    public static Dictionary<SystemLanguage, bool> LanguageMenu = new Dictionary<SystemLanguage, bool>();

    #region Records
    /// <summary>
    /// One StorySet row as Get_ChapterInfo fills it. cost comes from the unlock_price column, and
    /// the two unlock ids are copied from unlock_chapter_id and unlock_story_id.
    /// </summary>
    public class Chapter_Info
    {
        public int chapter_id;
        public string title;
        public int cost;
        public int unlock_chapter_id;
        public int unlock_story_id;
    }

    public class Story_Info
    {
        /// <summary>
        /// story_type is not read from the table. Get_StoryInfos sets main for Item_Type.Main and
        /// sub for every other type.
        /// </summary>
        public enum Story_Type { main, sub }
        /// <summary>
        /// These names must match the contents_type column text exactly, because Get_StoryInfos
        /// maps the text with Enum.Parse.
        /// </summary>
        public enum Contents_Type { story, illust }

        public Story_Type story_type;
        public Contents_Type contents_type;
        public int chapter_id;
        public int story_id;
        public string title;
        public string subtitle;
        public int cost;
        /// <summary>
        /// Parsed with TimeSpan.Parse, so the column needs text such as 01:30:00 (one hour thirty
        /// minutes). Text in any other format throws.
        /// </summary>
        public TimeSpan delay_interval;
    }

    /// <summary>
    /// One Quest_Group row. reward_item is the parsed list from the row's reward string; see
    /// StringToRewardItem.
    /// </summary>
    public class QuestGruop
    {
        public int chapter_id;
        public string title;
        public string descript;
        public string game_service_id;
        public List<RewardItem> reward_item;
    }

    public class QuestItem
    {
        public int uid;
        public int chapter_id;
        /// <summary>
        /// Cast from the integer type column. complete_value below is kept as raw text.
        /// </summary>
        public Const.QuestType type;
        public string descript;
        public string complete_value;
        public List<RewardItem> reward_item;
    }

    public class Help_Item
    {
        public string title;
        public string item;
    }

    public class Voice_Item
    {
        public int uid;
        public string title;
        public string text;
        /// <summary>
        /// Holds the asset_name column of Character_Scripts.
        /// </summary>
        public string voice;
        public string animation;
    }
    #endregion

    // 테이블의 모든 행 (조건은 코드에서 비교)
    static IEnumerable<SQLiteQuery> Rows(string table)
    {
        // As an iterator, this method does nothing until the caller's foreach starts, and the
        // query is created on the first MoveNext.
        SQLiteQuery qr = DBManager.Instance.GET_data("select * from " + table);
        try
        {
            // The same query object is yielded for every row, so callers read the columns they
            // need before the loop moves on. SD_Row and Shop_Row copy a row for this reason.
            while (qr.Step())
                yield return qr;
        }
        finally
        {
            // This finally runs both when the table is exhausted and when a caller leaves its
            // foreach early by return or break, because foreach disposes the iterator. That is why
            // the lookups can return from inside the loop and the query is still released.
            qr.Release();
        }
    }

    static List<string> Split_List(string value)
    {
        // Empty text and a lone "-" both give no entries. Otherwise '/' separates the items: "a/b"
        // gives [a, b], and "a//b" keeps an empty middle item.
        if (string.IsNullOrEmpty(value) || value == "-")
            return new List<string>();
        return new List<string>(value.Split('/'));
    }

    #region Initialize
    public static void Initialize(Action<bool> action)
    {
        // Completion arrives through this callback. A failure is logged first, and the caller's
        // action gets the same success flag in both cases.
        DBManager.Instance.Load_DB_Update((IsSuccess, msg) =>
        {
            if (!IsSuccess)
                Debug.Log("DB.Initialize : " + msg);
            action(IsSuccess);
        });
    }
    #endregion

    #region Text, Setting, Version
    public static string Get_DBText(int uid)
    {
        return Get_DBText(uid, "Text");
    }

    /// <summary>
    /// Works on any table that has uid and text columns, and the first matching row wins. A missing
    /// uid is logged and returns an empty string, not null.
    /// </summary>
    public static string Get_DBText(int uid, string table_name)
    {
        foreach (var r in Rows(table_name))
        {
            if (r.GetInteger("uid") == uid)
                return r.GetString("text");
        }
        Debug.Log("DB.Get_DBText : not found " + table_name + " " + uid);
        return string.Empty;
    }

    /// <summary>
    /// Unlike Get_DBText, a missing id here returns null.
    /// </summary>
    public static string Get_DBSetting(string id)
    {
        foreach (var r in Rows("Setting"))
        {
            if (r.GetString("id") == id)
                return r.GetString("value");
        }
        Debug.Log("DB.Get_DBSetting : not found " + id);
        return null;
    }

    /// <summary>
    /// Reads the integer code column of the matching Version row, or 0 when the key is absent.
    /// </summary>
    public static int Get_Version_int(string key)
    {
        foreach (var r in Rows("Version"))
        {
            if (r.GetString("id") == key)
                return r.GetInteger("code");
        }
        return 0;
    }

    /// <summary>
    /// Reads the same Version row as Get_Version_int but takes its version text, or an empty string
    /// when the key is absent.
    /// </summary>
    public static string Get_Version_string(string key)
    {
        foreach (var r in Rows("Version"))
        {
            if (r.GetString("id") == key)
                return r.GetString("version");
        }
        return string.Empty;
    }
    #endregion

    #region Character
    /// <summary>
    /// Compares uid as text, so id must match the stored text exactly. For a missing character,
    /// every field comes back as an empty string.
    /// </summary>
    static string Character_Value(string id, string field)
    {
        foreach (var r in Rows("Character_List"))
        {
            if (r.GetString("uid") == id)
                return r.GetString(field);
        }
        return string.Empty;
    }

    public static List<string> Get_Character_List(bool IsEnable)
    {
        var list = new List<string>();
        foreach (var r in Rows("Character_List"))
        {
            // With IsEnable false every row is listed. With IsEnable true only rows whose
            // character_enable is above 0 are listed. Either way the rows stay in table order.
            if (!IsEnable || r.GetInteger("character_enable") > 0)
                list.Add(r.GetString("uid"));
        }
        return list;
    }

    public static string Get_Character_name(string id) { return Character_Value(id, "name"); }
    public static string Get_Character_species(string id) { return Character_Value(id, "species"); }
    public static string Get_Character_sd_name(string id) { return Character_Value(id, "sd_name"); }
    public static string Get_Character_sd_bundlename(string id) { return Character_Value(id, "sd_bundlename"); }
    public static string Get_Character_spine_name(string id) { return Character_Value(id, "spine"); }

    // [0] 선택, [1] 비선택 아이콘
    public static string[] Get_Character_icon_name(string id)
    {
        // Runs two separate scans of Character_List, one for each icon.
        return new string[] { Character_Value(id, "icon_name_select"), Character_Value(id, "icon_name_deselect") };
    }

    public static int Get_Character_unlockChapter(string id)
    {
        int value;
        // TryParse leaves 0 when the field is empty or not a number, so a missing character reads
        // as chapter 0.
        int.TryParse(Character_Value(id, "unlock_chapter_id"), out value);
        return value;
    }

    public static int Get_Character_unlockStory(string id)
    {
        int value;
        int.TryParse(Character_Value(id, "unlock_story_id"), out value);
        return value;
    }

    // 캐릭터 SD 들의 대사와 음성 ("text", "asset_voice_name"), 같은 순서
    public static Dictionary<string, List<string>> Get_Character_sd_data(string id)
    {
        // The two lists stay index-aligned: entry i of "text" and entry i of "asset_voice_name"
        // come from the same SD_Character row, in table order.
        var data = new Dictionary<string, List<string>> { { "text", new List<string>() }, { "asset_voice_name", new List<string>() } };
        foreach (var sd in Get_SD_List(id))
        {
            data["text"].Add(sd["text"]);
            data["asset_voice_name"].Add(sd["asset_voice_name"]);
        }
        return data;
    }

    // 캐릭터 대사 (uid 순), OnlyUnlocked 이면 유저가 가진 음성만
    public static Dictionary<int, Voice_Item> Get_Character_Scripts(string id, bool OnlyUnlocked)
    {
        var scripts = new Dictionary<int, Voice_Item>();
        foreach (var r in Rows("Character_Scripts"))
        {
            if (r.GetString("character_uid") != id)
                continue;
            int uid = r.GetInteger("uid");
            // If OnlyUnlocked is set while UserInfo.User_Voices is null, every row is skipped and
            // the result is empty.
            if (OnlyUnlocked && (UserInfo.User_Voices == null || !UserInfo.User_Voices.Contains(uid)))
                continue;
            // Assigning by indexer means a repeated uid keeps the later row rather than throwing,
            // as Add would.
            scripts[uid] = new Voice_Item
            {
                uid = uid,
                title = r.GetString("title"),
                text = r.GetString("text"),
                voice = r.GetString("asset_name"),
                animation = r.GetString("animation"),
            };
        }
        return scripts;
    }

    static string Script_Value(string voice_id, string field)
    {
        foreach (var r in Rows("Character_Scripts"))
        {
            // Compares uid as text, so GetVoiceName converts its int with ToString before looking
            // up.
            if (r.GetString("uid") == voice_id)
                return r.GetString(field);
        }
        return string.Empty;
    }

    public static string GetCharacterScript(string voice_id) { return Script_Value(voice_id, "text"); }
    public static string Get_Character_voiceasset_name(string voice_id) { return Script_Value(voice_id, "asset_name"); }
    public static string GetVoiceName(int voice_id) { return Script_Value(voice_id.ToString(), "title"); }
    #endregion

    #region SD
    static Dictionary<string, string> SD_Row(SQLiteQuery r)
    {
        // Copies the eight columns as strings, uid included, so the dictionary stays valid after
        // the query moves on.
        return new Dictionary<string, string>
        {
            { "uid", r.GetString("uid") },
            { "character_uid", r.GetString("character_uid") },
            { "asset_name", r.GetString("asset_name") },
            { "assetbundle_name", r.GetString("assetbundle_name") },
            { "sub_name", r.GetString("sub_name") },
            { "info", r.GetString("info") },
            { "text", r.GetString("text") },
            { "asset_voice_name", r.GetString("asset_voice_name") },
        };
    }

    public static List<Dictionary<string, string>> Get_SD_List(string id)
    {
        var list = new List<Dictionary<string, string>>();
        foreach (var r in Rows("SD_Character"))
        {
            if (r.GetString("character_uid") == id)
                list.Add(SD_Row(r));
        }
        return list;
    }

    public static int Get_All_SD_Count()
    {
        int count = 0;
        // Counts by stepping through every row without reading any column.
        foreach (var r in Rows("SD_Character"))
            count++;
        return count;
    }

    public static bool Get_SD_Free(int uid)
    {
        foreach (var r in Rows("SD_Character"))
        {
            if (r.GetInteger("uid") == uid)
                return r.GetInteger("free") > 0;
        }
        return false;
    }

    // 보상 SD 정보 (캐릭터 이름 포함)
    public static Dictionary<string, string> Get_Reward_SDInfomation(int uid)
    {
        Dictionary<string, string> sd = null;
        foreach (var r in Rows("SD_Character"))
        {
            if (r.GetInteger("uid") == uid)
            {
                sd = SD_Row(r);
                // Breaking out here releases the SD_Character query before the Get_Character_name
                // call below starts its Character_List scan.
                break;
            }
        }
        if (sd == null)
            return null;
        // Adds a ninth key, "name", resolved from the row's character_uid. A missing SD uid
        // returns null just above.
        sd["name"] = Get_Character_name(sd["character_uid"]);
        return sd;
    }
    #endregion

    #region Story
    public static List<int> Get_ChapterIds(Story_Item_UI.Item_Type type)
    {
        var list = new List<int>();
        foreach (var r in Rows("StorySet"))
        {
            int id = r.GetInteger("chapter_id");
            // Chapter ids are split into ranges: Main is up to 1000, Sub is 1001 to 2000, and
            // Character is above 2000. For example, 1500 counts only for Sub. Any other type
            // matches nothing.
            bool match = type == Story_Item_UI.Item_Type.Main ? id <= 1000
                : type == Story_Item_UI.Item_Type.Sub ? id > 1000 && id <= 2000
                : type == Story_Item_UI.Item_Type.Character && id > 2000;
            if (match)
                list.Add(id);
        }
        // Sorted ascending. A chapter id that appears in more than one StorySet row is listed once
        // for each row.
        list.Sort();
        return list;
    }

    public static Chapter_Info Get_ChapterInfo(int chapter_id)
    {
        foreach (var r in Rows("StorySet"))
        {
            if (r.GetInteger("chapter_id") != chapter_id)
                continue;
            return new Chapter_Info
            {
                chapter_id = chapter_id,
                title = r.GetString("title"),
                cost = r.GetInteger("unlock_price"),
                unlock_chapter_id = r.GetInteger("unlock_chapter_id"),
                unlock_story_id = r.GetInteger("unlock_story_id"),
            };
        }
        return null;
    }

    public static List<Story_Info> Get_StoryInfos(Story_Item_UI.Item_Type type, int chapter_id)
    {
        // Looked up once before the scan. Its title is copied into every Story_Info, or an empty
        // string is used when the chapter is missing.
        var chapter = Get_ChapterInfo(chapter_id);
        var list = new List<Story_Info>();
        // Only Main reads Story_Main. Sub and Character both read Story_Sub.
        foreach (var r in Rows(type == Story_Item_UI.Item_Type.Main ? "Story_Main" : "Story_Sub"))
        {
            if (r.GetInteger("chapter_id") != chapter_id)
                continue;
            list.Add(new Story_Info
            {
                story_type = type == Story_Item_UI.Item_Type.Main ? Story_Info.Story_Type.main : Story_Info.Story_Type.sub,
                contents_type = (Story_Info.Contents_Type)Enum.Parse(typeof(Story_Info.Contents_Type), r.GetString("contents_type")),
                chapter_id = chapter_id,
                story_id = r.GetInteger("story_id"),
                title = chapter != null ? chapter.title : string.Empty,
                subtitle = r.GetString("subtitle"),
                cost = r.GetInteger("cost"),
                delay_interval = TimeSpan.Parse(r.GetString("delay_interval")),
            });
        }
        // Sorted by story_id ascending, whatever the row order in the table.
        list.Sort((a, b) => a.story_id.CompareTo(b.story_id));
        return list;
    }

    public static int Get_StoryMaxId(int chapterId, bool isMain)
    {
        int max = 0;
        foreach (var r in Rows(isMain ? "Story_Main" : "Story_Sub"))
        {
            if (r.GetInteger("chapter_id") == chapterId)
                max = Math.Max(max, r.GetInteger("story_id"));
        }
        // Returns 0 when the chapter has no stories in that table.
        return max;
    }

    // 대화 시작 위치 ("group", "key") 와 일러스트 ("illust")
    public static Dictionary<string, int> Get_StoryDialogue(int chapter_id, int story_id, bool isMain)
    {
        // All three values stay 0 when no row matches. When several rows match, the break keeps
        // the first one.
        var browse = new Dictionary<string, int> { { "group", 0 }, { "key", 0 }, { "illust", 0 } };
        foreach (var r in Rows(isMain ? "Story_Main" : "Story_Sub"))
        {
            if (r.GetInteger("chapter_id") == chapter_id && r.GetInteger("story_id") == story_id)
            {
                browse["group"] = r.GetInteger("dialogue_group");
                browse["key"] = r.GetInteger("dialogue_key");
                browse["illust"] = r.GetInteger("illust");
                break;
            }
        }
        return browse;
    }

    public static List<DialogueData> GetDialogueData(int group, int key)
    {
        var list = new List<DialogueData>();
        foreach (var r in Rows("Story_Dialogue"))
        {
            // A row needs both a matching group and a matching key. Matching rows stay in table
            // order, which is the order the dialogue plays.
            if (r.GetInteger("dialogue_group") != group || r.GetInteger("dialogue_key") != key)
                continue;
            var data = new DialogueData();
            // Enum.Parse is case-sensitive and throws ArgumentException for a type name that
            // DialogueData.Type does not have. The same holds for bgfx below.
            data.type = (DialogueData.Type)Enum.Parse(typeof(DialogueData.Type), r.GetString("type"));
            data.goTo = new DialogueData.Goto(r.GetString("goto"));
            data.name = r.GetString("name");
            data.text = r.GetString("text");
            // Because these go through Split_List, a "-" gives empty lists. charFxs below splits
            // directly instead, so it keeps one entry for each character.
            data.characters = Split_List(r.GetString("characters"));
            data.charHighlights = Split_List(r.GetString("highlights"));
            // ConvertAll builds one Position from each '/'-separated entry.
            data.charPositions = Split_List(r.GetString("positions")).ConvertAll(x => new DialogueData.Position(x));
            data.charFxs = new List<string>(r.GetString("fxs").Split('/'));   // one a character, "-" = none (Cutin.SetFx)
            data.voice = r.GetString("voice");
            data.sound = r.GetString("sound");
            data.background = r.GetString("background");
            data.bgm = r.GetString("bgm");
            data.vfx = r.GetString("vfx");
            data.bgfx = (DialogueData.BgFx)Enum.Parse(typeof(DialogueData.BgFx), r.GetString("bgfx"));
            list.Add(data);
        }
        return list;
    }

    // 이야기를 열 때 받는 보상 (일러스트, SD)
    public static List<StoryReward> Get_StoryRewards(int chapter_id, int story_id)
    {
        var list = new List<StoryReward>();
        foreach (var info in Get_StoryRewardInfos(chapter_id, story_id))
        {
            // Only ILLUST and SD_CHARACTER entries are turned into StoryReward. VOICE entries from
            // Get_StoryRewardInfos are dropped here.
            if (info.type == StoryRewardInfo.Type.ILLUST)
                list.Add(new StoryReward { StoryRewardType = StoryRewardTypes.ILLUST, OpenId = info.id });
            else if (info.type == StoryRewardInfo.Type.SD_CHARACTER)
                list.Add(new StoryReward { StoryRewardType = StoryRewardTypes.SD_CHARACTER, OpenId = info.id });
        }
        return list;
    }

    // 이야기를 열 때 받는 보상 (일러스트, SD, 음성)
    public static List<StoryRewardInfo> Get_StoryRewardInfos(int chapter_id, int story_id)
    {
        var list = new List<StoryRewardInfo>();
        // chapter_id up to 1000 reads Story_Main, the same range as Main in Get_ChapterIds. An
        // illust of 0, which is also the default when no story row matches, adds nothing.
        int illust = Get_StoryDialogue(chapter_id, story_id, chapter_id <= 1000)["illust"];
        if (illust > 0)
            list.Add(new StoryRewardInfo { type = StoryRewardInfo.Type.ILLUST, id = illust });
        // The result order is the illust first, then SD rows, then voice scripts, each in table
        // order. For example, chapter 3 story 2 with illust 7, one SD row 12 and no scripts gives
        // [ILLUST 7, SD_CHARACTER 12].
        foreach (var r in Rows("SD_Character"))
        {
            if (r.GetInteger("unlock_chapter_id") == chapter_id && r.GetInteger("unlock_story_id") == story_id)
                list.Add(new StoryRewardInfo { type = StoryRewardInfo.Type.SD_CHARACTER, id = r.GetInteger("uid") });
        }
        foreach (var r in Rows("Character_Scripts"))
        {
            if (r.GetInteger("unlock_chapter_id") == chapter_id && r.GetInteger("unlock_story_id") == story_id)
                list.Add(new StoryRewardInfo { type = StoryRewardInfo.Type.VOICE, id = r.GetInteger("uid") });
        }
        return list;
    }

    public static List<OpeningData> Get_OpeningDatas(int index)
    {
        var list = new List<OpeningData>();
        foreach (var r in Rows("Opening_Script"))
        {
            // Keeps every row of the group in table order, which forms the opening sequence.
            if (r.GetInteger("group_id") != index)
                continue;
            list.Add(new OpeningData
            {
                name = r.GetString("name"),
                text = r.GetString("text"),
                voice = r.GetString("voice"),
                sound = r.GetString("sound"),
                bgm = r.GetString("bgm"),
            });
        }
        return list;
    }

    public static List<TutorialData> Get_TutorialDatas(string scene, int uid)
    {
        var list = new List<TutorialData>();
        foreach (var r in Rows("Tutorial_Script"))
        {
            // A row needs both a matching scene and a matching uid. Several rows for the same pair
            // make up the tutorial lines in table order.
            if (r.GetString("scene") != scene || r.GetInteger("uid") != uid)
                continue;
            list.Add(new TutorialData
            {
                speaker = r.GetString("speaker"),
                name = r.GetString("name"),
                text = r.GetString("text"),
                voice = r.GetString("voice"),
            });
        }
        return list;
    }
    #endregion

    #region Illust
    public static Dictionary<string, string> Get_Illust_Info(int uid)
    {
        foreach (var r in Rows("Illust_List"))
        {
            if (r.GetInteger("uid") != uid)
                continue;
            // Every value is copied as a string. A missing uid returns null below.
            return new Dictionary<string, string>
            {
                { "uid", r.GetString("uid") },
                { "file_path", r.GetString("file_path") },
                { "painting_name", r.GetString("painting_name") },
                { "painter_name", r.GetString("painter_name") },
            };
        }
        return null;
    }

    /// <summary>
    /// Unlike Get_Illust_Info, a missing uid here returns an empty string.
    /// </summary>
    public static string Get_Illust_Filepath(string uid)
    {
        foreach (var r in Rows("Illust_List"))
        {
            if (r.GetString("uid") == uid)
                return r.GetString("file_path");
        }
        return string.Empty;
    }
    #endregion

    #region Shop, Item, Reward
    static Shop_CL.Shop_data Shop_Row(SQLiteQuery r)
    {
        return new Shop_CL.Shop_data
        {
            uid = r.GetInteger("uid"),
            name = r.GetString("name"),
            info = r.GetString("info"),
            file_name = r.GetString("file_name"),
            rep_file_name = r.GetString("rep_file_name"),
            price = r.GetInteger("price"),
            price_display = r.GetString("price_display"),
            count = r.GetInteger("count"),
            Shop_type = (Const.ShopType)r.GetInteger("category"),
            Price_type = (Const.PriceType)r.GetInteger("price_type"),
            sorting_value = r.GetInteger("sorting_value"),
            reward = r.GetString("reward_item"),
            sale = r.GetInteger("sale") > 0,
        };
    }

    // 상점 상품 전체 (sorting_value 순)
    public static List<Shop_CL.Shop_data> Get_ShopDatas()
    {
        var list = new List<Shop_CL.Shop_data>();
        foreach (var r in Rows("Shop"))
            list.Add(Shop_Row(r));
        // For an equal sorting_value, uid breaks the tie, so the order does not depend on the row
        // order.
        list.Sort((a, b) => a.sorting_value != b.sorting_value ? a.sorting_value.CompareTo(b.sorting_value) : a.uid.CompareTo(b.uid));
        return list;
    }

    public static Shop_CL.Shop_data Get_ShopData(int uid)
    {
        foreach (var r in Rows("Shop"))
        {
            if (r.GetInteger("uid") == uid)
                return Shop_Row(r);
        }
        // A missing uid gives a fresh Shop_data, not null, so Get_ShopItemName and
        // Get_ShopItemType below read its default fields instead of throwing.
        return new Shop_CL.Shop_data();
    }

    public static string Get_ShopItemName(int uid) { return Get_ShopData(uid).name; }

    // Const.ShopType 값
    public static int Get_ShopItemType(int uid) { return (int)Get_ShopData(uid).Shop_type; }

    // 아이템 상점에서 그 아이템 상품의 스크롤 위치 (1 = 맨 위, 0 = 맨 아래)
    public static float Get_ItemShopIndex(int item_type)
    {
        var items = Get_ShopDatas().FindAll(x => x.Shop_type == Const.ShopType.Item);
        int index = items.FindIndex(x =>
        {
            // Only the first reward in the product's reward text is checked, because
            // StringToRewardItem_Parse stops at the first ')'.
            var reward = StringToRewardItem_Parse(x.reward);
            return reward.RewardType == RewardTypes.CONSUMABLE_ITEM && reward.ItemType == item_type;
        });
        // Both "not found" (-1) and the first product (0) give 1, as does a list with one product.
        // The Count check also keeps the division below from dividing by zero.
        if (index <= 0 || items.Count <= 1)
            return 1f;
        // Worked example with 5 products: index 2 gives 1 - 2/4 = 0.5, and the last index, 4,
        // gives 0.
        return 1f - (float)index / (items.Count - 1);
    }

    static string Item_Value(RewardTypes type, int item_type, string field)
    {
        string value = string.Empty;
        foreach (var r in Rows("Item_Info"))
        {
            if (r.GetInteger("reward_type") != (int)type)
                continue;
            // A row with an exact item_type returns at once. A row with item_type 0 for the same
            // reward type is held as a fallback, and the last such row wins. With neither, the
            // result is an empty string.
            if (r.GetInteger("item_type") == item_type)
                return r.GetString(field);
            if (r.GetInteger("item_type") == 0)
                value = r.GetString(field);
        }
        return value;
    }

    public static string Get_ItemName(RewardTypes type, int item_type) { return Item_Value(type, item_type, "name"); }
    public static string Get_ItemIconName(RewardTypes type, int item_type) { return Item_Value(type, item_type, "icon_name"); }

    // 스테이지 첫 클리어 보상 아이템 (없으면 0)
    public static int Get_PuzzleStageReward(int stage)
    {
        foreach (var r in Rows("Stage_Reward"))
        {
            if (r.GetInteger("stage") == stage)
                return r.GetInteger("item_id");
        }
        return 0;
    }

    // "heart(N),consumableitem(type,count),star(N),main_character(id)"
    public static List<RewardItem> StringToRewardItem(string contents)
    {
        var list = new List<RewardItem>();
        if (string.IsNullOrEmpty(contents))
            return list;
        // For example, "heart(5),consumableitem(3,2)" splits on ")," into "heart(5" and
        // "consumableitem(3,2)". The parse handles both, because it reads the values up to the
        // first ')' when there is one.
        foreach (string reward in contents.Split(new string[] { ")," }, StringSplitOptions.RemoveEmptyEntries))
        {
            list.Add(StringToRewardItem_Parse(reward));
        }
        return list;
    }

    // 보상 하나, "name(values)"
    public static RewardItem StringToRewardItem_Parse(string reward)
    {
        var item = new RewardItem();
        // Text without '(' gives a default RewardItem, and nothing is logged.
        if (string.IsNullOrEmpty(reward) || reward.IndexOf('(') < 0)
            return item;
        // Trim and ToLower let "Heart (5)" match the "heart" case.
        string name = reward.Substring(0, reward.IndexOf('(')).Trim().ToLower();
        // For "consumableitem(3,2)" the values are ["3", "2"].
        string[] values = reward.Substring(reward.IndexOf('(') + 1).Split(')')[0].Split(',');
        switch (name)
        {
            case "heart":
                item.RewardType = RewardTypes.HEART;
                // int.Parse throws on a value that is not a number. A consumableitem with only one
                // value throws at values[1].
                item.ItemCount = int.Parse(values[0]);
                break;
            case "consumableitem":
                item.RewardType = RewardTypes.CONSUMABLE_ITEM;
                item.ItemType = int.Parse(values[0]);
                item.ItemCount = int.Parse(values[1]);
                break;
            case "star":
                // A "star" reward is stored as RewardTypes.CASH.
                item.RewardType = RewardTypes.CASH;
                item.ItemCount = int.Parse(values[0]);
                break;
            case "key":
                item.RewardType = RewardTypes.KEY;
                item.ItemCount = int.Parse(values[0]);
                break;
            case "main_character":
                item.RewardType = RewardTypes.MAIN_CHARACTER;
                item.ItemType = int.Parse(values[0]);
                item.ItemCount = 1;
                break;
            default:
                // An unknown name is logged, and the default RewardItem is returned below.
                Debug.Log("DB.StringToRewardItem_Parse : unknown reward " + reward);
                break;
        }
        return item;
    }
    #endregion

    #region Quest
    public static List<QuestGruop> Get_QuestGroups()
    {
        var list = new List<QuestGruop>();
        foreach (var r in Rows("Quest_Group"))
        {
            list.Add(new QuestGruop
            {
                chapter_id = r.GetInteger("chapter_id"),
                title = r.GetString("title"),
                descript = r.GetString("descript"),
                game_service_id = r.GetString("game_service_id"),
                reward_item = StringToRewardItem(r.GetString("reward_item")),
            });
        }
        // Sorted by chapter_id ascending.
        list.Sort((a, b) => a.chapter_id.CompareTo(b.chapter_id));
        return list;
    }

    static List<QuestItem> Quest_Items(Func<int, bool> chapter_match)
    {
        var list = new List<QuestItem>();
        foreach (var r in Rows("Quest_Item"))
        {
            int chapter_id = r.GetInteger("chapter_id");
            // The predicate picks the chapter rule. Get_QuestItems asks for equality and
            // Get_QuestAllItems for "up to". The result is sorted by uid below either way.
            if (!chapter_match(chapter_id))
                continue;
            list.Add(new QuestItem
            {
                uid = r.GetInteger("uid"),
                chapter_id = chapter_id,
                type = (Const.QuestType)r.GetInteger("type"),
                descript = r.GetString("descript"),
                complete_value = r.GetString("complete_value"),
                reward_item = StringToRewardItem(r.GetString("reward_item")),
            });
        }
        list.Sort((a, b) => a.uid.CompareTo(b.uid));
        return list;
    }

    public static List<QuestItem> Get_QuestItems(int chapter_id)
    {
        return Quest_Items(x => x == chapter_id);
    }

    // 그 챕터까지 열린 퀘스트 전부
    public static List<QuestItem> Get_QuestAllItems(int chapter_id)
    {
        // For example, chapter_id 3 takes the quests of every chapter id from 3 down, including 0
        // and below.
        return Quest_Items(x => x <= chapter_id);
    }
    #endregion

    #region Help
    public static Dictionary<int, string> Get_HelpTitles()
    {
        var titles = new Dictionary<int, string>();
        foreach (var r in Rows("Help"))
        {
            int key = r.GetInteger("help_key");
            // The first title seen for each help_key is kept. Later rows with the same key are
            // skipped rather than throwing.
            if (!titles.ContainsKey(key))
                titles.Add(key, r.GetString("title"));
        }
        return titles;
    }

    public static List<Help_Item> Get_HelpDatas(int key)
    {
        var list = new List<Help_Item>();
        foreach (var r in Rows("Help"))
        {
            // Keeps every row of the key in table order, with each row's own title.
            if (r.GetInteger("help_key") == key)
                list.Add(new Help_Item { title = r.GetString("title"), item = r.GetString("item") });
        }
        return list;
    }
    #endregion
}
