// Mailbox, daily reward, quests and achievements, shop, rewarded ads, settings, options, notices / tutorial / opening,
// from the Player's start against the stand-in game server on loopback. Each test starts as a new user (the Player's
// new-user session) and reads what the job left on the screen, in PlayerPrefs and in the server's user record. Buttons
// are pressed through the wiring of the placeholders; a method the editor would wire to a button of a screen the
// placeholders don't wire is called as that button would.
using System;
using System.IO;
using System.Linq;
using GameServerStandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Petito_Share.Petito_Enum;
using Object = UnityEngine.Object;

[Collection("Engine")]
public class MenuJobsTests : GameTest
{
    public MenuJobsTests() : base("menu-jobs") { }

    static void Until(Func<bool> condition, string what, int frames = 900)
    {
        Assert.True(Host.RunUntil(condition, frames), what + "\n" + Host.Screen() + string.Join("\n", Host.Log.TakeLast(40)));
    }

    static bool Shows(string text) => Host.Screen().Contains(text);
    static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    /// <summary>A new user's first start (language, download, terms, guest account, title, opening) to the lobby.</summary>
    void FirstStartToLobby()
    {
        Game.NewUser(persistent, nick);
        Host.RunFrames(60);
    }

    /// <summary>From the title (after the load chain) into the lobby; no opening, it comes before the first lobby only.</summary>
    static void TitleToLobby()
    {
        Until(() => Host.Log.Contains("Launching_STATE.FINISH_LAUNCHING") && Host.Find("Btn_Start") != null, "title ready", 1500);
        Host.RunFrames(5);
        Find<Title_UI>().OnClick_Start();
        Until(() => Host.Find("Canvas_Opening") != null || Host.ActiveScene == "Scene_Lobby", "opening or lobby");
        Assert.Null(Host.Find("Canvas_Opening"));
        Until(() => Host.ActiveScene == "Scene_Lobby" && Host.Find("Canvas_Lobby") != null && LobbyManager_UI.Instance != null, "lobby");
        Host.RunFrames(60);
    }

    /// <summary>Option → back to title, then in again (the load chain reads the user again).</summary>
    void BackToTitleAndIn()
    {
        Host.Click("Button_Option");
        Until(() => Host.Find("Item_gototitle") != null, "options");
        Host.Log.Clear();
        Host.Click("Item_gototitle");
        Until(() => Host.ActiveScene == "Scene_Update", "title scene");
        TitleToLobby();
    }

    UserRecord Record() => Program.Api.Store.Find(UserInfo.User_KEY, UserInfo.User_UUID);

    void Change(Action<UserRecord> change)
    {
        lock (Program.Api.Store.Gate) change(Record());
    }

    void OkMessage(string text)
    {
        Until(() => Shows(text), "message: " + text, 200);
        Host.Click("Button_Ok");
        Host.RunFrames(10);
    }

    // ---------------------------------------------------------------- mailbox
    [Fact]
    public void Mailbox_lists_takes_mail_and_refuses_hearts_over_the_limit()
    {
        FirstStartToLobby();
        Assert.True(Host.Find("Image_iconNewMail") != null, "the new-mail badge is on");

        Host.Click("Button_Mail");
        Until(() => Shows("\"Welcome\"") && Shows("\"Unlimited hearts\""), "mail list");
        Assert.True(Shows("Line bombs to start"));
        Assert.True(Host.Find("Image_iconNewMail") == null, "seeing the mail clears the badge");

        // unlimited hearts while the hearts are full: refused by the client, the mail stays
        Host.Click("Item_parent/Item_origin/Btn_item");
        OkMessage("Your hearts are full.");
        Assert.Equal(3, Record().Mail.Count);

        // take the stars, then the line bombs
        Host.Click("Item_origin(Clone)/Btn_item");
        Until(() => UserInfo.Consumer_Star == 110, "stars from the mail");
        Until(() => Host.Find("Canvas_SplendidNotice") != null && !Shows("\"Welcome\""), "mail gone from the list");
        Host.Click("Item_origin(Clone)/Btn_item");
        Until(() => Record().Mail.Count == 1, "second mail taken");
        Assert.Equal(110, Record().Star);
        Assert.Equal(3 + 2, Record().ItemCount(ConsumableItemTypes.STRAIGHT_LINE));

        // a later page holds nothing
        Host.SetToggle("Panel_navigation/Item_navigation(Clone)", true);
        Until(() => Host.Find("Panel_NoMails") != null, "empty page");
    }

    // ---------------------------------------------------------------- daily reward
    [Fact]
    public void Daily_reward_comes_as_mail_once_a_day()
    {
        FirstStartToLobby();
        Assert.True(TimeItemInfo.DailyReward_Available_Timer <= DateTime.Now, "daily reward offered at launch");

        Host.Click("btn_DailyReard");
        Until(() => Shows("Heart") && Record().Mail.Count == 4, "today's reward in the mailbox");
        Assert.Equal(RewardTypes.HEART, Record().Mail.Last().Reward.RewardType);
        Assert.True(Host.Find("Image_iconNewMail") != null);
        Until(() => Host.Find("Canvas_DailyReward/Button_Skip").GetComponent<Button>().interactable, "skip comes at the clip's end");
        Game.Do("click Canvas_DailyReward/Button_Skip");
        Until(() => Host.Find("Canvas_DailyReward") == null, "the popup closes");

        // the same day the next offer is a day away when the game loads the user again, and a second take is refused
        BackToTitleAndIn();
        Assert.True(TimeItemInfo.DailyReward_Available_Timer > DateTime.Now.AddHours(23), "next reward tomorrow");
        Find<LobbyManager_UI>().OnClick_DailyReward();
        Until(() => Shows("Server error (2003)"), "second take refused");
        Assert.Equal(4, Record().Mail.Count);
    }

    // ---------------------------------------------------------------- quests and achievements
    [Fact]
    public void Quest_rewards_for_finished_missions_and_the_chapter()
    {
        FirstStartToLobby();
        Host.Click("Button_Quest");
        Until(() => Shows("Chapter 1 missions") && Shows("Use 3 items."), "quest list");
        Assert.Equal(3, Find<Quest_UI>().Item_parent.GetComponentsInChildren<Quest_Item>().Count(q => !q.Btn_Reward.interactable));
        Assert.Throws<InvalidOperationException>(() => Host.Click("Btn_ChapterReward"));
        Find<Quest_UI>().OnClick_Close();
        Host.RunFrames(20);

        // the missions of chapter 1 done (two stages, story 1-2, three items), then the load chain reads them again
        Change(u => { u.LastStage = 2; u.MainStoryBook().OpenStoryId = 2; u.Accumulates[AchievementAccumulateTypes.CONSUMABLE_ITEM_USE_TOTAL_CNT] = 3; });
        BackToTitleAndIn();
        Host.Click("Button_Quest");
        Until(() => Find<Quest_UI>() != null && Find<Quest_UI>().Item_parent.GetComponentsInChildren<Quest_Item>().Count(q => q.Btn_Reward.interactable) == 3, "three rewards ready");

        int mails = Record().Mail.Count;
        foreach (var item in Find<Quest_UI>().Item_parent.GetComponentsInChildren<Quest_Item>())
        {
            item.OnClick_RewardRequest();   // what its reward button calls
            int want = ++mails;
            Until(() => Record().Mail.Count == want, "achievement reward sent to the mailbox", 300);
            Host.RunFrames(10);
        }
        Assert.All(new[] { 1, 2, 3 }, id => Assert.True(UserRecord.IsBitSet(Record().Achievements, "ACHIEVEMENT", id)));

        Until(() => Find<Quest_UI>().Btn_ChapterReward.interactable, "chapter reward ready");
        Host.Click("Btn_ChapterReward");
        Until(() => UserRecord.IsBitSet(Record().AchievementGroups, "ACHIEVEMENT_GROUP", 1), "chapter reward taken");
        Assert.Equal(RewardTypes.CASH, Record().Mail.Last().Reward.RewardType);
        Assert.Equal(50, Record().Mail.Last().Reward.ItemCount);
        Until(() => Shows("Received"), "chapter shown as received", 100);
    }

    // ---------------------------------------------------------------- shop
    [Fact]
    public void Shop_sells_for_stars_and_real_money_stays_unpaid()
    {
        FirstStartToLobby();
        Host.Click("Button_Shop");
        Until(() => Host.Find("Parent_star/11") != null, "star shop");
        Assert.Null(Host.Find("Message_Button_Yes"));   // the ask box is closed till an item is chosen

        // real money: the store answers unpaid, the code's failure path runs and nothing is given
        Host.Click("Parent_star/11/item_Button");
        OkMessage("The purchase failed.");
        Assert.Equal(100, Record().Star);

        // hearts for stars, twice
        Host.Click("Parent_Shoptype/Heart");
        Until(() => Host.Find("Parent_heart/1") != null, "heart shop");
        for (int i = 1; i <= 2; i++)
        {
            Host.Click("Parent_heart/1/item_Button");
            Host.RunFrames(5);
            Host.Click("Message_Button_Yes");
            Until(() => Record().Star == 100 - 10 * i, "heart bought with stars", 300);
            Host.RunFrames(20);
        }
        Assert.Equal(5 + 2, Record().Heart);
        Assert.Equal(80, UserInfo.Consumer_Star);
        Find<Shop_UI>().OnClick_Close();
        Host.RunFrames(20);

        // the sale items (as offered after lost stages): one for stars
        Const.Prefabs.SaleItem.InstantiateFromResources();
        Until(() => Find<SaleItems_UI>() != null && Find<SaleItems_UI>().Items.GetComponentsInChildren<SaleItemUnit>().All(o => o.name.StartsWith("3")), "sale items");
        var offer = Find<SaleItems_UI>().Items.GetComponentsInChildren<SaleItemUnit>().First();
        int price = DB.Get_ShopData(int.Parse(offer.name)).price;
        Find<SaleItems_UI>().OnClick_Purchase(offer.gameObject);
        Until(() => Record().Star == 80 - price && offer.Exist.activeSelf, "sale item bought and marked", 300);

        // the time-limited sale (as offered after its stage): real money, unpaid
        TimeItemInfo.TimeLimit_Purchase_Id = 21;
        TimeItemInfo.TimeLimit_Purchase_Timer = DateTime.Now.AddHours(1);
        Const.Prefabs.SalePackage.InstantiateFromResources();
        Until(() => Find<SalePackage_UI>() != null && Find<SalePackage_UI>().data.uid == 21, "time-limited sale");
        Host.Click("Canvas_SalePackage/Button_Purchase");
        Until(() => Host.Log.Contains("Result_Buy_Item : False"), "sale package unpaid", 300);
        Assert.Equal(80 - price, Record().Star);
    }

    // ---------------------------------------------------------------- rewarded ads
    [Fact]
    public void The_heart_and_booster_ad_offers_fail_without_an_ad_and_count_nothing()
    {
        FirstStartToLobby();
        // booster: the ready-stage offer of an ad item; the ad fails and nothing is counted
        Find<LobbyManager_UI>().OnClick_Puzzle();
        Until(() => Find<Puzzle_ReadyStage>() != null, "ready stage");
        Host.RunFrames(20);
        Assert.True(Shows("Watch an ad for an item (0/5)"), "the ad offer for a booster, none watched");
        Host.Click("Btn_AD");
        OkMessage("The ad could not be shown.");
        Assert.Equal(0, Record().AdLimits[UnityRewardTypes.CONSUMABLE_ITEM]);
        Find<Puzzle_ReadyStage>().OnClick_Close();
        Host.RunFrames(20);

        // heart: with no heart, the ad offer; the ad fails and no heart is given
        Change(u => u.Heart = 0);
        BackToTitleAndIn();
        Find<LobbyManager_UI>().OnClick_Puzzle();
        Until(() => Find<NoHeart_UI>() != null, "the ad offer for a heart");
        Host.RunFrames(5);
        Host.Click("Btn_Ad");
        OkMessage("The ad could not be shown.");   // OK closes the message and the no-heart popup under it
        Until(() => Find<NoHeart_UI>() == null, "the no-heart popup closes");
        Assert.Equal(0, UserInfo.Consumer_Heart);
        Assert.Equal(0, Record().AdLimits[UnityRewardTypes.HEART]);
    }

    // ---------------------------------------------------------------- settings
    [Fact]
    public void Settings_nickname_volumes_push_and_deleting_the_account()
    {
        FirstStartToLobby();
        Host.Click("Button_Option");
        Until(() => Host.Find("Item_setting") != null, "options");
        Host.Click("Item_setting");
        Until(() => Host.Find("Input_UserNickname") != null, "settings");
        Host.RunFrames(10);

        // a filtered name and the same name are refused; a new one costs stars
        Host.Type("Input_UserNickname", "admin");
        Host.Click("Button_ChangeNickname");
        OkMessage("This nickname cannot be used.");
        Host.Type("Input_UserNickname", nick);
        Host.Click("Button_ChangeNickname");
        Host.RunFrames(40);
        Assert.Equal(100, Record().Star);
        string renamed = "R" + nick.Substring(1);
        Host.Type("Input_UserNickname", renamed);
        Host.Click("Button_ChangeNickname");
        OkMessage("Your nickname was changed.");
        Assert.Equal(renamed, Record().NickName);
        Assert.Equal(90, Record().Star);

        // volumes, hint delay and push
        Host.SetSlider("Slider_BGM", 0.25f);
        Host.SetSlider("Slider_Help", 1f);
        Host.SetToggle("Toggle_Push", true);
        Assert.Contains("/topics/GeneralNotice_EN", Firebase.Messaging.FirebaseMessaging.SubscribedTopics);
        Host.SetToggle("Toggle_Push", false);
        Assert.DoesNotContain("/topics/GeneralNotice_EN", Firebase.Messaging.FirebaseMessaging.SubscribedTopics);
        Host.SetToggle("Toggle_Push", true);
        Host.Click("Canvas_Setting/Close_Button");
        Host.RunFrames(30);

        // kept in the prefs file (read again from disk) and shown again after going back to the title
        Host.PersistentDataPath = persistent;
        Assert.Equal(30f, PlayerPrefs.GetFloat("Hint_Timer"));
        BackToTitleAndIn();
        Host.Click("Button_Option");
        Until(() => Host.Find("Item_setting") != null, "options");
        Host.Click("Item_setting");
        Until(() => Host.Find("Slider_BGM") != null, "settings again");
        Host.RunFrames(10);
        Assert.Equal(0.25f, Find<Setting_UI>().Slider_BGM.value, 3);
        Assert.Equal(30f, UserInfo.Hint_Timer);
        Assert.True(Find<Setting_UI>().Toggle_Push.isOn);

        // delete the account: the server forgets it and the next start is a first run
        long key = UserInfo.User_KEY; string uuid = UserInfo.User_UUID;
        Host.Click("Button_DeleteAccount");
        Until(() => Shows("Delete your account?"), "asked first");
        Host.Click("Button_Yes");
        OkMessage("Your account was deleted.");
        Assert.True(Host.QuitRequested);
        Assert.Null(Program.Api.Store.Find(key, uuid));

        Game.Reset();
        Game.Start(persistent);
        Until(() => Host.Find("Button_English") != null, "first run again: language choice");
    }

    // ---------------------------------------------------------------- options
    [Fact]
    public void Options_help_staff_roll_and_links()
    {
        FirstStartToLobby();
        Host.Click("Button_Option");
        Until(() => Host.Find("Item_help") != null, "options");

        Host.Click("Item_help");
        Until(() => Shows("How to play") && Shows("Stories"), "help titles");
        Host.Click("parent_contents/2");
        Until(() => Shows("Each stage costs one heart."), "help page");
        Find<Help_popup_UI>().OnClick_Close();
        Find<Help_UI>().OnClick_Close();
        Host.RunFrames(20);

        Host.Click("Item_staff");
        Until(() => Shows("Thank you for playing!"), "staff roll");
        Until(() => Find<StaffRoll_UI>() == null, "staff roll closes by itself", 300);

        Host.Click("Item_coupon");
        Host.Click("Item_cs");
        Host.Click("Item_twitter");
        Host.Click("Item_moregame");
        Assert.Equal(new[] { "coupon.html", "contact.html", "twitter.html", "moregame.html" },
            Host.OpenedUrls.Select(u => u.Split('/').Last().Split('?')[0]).ToArray());
        Assert.Contains("nick=" + nick, Host.OpenedUrls[1]);

        Host.Click("Item_notice");
        OkMessage("Not available yet.");
    }

    // ---------------------------------------------------------------- notices, tutorial, opening
    [Fact]
    public void Notice_once_tutorial_on_first_entry_opening_before_the_first_lobby()
    {
        Game.NewUser(persistent, nick, "click Button_Skip");   // the opening before the first lobby, read with Next
        var seen = new System.Collections.Generic.List<string>();
        for (int i = 0; i < 20 && Host.Find("Canvas_Opening") != null; i++)
        {
            if (i == 0)
            {
                Until(() => Host.Log.Contains("show end"), "the first line written");   // Next in the frame in which a line ends
                Assert.Equal("", Host.Find("Canvas_Opening/TalkSpeaker").GetComponent<Text>().text);   // the narrator: no speaker
            }
            else Host.RunFrames(30);
            if (Host.Find("Canvas_Opening") == null) break;
            seen.Add(Host.Find("Canvas_Opening/TalkText")?.GetComponent<Text>().text);
            Game.Do("click Canvas_Opening/Button_Next");
            seen.Add(Host.Find("Canvas_Opening/TalkText")?.GetComponent<Text>().text);
        }
        var opening = new[] { "Long ago, a library stood at the edge of town.", "Its books were full of puzzles.", "And now you are its keeper." };
        Assert.Equal(opening, seen.Where(opening.Contains).Distinct());
        Until(() => Host.ActiveScene == "Scene_Lobby", "the opening ends in the lobby");
        Until(() => Host.Find("Canvas_Notice/Button_Next") != null, "notice on entering the lobby");
        Host.SetToggle("Toggle_DontShowAgain", true);
        Host.Click("Canvas_Notice/Button_Next");
        Until(() => Shows("Welcome! Let us play your first puzzle."), "lobby tutorial on the first entry");
        Assert.Equal(1, PlayerPrefs.GetInt("tutorial"));

        Host.Click("Button_Quest");
        Until(() => Shows("Finish missions to earn rewards."), "quest tutorial on the first opening");
        Assert.Equal(1, PlayerPrefs.GetInt("tutorial_Quest"));

        // the notice is not shown again (and no opening: checked by the start)
        Find<Quest_UI>().OnClick_Close();
        Host.RunFrames(20);
        BackToTitleAndIn();
        Host.RunFrames(60);
        Assert.Null(Host.Find("Canvas_Notice/Button_Next"));
    }
}
