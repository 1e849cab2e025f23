/*
 * Encodes and decodes client-to-server request objects, and the shared records and enums they
 * carry, by turning an integer key into a call to a type-specific Write or Read overload.
 * Serialize takes a key and a boxed value, casts the value to the type bound to that key, and
 * passes it with the ProtoWriter to the matching Write. Deserialize does the same with a
 * ProtoReader and returns whatever the matching Read produces. Both switches share one key table:
 * 0 to 52 are requests, and 53 to 71 are shared records and enums. A key must therefore name the
 * same type in both switches. The static ReadXxx methods repeat the enum reading path of
 * Deserialize as calls that need no model instance.
 */
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class PetitoClientPacketDataSerializerRequest : ProtoBuf.Meta.TypeModel
{
	/// <summary>
	/// The cast is what binds a key to an encoder: C# overload resolution on the cast type picks
	/// which Write runs. If the value's runtime type does not match the key, the cast throws
	/// InvalidCastException before anything is written.
	/// </summary>
	protected override void Serialize(int key, object value, ProtoWriter writer)
	{
		// A key outside 0 to 71 matches no case and falls out of the switch, so nothing is written
		// and no error is raised. For example, key 72 returns with the writer untouched.
		switch(key)
		{
			// Keys 0 to 52 are the request messages. Each number here must name the same type as
			// the case with that number in Deserialize; otherwise a message written as one type
			// would be read back as another.
			case 0: Write((Petito_Share.ClientServerPacket.ToServer.AccountLinkCheckRequest)value, writer); break;
			case 1: Write((Petito_Share.ClientServerPacket.ToServer.LoginAccountWithLinkBenderRequest)value, writer); break;
			case 2: Write((Petito_Share.ClientServerPacket.ToServer.AccountCreateRequest)value, writer); break;
			case 3: Write((Petito_Share.ClientServerPacket.ToServer.ServerTimeRequest)value, writer); break;
			case 4: Write((Petito_Share.ClientServerPacket.ToServer.LoginRequest)value, writer); break;
			case 5: Write((Petito_Share.ClientServerPacket.ToServer.GameStartV2Request)value, writer); break;
			case 6: Write((Petito_Share.ClientServerPacket.ToServer.BeginGameStartRequest)value, writer); break;
			case 7: Write((Petito_Share.ClientServerPacket.ToServer.GameEndRequest)value, writer); break;
			case 8: Write((Petito_Share.ClientServerPacket.ToServer.StoryOpenRequest)value, writer); break;
			case 9: Write((Petito_Share.ClientServerPacket.ToServer.UserItemInventoryRequest)value, writer); break;
			case 10: Write((Petito_Share.ClientServerPacket.ToServer.UserHeartRequest)value, writer); break;
			case 11: Write((Petito_Share.ClientServerPacket.ToServer.UserStoryBookRequest)value, writer); break;
			case 12: Write((Petito_Share.ClientServerPacket.ToServer.UserStageRequest)value, writer); break;
			case 13: Write((Petito_Share.ClientServerPacket.ToServer.UserIllustRequest)value, writer); break;
			case 14: Write((Petito_Share.ClientServerPacket.ToServer.UserSDRequest)value, writer); break;
			case 15: Write((Petito_Share.ClientServerPacket.ToServer.UserCharacterRequest)value, writer); break;
			case 16: Write((Petito_Share.ClientServerPacket.ToServer.EndGameStartRequest)value, writer); break;
			case 17: Write((Petito_Share.ClientServerPacket.ToServer.UserGameStartCountRequest)value, writer); break;
			case 18: Write((Petito_Share.ClientServerPacket.ToServer.GameInItemBuyWithStarRequest)value, writer); break;
			case 19: Write((Petito_Share.ClientServerPacket.ToServer.UserMailBoxRequest)value, writer); break;
			case 20: Write((Petito_Share.ClientServerPacket.ToServer.UserMailBoxCheckRequest)value, writer); break;
			case 21: Write((Petito_Share.ClientServerPacket.ToServer.UserMailAcquireRequest)value, writer); break;
			case 22: Write((Petito_Share.ClientServerPacket.ToServer.UserDailyRewardRequest)value, writer); break;
			case 23: Write((Petito_Share.ClientServerPacket.ToServer.UserDailyRewardCheckRequest)value, writer); break;
			case 24: Write((Petito_Share.ClientServerPacket.ToServer.UserAchievementRequest)value, writer); break;
			case 25: Write((Petito_Share.ClientServerPacket.ToServer.UserAchievementGroupRequest)value, writer); break;
			case 26: Write((Petito_Share.ClientServerPacket.ToServer.UserAchievementAcquireRequest)value, writer); break;
			case 27: Write((Petito_Share.ClientServerPacket.ToServer.UserAchievementGroupAcquireRequest)value, writer); break;
			case 28: Write((Petito_Share.ClientServerPacket.ToServer.BuySubStoryRequest)value, writer); break;
			case 29: Write((Petito_Share.ClientServerPacket.ToServer.UserDeviceMiscRegeditRequest)value, writer); break;
			case 30: Write((Petito_Share.ClientServerPacket.ToServer.UserDevicePushRegeditRequest)value, writer); break;
			case 31: Write((Petito_Share.ClientServerPacket.ToServer.UserDevicePushRequest)value, writer); break;
			case 32: Write((Petito_Share.ClientServerPacket.ToServer.UserAchievementAccumulateRequest)value, writer); break;
			case 33: Write((Petito_Share.ClientServerPacket.ToServer.BuyShopStarRequest)value, writer); break;
			case 34: Write((Petito_Share.ClientServerPacket.ToServer.BuyShopRealMoneyRequest)value, writer); break;
			case 35: Write((Petito_Share.ClientServerPacket.ToServer.UserShopRecordRequest)value, writer); break;
			case 36: Write((Petito_Share.ClientServerPacket.ToServer.UserPartTimeItemRequest)value, writer); break;
			case 37: Write((Petito_Share.ClientServerPacket.ToServer.BuyCharacterRequest)value, writer); break;
			case 38: Write((Petito_Share.ClientServerPacket.ToServer.UserShopTimeLimitRequest)value, writer); break;
			case 39: Write((Petito_Share.ClientServerPacket.ToServer.UserChoiceMainCharacterUpdateRequest)value, writer); break;
			// Record keys such as this one take a plain cast, so a null value goes through
			// unchanged if the type is a class and throws if it is a struct.
			case 40: Write((Petito_Share.ClientServerPacket.ToServer.NickNameCheckRequest)value, writer); break;
			case 41: Write((Petito_Share.ClientServerPacket.ToServer.GameInItemUseItemRequest)value, writer); break;
			case 42: Write((Petito_Share.ClientServerPacket.ToServer.GameContinueRequest)value, writer); break;
			// Enum keys arrive boxed, and the cast unboxes them. Unboxing null to an enum throws
			// NullReferenceException, so Serialize needs a non-null value for keys 53, 57, 59 to
			// 61 and 66 to 71. For example, Serialize(57, value, writer) calls the StoryTypes
			// overload of Write.
			case 43: Write((Petito_Share.ClientServerPacket.ToServer.UserUnityRewardRequest)value, writer); break;
			case 44: Write((Petito_Share.ClientServerPacket.ToServer.UserUnityRewardItemUpdateRequest)value, writer); break;
			case 45: Write((Petito_Share.ClientServerPacket.ToServer.UserNickNameChangeRequest)value, writer); break;
			case 46: Write((Petito_Share.ClientServerPacket.ToServer.LinkBenderUnRegistRequest)value, writer); break;
			case 47: Write((Petito_Share.ClientServerPacket.ToServer.LinkBenderCheckRequest)value, writer); break;
			case 48: Write((Petito_Share.ClientServerPacket.ToServer.LinkBenderRegistRequest)value, writer); break;
			case 49: Write((Petito_Share.ClientServerPacket.ToServer.AccountDeleteRequest)value, writer); break;
			case 50: Write((Petito_Share.ClientServerPacket.ToServer.UseriOSReStorePurchasedRequest)value, writer); break;
			case 51: Write((Petito_Share.ClientServerPacket.ToServer.GameEndReGameRequest)value, writer); break;
			case 52: Write((Petito_Share.ClientServerPacket.ToServer.UserStageScoreRequest)value, writer); break;
			case 53: Write((Petito_Share.Petito_Enum.AcccountLinkBenderType)value, writer); break;
			case 54: Write((Petito_Share.ClientServerPacket.ShareFormat.AppleAccountLink)value, writer); break;
			case 55: Write((Petito_Share.ClientServerPacket.ShareFormat.ConsumableItem)value, writer); break;
			case 56: Write((Petito_Share.ClientServerPacket.ShareFormat.RewardItem)value, writer); break;
			case 57: Write((Petito_Share.Petito_Enum.StoryTypes)value, writer); break;
			case 58: Write((Petito_Share.ClientServerPacket.ShareFormat.StoryReward)value, writer); break;
			case 59: Write((Petito_Share.Petito_Enum.ConsumableItemTypes)value, writer); break;
			case 60: Write((Petito_Share.Petito_Enum.InGameItemUseTypes)value, writer); break;
			case 61: Write((Petito_Share.Petito_Enum.DeviceTypes)value, writer); break;
			case 62: Write((Petito_Share.ClientServerPacket.ShareFormat.ShopStar)value, writer); break;
			case 63: Write((Petito_Share.ClientServerPacket.ShareFormat.ShopRealMoney)value, writer); break;
			case 64: Write((Petito_Share.ClientServerPacket.ShareFormat.UnityReward)value, writer); break;
			case 65: Write((Petito_Share.ClientServerPacket.ShareFormat.ReStoreInfo)value, writer); break;
			case 66: Write((Petito_Share.Petito_Enum.RewardTypes)value, writer); break;
			case 67: Write((Petito_Share.Petito_Enum.StoryRewardTypes)value, writer); break;
			case 68: Write((Petito_Share.Petito_Enum.ShopProductTypes)value, writer); break;
			case 69: Write((Petito_Share.Petito_Enum.ShopPriceTypes)value, writer); break;
			case 70: Write((Petito_Share.Petito_Enum.MarketTypes)value, writer); break;
			// Key 71 is the last entry. A new type gets key 72 in both this switch and
			// Deserialize, and existing numbers keep their types so already encoded keys still
			// decode the same way.
			case 71: Write((Petito_Share.Petito_Enum.UnityRewardTypes)value, writer); break;
		}
	}
	/// <summary>
	/// Reads one value of the type bound to key from reader and returns it boxed. The incoming
	/// value, which may be null, is passed to Read as its starting instance, and whatever Read
	/// returns becomes the result.
	/// </summary>
	protected override object Deserialize(int key, object value, ProtoReader reader)
	{
		// Every case returns directly, so no break is needed and exactly one Read runs per call.
		switch(key)
		{
			// These cases cast value directly with no null guard, unlike the enum keys further
			// down. A null value reaches Read as null for a class type, while for a struct type
			// the cast itself throws.
			case 0: return Read((Petito_Share.ClientServerPacket.ToServer.AccountLinkCheckRequest)value, reader);
			case 1: return Read((Petito_Share.ClientServerPacket.ToServer.LoginAccountWithLinkBenderRequest)value, reader);
			case 2: return Read((Petito_Share.ClientServerPacket.ToServer.AccountCreateRequest)value, reader);
			case 3: return Read((Petito_Share.ClientServerPacket.ToServer.ServerTimeRequest)value, reader);
			case 4: return Read((Petito_Share.ClientServerPacket.ToServer.LoginRequest)value, reader);
			case 5: return Read((Petito_Share.ClientServerPacket.ToServer.GameStartV2Request)value, reader);
			case 6: return Read((Petito_Share.ClientServerPacket.ToServer.BeginGameStartRequest)value, reader);
			case 7: return Read((Petito_Share.ClientServerPacket.ToServer.GameEndRequest)value, reader);
			case 8: return Read((Petito_Share.ClientServerPacket.ToServer.StoryOpenRequest)value, reader);
			case 9: return Read((Petito_Share.ClientServerPacket.ToServer.UserItemInventoryRequest)value, reader);
			case 10: return Read((Petito_Share.ClientServerPacket.ToServer.UserHeartRequest)value, reader);
			case 11: return Read((Petito_Share.ClientServerPacket.ToServer.UserStoryBookRequest)value, reader);
			case 12: return Read((Petito_Share.ClientServerPacket.ToServer.UserStageRequest)value, reader);
			case 13: return Read((Petito_Share.ClientServerPacket.ToServer.UserIllustRequest)value, reader);
			case 14: return Read((Petito_Share.ClientServerPacket.ToServer.UserSDRequest)value, reader);
			case 15: return Read((Petito_Share.ClientServerPacket.ToServer.UserCharacterRequest)value, reader);
			case 16: return Read((Petito_Share.ClientServerPacket.ToServer.EndGameStartRequest)value, reader);
			case 17: return Read((Petito_Share.ClientServerPacket.ToServer.UserGameStartCountRequest)value, reader);
			case 18: return Read((Petito_Share.ClientServerPacket.ToServer.GameInItemBuyWithStarRequest)value, reader);
			case 19: return Read((Petito_Share.ClientServerPacket.ToServer.UserMailBoxRequest)value, reader);
			case 20: return Read((Petito_Share.ClientServerPacket.ToServer.UserMailBoxCheckRequest)value, reader);
			case 21: return Read((Petito_Share.ClientServerPacket.ToServer.UserMailAcquireRequest)value, reader);
			case 22: return Read((Petito_Share.ClientServerPacket.ToServer.UserDailyRewardRequest)value, reader);
			case 23: return Read((Petito_Share.ClientServerPacket.ToServer.UserDailyRewardCheckRequest)value, reader);
			case 24: return Read((Petito_Share.ClientServerPacket.ToServer.UserAchievementRequest)value, reader);
			case 25: return Read((Petito_Share.ClientServerPacket.ToServer.UserAchievementGroupRequest)value, reader);
			case 26: return Read((Petito_Share.ClientServerPacket.ToServer.UserAchievementAcquireRequest)value, reader);
			case 27: return Read((Petito_Share.ClientServerPacket.ToServer.UserAchievementGroupAcquireRequest)value, reader);
			case 28: return Read((Petito_Share.ClientServerPacket.ToServer.BuySubStoryRequest)value, reader);
			case 29: return Read((Petito_Share.ClientServerPacket.ToServer.UserDeviceMiscRegeditRequest)value, reader);
			case 30: return Read((Petito_Share.ClientServerPacket.ToServer.UserDevicePushRegeditRequest)value, reader);
			case 31: return Read((Petito_Share.ClientServerPacket.ToServer.UserDevicePushRequest)value, reader);
			case 32: return Read((Petito_Share.ClientServerPacket.ToServer.UserAchievementAccumulateRequest)value, reader);
			case 33: return Read((Petito_Share.ClientServerPacket.ToServer.BuyShopStarRequest)value, reader);
			case 34: return Read((Petito_Share.ClientServerPacket.ToServer.BuyShopRealMoneyRequest)value, reader);
			case 35: return Read((Petito_Share.ClientServerPacket.ToServer.UserShopRecordRequest)value, reader);
			case 36: return Read((Petito_Share.ClientServerPacket.ToServer.UserPartTimeItemRequest)value, reader);
			case 37: return Read((Petito_Share.ClientServerPacket.ToServer.BuyCharacterRequest)value, reader);
			case 38: return Read((Petito_Share.ClientServerPacket.ToServer.UserShopTimeLimitRequest)value, reader);
			case 39: return Read((Petito_Share.ClientServerPacket.ToServer.UserChoiceMainCharacterUpdateRequest)value, reader);
			case 40: return Read((Petito_Share.ClientServerPacket.ToServer.NickNameCheckRequest)value, reader);
			case 41: return Read((Petito_Share.ClientServerPacket.ToServer.GameInItemUseItemRequest)value, reader);
			case 42: return Read((Petito_Share.ClientServerPacket.ToServer.GameContinueRequest)value, reader);
			case 43: return Read((Petito_Share.ClientServerPacket.ToServer.UserUnityRewardRequest)value, reader);
			case 44: return Read((Petito_Share.ClientServerPacket.ToServer.UserUnityRewardItemUpdateRequest)value, reader);
			case 45: return Read((Petito_Share.ClientServerPacket.ToServer.UserNickNameChangeRequest)value, reader);
			case 46: return Read((Petito_Share.ClientServerPacket.ToServer.LinkBenderUnRegistRequest)value, reader);
			case 47: return Read((Petito_Share.ClientServerPacket.ToServer.LinkBenderCheckRequest)value, reader);
			case 48: return Read((Petito_Share.ClientServerPacket.ToServer.LinkBenderRegistRequest)value, reader);
			case 49: return Read((Petito_Share.ClientServerPacket.ToServer.AccountDeleteRequest)value, reader);
			case 50: return Read((Petito_Share.ClientServerPacket.ToServer.UseriOSReStorePurchasedRequest)value, reader);
			case 51: return Read((Petito_Share.ClientServerPacket.ToServer.GameEndReGameRequest)value, reader);
			case 52: return Read((Petito_Share.ClientServerPacket.ToServer.UserStageScoreRequest)value, reader);
			// Casting null to an enum would throw, so the ternary substitutes default of the enum,
			// the value 0, as Read's starting value. A non-null value is unboxed exactly as in
			// Serialize. For example, Deserialize(53, null, reader) evaluates
			// Read(default(AcccountLinkBenderType), reader).
			case 53: return value == null ? Read(default(Petito_Share.Petito_Enum.AcccountLinkBenderType), reader) : Read((Petito_Share.Petito_Enum.AcccountLinkBenderType)value, reader);
			// The plain-cast pattern resumes here. The null guard appears only on the enum keys
			// 53, 57, 59 to 61 and 66 to 71, and every record key between them casts directly.
			case 54: return Read((Petito_Share.ClientServerPacket.ShareFormat.AppleAccountLink)value, reader);
			case 55: return Read((Petito_Share.ClientServerPacket.ShareFormat.ConsumableItem)value, reader);
			case 56: return Read((Petito_Share.ClientServerPacket.ShareFormat.RewardItem)value, reader);
			case 57: return value == null ? Read(default(Petito_Share.Petito_Enum.StoryTypes), reader) : Read((Petito_Share.Petito_Enum.StoryTypes)value, reader);
			case 58: return Read((Petito_Share.ClientServerPacket.ShareFormat.StoryReward)value, reader);
			case 59: return value == null ? Read(default(Petito_Share.Petito_Enum.ConsumableItemTypes), reader) : Read((Petito_Share.Petito_Enum.ConsumableItemTypes)value, reader);
			case 60: return value == null ? Read(default(Petito_Share.Petito_Enum.InGameItemUseTypes), reader) : Read((Petito_Share.Petito_Enum.InGameItemUseTypes)value, reader);
			// Key 61 ends the run of enums 59 to 61. Like the other guarded cases, it returns the
			// result of Read, not the substituted default, so the zero value is only a starting
			// point for the read.
			case 61: return value == null ? Read(default(Petito_Share.Petito_Enum.DeviceTypes), reader) : Read((Petito_Share.Petito_Enum.DeviceTypes)value, reader);
			case 62: return Read((Petito_Share.ClientServerPacket.ShareFormat.ShopStar)value, reader);
			case 63: return Read((Petito_Share.ClientServerPacket.ShareFormat.ShopRealMoney)value, reader);
			case 64: return Read((Petito_Share.ClientServerPacket.ShareFormat.UnityReward)value, reader);
			case 65: return Read((Petito_Share.ClientServerPacket.ShareFormat.ReStoreInfo)value, reader);
			case 66: return value == null ? Read(default(Petito_Share.Petito_Enum.RewardTypes), reader) : Read((Petito_Share.Petito_Enum.RewardTypes)value, reader);
			case 67: return value == null ? Read(default(Petito_Share.Petito_Enum.StoryRewardTypes), reader) : Read((Petito_Share.Petito_Enum.StoryRewardTypes)value, reader);
			case 68: return value == null ? Read(default(Petito_Share.Petito_Enum.ShopProductTypes), reader) : Read((Petito_Share.Petito_Enum.ShopProductTypes)value, reader);
			case 69: return value == null ? Read(default(Petito_Share.Petito_Enum.ShopPriceTypes), reader) : Read((Petito_Share.Petito_Enum.ShopPriceTypes)value, reader);
			case 70: return value == null ? Read(default(Petito_Share.Petito_Enum.MarketTypes), reader) : Read((Petito_Share.Petito_Enum.MarketTypes)value, reader);
			case 71: return value == null ? Read(default(Petito_Share.Petito_Enum.UnityRewardTypes), reader) : Read((Petito_Share.Petito_Enum.UnityRewardTypes)value, reader);
			// Any key with no case returns null without touching reader, for example key -1 or 72.
			// A caller therefore receives null both for an unknown key and for whatever a Read
			// returns as null.
			default: return null;
		}
	}
	/// <summary>
	/// A static copy of the key 53 case in Deserialize. It makes the same substitution of zero for
	/// null and calls the same Read overload, so both paths give identical results for identical
	/// reader input.
	/// </summary>
	internal static object ReadAccountLinkBenderType(object value, ProtoReader reader)
	{
		return value == null ? Read(default(Petito_Share.Petito_Enum.AcccountLinkBenderType), reader) : Read((Petito_Share.Petito_Enum.AcccountLinkBenderType)value, reader);
	}
	/// <summary>
	/// Mirrors key 57. ReadStoryTypes(null, reader) makes exactly the call that Deserialize(57,
	/// null, reader) makes.
	/// </summary>
	internal static object ReadStoryTypes(object value, ProtoReader reader)
	{
		return value == null ? Read(default(Petito_Share.Petito_Enum.StoryTypes), reader) : Read((Petito_Share.Petito_Enum.StoryTypes)value, reader);
	}
	/// <summary>
	/// Mirrors key 59. A non-null value must be a boxed ConsumableItemTypes, or unboxing throws
	/// before the reader is touched.
	/// </summary>
	internal static object ReadConsumableItemTypes(object value, ProtoReader reader)
	{
		return value == null ? Read(default(Petito_Share.Petito_Enum.ConsumableItemTypes), reader) : Read((Petito_Share.Petito_Enum.ConsumableItemTypes)value, reader);
	}
	/// <summary>
	/// Mirrors key 60, starting from the zero value of InGameItemUseTypes when value is null.
	/// </summary>
	internal static object ReadInGameItemUseTypes(object value, ProtoReader reader)
	{
		return value == null ? Read(default(Petito_Share.Petito_Enum.InGameItemUseTypes), reader) : Read((Petito_Share.Petito_Enum.InGameItemUseTypes)value, reader);
	}
	/// <summary>
	/// Mirrors key 61. The result is the boxed object that Read returns, not the value passed in.
	/// </summary>
	internal static object ReadDeviceTypes(object value, ProtoReader reader)
	{
		return value == null ? Read(default(Petito_Share.Petito_Enum.DeviceTypes), reader) : Read((Petito_Share.Petito_Enum.DeviceTypes)value, reader);
	}
	/// <summary>
	/// Mirrors key 66, with the same substitution of the zero value for null.
	/// </summary>
	internal static object ReadRewardTypes(object value, ProtoReader reader)
	{
		return value == null ? Read(default(Petito_Share.Petito_Enum.RewardTypes), reader) : Read((Petito_Share.Petito_Enum.RewardTypes)value, reader);
	}
	/// <summary>
	/// Mirrors key 67. Any change to how StoryRewardTypes is read has to be made both here and in
	/// that case, since each repeats the logic instead of calling the other.
	/// </summary>
	internal static object ReadStoryRewardTypes(object value, ProtoReader reader)
	{
		return value == null ? Read(default(Petito_Share.Petito_Enum.StoryRewardTypes), reader) : Read((Petito_Share.Petito_Enum.StoryRewardTypes)value, reader);
	}
	/// <summary>
	/// Mirrors key 68. With a null value, Read starts from ShopProductTypes value 0.
	/// </summary>
	internal static object ReadShopProductTypes(object value, ProtoReader reader)
	{
		return value == null ? Read(default(Petito_Share.Petito_Enum.ShopProductTypes), reader) : Read((Petito_Share.Petito_Enum.ShopProductTypes)value, reader);
	}
	/// <summary>
	/// Mirrors key 69. A boxed value of another enum type throws InvalidCastException at the
	/// unboxing step.
	/// </summary>
	internal static object ReadShopPriceTypes(object value, ProtoReader reader)
	{
		return value == null ? Read(default(Petito_Share.Petito_Enum.ShopPriceTypes), reader) : Read((Petito_Share.Petito_Enum.ShopPriceTypes)value, reader);
	}
	/// <summary>
	/// Mirrors key 70, with the same zero-for-null start and the same Read overload.
	/// </summary>
	internal static object ReadMarketTypes(object value, ProtoReader reader)
	{
		return value == null ? Read(default(Petito_Share.Petito_Enum.MarketTypes), reader) : Read((Petito_Share.Petito_Enum.MarketTypes)value, reader);
	}
	/// <summary>
	/// Mirrors key 71, the last key. Each enum key from 53 to 71 has exactly one static helper
	/// here, in the same order as the Deserialize cases.
	/// </summary>
	internal static object ReadUnityRewardTypes(object value, ProtoReader reader)
	{
		return value == null ? Read(default(Petito_Share.Petito_Enum.UnityRewardTypes), reader) : Read((Petito_Share.Petito_Enum.UnityRewardTypes)value, reader);
	}
}
