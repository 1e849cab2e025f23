/*
 * The game pages of the game server stand-in. Each page takes the Base64 body that the client's
 * HttpRequesterForClient posts, decodes it with the project's own packet serializer (header,
 * XOR with PetitoPacketEncripterStore's to-server keys, the precompiled request serializer),
 * computes the response from the request and the user's in-memory record, and encodes it the
 * same way (to-client keys, the precompiled response serializer).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Petito_Share;
using Petito_Share.ClientServerPacket.ShareFormat;
using Petito_Share.ClientServerPacket.ToClient;
using Petito_Share.ClientServerPacket.ToServer;
using ShareLib.Network.Http;
using ShareLib.Network.Packet;
using ShareLib.Network.Packet.DataSerializer;
using ShareLib.Network.Packet.Headers;
using TalraDor;
using static Petito_Share.Petito_Enum;

namespace GameServerStandIn;

public sealed class GameApi
{
    readonly ServerSettings settings;
    readonly UserStore store = new();
    readonly HttpBasicSerializer requestSerializer;
    readonly HttpBasicSerializer responseSerializer;
    readonly PetitoPacketEncripterStore.EncriptRandomKeyGenerator saltGenerator = new(new Random());
    readonly Dictionary<string, Func<string, string>> pages = new(StringComparer.OrdinalIgnoreCase);

    public GameApi(ServerSettings settings)
    {
        this.settings = settings;
        requestSerializer = new HttpBasicSerializer(new PakcetSerializerWithNoPacketSize<FixedSizeHttpBinaryHeader>(
            new FixedSizeHttpBinaryHeaderSerializer(),
            new ProtoBufSerializerWithTypeModel(new PetitoClientPacketDataSerializerRequest()),
            PetitoPacketEncripterStore.CreateToServerEncripterStore()));
        responseSerializer = new HttpBasicSerializer(new PakcetSerializerWithNoPacketSize<FixedSizeHttpBinaryHeader>(
            new FixedSizeHttpBinaryHeaderSerializer(),
            new ProtoBufSerializerWithTypeModel(new PetitoClientPacketDataSerializerResponse()),
            PetitoPacketEncripterStore.CreateToClientEncripterStore()));

        // Account
        Page<AccountCreateRequest, AccountCreateResponse>(AccountCreate);
        Page<NickNameCheckRequest, NickNameCheckResponse>(NickNameCheck);
        Page<LoginAccountWithLinkBenderRequest, LoginAccountWithLinkBenderResponse>(LoginAccountWithLinkBender);
        Page<ServerTimeRequest, ServerTimeResponse>(ServerTime);
        UserPage<LinkBenderRegistRequest, LinkBenderRegistResponse>(LinkBenderRegist);
        UserPage<LinkBenderUnRegistRequest, LinkBenderUnRegistResponse>(LinkBenderUnRegist);
        UserPage<LoginRequest, LoginResponse>(Login);
        UserPage<UserNickNameChangeRequest, UserNickNameChangeResponse>(UserNickNameChange);
        UserPage<AccountDeleteRequest, AccountDeleteResponse>(AccountDelete);
        UserPage<UserDeviceMiscRegeditRequest, UserDeviceMiscRegeditResponse>(UserDeviceMiscRegedit);
        // User data
        UserPage<UserShopRecordRequest, UserShopRecordResponse>((q, u, now) => new UserShopRecordResponse { ShopRerocdList = UserRecord.ToRows(u.ShopRecords) });
        UserPage<UserAchievementRequest, UserAchievementResponse>((q, u, now) => new UserAchievementResponse { AchievementList = UserRecord.ToRows(u.Achievements) });
        UserPage<UserAchievementGroupRequest, UserAchievementGroupResponse>((q, u, now) => new UserAchievementGroupResponse { AchievementGroupList = UserRecord.ToRows(u.AchievementGroups) });
        UserPage<UserAchievementAccumulateRequest, UserAchievementAccumulateResponse>((q, u, now) => new UserAchievementAccumulateResponse
        {
            AchievementAccumulateList = u.Accumulates.Select(a => new AchievementAccumulate { AchievementAccumulateType = a.Key, Count = a.Value }).ToList(),
        });
        UserPage<UserAchievementAcquireRequest, UserAchievementAcquireResponse>(UserAchievementAcquire);
        UserPage<UserAchievementGroupAcquireRequest, UserAchievementGroupAcquireResponse>(UserAchievementGroupAcquire);
        UserPage<UserCharacterRequest, UserCharacterResponse>((q, u, now) => new UserCharacterResponse { CharacterList = UserRecord.ToRows(u.Characters) });
        UserPage<UserSDRequest, UserSDResponse>((q, u, now) => new UserSDResponse { SDList = UserRecord.ToRows(u.SDs) });
        UserPage<UserIllustRequest, UserIllustResponse>((q, u, now) => new UserIllustResponse { IllustdList = UserRecord.ToRows(u.Illusts) });
        UserPage<UserStageScoreRequest, UserStageScoreResponse>(UserStageScore);
        UserPage<UserStageRequest, UserStageResponse>((q, u, now) => new UserStageResponse { Stage = u.LastStage });
        UserPage<UserShopTimeLimitRequest, UserShopTimeLimitResponse>((q, u, now) => new UserShopTimeLimitResponse { ShopTimeLimit = ShopTimeLimitOf(u, now) });
        UserPage<UserUnityRewardRequest, UserUnityRewardResponse>((q, u, now) => new UserUnityRewardResponse { UnityRewardLimitList = AdLimitsOf(u), HeartAcquireTime = Remaining(u.NextHeartAdTime, now) });
        UserPage<UserUnityRewardItemUpdateRequest, UserUnityRewardItemUpdateResponse>(UserUnityRewardItemUpdate);
        UserPage<UserDailyRewardCheckRequest, UserDailyRewardCheckResponse>((q, u, now) => new UserDailyRewardCheckResponse { NextRewardTime = Remaining(u.NextDailyRewardTime, now) });
        UserPage<UserDailyRewardRequest, UserDailyRewardResponse>(UserDailyReward);
        UserPage<UserPartTimeItemRequest, UserPartTimeItemResponse>((q, u, now) => new UserPartTimeItemResponse
        {
            PartTimeItemList = new List<PartTimeItem> { new PartTimeItem(PartTimeItemTypes.NO_LIMIT_HEART, Remaining(u.NoLimitHeartUntil, now)) },
        });
        UserPage<UserHeartRequest, UserHeartResponse>(UserHeart);
        UserPage<UserItemInventoryRequest, UserItemInventoryResponse>(UserItemInventory);
        // Puzzle
        UserPage<BeginGameStartRequest, BeginGameStartResponse>(BeginGameStart);
        UserPage<EndGameStartRequest, EndGameStartResponse>(EndGameStart);
        UserPage<GameStartV2Request, GameStartV2Response>(GameStartV2);
        UserPage<GameInItemUseItemRequest, GameInItemUseItemResponse>(GameInItemUseItem);
        UserPage<GameContinueRequest, GameContinueResponse>(GameContinue);
        UserPage<GameEndRequest, GameEndResponse>(GameEnd);
        UserPage<GameEndReGameRequest, GameEndReGameResponse>(GameEndReGame);
        // Library and characters
        UserPage<StoryOpenRequest, StoryOpenResponse>(StoryOpen);
        UserPage<BuySubStoryRequest, BuySubStoryResponse>(BuySubStory);
        UserPage<UserStoryBookRequest, UserStoryBookResponse>((q, u, now) => new UserStoryBookResponse { StoryBookList = u.StoryBookList(now) });
        UserPage<UserChoiceMainCharacterUpdateRequest, UserChoiceMainCharacterUpdateResponse>(UserChoiceMainCharacterUpdate);
        UserPage<BuyCharacterRequest, BuyCharacterResponse>(BuyCharacter);
        // Mail and shop
        UserPage<UserMailBoxRequest, UserMailBoxResponse>(UserMailBox);
        UserPage<UserMailBoxCheckRequest, UserMailBoxCheckResponse>((q, u, now) => new UserMailBoxCheckResponse { LastIndex = (int)u.MailLastIndex, Count = u.Mail.Count });
        UserPage<UserMailAcquireRequest, UserMailAcquireResponse>(UserMailAcquire);
        UserPage<BuyShopStarRequest, BuyShopStarResponse>(BuyShopStar);
        UserPage<BuyShopRealMoneyRequest, BuyShopRealMoneyResponse>(BuyShopRealMoney);
    }

    /// <summary>The users (tests read and set a record under Store.Gate).</summary>
    public UserStore Store => store;

    /// <summary>Answers one page; null when the page is not known.</summary>
    public string Answer(string page, string body)
    {
        return pages.TryGetValue(page, out var answer) ? answer(body) : null;
    }

    void Page<TReq, TRes>(Func<TReq, DateTime, TRes> answer)
        where TReq : IToServerPacketBase, new()
        where TRes : IToClientPacketBase
    {
        pages.Add(new TReq().PageName, body =>
        {
            TReq request = requestSerializer.Deserializer<TReq>(body.Trim(), out FixedSizeHttpBinaryHeader header);
            TRes response;
            lock (store.Gate) response = answer(request, DateTime.UtcNow);
            Console.WriteLine("{0:HH:mm:ss} {1} -> {2}", DateTime.Now, request.PageName, response.ResultNumber);

            var replyHeader = new FixedSizeHttpBinaryHeader
            {
                EncriptType = PetitoPacketEncripterStore.DEFAULT_CLIENT_SEND_PACKET_ENCRIPT_TYPE,
                EntriptKey = saltGenerator.Next(),
                LogicVersion = header.LogicVersion,
                ContentsVersion = header.ContentsVersion,
            };
            return responseSerializer.Serializer(replyHeader, response);
        });
    }

    /// <summary>A page for a logged-in user: the user key and UUID must name an account.</summary>
    void UserPage<TReq, TRes>(Func<TReq, UserRecord, DateTime, TRes> answer)
        where TReq : IToServerPacketUser, new()
        where TRes : IToClientPacketBase, new()
    {
        Page<TReq, TRes>((request, now) =>
        {
            UserRecord user = store.Find(request.UserKey, request.UserUUID);
            if (user == null) return new TRes { ResultNumber = (int)ErrorNumbers.NOT_EXIST_ACCOUNT_FROM_UUID };
            user.RegenHeart(now, settings.HeartMax, HeartRegen);
            return answer(request, user, now);
        });
    }

    TimeSpan HeartRegen => TimeSpan.FromMinutes(settings.HeartRegenMinutes);

    static TimeSpan Remaining(DateTime until, DateTime now) => until > now ? until - now : TimeSpan.Zero;

    static bool InvalidNickName(string nickName) => string.IsNullOrWhiteSpace(nickName) || nickName.Trim() != nickName;

    static ShopTimeLimit ShopTimeLimitOf(UserRecord u, DateTime now)
    {
        return new ShopTimeLimit { Uid = u.TimeLimitShopUid, PurchasableTime = Remaining(u.TimeLimitShopUntil, now) };
    }

    static List<UnityReward> AdLimitsOf(UserRecord u) => u.AdLimits.Select(a => new UnityReward(a.Key, a.Value)).ToList();

    /********************************************************
     * Account
     ********************************************************/
    AccountCreateResponse AccountCreate(AccountCreateRequest q, DateTime now)
    {
        if (InvalidNickName(q.NickName)) return new AccountCreateResponse { ResultNumber = (int)AccountCreateResponse.Results.INVALID_NICK_NAME };
        if (store.NickNameTaken(q.NickName)) return new AccountCreateResponse { ResultNumber = (int)AccountCreateResponse.Results.EXIST_NICK_NAME };
        bool linked = q.BenderType != AcccountLinkBenderType.NONE && !string.IsNullOrEmpty(q.BenderId);
        if (linked && store.FindByLink(q.BenderType, q.BenderId) != null)
            return new AccountCreateResponse { ResultNumber = (int)AccountCreateResponse.Results.ALREADY_EXIST_ACCOUNT_LINK };

        UserRecord u = store.Create(q.NickName, settings, now);
        u.AgreeTermVersion = q.AgreeTermVersion;
        u.LanguageCode = q.LanguageCode;
        if (linked) u.Links[q.BenderType] = q.BenderId;
        return new AccountCreateResponse { BenderType = q.BenderType, UserKey = u.UserKey, UUID = u.Uuid, ServiceSerial = u.ServiceSerial };
    }

    NickNameCheckResponse NickNameCheck(NickNameCheckRequest q, DateTime now)
    {
        if (InvalidNickName(q.NickName)) return new NickNameCheckResponse { ResultNumber = (int)NickNameCheckResponse.Results.INVALID_NICK_NAME };
        if (store.NickNameTaken(q.NickName)) return new NickNameCheckResponse { ResultNumber = (int)NickNameCheckResponse.Results.EXIST_NICK_NAME };
        return new NickNameCheckResponse();
    }

    /// <summary>No sign-in service can be asked here to check the token: the login is refused.</summary>
    LoginAccountWithLinkBenderResponse LoginAccountWithLinkBender(LoginAccountWithLinkBenderRequest q, DateTime now)
    {
        return new LoginAccountWithLinkBenderResponse { ResultNumber = (int)LoginAccountWithLinkBenderResponse.Results.ACCOUNT_CERTIFY_FAILED };
    }

    ServerTimeResponse ServerTime(ServerTimeRequest q, DateTime now)
    {
        return new ServerTimeResponse { ServerUtcDatetime = now, TimezoneAdjustInMins = TimeZoneInfo.Local.GetUtcOffset(now) };
    }

    /// <summary>No sign-in service can be asked here to check the token: the link is refused.</summary>
    LinkBenderRegistResponse LinkBenderRegist(LinkBenderRegistRequest q, UserRecord u, DateTime now)
    {
        return new LinkBenderRegistResponse { ResultNumber = (int)ErrorNumbers.ACCOUNT_CERTIFY_FAILED };
    }

    LinkBenderUnRegistResponse LinkBenderUnRegist(LinkBenderUnRegistRequest q, UserRecord u, DateTime now)
    {
        if (!u.Links.Remove(q.BenderType)) return new LinkBenderUnRegistResponse { ResultNumber = (int)LinkBenderUnRegistResponse.Results.NOT_EXIST_ACCOUNT_LINK };
        return new LinkBenderUnRegistResponse();
    }

    LoginResponse Login(LoginRequest q, UserRecord u, DateTime now)
    {
        u.PrevLoginTime = u.LoginTime;
        u.LoginTime = now;
        var response = new LoginResponse
        {
            Heart = u.Heart,
            Star = u.Star,
            Key = u.Key,
            NickName = u.NickName,
            ItemInventory = u.ItemList(),
            PrevLoginTime = u.PrevLoginTime - DateTime.UnixEpoch,
            LoginTime = u.LoginTime - DateTime.UnixEpoch,
            ServerKey = 1,
            StoryBookList = u.StoryBookList(now),
            ChoiceCharacter = u.ChoiceCharacter,
            GameStartCount = u.GameStartCount,
            NextHeartRegenSecond = u.NextHeartRegenSecond(now, settings.HeartMax, HeartRegen),
            ShopTimeLimit = ShopTimeLimitOf(u, now),
        };
        return response;
    }

    UserNickNameChangeResponse UserNickNameChange(UserNickNameChangeRequest q, UserRecord u, DateTime now)
    {
        UserNickNameChangeResponse Fail(UserNickNameChangeResponse.Results r) => new UserNickNameChangeResponse { ResultNumber = (int)r, Star = u.Star };
        if (q.NickName != u.NickName) return Fail(UserNickNameChangeResponse.Results.INVALID_ORIGIN_CHANGE_NICK_NAME);
        if (InvalidNickName(q.ChangeNickName)) return Fail(UserNickNameChangeResponse.Results.INVALID_NICK_NAME);
        if (store.NickNameTaken(q.ChangeNickName)) return Fail(UserNickNameChangeResponse.Results.EXIST_NICK_NAME);
        if (q.Star != u.Star) return Fail(UserNickNameChangeResponse.Results.INVALID_HAVE_STAR);
        if (q.UseStar < 0 || q.UseStar > u.Star) return Fail(UserNickNameChangeResponse.Results.INVALID_CHANGE_STAR);
        u.Star -= q.UseStar;
        u.NickName = q.ChangeNickName;
        return new UserNickNameChangeResponse { Star = u.Star, UseStar = q.UseStar, ChangedNickName = u.NickName };
    }

    AccountDeleteResponse AccountDelete(AccountDeleteRequest q, UserRecord u, DateTime now)
    {
        store.Remove(u);
        return new AccountDeleteResponse();
    }

    UserDeviceMiscRegeditResponse UserDeviceMiscRegedit(UserDeviceMiscRegeditRequest q, UserRecord u, DateTime now)
    {
        u.DeviceType = q.DeviceType;
        u.Adid = q.Adid ?? "";
        u.LanguageCode = q.LanguageNumber;
        return new UserDeviceMiscRegeditResponse();
    }

    /********************************************************
     * User data
     ********************************************************/
    UserAchievementAcquireResponse UserAchievementAcquire(UserAchievementAcquireRequest q, UserRecord u, DateTime now)
    {
        if (UserRecord.IsBitSet(u.Achievements, "ACHIEVEMENT", q.AchievementId) || !UserRecord.SetBit(u.Achievements, "ACHIEVEMENT", q.AchievementId))
            return new UserAchievementAcquireResponse { ResultNumber = (int)UserAchievementAcquireResponse.Results.INVALID_INPUT_PARAMMETER };
        // the client tells the user that the reward was sent to the mailbox
        if (q.RewardItem.RewardType != RewardTypes.NONE) u.SendMail(q.RewardItem, "", "", now.AddDays(30));
        return new UserAchievementAcquireResponse { AchievementList = UserRecord.ToRows(u.Achievements) };
    }

    UserAchievementGroupAcquireResponse UserAchievementGroupAcquire(UserAchievementGroupAcquireRequest q, UserRecord u, DateTime now)
    {
        if (UserRecord.IsBitSet(u.AchievementGroups, "ACHIEVEMENT_GROUP", q.AchievementGroupId) || !UserRecord.SetBit(u.AchievementGroups, "ACHIEVEMENT_GROUP", q.AchievementGroupId))
            return new UserAchievementGroupAcquireResponse { ResultNumber = (int)UserAchievementGroupAcquireResponse.Results.INVALID_INPUT_PARAMMETER };
        if (q.RewardItem.RewardType != RewardTypes.NONE) u.SendMail(q.RewardItem, "", "", now.AddDays(30));
        return new UserAchievementGroupAcquireResponse { AchievementGroupList = UserRecord.ToRows(u.AchievementGroups) };
    }

    UserStageScoreResponse UserStageScore(UserStageScoreRequest q, UserRecord u, DateTime now)
    {
        var response = new UserStageScoreResponse();
        foreach (var score in u.StageScores) response.UserStageList[score.Key] = score.Value;
        return response;
    }

    UserUnityRewardItemUpdateResponse UserUnityRewardItemUpdate(UserUnityRewardItemUpdateRequest q, UserRecord u, DateTime now)
    {
        UserUnityRewardItemUpdateResponse Reply(UserUnityRewardItemUpdateResponse.Results r) => new UserUnityRewardItemUpdateResponse
        {
            ResultNumber = (int)r, UnityRewardLimitList = AdLimitsOf(u), HeartAcquireTime = Remaining(u.NextHeartAdTime, now),
        };
        if (q.UnityReward == null || q.UnityReward.Count <= 0) return Reply(UserUnityRewardItemUpdateResponse.Results.INVALID_INPUT_PARAMMETER);
        UnityRewardTypes type = q.UnityReward.UnityRewardType;
        if (!u.AdLimits.TryGetValue(type, out int watched) || !settings.AdRewardMax.TryGetValue(type, out int max) || watched >= max)
            return Reply(UserUnityRewardItemUpdateResponse.Results.INVALID_AD_REWARD);
        if (type == UnityRewardTypes.HEART && u.NextHeartAdTime > now) return Reply(UserUnityRewardItemUpdateResponse.Results.INVALID_HEART_ACUIRE_TIME);

        u.AdLimits[type] = watched + 1;
        switch (type)
        {
            case UnityRewardTypes.HEART:
                u.Heart += q.UnityReward.Count;
                u.NextHeartAdTime = now.AddMinutes(settings.HeartAdCooldownMinutes);
                break;
            case UnityRewardTypes.CONSUMABLE_ITEM:
                u.Grant(new RewardItem(RewardTypes.CONSUMABLE_ITEM, q.ItemType, q.UnityReward.Count), now);
                break;
        }
        return Reply(UserUnityRewardItemUpdateResponse.Results.SUCCESS);
    }

    /// <summary>The daily reward goes to the mailbox; the next one comes after DailyRewardHours.</summary>
    UserDailyRewardResponse UserDailyReward(UserDailyRewardRequest q, UserRecord u, DateTime now)
    {
        if (u.NextDailyRewardTime > now)
            return new UserDailyRewardResponse { ResultNumber = (int)UserDailyRewardResponse.Results.DAILY_REWARD_TIME_INVALID, NextRewardTime = Remaining(u.NextDailyRewardTime, now) };
        RewardItem reward = settings.DailyReward.ToRewardItem();
        u.SendMail(reward, settings.DailyReward.SenderName, settings.DailyReward.Message, now.AddDays(settings.DailyReward.ExpireDays));
        u.NextDailyRewardTime = now.AddHours(settings.DailyRewardHours);
        return new UserDailyRewardResponse { RewardItem = reward, NextRewardTime = Remaining(u.NextDailyRewardTime, now) };
    }

    UserHeartResponse UserHeart(UserHeartRequest q, UserRecord u, DateTime now)
    {
        return new UserHeartResponse { Heart = u.Heart, NextHeartRegenSecond = u.NextHeartRegenSecond(now, settings.HeartMax, HeartRegen) };
    }

    UserItemInventoryResponse UserItemInventory(UserItemInventoryRequest q, UserRecord u, DateTime now)
    {
        return new UserItemInventoryResponse { Heart = u.Heart, ItemInventory = u.ItemList() };
    }

    /********************************************************
     * Puzzle: BeginGameStart pays the heart and the items chosen before play, EndGameStart
     * confirms it, GameStartV2 names the stage, GameEnd / GameEndReGame close the game.
     ********************************************************/
    BeginGameStartResponse BeginGameStart(BeginGameStartRequest q, UserRecord u, DateTime now)
    {
        BeginGameStartResponse Fail(BeginGameStartResponse.Results r) => new BeginGameStartResponse { ResultNumber = (int)r, Heart = u.Heart, ItemInventory = u.ItemList(), GameStartCount = u.GameStartCount };
        bool noLimit = u.HasNoLimitHeart(now);
        if (!noLimit && q.Heart != u.Heart) return Fail(BeginGameStartResponse.Results.INVALID_HAVE_HEART);
        if (!noLimit && u.Heart <= 0) return Fail(BeginGameStartResponse.Results.GAME_START_HEART_LACK);
        if (q.GameStartCount != u.GameStartCount + 1) return Fail(BeginGameStartResponse.Results.GAME_START_COUNT_INVALID);
        var use = q.UseItemList.Where(i => i.Count > 0).ToList();
        if (use.Any(i => i.Count > u.ItemCount(i.ConsumableItemType))) return Fail(BeginGameStartResponse.Results.GAME_ITEM_INVALID);

        foreach (var item in use)
        {
            u.Items[item.ConsumableItemType] -= item.Count;
            u.AddAccumulate(AchievementAccumulateTypes.CONSUMABLE_ITEM_USE_TOTAL_CNT, item.Count);
        }
        u.HeartSpentInGame = 0;
        if (!noLimit)
        {
            u.SpendHeart(now, settings.HeartMax);
            u.HeartSpentInGame = 1;
        }
        u.GameStartCount = q.GameStartCount;
        u.InGame = true;
        u.PlayStage = 0;
        return new BeginGameStartResponse { Heart = u.Heart, ItemInventory = u.ItemList(), GameStartCount = u.GameStartCount };
    }

    EndGameStartResponse EndGameStart(EndGameStartRequest q, UserRecord u, DateTime now)
    {
        if (!u.InGame || q.GameStartCount != u.GameStartCount)
            return new EndGameStartResponse { ResultNumber = (int)EndGameStartResponse.Results.NOT_EXIST_END_GAME_START_INVALID };
        return new EndGameStartResponse();
    }

    GameStartV2Response GameStartV2(GameStartV2Request q, UserRecord u, DateTime now)
    {
        GameStartV2Response Reply(GameStartV2Response.Results r) => new GameStartV2Response { ResultNumber = (int)r, Heart = u.Heart, ItemInventory = u.ItemList(), GameStartCount = u.GameStartCount };
        if (!u.InGame || q.GameStartCount != u.GameStartCount) return Reply(GameStartV2Response.Results.GAME_START_COUNT_INVALID);
        if (q.Stage < 1 || q.Stage > u.LastStage + 1) return Reply(GameStartV2Response.Results.GAME_START_STAGE_INVALID);
        u.PlayStage = q.Stage;
        return Reply(GameStartV2Response.Results.SUCCESS);
    }

    GameInItemUseItemResponse GameInItemUseItem(GameInItemUseItemRequest q, UserRecord u, DateTime now)
    {
        GameInItemUseItemResponse Reply(GameInItemUseItemResponse.Results r) => new GameInItemUseItemResponse
        {
            ResultNumber = (int)r, ConsumableItemType = q.ConsumableItemType, InGameItemUseType = q.InGameItemUseType,
            ItemCount = u.ItemCount(q.ConsumableItemType), GameStartCount = u.GameStartCount,
        };
        if (!u.InGame || q.GameStartCount != u.GameStartCount) return Reply(GameInItemUseItemResponse.Results.GAME_IN_ITEM_USE_IS_NOT_START_INVALID);
        if (q.ConsumableItemType == ConsumableItemTypes.NONE) return Reply(GameInItemUseItemResponse.Results.GAME_IN_ITEM_USE_INVALID);
        if (u.ItemCount(q.ConsumableItemType) <= 0) return Reply(GameInItemUseItemResponse.Results.GAME_IN_ITEM_USE_NOT_ENOUGH_ITEM);
        u.Items[q.ConsumableItemType]--;
        u.AddAccumulate(AchievementAccumulateTypes.CONSUMABLE_ITEM_USE_TOTAL_CNT, 1);
        return Reply(GameInItemUseItemResponse.Results.SUCCESS);
    }

    GameContinueResponse GameContinue(GameContinueRequest q, UserRecord u, DateTime now)
    {
        if (q.Star != u.Star) return new GameContinueResponse { ResultNumber = (int)GameContinueResponse.Results.INVALID_HAVE_STAR, Star = u.Star };
        if (q.UseStar <= 0) return new GameContinueResponse { ResultNumber = (int)GameContinueResponse.Results.INVALID_GAME_CONTINUE_USE_STAR, Star = u.Star };
        if (q.UseStar > u.Star) return new GameContinueResponse { ResultNumber = (int)GameContinueResponse.Results.INVALID_GAME_CONTINUE_STAR, Star = u.Star };
        u.Star -= q.UseStar;
        return new GameContinueResponse { Star = u.Star, UseStar = q.UseStar };
    }

    /// <summary>A first clear of the next stage moves the last cleared stage on and pays the clear
    /// bonus, a key and the stage reward, and starts the time-limited sale that the client offers
    /// for its next stage; any clear gives the heart back; a failure counts a game over.</summary>
    GameEndResponse GameEnd(GameEndRequest q, UserRecord u, DateTime now)
    {
        GameEndResponse Reply(GameEndResponse.Results r) => new GameEndResponse
        {
            ResultNumber = (int)r, Heart = u.Heart, Key = u.Key, Stage = u.LastStage, Star = u.Star, ShopTimeLimit = ShopTimeLimitOf(u, now), ClearScore = q.ClearScore,
        };
        if (!u.InGame || u.PlayStage == 0) return Reply(GameEndResponse.Results.GAME_NOT_START_INVALID);
        if (q.Stage != u.PlayStage) return Reply(GameEndResponse.Results.GAME_START_STAGE_INVALID);

        u.InGame = false;
        int rewardStar = 0;
        RewardItem reward = new RewardItem();
        if (q.Clear)
        {
            u.Heart += u.HeartSpentInGame;
            if (!u.StageScores.TryGetValue(q.Stage, out int best) || q.ClearScore > best) u.StageScores[q.Stage] = q.ClearScore;
            if (q.Stage == u.LastStage + 1)
            {
                u.LastStage = q.Stage;
                rewardStar = Math.Max(0, q.ClearBonusStar);
                u.Star += rewardStar;
                u.Key++;
                var sale = settings.TimeLimitShops.FirstOrDefault(s => s.Stage == u.LastStage + 1);
                if (sale != null)
                {
                    u.TimeLimitShopUid = sale.ShopUid;
                    u.TimeLimitShopUntil = now + sale.Interval;
                }
                if (q.RewardItem.RewardType != RewardTypes.NONE && u.Grant(q.RewardItem, now)) reward = q.RewardItem;
            }
        }
        else
        {
            u.AddAccumulate(AchievementAccumulateTypes.STAGE_GAME_OVER, 1);
        }
        GameEndResponse response = Reply(GameEndResponse.Results.SUCCESS);
        response.RewardStar = rewardStar;
        response.RewardItem = reward;
        return response;
    }

    GameEndReGameResponse GameEndReGame(GameEndReGameRequest q, UserRecord u, DateTime now)
    {
        if (!u.InGame || q.Stage != u.PlayStage)
            return new GameEndReGameResponse { ResultNumber = (int)GameEndReGameResponse.Results.INVALID_INPUT_PARAMMETER, Heart = u.Heart, Key = u.Key };
        u.InGame = false;
        if (q.Clear)
        {
            u.Heart += u.HeartSpentInGame;
            if (!u.StageScores.TryGetValue(q.Stage, out int best) || q.ClearScore > best) u.StageScores[q.Stage] = q.ClearScore;
        }
        else
        {
            u.AddAccumulate(AchievementAccumulateTypes.STAGE_GAME_OVER, 1);
        }
        return new GameEndReGameResponse { Heart = u.Heart, Key = u.Key, ClearScore = q.ClearScore };
    }

    /********************************************************
     * Library and characters
     ********************************************************/
    StoryOpenResponse StoryOpen(StoryOpenRequest q, UserRecord u, DateTime now)
    {
        StoryOpenResponse Fail(StoryOpenResponse.Results r) => new StoryOpenResponse { ResultNumber = (int)r, Key = u.Key, StoryType = q.StoryType };
        if (q.Key != u.Key || q.UseKey < 0 || q.UseKey > u.Key) return Fail(StoryOpenResponse.Results.INVALID_HAVE_KEY);
        if (q.StoryType == StoryTypes.MAIN_STORY)
        {
            StoryBook main = u.MainStoryBook();
            bool next = q.ChapterId > main.Chapter || (q.ChapterId == main.Chapter && q.StoryId > main.OpenStoryId);
            if (!next) return Fail(StoryOpenResponse.Results.STORY_OPEN_INVALID);
            main.Chapter = q.ChapterId;
            main.OpenStoryId = q.StoryId;
        }
        else if (q.StoryType == StoryTypes.SUB_STORY)
        {
            StoryBook sub = u.SubStoryBook(q.ChapterId);
            if (sub == null) return Fail(StoryOpenResponse.Results.SUB_STORY_NOT_EXIST);
            if (q.StoryId <= sub.OpenStoryId) return Fail(StoryOpenResponse.Results.STORY_OPEN_INVALID);
            if (u.SubStoryOpenAt.TryGetValue(q.ChapterId, out var at) && at > now) return Fail(StoryOpenResponse.Results.SUB_STORY_OPEN_DELAY_TIME_INVALID);
            sub.OpenStoryId = q.StoryId;
            u.SubStoryOpenAt[q.ChapterId] = now + q.DelayInterval;
        }
        else
        {
            return Fail(StoryOpenResponse.Results.INVALID_INPUT_PARAMMETER);
        }

        u.Key -= q.UseKey;
        var response = new StoryOpenResponse { Key = u.Key, StoryType = q.StoryType, OpenChapterId = q.ChapterId, OpenStoryId = q.StoryId, DelayInterval = q.DelayInterval };
        foreach (StoryReward reward in q.StoryRewardList)
        {
            bool given = reward.StoryRewardType == StoryRewardTypes.ILLUST ? UserRecord.SetBit(u.Illusts, "ILLUST", reward.OpenId)
                : reward.StoryRewardType == StoryRewardTypes.SD_CHARACTER && UserRecord.SetBit(u.SDs, "SD", reward.OpenId);
            if (given) response.StoryRewardList.Add(reward);
        }
        return response;
    }

    BuySubStoryResponse BuySubStory(BuySubStoryRequest q, UserRecord u, DateTime now)
    {
        BuySubStoryResponse Fail(BuySubStoryResponse.Results r) => new BuySubStoryResponse { ResultNumber = (int)r, OpenSubId = q.OpenSubId, Star = u.Star };
        if (q.OpenSubId <= 0) return Fail(BuySubStoryResponse.Results.SUB_STORY_BUY_INVALID);
        if (u.SubStoryBook(q.OpenSubId) != null) return Fail(BuySubStoryResponse.Results.SUB_STORY_BUY_EXIST);
        if (q.Star != u.Star) return Fail(BuySubStoryResponse.Results.INVALID_HAVE_STAR);
        if (q.UseStar < 0 || q.UseStar > u.Star) return Fail(BuySubStoryResponse.Results.SUB_STORY_BUY_STAR_INVALID);
        u.Star -= q.UseStar;
        u.StoryBooks.Add(new StoryBook { StoryType = StoryTypes.SUB_STORY, Chapter = q.OpenSubId, OpenStoryId = 0, OpenDelayTime = TimeSpan.Zero });
        return new BuySubStoryResponse { OpenSubId = q.OpenSubId, Star = u.Star, UseStar = q.UseStar };
    }

    UserChoiceMainCharacterUpdateResponse UserChoiceMainCharacterUpdate(UserChoiceMainCharacterUpdateRequest q, UserRecord u, DateTime now)
    {
        if (!UserRecord.IsBitSet(u.Characters, "CHARACTER", q.CharacterId))
            return new UserChoiceMainCharacterUpdateResponse { ResultNumber = (int)UserChoiceMainCharacterUpdateResponse.Results.NOT_EXIST_CHARACTER, BeforeCharacterId = u.ChoiceCharacter, AfterCharacterId = u.ChoiceCharacter };
        if (q.CharacterId == u.ChoiceCharacter)
            return new UserChoiceMainCharacterUpdateResponse { ResultNumber = (int)UserChoiceMainCharacterUpdateResponse.Results.ALREADY_CHOICE_CHARACTER, BeforeCharacterId = u.ChoiceCharacter, AfterCharacterId = u.ChoiceCharacter };
        int before = u.ChoiceCharacter;
        u.ChoiceCharacter = q.CharacterId;
        return new UserChoiceMainCharacterUpdateResponse { BeforeCharacterId = before, AfterCharacterId = u.ChoiceCharacter };
    }

    /// <summary>The price (UnlockStar) and the story the character needs come with the request;
    /// a sub chapter that the character opens (OpenSubCahpter) is handed over with it.</summary>
    BuyCharacterResponse BuyCharacter(BuyCharacterRequest q, UserRecord u, DateTime now)
    {
        BuyCharacterResponse Fail(BuyCharacterResponse.Results r) => new BuyCharacterResponse { ResultNumber = (int)r, CharacterId = q.CharacterId, Star = u.Star };
        if (UserRecord.IsBitSet(u.Characters, "CHARACTER", q.CharacterId)) return Fail(BuyCharacterResponse.Results.EXIST_CHARACTER);
        if (q.Star != u.Star) return Fail(BuyCharacterResponse.Results.INVALID_HAVE_STAR);
        if (q.UnlockStar < 0 || q.UnlockStar > u.Star) return Fail(BuyCharacterResponse.Results.CHARACTER_BUY_STAR_INVALID);
        StoryBook main = u.MainStoryBook();
        if (q.UnlockChapter > main.Chapter) return Fail(BuyCharacterResponse.Results.CHARACTER_BUY_CHPATER_INVALID);
        if (q.UnlockChapter == main.Chapter && q.UnlockStory > main.OpenStoryId) return Fail(BuyCharacterResponse.Results.CHARACTER_BUY_STORY_INVALID);
        if (!UserRecord.SetBit(u.Characters, "CHARACTER", q.CharacterId)) return Fail(BuyCharacterResponse.Results.INVALID_INPUT_PARAMMETER);
        u.Star -= q.UnlockStar;
        if (q.OpenSubCahpter.RewardType != RewardTypes.NONE) u.Grant(q.OpenSubCahpter, now);
        return new BuyCharacterResponse { CharacterId = q.CharacterId, Star = u.Star, UnlockStar = q.UnlockStar };
    }

    /********************************************************
     * Mail and shop
     ********************************************************/
    /// <summary>PageIndex counts from 1 (the client's page toggles); MailPageSize mails a page.</summary>
    UserMailBoxResponse UserMailBox(UserMailBoxRequest q, UserRecord u, DateTime now)
    {
        int page = Math.Max(1, q.PageIndex);
        return new UserMailBoxResponse
        {
            MailBoxList = u.Mail.OrderByDescending(m => m.Index).Skip((page - 1) * settings.MailPageSize).Take(settings.MailPageSize).Select(m => m.ToMailBox(now)).ToList(),
        };
    }

    /// <summary>The reward is the one the server's mail holds, not the one the request names.</summary>
    UserMailAcquireResponse UserMailAcquire(UserMailAcquireRequest q, UserRecord u, DateTime now)
    {
        MailRecord mail = u.Mail.FirstOrDefault(m => m.Index == q.MailIndex);
        if (mail == null) return new UserMailAcquireResponse { ResultNumber = (int)UserMailAcquireResponse.Results.MAIL_NOT_EXIST, MailIndex = q.MailIndex };
        if (mail.ExpireAt <= now) return new UserMailAcquireResponse { ResultNumber = (int)UserMailAcquireResponse.Results.MAIL_ACQUIRE_INVALID, MailIndex = q.MailIndex };
        if (mail.Reward.RewardType == RewardTypes.MAIN_CHARACTER && UserRecord.IsBitSet(u.Characters, "CHARACTER", mail.Reward.ItemType))
            return new UserMailAcquireResponse { ResultNumber = (int)UserMailAcquireResponse.Results.MAIL_MAIN_CHARACTER_ACQUIRE_INVALID, MailIndex = q.MailIndex };
        if (!u.Grant(mail.Reward, now)) return new UserMailAcquireResponse { ResultNumber = (int)UserMailAcquireResponse.Results.MAIL_ACQUIRE_INVALID, MailIndex = q.MailIndex };
        u.Mail.Remove(mail);
        return new UserMailAcquireResponse { MailIndex = q.MailIndex, RewardItem = mail.Reward };
    }

    /// <summary>Price and contents come with the request (ShopStar); buying the time-limited
    /// product ends its sale. Star products sell any number of times: the client's shop names
    /// each of them RECORD_PRODUCT, and only real-money products are records in its data.</summary>
    BuyShopStarResponse BuyShopStar(BuyShopStarRequest q, UserRecord u, DateTime now)
    {
        ShopStar shop = q.ShopStar;
        BuyShopStarResponse Fail(BuyShopStarResponse.Results r) => new BuyShopStarResponse { ResultNumber = (int)r, Star = u.Star, LastIndex = (int)u.MailLastIndex, Count = u.Mail.Count };
        if (shop.ShopPriceType != ShopPriceTypes.STAR) return Fail(BuyShopStarResponse.Results.SHOP_STAR_BUY_REALMONEY_INVALID);
        if (shop.Star != u.Star || shop.UseStar < 0 || shop.UseStar > u.Star) return Fail(BuyShopStarResponse.Results.SHOP_STAR_BUY_STAR_INVALID);

        u.Star -= shop.UseStar;
        var given = shop.AcquireRewardList.Where(r => u.Grant(r, now)).ToList();
        if (shop.Uid == u.TimeLimitShopUid && u.TimeLimitShopUntil > now) u.TimeLimitShopUntil = now;
        return new BuyShopStarResponse { Star = u.Star, RewardItemList = given, IsDirectAcquire = true, LastIndex = (int)u.MailLastIndex, Count = u.Mail.Count };
    }

    /// <summary>No store can be asked here to verify the receipt: the purchase is refused.</summary>
    BuyShopRealMoneyResponse BuyShopRealMoney(BuyShopRealMoneyRequest q, UserRecord u, DateTime now)
    {
        return new BuyShopRealMoneyResponse { ResultNumber = (int)BuyShopRealMoneyResponse.Results.RECEIPT_INVALID, LastIndex = (int)u.MailLastIndex, Count = u.Mail.Count };
    }
}
