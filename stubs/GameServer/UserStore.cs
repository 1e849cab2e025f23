/*
 * The game server stand-in's users, kept in memory only (a restart forgets them): one record per
 * account with what the game pages read and change. Bit rows (characters, SDs, illusts,
 * achievements, shop records) are lists of 60-bit chunks, set through the project's own
 * LinearDataStorageWithEnable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Petito_Share;
using Petito_Share.ClientServerPacket.ShareFormat;
using static Petito_Share.Petito_Enum;

namespace GameServerStandIn;

public sealed class UserRecord
{
    public const int BIT_CHUNK_SIZE = 60;

    public long UserKey;
    public string Uuid = "";
    public ulong ServiceSerial;
    public string NickName = "";
    public int LanguageCode;
    public int AgreeTermVersion;
    public readonly Dictionary<AcccountLinkBenderType, string> Links = new();
    public DeviceTypes DeviceType;
    public string Adid = "";

    public int Heart;
    public DateTime HeartBaseTime = DateTime.UtcNow;
    public int Star;
    public int Key;
    public readonly Dictionary<ConsumableItemTypes, int> Items = new();
    public DateTime NoLimitHeartUntil = DateTime.MinValue;

    public int LastStage;
    public readonly Dictionary<int, int> StageScores = new();
    public int GameStartCount;
    public bool InGame;
    public int PlayStage;
    public int HeartSpentInGame;

    public readonly List<StoryBook> StoryBooks = new();
    /// <summary>When the next story of a sub chapter may open (StoryBook.OpenDelayTime counts down to it).</summary>
    public readonly Dictionary<int, DateTime> SubStoryOpenAt = new();
    public int ChoiceCharacter;
    public List<long> Characters, SDs, Illusts, Achievements, AchievementGroups, ShopRecords;
    public readonly Dictionary<AchievementAccumulateTypes, int> Accumulates = new();

    public readonly List<MailRecord> Mail = new();
    public long MailLastIndex;

    /// <summary>Ads watched of each kind (the client's UnityRewardLimitList counts up to the game data's maximum).</summary>
    public readonly Dictionary<UnityRewardTypes, int> AdLimits = new();
    public DateTime NextHeartAdTime = DateTime.MinValue;
    public DateTime NextDailyRewardTime = DateTime.MinValue;
    public int TimeLimitShopUid;
    public DateTime TimeLimitShopUntil = DateTime.MinValue;

    public DateTime PrevLoginTime = DateTime.UtcNow;
    public DateTime LoginTime = DateTime.UtcNow;

    /// <summary>Turns an id on in a bit row; false when the id is outside the row.</summary>
    public static bool SetBit(List<long> chunks, string tag, int id)
    {
        var storage = new LinearDataStorageWithEnable(tag, chunks, BIT_CHUNK_SIZE);
        if (id < LinearDataStorageWithEnable.FIRST_ID || id > storage.LimitMaxId) return false;
        storage.SetEnable(id);
        return true;
    }

    public static bool IsBitSet(List<long> chunks, string tag, int id)
    {
        var storage = new LinearDataStorageWithEnable(tag, chunks, BIT_CHUNK_SIZE);
        return id >= LinearDataStorageWithEnable.FIRST_ID && id <= storage.LimitMaxId && storage.IsEnable(id);
    }

    public static List<BitGroupListRow> ToRows(List<long> chunks)
    {
        var row = new BitGroupListRow { GroupRowIndex = 0 };
        row.RowList = new List<long>(chunks);
        return new List<BitGroupListRow> { row };
    }

    public List<ConsumableItem> ItemList()
    {
        return Items.Select(i => new ConsumableItem { ConsumableItemType = i.Key, Count = i.Value }).ToList();
    }

    public int ItemCount(ConsumableItemTypes type) => Items.TryGetValue(type, out int n) ? n : 0;

    public void AddAccumulate(AchievementAccumulateTypes type, int count)
    {
        Accumulates[type] = (Accumulates.TryGetValue(type, out int n) ? n : 0) + count;
    }

    public void SendMail(RewardItem reward, string sender, string message, DateTime expireAt)
    {
        Mail.Add(new MailRecord { Index = ++MailLastIndex, Reward = reward, SenderName = sender, Message = message, ExpireAt = expireAt });
    }

    public List<StoryBook> StoryBookList(DateTime now)
    {
        foreach (var book in StoryBooks)
            book.OpenDelayTime = SubStoryOpenAt.TryGetValue(book.Chapter, out var at) && book.StoryType == StoryTypes.SUB_STORY && at > now ? at - now : TimeSpan.Zero;
        return new List<StoryBook>(StoryBooks);
    }

    public bool HasNoLimitHeart(DateTime now) => NoLimitHeartUntil > now;

    /// <summary>Hearts come back one per regen interval up to the maximum.</summary>
    public void RegenHeart(DateTime now, int max, TimeSpan regen)
    {
        if (Heart >= max) { HeartBaseTime = now; return; }
        long steps = (now - HeartBaseTime).Ticks / regen.Ticks;
        if (steps <= 0) return;
        Heart = (int)Math.Min(max, Heart + steps);
        HeartBaseTime = Heart >= max ? now : HeartBaseTime + TimeSpan.FromTicks(regen.Ticks * steps);
    }

    public int NextHeartRegenSecond(DateTime now, int max, TimeSpan regen)
    {
        if (Heart >= max) return 0;
        return Math.Max(0, (int)Math.Ceiling((HeartBaseTime + regen - now).TotalSeconds));
    }

    /// <summary>Spends one heart; the regen clock starts when the hearts leave the maximum.</summary>
    public void SpendHeart(DateTime now, int max)
    {
        if (Heart >= max) HeartBaseTime = now;
        Heart--;
    }

    public StoryBook MainStoryBook() => StoryBooks.First(s => s.StoryType == StoryTypes.MAIN_STORY);

    public StoryBook SubStoryBook(int chapter) => StoryBooks.FirstOrDefault(s => s.StoryType == StoryTypes.SUB_STORY && s.Chapter == chapter);

    /// <summary>Hands a reward to the user; false when it names nothing the record can hold.</summary>
    public bool Grant(RewardItem reward, DateTime now)
    {
        switch (reward.RewardType)
        {
            case RewardTypes.HEART: Heart += reward.ItemCount; return true;
            case RewardTypes.CASH: Star += reward.ItemCount; return true;
            case RewardTypes.KEY: Key += reward.ItemCount; return true;
            case RewardTypes.CONSUMABLE_ITEM:
                var type = (ConsumableItemTypes)reward.ItemType;
                Items[type] = ItemCount(type) + reward.ItemCount;
                return true;
            case RewardTypes.ILLUST: return SetBit(Illusts, "ILLUST", reward.ItemType);
            case RewardTypes.SD_CHARACTER: return SetBit(SDs, "SD", reward.ItemType);
            case RewardTypes.MAIN_CHARACTER: return SetBit(Characters, "CHARACTER", reward.ItemType);
            case RewardTypes.SUB_CHAPTER:
                if (SubStoryBook(reward.ItemType) == null)
                    StoryBooks.Add(new StoryBook { StoryType = StoryTypes.SUB_STORY, Chapter = reward.ItemType, OpenStoryId = 0, OpenDelayTime = TimeSpan.Zero });
                return true;
            case RewardTypes.NO_LIMIT_HEART:
                // ItemCount is taken as minutes of unlimited hearts.
                NoLimitHeartUntil = (NoLimitHeartUntil > now ? NoLimitHeartUntil : now).AddMinutes(reward.ItemCount);
                return true;
            default:
                return false;
        }
    }
}

public sealed class MailRecord
{
    public long Index;
    public RewardItem Reward;
    public string SenderName;
    public string Message;
    public DateTime ExpireAt;

    public MailBox ToMailBox(DateTime now)
    {
        return new MailBox
        {
            Index = Index,
            RewardType = Reward.RewardType,
            ItemType = Reward.ItemType,
            ItemCount = Reward.ItemCount,
            SenderName = SenderName,
            Message = Message,
            ExpireTime = ExpireAt > now ? ExpireAt - now : TimeSpan.Zero,
            IsExpire = true, // every mail here expires: the client then shows the time left
        };
    }
}

public sealed class UserStore
{
    readonly object gate = new();
    readonly Dictionary<long, UserRecord> users = new();
    long nextUserKey = 1000;
    ulong nextServiceSerial = 100000001;

    /// <summary>All pages run under this lock: the record is read and changed by one request at a time.</summary>
    public object Gate => gate;

    public UserRecord Find(long userKey, string uuid)
    {
        return users.TryGetValue(userKey, out var user) && user.Uuid == uuid ? user : null;
    }

    public UserRecord FindByLink(AcccountLinkBenderType type, string benderId)
    {
        return users.Values.FirstOrDefault(u => u.Links.TryGetValue(type, out string id) && id == benderId);
    }

    public bool NickNameTaken(string nickName)
    {
        return users.Values.Any(u => string.Equals(u.NickName, nickName, StringComparison.OrdinalIgnoreCase));
    }

    public void Remove(UserRecord user) => users.Remove(user.UserKey);

    public UserRecord Create(string nickName, ServerSettings settings, DateTime now)
    {
        var n = settings.NewUser;
        List<long> Row() => new List<long>(new long[settings.BitChunks]);
        var user = new UserRecord
        {
            UserKey = nextUserKey++,
            Uuid = Guid.NewGuid().ToString("N"),
            ServiceSerial = nextServiceSerial++,
            NickName = nickName,
            Heart = n.Heart,
            HeartBaseTime = now,
            Star = n.Star,
            Key = n.Key,
            ChoiceCharacter = n.MainCharacter,
            Characters = Row(), SDs = Row(), Illusts = Row(), Achievements = Row(), AchievementGroups = Row(), ShopRecords = Row(),
            NextDailyRewardTime = now,
            TimeLimitShopUid = n.TimeLimitShopUid,
            TimeLimitShopUntil = n.TimeLimitShopUid > 0 ? now.AddHours(settings.TimeLimitShopHours) : now,
            PrevLoginTime = now,
            LoginTime = now,
        };
        foreach (var item in n.Items) user.Items[item.Key] = item.Value;
        foreach (ConsumableItemTypes type in Enum.GetValues<ConsumableItemTypes>())
            if (type != ConsumableItemTypes.NONE && !user.Items.ContainsKey(type)) user.Items[type] = 0;
        user.StoryBooks.Add(new StoryBook { StoryType = StoryTypes.MAIN_STORY, Chapter = n.MainChapter, OpenStoryId = n.MainStoryId, OpenDelayTime = TimeSpan.Zero });
        foreach (int id in n.Characters) UserRecord.SetBit(user.Characters, "CHARACTER", id);
        foreach (int id in n.SDs) UserRecord.SetBit(user.SDs, "SD", id);
        foreach (int id in n.Illusts) UserRecord.SetBit(user.Illusts, "ILLUST", id);
        foreach (AchievementAccumulateTypes type in Enum.GetValues<AchievementAccumulateTypes>())
            if (type != AchievementAccumulateTypes.NONE) user.Accumulates[type] = 0;
        foreach (var limit in n.AdLimits) user.AdLimits[limit.Key] = limit.Value;
        foreach (var mail in n.Mail)
            user.SendMail(mail.ToRewardItem(), mail.SenderName, mail.Message, now.AddDays(mail.ExpireDays));
        users.Add(user.UserKey, user);
        return user;
    }
}
