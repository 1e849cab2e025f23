// The game-data layer against the shipped files: the settings that DataBox.Load_Data reads, the
// SQLite database (local copy and contents bundle) read through DBManager and DB, and the values
// kept by key (DataBox prefs) and in files with BinaryFormatter.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.CompilerServices;
using Petito_Share.ClientServerPacket.ShareFormat;
using UnityEngine;
using Xunit;
using static Petito_Share.Petito_Enum;

namespace MiveVel.Tests;

[Collection("Engine")]
public class DataTests : IDisposable
{
    static readonly string Repo = Path.GetFullPath(Path.Combine(ThisFile(), "..", "..", ".."));
    static readonly string ServerFolder = Path.Combine(Repo, "stubs", "GameServer");
    readonly string persistent = Path.Combine(Path.GetTempPath(), "mivevel-data-" + Guid.NewGuid().ToString("N"));

    static string ThisFile([CallerFilePath] string path = "") => path;

    public DataTests()
    {
        Host.Reset();
        Host.AssetsRoot = Path.Combine(Repo, "005_MiveVel", "Assets");
        Host.PersistentDataPath = persistent;
        DataBox.Load_Data();
    }

    public void Dispose()
    {
        Host.Reset();
        try { Directory.Delete(persistent, true); } catch (IOException) { }
    }

    static void LoadLocalDb()
    {
        bool? ok = null;
        DBManager.Instance.Load_DB_Local((success, msg) => ok = success);
        Assert.True(Host.RunUntil(() => ok != null, 100));
        Assert.True(ok);
    }

    // ---- settings ----

    [Fact]
    public void Load_Data_reads_the_shipped_settings()
    {
        var data = DataBox.DEV_DATA;
        Assert.True(data.Enable_ServerConnect);
        Assert.True(data.Enable_TestMode);
        Assert.True(data.SERVER_WAIT_LIMIT > 0);
        var game = new Uri(data.SERVER_Game_Test);
        var resource = new Uri(data.SERVER_Resource_Test);
        Assert.Equal("127.0.0.1", game.Host);
        Assert.Equal("127.0.0.1", resource.Host);
        Assert.Equal(game.Port, resource.Port);
        // the stand-in server listens on the same port and serves the contents bundle
        Assert.Contains($"\"Port\": {game.Port},", File.ReadAllText(Path.Combine(ServerFolder, "settings.json")));
        Assert.True(File.Exists(Path.Combine(Application.streamingAssetsPath, data.DB_NAME)));
        Assert.True(File.Exists(Path.Combine(ServerFolder, "www", "_any", "contents", "_any", data.DB_ASSET_NAME, data.DB_NAME)));
    }

    // ---- the database ----

    [Fact]
    public void The_local_database_then_the_contents_bundle_load()
    {
        LoadLocalDb();
        Assert.Equal("Yes", DB.Get_DBText(1));

        // the bundle as the downloader leaves it: <persistent>/<Language>/<DB_ASSET_NAME>, a zip of the server's folder
        PlayerPrefs.SetString(Const.User_Key.Language.GetDescription(), "English");
        var bundle = Path.Combine(persistent, "English", DataBox.DEV_DATA.DB_ASSET_NAME);
        Directory.CreateDirectory(Path.GetDirectoryName(bundle));
        ZipFile.CreateFromDirectory(Path.Combine(ServerFolder, "www", "_any", "contents", "_any", DataBox.DEV_DATA.DB_ASSET_NAME), bundle);
        bool? ok = null;
        DB.Initialize(success => ok = success);
        Assert.True(Host.RunUntil(() => ok != null, 100));

        Assert.True(ok);
        Assert.Equal(1, DB.Get_Version_int(Const.Version_Key.Contents.GetDescription()));
        Assert.Equal("1.0.0", DB.Get_Version_string(Const.Version_Key.Contents.GetDescription()));
    }

    [Fact]
    public void Every_column_the_client_reads_is_in_the_database()
    {
        LoadLocalDb();
        var read = new Dictionary<string, string>
        {
            ["Text"] = "uid text", ["Setting"] = "id value", ["Version"] = "id code version",
            ["NameFilter"] = "nick_name nick_search_type", ["loading_tip"] = "text image_name", ["db_tip"] = "text",
            ["Character_List"] = "uid name species icon_name_select icon_name_deselect sd_name sd_bundlename spine idle_animation information_voice information_illust unlock_chapter_id unlock_story_id price_type price price_display shop_uid reward_sub_chapter_id reward_add_turn character_enable",
            ["Character_Scripts"] = "uid character_uid title text asset_name animation unlock_chapter_id unlock_story_id",
            ["SD_Character"] = "uid character_uid asset_name assetbundle_name sub_name info text asset_voice_name unlock_stage unlock_chapter_id unlock_story_id free",
            ["StorySet"] = "chapter_id title unlock_chapter_id unlock_story_id unlock_price",
            ["Story_Main"] = "chapter_id story_id subtitle cost delay_interval contents_type dialogue_group dialogue_key illust",
            ["Story_Sub"] = "chapter_id story_id subtitle cost delay_interval contents_type dialogue_group dialogue_key illust",
            ["Story_Dialogue"] = "dialogue_group dialogue_key type name text characters highlights positions fxs voice sound background bgm vfx bgfx goto",
            ["Illust_List"] = "uid file_path painting_name painter_name",
            ["Shop"] = "uid category name info file_name rep_file_name price price_display count price_type sorting_value reward_item sale",
            ["Shop_InAppProducts"] = "uid shop_product_uid iap_id product_type",
            ["Shop_TimeLimit"] = "shop_uid stage time_interval type",
            ["Item_Info"] = "reward_type item_type name icon_name", ["Stage_Reward"] = "stage item_id",
            ["Quest_Group"] = "chapter_id title descript game_service_id reward_item",
            ["Quest_Item"] = "uid chapter_id type descript complete_value reward_item",
            ["Help"] = "help_key title item", ["Tutorial_Script"] = "uid scene saveid speaker name text voice",
            ["Opening_Script"] = "group_id name text voice sound bgm", ["staff_roll"] = "data_type value",
        };
        foreach (var (table, columns) in read)
        {
            var query = DBManager.Instance.GET_data("select * from " + table);
            Assert.True(query.Step(), table + " has no rows");
            foreach (var column in columns.Split(' '))
                query.GetString(column);
            query.Release();
        }
    }

    [Fact]
    public void Texts_settings_and_the_name_filter()
    {
        LoadLocalDb();
        Assert.Equal("Opens with chapter 1, story 2", string.Format(DB.Get_DBText(132), 1, 2));
        Assert.Equal(string.Empty, DB.Get_DBText(99999));
        // every setting the client asks for is there
        foreach (Const.GameSetting_Key key in Enum.GetValues(typeof(Const.GameSetting_Key)))
            Assert.NotNull(DB.Get_DBSetting(key.GetDescription()));
        foreach (var id in new[] { "url_coupon", "moregame_aos", "moregame_ios", "gameover_count_for_sale" })
            Assert.NotNull(DB.Get_DBSetting(id));
        Assert.Null(DB.Get_DBSetting("no_such_setting"));

        Assert.True(DBManager.Instance.GET_NicknameFilter("admin"));       // whole name
        Assert.False(DBManager.Instance.GET_NicknameFilter("adminx"));
        Assert.True(DBManager.Instance.GET_NicknameFilter("mybadword1"));  // contained
        Assert.False(DBManager.Instance.GET_NicknameFilter("Keeper"));
    }

    [Fact]
    public void Characters_and_their_scripts()
    {
        LoadLocalDb();
        Assert.Equal(new[] { "1", "2", "3" }, DB.Get_Character_List(true));
        Assert.Equal("Toto", DB.Get_Character_name("2"));
        Assert.Equal(new[] { "char_2_on", "char_2_off" }, DB.Get_Character_icon_name("2"));
        Assert.Equal((1, 2), (DB.Get_Character_unlockChapter("2"), DB.Get_Character_unlockStory("2")));
        Assert.Equal("sd_character.unity3d", DB.Get_Character_sd_bundlename("1"));
        Assert.Equal(new[] { "Nice one!", "Still awake?" }, DB.Get_Character_sd_data("1")["text"]);
        Assert.Equal(new[] { "mina_cheer", "mina_hello" }, DB.Get_Character_sd_data("1")["asset_voice_name"]);

        UserInfo.User_Voices = new List<int> { 2 };
        Assert.Equal(new[] { 1, 2 }, DB.Get_Character_Scripts("1", false).Keys);
        Assert.Equal(new[] { 2 }, DB.Get_Character_Scripts("1", true).Keys);
        Assert.Equal("mina_cheer", DB.Get_Character_Scripts("1", true)[2].voice);
        Assert.Equal("Hey, need anything from the shop?", DB.GetCharacterScript("3"));
        Assert.Equal("toto_hey", DB.Get_Character_voiceasset_name("3"));
        Assert.Equal("Hey", DB.GetVoiceName(3));

        Assert.Equal(4, DB.Get_All_SD_Count());
        Assert.Equal(new[] { "1", "2" }, DB.Get_SD_List("1").Select(sd => sd["uid"]));
        Assert.True(DB.Get_SD_Free(1));
        Assert.False(DB.Get_SD_Free(2));
        Assert.Equal("Toto", DB.Get_Reward_SDInfomation(3)["name"]);
    }

    [Fact]
    public void Chapters_stories_and_dialogue()
    {
        LoadLocalDb();
        Assert.Equal(new[] { 1, 2 }, DB.Get_ChapterIds(Story_Item_UI.Item_Type.Main));
        Assert.Equal(new[] { 1001 }, DB.Get_ChapterIds(Story_Item_UI.Item_Type.Sub));
        Assert.Equal(new[] { 2001, 2002 }, DB.Get_ChapterIds(Story_Item_UI.Item_Type.Character));
        Assert.Equal(30, DB.Get_ChapterInfo(1001).cost);
        Assert.Equal(3, DB.Get_StoryMaxId(1, true));
        Assert.Equal(2, DB.Get_StoryMaxId(1001, false));

        var stories = DB.Get_StoryInfos(Story_Item_UI.Item_Type.Main, 1);
        Assert.Equal(new[] { 1, 2, 3 }, stories.Select(s => s.story_id));
        Assert.Equal("The Quiet Library", stories[2].title);
        Assert.Equal(DB.Story_Info.Contents_Type.illust, stories[2].contents_type);
        var sub = DB.Get_StoryInfos(Story_Item_UI.Item_Type.Sub, 1001)[0];
        Assert.Equal((DB.Story_Info.Story_Type.sub, TimeSpan.FromMinutes(1)), (sub.story_type, sub.delay_interval));

        // the first story: two lines, then a question with two options that lead on
        var start = DB.Get_StoryDialogue(1, 1, true);
        var lines = DB.GetDialogueData(start["group"], start["key"]);
        Assert.Equal(new[] { DialogueData.Type.COMMENT, DialogueData.Type.COMMENT, DialogueData.Type.QUESTION, DialogueData.Type.OPTION, DialogueData.Type.OPTION },
            lines.Select(l => l.type));
        Assert.Equal((101, 2), (lines[3].goTo.group, lines[3].goTo.key));
        Assert.False(lines[1].goTo.valid);
        Assert.Equal(new[] { "sd_mina" }, lines[1].characters);
        Assert.Empty(lines[0].characters);
        var two = DB.GetDialogueData(102, 1)[1];
        Assert.Equal((4, 3), (two.charPositions[1].from, two.charPositions[1].to));
        Assert.Equal("shake", two.charFxs[1]);
        Assert.Equal(DialogueData.BgFx.FADEOUT, two.bgfx);

        Assert.Equal(1, DB.Get_StoryDialogue(1, 3, true)["illust"]);
        Assert.Equal(new[] { "ILLUST:1" }, DB.Get_StoryRewards(1, 3).Select(r => $"{r.StoryRewardType}:{r.OpenId}"));
        // SDs go to the server with the story; voices are only shown
        Assert.Equal(new[] { "SD_CHARACTER:2" }, DB.Get_StoryRewards(1, 2).Select(r => $"{r.StoryRewardType}:{r.OpenId}"));
        Assert.Equal(new[] { "SD_CHARACTER:2", "VOICE:2" }, DB.Get_StoryRewardInfos(1, 2).Select(r => $"{r.type}:{r.id}"));
    }

    [Fact]
    public void Opening_tutorial_help_illusts_and_quests()
    {
        LoadLocalDb();
        Assert.Equal(2, DB.Get_OpeningDatas(1).Count);
        Assert.Empty(DB.Get_OpeningDatas(3));
        Assert.Equal("Press Start to begin the stage.", DB.Get_TutorialDatas("Lobby", 2).Single().text);
        Assert.Equal(new[] { "How to play", "Hearts", "Stories" }, DB.Get_HelpTitles().Values);
        Assert.Equal(2, DB.Get_HelpDatas(1).Count);
        Assert.Equal("Illust/illust_2.png", DB.Get_Illust_Info(2)["file_path"]);
        Assert.Equal("Illust/illust_1.png", DB.Get_Illust_Filepath("1"));

        Assert.Equal(new[] { 1, 2 }, DB.Get_QuestGroups().Select(g => g.chapter_id));
        Assert.Equal(RewardTypes.CASH, DB.Get_QuestGroups()[0].reward_item[0].RewardType);
        Assert.Equal(3, DB.Get_QuestItems(1).Count);
        Assert.Equal(Const.QuestType.StoryOpen, DB.Get_QuestItems(1)[1].type);
        Assert.Equal(3, DB.Get_QuestAllItems(1).Count);
        Assert.Equal(5, DB.Get_QuestAllItems(2).Count);
    }

    [Fact]
    public void Shop_items_and_rewards()
    {
        LoadLocalDb();
        var items = DB.Get_ShopDatas().FindAll(x => x.Shop_type == Const.ShopType.Item);
        Assert.Equal(new[] { 3, 4, 5 }, items.Select(x => x.uid));
        Assert.Equal(Const.PriceType.IAP, DB.Get_ShopData(11).Price_type);
        Assert.Equal("Line bomb x3", DB.Get_ShopItemName(3));
        Assert.Equal((int)Const.ShopType.Package, DB.Get_ShopItemType(14));
        // scroll position of an item's first shop entry: top, middle, bottom; unknown at the top
        Assert.Equal(new[] { 1f, 0.5f, 0f, 1f }, new[] { 1, 2, 3, 5 }.Select(DB.Get_ItemShopIndex));

        Assert.Equal("Area bomb", DB.Get_ItemName(RewardTypes.CONSUMABLE_ITEM, 2));
        Assert.Equal("icon_heart", DB.Get_ItemIconName(RewardTypes.HEART, 0));
        Assert.Equal("icon_char", DB.Get_ItemIconName(RewardTypes.MAIN_CHARACTER, 3)); // any item type
        Assert.Equal(2, DB.Get_PuzzleStageReward(2));
        Assert.Equal(0, DB.Get_PuzzleStageReward(99));

        var rewards = DB.StringToRewardItem("heart(5),consumableitem(2,3),star(100),main_character(3)");
        Assert.Equal(new[] { "HEART/0/5", "CONSUMABLE_ITEM/2/3", "CASH/0/100", "MAIN_CHARACTER/3/1" },
            rewards.Select(r => $"{r.RewardType}/{r.ItemType}/{r.ItemCount}"));
        Assert.Equal(RewardTypes.CONSUMABLE_ITEM, DB.StringToRewardItem_Parse(DB.Get_ShopData(3).reward).RewardType);
        Assert.Equal(RewardTypes.NONE, DB.StringToRewardItem_Parse("unknown(1)").RewardType);
        Assert.Empty(DB.StringToRewardItem(""));
    }

    // ---- values kept by key and in files ----

    [Fact]
    public void Prefs_are_written_and_read_back_by_key()
    {
        DataBox.SaveLocal_Prefs<string>("data-test-s", "hello");
        DataBox.SaveLocal_Prefs<long>("data-test-l", 1234567890123L);
        DataBox.SaveLocal_Prefs<bool>("data-test-b", true);
        Host.PersistentDataPath = persistent; // PlayerPrefs read again from its file

        Assert.Equal("hello", DataBox.LoadLocal_Prefs<string>("data-test-s"));
        Assert.Equal(1234567890123L, DataBox.LoadLocal_Prefs<long>("data-test-l"));
        Assert.True(DataBox.LoadLocal_Prefs<bool>("data-test-b"));
        Assert.True(DataBox.IsExist_Key("data-test-s"));

        DataBox.DeleteLocal_Prefs("data-test-s");
        Assert.False(DataBox.IsExist_Key("data-test-s"));
        Assert.Null(DataBox.LoadLocal_Prefs<string>("data-test-s"));
        Assert.Equal(0, DataBox.LoadLocal_Prefs<int>("data-test-none"));
    }

    [Fact]
    public void A_saved_json_file_is_read_back_and_deleted()
    {
        var path = Path.Combine(persistent, "save", "SavePuzzle.cfg");
        SmallFeature_Extensions.SaveJson_string(DataBox.DEV_DATA, path, true);

        var read = JsonUtility.FromJson<DataBox.PROJECT_DEV_DATA>(SmallFeature_Extensions.ReadJson_string(path));
        Assert.Equal(DataBox.DEV_DATA.DB_NAME, read.DB_NAME);

        _BinaryFormatter.DeleteFile(path);
        Assert.Null(SmallFeature_Extensions.ReadJson_string(path));
    }
}
