/*
 * Maps each server-to-client message type, and the shared records and enumerations they contain,
 * to a fixed integer key, then uses that key to route protobuf-net writes and reads to a Write or
 * Read overload for that type. The static constructor fills knownTypes once, before any member of
 * the class runs. Serialize and Deserialize switch on the same numbers, so the dictionary and both
 * switches must list every type under the same key. On the read side, enumeration keys go through
 * small helpers so that a null incoming value becomes the enumeration's default instead of a
 * failed unbox.
 */
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using Petito_Share.ClientServerPacket.ToClient;
using static Petito_Share.Petito_Enum;
using Petito_Share.ClientServerPacket.ShareFormat;

public sealed partial class PetitoClientPacketDataSerializerResponse : TypeModel
{
    /// <summary>
    /// Runs once per application domain, before the first instance is created or any static member
    /// is touched, so knownTypes is always filled by the time Serialize or Deserialize can be
    /// called. If it throws, the type stays unusable and every later access rethrows
    /// TypeInitializationException.
    /// </summary>
    static PetitoClientPacketDataSerializerResponse()
    {
        // Keys run from 0 to 71 with no gaps, and the capacity of 72 equals the entry count, so
        // the table never has to resize. The collection initializer calls Add, so listing the same
        // type twice throws ArgumentException during type initialization. Each key must match its
        // case label in both switches below. For example, StoryReward is 59 here and in both
        // switches; if it were renumbered 60 in only one place, a StoryReward would reach the
        // BitGroupListRow case and its cast would throw InvalidCastException.
        knownTypes = new Dictionary<System.Type, int>(72)
        {
            { typeof(AccountLinkCheckResponse), 0 },
            { typeof(LoginAccountWithLinkBenderResponse), 1 },
            { typeof(AccountCreateResponse), 2 },
            { typeof(ServerTimeResponse), 3 },
            { typeof(LoginResponse), 4 },
            { typeof(GameStartV2Response), 5 },
            { typeof(BeginGameStartResponse), 6 },
            { typeof(GameEndResponse), 7 },
            { typeof(StoryOpenResponse), 8 },
            { typeof(UserItemInventoryResponse), 9 },
            { typeof(UserHeartResponse), 10 },
            { typeof(UserStoryBookResponse), 11 },
            { typeof(UserStageResponse), 12 },
            { typeof(UserIllustResponse), 13 },
            { typeof(UserSDResponse), 14 },
            { typeof(UserCharacterResponse), 15 },
            { typeof(EndGameStartResponse), 16 },
            { typeof(UserGameStartCountResponse), 17 },
            { typeof(GameInItemBuyWithStarResponse), 18 },
            { typeof(UserMailBoxResponse), 19 },
            { typeof(UserMailBoxCheckResponse), 20 },
            { typeof(UserMailAcquireResponse), 21 },
            { typeof(UserDailyRewardResponse), 22 },
            { typeof(UserDailyRewardCheckResponse), 23 },
            { typeof(UserAchievementResponse), 24 },
            { typeof(UserAchievementGroupResponse), 25 },
            { typeof(UserAchievementAcquireResponse), 26 },
            { typeof(UserAchievementGroupAcquireResponse), 27 },
            { typeof(BuySubStoryResponse), 28 },
            { typeof(UserDeviceMiscRegeditResponse), 29 },
            { typeof(UserDevicePushRegeditResponse), 30 },
            { typeof(UserDevicePushResponse), 31 },
            { typeof(UserAchievementAccumulateResponse), 32 },
            { typeof(BuyShopStarResponse), 33 },
            { typeof(BuyShopRealMoneyResponse), 34 },
            { typeof(UserShopRecordResponse), 35 },
            { typeof(UserPartTimeItemResponse), 36 },
            { typeof(BuyCharacterResponse), 37 },
            { typeof(UserShopTimeLimitResponse), 38 },
            { typeof(UserChoiceMainCharacterUpdateResponse), 39 },
            { typeof(NickNameCheckResponse), 40 },
            { typeof(GameInItemUseItemResponse), 41 },
            { typeof(GameContinueResponse), 42 },
            { typeof(UserUnityRewardResponse), 43 },
            { typeof(UserUnityRewardItemUpdateResponse), 44 },
            { typeof(UserNickNameChangeResponse), 45 },
            { typeof(LinkBenderUnRegistResponse), 46 },
            { typeof(LinkBenderCheckResponse), 47 },
            { typeof(LinkBenderRegistResponse), 48 },
            { typeof(AccountDeleteResponse), 49 },
            { typeof(UseriOSReStorePurchasedReqsponse), 50 },
            { typeof(GameEndReGameResponse), 51 },
            { typeof(UserStageScoreResponse), 52 },
            { typeof(AcccountLinkBenderType), 53 },
            { typeof(ConsumableItem), 54 },
            { typeof(StoryBook), 55 },
            { typeof(ShopTimeLimit), 56 },
            { typeof(RewardItem), 57 },
            { typeof(StoryTypes), 58 },
            { typeof(StoryReward), 59 },
            { typeof(BitGroupListRow), 60 },
            { typeof(ConsumableItemTypes), 61 },
            { typeof(InGameItemUseTypes), 62 },
            { typeof(MailBox), 63 },
            { typeof(AchievementAccumulate), 64 },
            { typeof(PartTimeItem), 65 },
            { typeof(UnityReward), 66 },
            { typeof(RewardTypes), 67 },
            { typeof(StoryRewardTypes), 68 },
            { typeof(AchievementAccumulateTypes), 69 },
            { typeof(PartTimeItemTypes), 70 },
            { typeof(UnityRewardTypes), 71 },
        };
    }

    /// <summary>
    /// Writes one object whose type has already been resolved to key through the knownTypes table.
    /// The cast in each case selects the matching Write overload at compile time. value must
    /// therefore really be of the type registered for that key, or the cast throws
    /// InvalidCastException before anything is written to dest.
    /// </summary>
    protected override void Serialize(int key, object value, ProtoWriter dest)
    {
        // Keys 0 to 52 are the Response types and 53 to 71 mix shared records such as MailBox with
        // enumerations such as StoryTypes, in exactly the order of knownTypes.
        switch(key)
        {
            case 0: Write((AccountLinkCheckResponse)value, dest); break;
            case 1: Write((LoginAccountWithLinkBenderResponse)value, dest); break;
            case 2: Write((AccountCreateResponse)value, dest); break;
            case 3: Write((ServerTimeResponse)value, dest); break;
            // Example: a LoginResponse is registered as 4, so Serialize(4, reply, dest) lands
            // here, casts reply back to LoginResponse and hands it with dest to the LoginResponse
            // Write overload.
            case 4: Write((LoginResponse)value, dest); break;
            case 5: Write((GameStartV2Response)value, dest); break;
            case 6: Write((BeginGameStartResponse)value, dest); break;
            case 7: Write((GameEndResponse)value, dest); break;
            case 8: Write((StoryOpenResponse)value, dest); break;
            case 9: Write((UserItemInventoryResponse)value, dest); break;
            case 10: Write((UserHeartResponse)value, dest); break;
            case 11: Write((UserStoryBookResponse)value, dest); break;
            case 12: Write((UserStageResponse)value, dest); break;
            case 13: Write((UserIllustResponse)value, dest); break;
            case 14: Write((UserSDResponse)value, dest); break;
            case 15: Write((UserCharacterResponse)value, dest); break;
            case 16: Write((EndGameStartResponse)value, dest); break;
            case 17: Write((UserGameStartCountResponse)value, dest); break;
            case 18: Write((GameInItemBuyWithStarResponse)value, dest); break;
            case 19: Write((UserMailBoxResponse)value, dest); break;
            case 20: Write((UserMailBoxCheckResponse)value, dest); break;
            case 21: Write((UserMailAcquireResponse)value, dest); break;
            case 22: Write((UserDailyRewardResponse)value, dest); break;
            case 23: Write((UserDailyRewardCheckResponse)value, dest); break;
            case 24: Write((UserAchievementResponse)value, dest); break;
            case 25: Write((UserAchievementGroupResponse)value, dest); break;
            case 26: Write((UserAchievementAcquireResponse)value, dest); break;
            case 27: Write((UserAchievementGroupAcquireResponse)value, dest); break;
            case 28: Write((BuySubStoryResponse)value, dest); break;
            case 29: Write((UserDeviceMiscRegeditResponse)value, dest); break;
            case 30: Write((UserDevicePushRegeditResponse)value, dest); break;
            case 31: Write((UserDevicePushResponse)value, dest); break;
            case 32: Write((UserAchievementAccumulateResponse)value, dest); break;
            case 33: Write((BuyShopStarResponse)value, dest); break;
            case 34: Write((BuyShopRealMoneyResponse)value, dest); break;
            case 35: Write((UserShopRecordResponse)value, dest); break;
            case 36: Write((UserPartTimeItemResponse)value, dest); break;
            case 37: Write((BuyCharacterResponse)value, dest); break;
            case 38: Write((UserShopTimeLimitResponse)value, dest); break;
            case 39: Write((UserChoiceMainCharacterUpdateResponse)value, dest); break;
            case 40: Write((NickNameCheckResponse)value, dest); break;
            case 41: Write((GameInItemUseItemResponse)value, dest); break;
            case 42: Write((GameContinueResponse)value, dest); break;
            case 43: Write((UserUnityRewardResponse)value, dest); break;
            case 44: Write((UserUnityRewardItemUpdateResponse)value, dest); break;
            case 45: Write((UserNickNameChangeResponse)value, dest); break;
            case 46: Write((LinkBenderUnRegistResponse)value, dest); break;
            case 47: Write((LinkBenderCheckResponse)value, dest); break;
            case 48: Write((LinkBenderRegistResponse)value, dest); break;
            case 49: Write((AccountDeleteResponse)value, dest); break;
            case 50: Write((UseriOSReStorePurchasedReqsponse)value, dest); break;
            case 51: Write((GameEndReGameResponse)value, dest); break;
            case 52: Write((UserStageScoreResponse)value, dest); break;
            // value must be a boxed AcccountLinkBenderType here. For the enumeration keys (53, 58,
            // 61, 62 and 67 to 71) the cast unboxes, so a null value throws NullReferenceException
            // on the write side; the null-to-default substitution exists only in Deserialize.
            case 53: Write((AcccountLinkBenderType)value, dest); break;
            case 54: Write((ConsumableItem)value, dest); break;
            case 55: Write((StoryBook)value, dest); break;
            case 56: Write((ShopTimeLimit)value, dest); break;
            case 57: Write((RewardItem)value, dest); break;
            case 58: Write((StoryTypes)value, dest); break;
            case 59: Write((StoryReward)value, dest); break;
            case 60: Write((BitGroupListRow)value, dest); break;
            case 61: Write((ConsumableItemTypes)value, dest); break;
            case 62: Write((InGameItemUseTypes)value, dest); break;
            case 63: Write((MailBox)value, dest); break;
            case 64: Write((AchievementAccumulate)value, dest); break;
            case 65: Write((PartTimeItem)value, dest); break;
            case 66: Write((UnityReward)value, dest); break;
            case 67: Write((RewardTypes)value, dest); break;
            case 68: Write((StoryRewardTypes)value, dest); break;
            case 69: Write((AchievementAccumulateTypes)value, dest); break;
            case 70: Write((PartTimeItemTypes)value, dest); break;
            case 71: Write((UnityRewardTypes)value, dest); break;
            // An unknown key, such as 72 or -1, falls through without error and writes nothing to
            // dest. A type missing from this switch therefore produces an empty write rather than
            // an exception.
            default: break;
        }
    }

    /// <summary>
    /// Reads one object for key from source and returns it as object, boxing the result when the
    /// Read overload yields a value type. value is handed to that key's Read overload along with
    /// source. Every case returns directly, so no case falls through to the next.
    /// </summary>
    protected override object Deserialize(int key, object value, ProtoReader source)
    {
        switch(key)
        {
            // Example: Deserialize(0, existing, source) casts existing to AccountLinkCheckResponse
            // and returns what that type's Read overload produces from source.
            case 0: return Read((AccountLinkCheckResponse)value, source);
            case 1: return Read((LoginAccountWithLinkBenderResponse)value, source);
            case 2: return Read((AccountCreateResponse)value, source);
            case 3: return Read((ServerTimeResponse)value, source);
            case 4: return Read((LoginResponse)value, source);
            case 5: return Read((GameStartV2Response)value, source);
            case 6: return Read((BeginGameStartResponse)value, source);
            case 7: return Read((GameEndResponse)value, source);
            case 8: return Read((StoryOpenResponse)value, source);
            case 9: return Read((UserItemInventoryResponse)value, source);
            case 10: return Read((UserHeartResponse)value, source);
            case 11: return Read((UserStoryBookResponse)value, source);
            case 12: return Read((UserStageResponse)value, source);
            case 13: return Read((UserIllustResponse)value, source);
            case 14: return Read((UserSDResponse)value, source);
            case 15: return Read((UserCharacterResponse)value, source);
            case 16: return Read((EndGameStartResponse)value, source);
            case 17: return Read((UserGameStartCountResponse)value, source);
            case 18: return Read((GameInItemBuyWithStarResponse)value, source);
            case 19: return Read((UserMailBoxResponse)value, source);
            case 20: return Read((UserMailBoxCheckResponse)value, source);
            case 21: return Read((UserMailAcquireResponse)value, source);
            case 22: return Read((UserDailyRewardResponse)value, source);
            case 23: return Read((UserDailyRewardCheckResponse)value, source);
            case 24: return Read((UserAchievementResponse)value, source);
            case 25: return Read((UserAchievementGroupResponse)value, source);
            case 26: return Read((UserAchievementAcquireResponse)value, source);
            case 27: return Read((UserAchievementGroupAcquireResponse)value, source);
            case 28: return Read((BuySubStoryResponse)value, source);
            case 29: return Read((UserDeviceMiscRegeditResponse)value, source);
            case 30: return Read((UserDevicePushRegeditResponse)value, source);
            case 31: return Read((UserDevicePushResponse)value, source);
            case 32: return Read((UserAchievementAccumulateResponse)value, source);
            case 33: return Read((BuyShopStarResponse)value, source);
            case 34: return Read((BuyShopRealMoneyResponse)value, source);
            case 35: return Read((UserShopRecordResponse)value, source);
            case 36: return Read((UserPartTimeItemResponse)value, source);
            case 37: return Read((BuyCharacterResponse)value, source);
            case 38: return Read((UserShopTimeLimitResponse)value, source);
            case 39: return Read((UserChoiceMainCharacterUpdateResponse)value, source);
            case 40: return Read((NickNameCheckResponse)value, source);
            case 41: return Read((GameInItemUseItemResponse)value, source);
            case 42: return Read((GameContinueResponse)value, source);
            case 43: return Read((UserUnityRewardResponse)value, source);
            case 44: return Read((UserUnityRewardItemUpdateResponse)value, source);
            case 45: return Read((UserNickNameChangeResponse)value, source);
            case 46: return Read((LinkBenderUnRegistResponse)value, source);
            case 47: return Read((LinkBenderCheckResponse)value, source);
            case 48: return Read((LinkBenderRegistResponse)value, source);
            case 49: return Read((AccountDeleteResponse)value, source);
            case 50: return Read((UseriOSReStorePurchasedReqsponse)value, source);
            case 51: return Read((GameEndReGameResponse)value, source);
            case 52: return Read((UserStageScoreResponse)value, source);
            // Enumeration keys do not cast inline as the other cases do. Instead they call a
            // helper that substitutes the default value when value is null, because unboxing null
            // into an enumeration throws NullReferenceException.
            case 53: return ReadAcccountLinkBenderType(value, source);
            case 54: return Read((ConsumableItem)value, source);
            case 55: return Read((StoryBook)value, source);
            case 56: return Read((ShopTimeLimit)value, source);
            case 57: return Read((RewardItem)value, source);
            case 58: return ReadStoryTypes(value, source);
            case 59: return Read((StoryReward)value, source);
            case 60: return Read((BitGroupListRow)value, source);
            case 61: return ReadConsumableItemTypes(value, source);
            case 62: return ReadInGameItemUseTypes(value, source);
            case 63: return Read((MailBox)value, source);
            case 64: return Read((AchievementAccumulate)value, source);
            case 65: return Read((PartTimeItem)value, source);
            case 66: return Read((UnityReward)value, source);
            case 67: return ReadRewardTypes(value, source);
            case 68: return ReadStoryRewardTypes(value, source);
            case 69: return ReadAchievementAccumulateTypes(value, source);
            case 70: return ReadPartTimeItemTypes(value, source);
            case 71: return ReadUnityRewardTypes(value, source);
            // An unknown key returns null instead of throwing, and nothing is consumed from
            // source, so the caller must treat null as "key not handled".
            default: return null;
        }
    }

    /// <summary>
    /// Wraps the read of AcccountLinkBenderType so that Deserialize can accept a null value; every
    /// helper below repeats this shape for its own enumeration key.
    /// </summary>
    internal static object ReadAcccountLinkBenderType(object value, ProtoReader source)
    {
        // Worked case: a null value selects Read(default(AcccountLinkBenderType), source), while a
        // boxed member is unboxed and passed on instead. Either way the result is boxed back to
        // object for Deserialize to return.
        return value == null ? Read(default(AcccountLinkBenderType), source) : Read((AcccountLinkBenderType)value, source);
    }

    /// <summary>
    /// Key 58: the same null-to-default rule, applied to StoryTypes.
    /// </summary>
    internal static object ReadStoryTypes(object value, ProtoReader source)
    {
        return value == null ? Read(default(StoryTypes), source) : Read((StoryTypes)value, source);
    }

    /// <summary>
    /// Key 61, reached from Deserialize for ConsumableItemTypes.
    /// </summary>
    internal static object ReadConsumableItemTypes(object value, ProtoReader source)
    {
        return value == null ? Read(default(ConsumableItemTypes), source) : Read((ConsumableItemTypes)value, source);
    }

    /// <summary>
    /// Key 62 for InGameItemUseTypes. value must be null or a boxed InGameItemUseTypes, because any
    /// other boxed type fails the unbox with InvalidCastException.
    /// </summary>
    internal static object ReadInGameItemUseTypes(object value, ProtoReader source)
    {
        return value == null ? Read(default(InGameItemUseTypes), source) : Read((InGameItemUseTypes)value, source);
    }

    /// <summary>
    /// Key 67. RewardTypes is the first of five enumeration keys, 67 to 71, that sit together at
    /// the end of knownTypes.
    /// </summary>
    internal static object ReadRewardTypes(object value, ProtoReader source)
    {
        return value == null ? Read(default(RewardTypes), source) : Read((RewardTypes)value, source);
    }

    /// <summary>
    /// Key 68, for StoryRewardTypes.
    /// </summary>
    internal static object ReadStoryRewardTypes(object value, ProtoReader source)
    {
        return value == null ? Read(default(StoryRewardTypes), source) : Read((StoryRewardTypes)value, source);
    }

    /// <summary>
    /// Key 69, for AchievementAccumulateTypes.
    /// </summary>
    internal static object ReadAchievementAccumulateTypes(object value, ProtoReader source)
    {
        return value == null ? Read(default(AchievementAccumulateTypes), source) : Read((AchievementAccumulateTypes)value, source);
    }

    /// <summary>
    /// Key 70, for PartTimeItemTypes.
    /// </summary>
    internal static object ReadPartTimeItemTypes(object value, ProtoReader source)
    {
        return value == null ? Read(default(PartTimeItemTypes), source) : Read((PartTimeItemTypes)value, source);
    }

    /// <summary>
    /// Key 71 is the last key in knownTypes. Adding another enumeration needs an entry at 72, new
    /// cases in both switches and a helper of this shape.
    /// </summary>
    internal static object ReadUnityRewardTypes(object value, ProtoReader source)
    {
        // As in the other helpers, the null check happens before the unbox, so null never reaches
        // the cast.
        return value == null ? Read(default(UnityRewardTypes), source) : Read((UnityRewardTypes)value, source);
    }
}
