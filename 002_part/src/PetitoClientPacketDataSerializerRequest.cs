/*
 * Converts client request objects for account link checks, linked-account login, account creation,
 * server time, login and game start into protocol buffer messages and back, on top of
 * protobuf-net's TypeModel. Each request type has a Write overload that emits only non-default
 * fields under fixed field numbers. Most also have a Read overload that walks field headers until
 * the message ends and creates the target object lazily. Nested AppleAccountLink and
 * ConsumableItem values go to their own Write or Read overloads between StartSubItem and
 * EndSubItem calls, which keeps length prefixes and boundaries correct. The field numbers below
 * are the wire contract with whoever decodes these messages.
 */
using ProtoBuf;
using ProtoBuf.Meta;

using System;
using System.Collections.Generic;

public sealed partial class PetitoClientPacketDataSerializerRequest : TypeModel
{
    /// <summary>
    /// Static map from a Type to an int. Being readonly fixes only the dictionary reference, so its
    /// entries can still change after it is assigned.
    /// </summary>
    private static readonly Dictionary<Type, int> knownTypes;

    static PetitoClientPacketDataSerializerRequest()
    {
        knownTypes = new Dictionary<Type, int>(72)
        {
            { typeof(Petito_Share.ClientServerPacket.ToServer.AccountLinkCheckRequest), 0 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.LoginAccountWithLinkBenderRequest), 1 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.AccountCreateRequest), 2 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.ServerTimeRequest), 3 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.LoginRequest), 4 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.GameStartV2Request), 5 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.BeginGameStartRequest), 6 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.GameEndRequest), 7 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.StoryOpenRequest), 8 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.UserItemInventoryRequest), 9 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.UserHeartRequest), 10 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.UserStoryBookRequest), 11 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.UserStageRequest), 12 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.UserIllustRequest), 13 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.UserSDRequest), 14 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.UserCharacterRequest), 15 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.EndGameStartRequest), 16 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.UserGameStartCountRequest), 17 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.GameInItemBuyWithStarRequest), 18 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.UserMailBoxRequest), 19 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.UserMailBoxCheckRequest), 20 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.UserMailAcquireRequest), 21 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.UserDailyRewardRequest), 22 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.UserDailyRewardCheckRequest), 23 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.UserAchievementRequest), 24 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.UserAchievementGroupRequest), 25 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.UserAchievementAcquireRequest), 26 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.UserAchievementGroupAcquireRequest), 27 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.BuySubStoryRequest), 28 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.UserDeviceMiscRegeditRequest), 29 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.UserDevicePushRegeditRequest), 30 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.UserDevicePushRequest), 31 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.UserAchievementAccumulateRequest), 32 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.BuyShopStarRequest), 33 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.BuyShopRealMoneyRequest), 34 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.UserShopRecordRequest), 35 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.UserPartTimeItemRequest), 36 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.BuyCharacterRequest), 37 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.UserShopTimeLimitRequest), 38 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.UserChoiceMainCharacterUpdateRequest), 39 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.NickNameCheckRequest), 40 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.GameInItemUseItemRequest), 41 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.GameContinueRequest), 42 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.UserUnityRewardRequest), 43 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.UserUnityRewardItemUpdateRequest), 44 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.UserNickNameChangeRequest), 45 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.LinkBenderUnRegistRequest), 46 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.LinkBenderCheckRequest), 47 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.LinkBenderRegistRequest), 48 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.AccountDeleteRequest), 49 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.UseriOSReStorePurchasedRequest), 50 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.GameEndReGameRequest), 51 },
            { typeof(Petito_Share.ClientServerPacket.ToServer.UserStageScoreRequest), 52 },
            { typeof(Petito_Share.Petito_Enum.AcccountLinkBenderType), 53 },
            { typeof(Petito_Share.ClientServerPacket.ShareFormat.AppleAccountLink), 54 },
            { typeof(Petito_Share.ClientServerPacket.ShareFormat.ConsumableItem), 55 },
            { typeof(Petito_Share.ClientServerPacket.ShareFormat.RewardItem), 56 },
            { typeof(Petito_Share.Petito_Enum.StoryTypes), 57 },
            { typeof(Petito_Share.ClientServerPacket.ShareFormat.StoryReward), 58 },
            { typeof(Petito_Share.Petito_Enum.ConsumableItemTypes), 59 },
            { typeof(Petito_Share.Petito_Enum.InGameItemUseTypes), 60 },
            { typeof(Petito_Share.Petito_Enum.DeviceTypes), 61 },
            { typeof(Petito_Share.ClientServerPacket.ShareFormat.ShopStar), 62 },
            { typeof(Petito_Share.ClientServerPacket.ShareFormat.ShopRealMoney), 63 },
            { typeof(Petito_Share.ClientServerPacket.ShareFormat.UnityReward), 64 },
            { typeof(Petito_Share.ClientServerPacket.ShareFormat.ReStoreInfo), 65 },
            { typeof(Petito_Share.Petito_Enum.RewardTypes), 66 },
            { typeof(Petito_Share.Petito_Enum.StoryRewardTypes), 67 },
            { typeof(Petito_Share.Petito_Enum.ShopProductTypes), 68 },
            { typeof(Petito_Share.Petito_Enum.ShopPriceTypes), 69 },
            { typeof(Petito_Share.Petito_Enum.MarketTypes), 70 },
            { typeof(Petito_Share.Petito_Enum.UnityRewardTypes), 71 },
        };
    }

    /// <summary>
    /// Emits the fields of an AccountLinkCheckRequest in field-number order and leaves out every
    /// value equal to its default, so an object holding only defaults produces an empty message.
    /// </summary>
    private static void Write(Petito_Share.ClientServerPacket.ToServer.AccountLinkCheckRequest obj, ProtoBuf.ProtoWriter writer) {
		// Refuses any object whose runtime type is a subclass. Only the exact type's fields are
		// known here, so a derived object would otherwise be written as its base without
		// complaint.
		if (obj.GetType() != typeof(Petito_Share.ClientServerPacket.ToServer.AccountLinkCheckRequest)) ThrowUnexpectedSubtype(typeof(Petito_Share.ClientServerPacket.ToServer.AccountLinkCheckRequest), obj.GetType());
		{
			Petito_Share.Petito_Enum.AcccountLinkBenderType value = obj.BenderType;
			// Field 1 is a varint. The enum's zero value is not written at all, so on reading
			// BenderType keeps whatever value the constructor gave it.
			if(value != default(Petito_Share.Petito_Enum.AcccountLinkBenderType)) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32((Int32)value, writer); }
		}
		{
			string value = obj.BenderId;
			// A null string is skipped, while any non-null string gets a header and a length
			// prefix.
			if (value != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(value, writer); }
		}
		{
			string value = obj.BenderToken;
			if (value != null) { ProtoWriter.WriteFieldHeader(3, WireType.String, writer); ProtoWriter.WriteString(value, writer); }
		}
		{
			Petito_Share.ClientServerPacket.ShareFormat.AppleAccountLink value = obj.AppleAccountLink;
			// Nested message: StartSubItem opens the length-prefixed body, the AppleAccountLink
			// overload of Write fills it, and EndSubItem closes it with the right length. The
			// three calls must stay together and in this order.
			if (value != null) { ProtoWriter.WriteFieldHeader(4, WireType.String, writer); SubItemToken token = ProtoWriter.StartSubItem(value, writer); Write(value, writer); ProtoWriter.EndSubItem(token, writer); }
		}
	}
    /// <summary>
    /// Reads an AccountLinkCheckRequest, merging into obj when one is passed and otherwise creating
    /// one. Fields may arrive in any order, and a scalar field seen twice keeps the later value.
    /// </summary>
    private static Petito_Share.ClientServerPacket.ToServer.AccountLinkCheckRequest Read(Petito_Share.ClientServerPacket.ToServer.AccountLinkCheckRequest obj, ProtoBuf.ProtoReader reader) {
		int num;
		// ReadFieldHeader returns zero at the end of the current message or sub-item, which ends
		// the loop.
		while((num = reader.ReadFieldHeader()) > 0)
		{
			switch(num)
			{
			case 1:
			{
				// The object is created only when a field is met. NoteObject registers it with the
				// reader as the instance being built, and every case repeats this step.
				if(obj == null) { var created = new Petito_Share.ClientServerPacket.ToServer.AccountLinkCheckRequest(); ProtoReader.NoteObject(created, reader); obj = created; }
				// The int is cast without range checks, so a number outside the enum's declared
				// members is stored as it is.
				Petito_Share.Petito_Enum.AcccountLinkBenderType value = (Petito_Share.Petito_Enum.AcccountLinkBenderType)reader.ReadInt32(); 
				obj.BenderType = value; break;
			}
			case 2:
			{
				string value;
				if(obj == null) { var created = new Petito_Share.ClientServerPacket.ToServer.AccountLinkCheckRequest(); ProtoReader.NoteObject(created, reader); obj = created; }
				// Only a null result leaves BenderId unchanged.
				value = reader.ReadString(); if (value != null) {
				obj.BenderId = value;
				}
				break;
			}
			case 3:
			{
				string value;
				if(obj == null) { var created = new Petito_Share.ClientServerPacket.ToServer.AccountLinkCheckRequest(); ProtoReader.NoteObject(created, reader); obj = created; }
				value = reader.ReadString(); if (value != null) {
				obj.BenderToken = value;
				}
				break;
			}
			case 4:
			{
				if(obj == null) { var created = new Petito_Share.ClientServerPacket.ToServer.AccountLinkCheckRequest(); ProtoReader.NoteObject(created, reader); obj = created; }
				// The current AppleAccountLink is handed to the nested Read so that overload can
				// fill that instance rather than start from nothing.
				Petito_Share.ClientServerPacket.ShareFormat.AppleAccountLink existing = obj.AppleAccountLink;
				ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(reader);
				Petito_Share.ClientServerPacket.ShareFormat.AppleAccountLink value = Read(existing, reader);
				// EndSubItem must follow the nested Read so the outer reader resumes exactly after
				// the sub-message's length.
				ProtoReader.EndSubItem(token, reader);
			
				if (value != null) {
				obj.AppleAccountLink = value;
				}
				break;
			}
			default:
			{
				if(obj == null) { var created = new Petito_Share.ClientServerPacket.ToServer.AccountLinkCheckRequest(); ProtoReader.NoteObject(created, reader); obj = created; }
				// Unknown field numbers are consumed whole according to their wire type, which
				// keeps the reader aligned when a sender adds fields this code does not know.
				reader.SkipField();
			break;
			}
			}
		}
		// An empty message still yields a new, registered object, so this method never returns
		// null.
		if(obj == null) { var created = new Petito_Share.ClientServerPacket.ToServer.AccountLinkCheckRequest(); ProtoReader.NoteObject(created, reader); obj = created; }
		return obj;
	}
    /// <summary>
    /// Same layout as AccountLinkCheckRequest, with BenderType 1, BenderId 2, BenderToken 3 and
    /// AppleAccountLink 4, so both messages encode these fields identically.
    /// </summary>
    private static void Write(Petito_Share.ClientServerPacket.ToServer.LoginAccountWithLinkBenderRequest obj, ProtoBuf.ProtoWriter writer) {
		if (obj.GetType() != typeof(Petito_Share.ClientServerPacket.ToServer.LoginAccountWithLinkBenderRequest)) ThrowUnexpectedSubtype(typeof(Petito_Share.ClientServerPacket.ToServer.LoginAccountWithLinkBenderRequest), obj.GetType());
		{
			Petito_Share.Petito_Enum.AcccountLinkBenderType value = obj.BenderType;
			if(value != default(Petito_Share.Petito_Enum.AcccountLinkBenderType)) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32((Int32)value, writer); }
		}
		{
			string value = obj.BenderId;
			if (value != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(value, writer); }
		}
		{
			string value = obj.BenderToken;
			if (value != null) { ProtoWriter.WriteFieldHeader(3, WireType.String, writer); ProtoWriter.WriteString(value, writer); }
		}
		{
			Petito_Share.ClientServerPacket.ShareFormat.AppleAccountLink value = obj.AppleAccountLink;
			if (value != null) { ProtoWriter.WriteFieldHeader(4, WireType.String, writer); SubItemToken token = ProtoWriter.StartSubItem(value, writer); Write(value, writer); ProtoWriter.EndSubItem(token, writer); }
		}
	}
    /// <summary>
    /// Mirrors the AccountLinkCheckRequest reader field for field. A change to the numbering in one
    /// of the pair does not carry over to the other.
    /// </summary>
    private static Petito_Share.ClientServerPacket.ToServer.LoginAccountWithLinkBenderRequest Read(Petito_Share.ClientServerPacket.ToServer.LoginAccountWithLinkBenderRequest obj, ProtoBuf.ProtoReader reader) {
		int num;
		while((num = reader.ReadFieldHeader()) > 0)
		{
			switch(num)
			{
			case 1:
			{
				if(obj == null) { var created = new Petito_Share.ClientServerPacket.ToServer.LoginAccountWithLinkBenderRequest(); ProtoReader.NoteObject(created, reader); obj = created; }
				Petito_Share.Petito_Enum.AcccountLinkBenderType value = (Petito_Share.Petito_Enum.AcccountLinkBenderType)reader.ReadInt32(); 
				obj.BenderType = value; break;
			}
			case 2:
			{
				string value;
				if(obj == null) { var created = new Petito_Share.ClientServerPacket.ToServer.LoginAccountWithLinkBenderRequest(); ProtoReader.NoteObject(created, reader); obj = created; }
				value = reader.ReadString(); if (value != null) {
				obj.BenderId = value;
				}
				break;
			}
			case 3:
			{
				string value;
				if(obj == null) { var created = new Petito_Share.ClientServerPacket.ToServer.LoginAccountWithLinkBenderRequest(); ProtoReader.NoteObject(created, reader); obj = created; }
				value = reader.ReadString(); if (value != null) {
				obj.BenderToken = value;
				}
				break;
			}
			case 4:
			{
				if(obj == null) { var created = new Petito_Share.ClientServerPacket.ToServer.LoginAccountWithLinkBenderRequest(); ProtoReader.NoteObject(created, reader); obj = created; }
				Petito_Share.ClientServerPacket.ShareFormat.AppleAccountLink existing = obj.AppleAccountLink;
				ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(reader);
				Petito_Share.ClientServerPacket.ShareFormat.AppleAccountLink value = Read(existing, reader);
				ProtoReader.EndSubItem(token, reader);
			
				// A null result from the nested read leaves any AppleAccountLink already on the
				// object in place.
				if (value != null) {
				obj.AppleAccountLink = value;
				}
				break;
			}
			default:
			{
				if(obj == null) { var created = new Petito_Share.ClientServerPacket.ToServer.LoginAccountWithLinkBenderRequest(); ProtoReader.NoteObject(created, reader); obj = created; }
				// Skipping here lets this request tolerate extra fields, for example a field 5
				// added later by the writer side.
				reader.SkipField();
			break;
			}
			}
		}
		// Guarantees a non-null result for an empty body, as in the other readers.
		if(obj == null) { var created = new Petito_Share.ClientServerPacket.ToServer.LoginAccountWithLinkBenderRequest(); ProtoReader.NoteObject(created, reader); obj = created; }
		return obj;
	}
    /// <summary>
    /// NickName takes field 1 here, so every shared field moves up by one against the two link
    /// requests. BenderType is 2 and AppleAccountLink is 5, so numbers must not be copied between
    /// these message types.
    /// </summary>
    private static void Write(Petito_Share.ClientServerPacket.ToServer.AccountCreateRequest obj, ProtoBuf.ProtoWriter writer) {
		if (obj.GetType() != typeof(Petito_Share.ClientServerPacket.ToServer.AccountCreateRequest)) ThrowUnexpectedSubtype(typeof(Petito_Share.ClientServerPacket.ToServer.AccountCreateRequest), obj.GetType());
		{
			string value = obj.NickName;
			if (value != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(value, writer); }
		}
		{
			Petito_Share.Petito_Enum.AcccountLinkBenderType value = obj.BenderType;
			if(value != default(Petito_Share.Petito_Enum.AcccountLinkBenderType)) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32((Int32)value, writer); }
		}
		{
			string value = obj.BenderId;
			// BenderId is field 3 in this message, not field 2 as in the link requests.
			if (value != null) { ProtoWriter.WriteFieldHeader(3, WireType.String, writer); ProtoWriter.WriteString(value, writer); }
		}
		{
			string value = obj.BenderToken;
			if (value != null) { ProtoWriter.WriteFieldHeader(4, WireType.String, writer); ProtoWriter.WriteString(value, writer); }
		}
		{
			Petito_Share.ClientServerPacket.ShareFormat.AppleAccountLink value = obj.AppleAccountLink;
			if (value != null) { ProtoWriter.WriteFieldHeader(5, WireType.String, writer); SubItemToken token = ProtoWriter.StartSubItem(value, writer); Write(value, writer); ProtoWriter.EndSubItem(token, writer); }
		}
		{
			int value = obj.AgreeTermVersion;
			// AgreeTermVersion 0 is not sent. A value of 3 becomes header byte 0x30 (field 6, wire
			// type 0) followed by the varint 0x03.
			if (value != default(int)) { ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer); ProtoWriter.WriteInt32(value, writer); }
		}
		{
			int value = obj.LanguageCode;
			// LanguageCode follows the same rule: its field 7 header is 0x38, and zero is left
			// off.
			if (value != default(int)) { ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer); ProtoWriter.WriteInt32(value, writer); }
		}
	}
    /// <summary>
    /// Case numbers track the writer above, so NickName is read from field 1 and BenderType from
    /// field 2.
    /// </summary>
    private static Petito_Share.ClientServerPacket.ToServer.AccountCreateRequest Read(Petito_Share.ClientServerPacket.ToServer.AccountCreateRequest obj, ProtoBuf.ProtoReader reader) {
		int num;
		while((num = reader.ReadFieldHeader()) > 0)
		{
			switch(num)
			{
			case 1:
			{
				string value;
				if(obj == null) { var created = new Petito_Share.ClientServerPacket.ToServer.AccountCreateRequest(); ProtoReader.NoteObject(created, reader); obj = created; }
				value = reader.ReadString(); if (value != null) {
				obj.NickName = value;
				}
				break;
			}
			case 2:
			{
				if(obj == null) { var created = new Petito_Share.ClientServerPacket.ToServer.AccountCreateRequest(); ProtoReader.NoteObject(created, reader); obj = created; }
				Petito_Share.Petito_Enum.AcccountLinkBenderType value = (Petito_Share.Petito_Enum.AcccountLinkBenderType)reader.ReadInt32(); 
				obj.BenderType = value; break;
			}
			case 3:
			{
				string value;
				if(obj == null) { var created = new Petito_Share.ClientServerPacket.ToServer.AccountCreateRequest(); ProtoReader.NoteObject(created, reader); obj = created; }
				value = reader.ReadString(); if (value != null) {
				obj.BenderId = value;
				}
				break;
			}
			case 4:
			{
				string value;
				if(obj == null) { var created = new Petito_Share.ClientServerPacket.ToServer.AccountCreateRequest(); ProtoReader.NoteObject(created, reader); obj = created; }
				value = reader.ReadString(); if (value != null) {
				obj.BenderToken = value;
				}
				break;
			}
			case 5:
			{
				if(obj == null) { var created = new Petito_Share.ClientServerPacket.ToServer.AccountCreateRequest(); ProtoReader.NoteObject(created, reader); obj = created; }
				Petito_Share.ClientServerPacket.ShareFormat.AppleAccountLink existing = obj.AppleAccountLink;
				ProtoBuf.SubItemToken token = ProtoReader.StartSubItem(reader);
				// The nested read runs inside the sub-item bounds set by StartSubItem, so it stops
				// at the end of the AppleAccountLink body and not at the end of the outer message.
				Petito_Share.ClientServerPacket.ShareFormat.AppleAccountLink value = Read(existing, reader);
				ProtoReader.EndSubItem(token, reader);
			
				if (value != null) {
				obj.AppleAccountLink = value;
				}
				break;
			}
			case 6:
			{
				if(obj == null) { var created = new Petito_Share.ClientServerPacket.ToServer.AccountCreateRequest(); ProtoReader.NoteObject(created, reader); obj = created; }
				Int32 value;
				value = reader.ReadInt32(); 
				// A negative int from the writer arrives as a ten-byte varint under the protobuf
				// int32 rule and is read back intact.
				obj.AgreeTermVersion = value; break;
			}
			case 7:
			{
				if(obj == null) { var created = new Petito_Share.ClientServerPacket.ToServer.AccountCreateRequest(); ProtoReader.NoteObject(created, reader); obj = created; }
				Int32 value;
				value = reader.ReadInt32(); 
				obj.LanguageCode = value; break;
			}
			default:
			{
				// Even for a skipped field the object is created, so an input made only of unknown
				// fields still returns an instance.
				if(obj == null) { var created = new Petito_Share.ClientServerPacket.ToServer.AccountCreateRequest(); ProtoReader.NoteObject(created, reader); obj = created; }
				reader.SkipField();
			break;
			}
			}
		}
		if(obj == null) { var created = new Petito_Share.ClientServerPacket.ToServer.AccountCreateRequest(); ProtoReader.NoteObject(created, reader); obj = created; }
		return obj;
	}
    /// <summary>
    /// Only RandomValue is sent, and when it is zero the message body is empty.
    /// </summary>
    private static void Write(Petito_Share.ClientServerPacket.ToServer.ServerTimeRequest obj, ProtoBuf.ProtoWriter writer) {
		if (obj.GetType() != typeof(Petito_Share.ClientServerPacket.ToServer.ServerTimeRequest)) ThrowUnexpectedSubtype(typeof(Petito_Share.ClientServerPacket.ToServer.ServerTimeRequest), obj.GetType());
		{
			int value = obj.RandomValue;
			if (value != default(int)) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(value, writer); }
		}
	}
    /// <summary>
    /// Returns a new ServerTimeRequest even for an empty body, with RandomValue left at its initial
    /// value.
    /// </summary>
    private static Petito_Share.ClientServerPacket.ToServer.ServerTimeRequest Read(Petito_Share.ClientServerPacket.ToServer.ServerTimeRequest obj, ProtoBuf.ProtoReader reader) {
		int num;
		while((num = reader.ReadFieldHeader()) > 0)
		{
			switch(num)
			{
			case 1:
			{
				if(obj == null) { var created = new Petito_Share.ClientServerPacket.ToServer.ServerTimeRequest(); ProtoReader.NoteObject(created, reader); obj = created; }
				Int32 value;
				value = reader.ReadInt32(); 
				// A repeated field 1 overwrites the earlier value, so the last occurrence wins.
				obj.RandomValue = value; break;
			}
			default:
			{
				if(obj == null) { var created = new Petito_Share.ClientServerPacket.ToServer.ServerTimeRequest(); ProtoReader.NoteObject(created, reader); obj = created; }
				reader.SkipField();
			break;
			}
			}
		}
		if(obj == null) { var created = new Petito_Share.ClientServerPacket.ToServer.ServerTimeRequest(); ProtoReader.NoteObject(created, reader); obj = created; }
		return obj;
	}
    /// <summary>
    /// Writes LoginRequest fields 1 to 4 in order, each omitted when zero or null.
    /// </summary>
    private static void Write(Petito_Share.ClientServerPacket.ToServer.LoginRequest obj, ProtoBuf.ProtoWriter writer) {
		if (obj.GetType() != typeof(Petito_Share.ClientServerPacket.ToServer.LoginRequest)) ThrowUnexpectedSubtype(typeof(Petito_Share.ClientServerPacket.ToServer.LoginRequest), obj.GetType());
		{
			long value = obj.UserKey;
			// UserKey goes out as a 64-bit varint under field 1. A key of 300 is the header 0x08
			// followed by the two bytes 0xAC 0x02.
			if (value != default(long)) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt64(value, writer); }
		}
		{
			string value = obj.UserUUID;
			if (value != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(value, writer); }
		}
		{
			int value = obj.ServerKey;
			// ServerKey and ContentVersion use fields 3 and 4, and negative values are written as
			// ten-byte varints.
			if (value != default(int)) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(value, writer); }
		}
		{
			int value = obj.ContentVersion;
			if (value != default(int)) { ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteInt32(value, writer); }
		}
	}
    /// <summary>
    /// Reads a LoginRequest using the same lazy creation, merge and skip pattern as the readers
    /// above.
    /// </summary>
    private static Petito_Share.ClientServerPacket.ToServer.LoginRequest Read(Petito_Share.ClientServerPacket.ToServer.LoginRequest obj, ProtoBuf.ProtoReader reader) {
		int num;
		while((num = reader.ReadFieldHeader()) > 0)
		{
			switch(num)
			{
			case 1:
			{
				if(obj == null) { var created = new Petito_Share.ClientServerPacket.ToServer.LoginRequest(); ProtoReader.NoteObject(created, reader); obj = created; }
				Int64 value;
				// ReadInt64 for field 1 lets keys beyond the int range survive the round trip.
				value = reader.ReadInt64(); 
				obj.UserKey = value; break;
			}
			case 2:
			{
				string value;
				if(obj == null) { var created = new Petito_Share.ClientServerPacket.ToServer.LoginRequest(); ProtoReader.NoteObject(created, reader); obj = created; }
				value = reader.ReadString(); if (value != null) {
				obj.UserUUID = value;
				}
				break;
			}
			case 3:
			{
				if(obj == null) { var created = new Petito_Share.ClientServerPacket.ToServer.LoginRequest(); ProtoReader.NoteObject(created, reader); obj = created; }
				Int32 value;
				value = reader.ReadInt32(); 
				// No range check is applied to ServerKey, so any int from the stream is stored.
				obj.ServerKey = value; break;
			}
			case 4:
			{
				if(obj == null) { var created = new Petito_Share.ClientServerPacket.ToServer.LoginRequest(); ProtoReader.NoteObject(created, reader); obj = created; }
				Int32 value;
				value = reader.ReadInt32(); 
				obj.ContentVersion = value; break;
			}
			default:
			{
				if(obj == null) { var created = new Petito_Share.ClientServerPacket.ToServer.LoginRequest(); ProtoReader.NoteObject(created, reader); obj = created; }
				reader.SkipField();
			break;
			}
			}
		}
		if(obj == null) { var created = new Petito_Share.ClientServerPacket.ToServer.LoginRequest(); ProtoReader.NoteObject(created, reader); obj = created; }
		return obj;
	}
    /// <summary>
    /// Shares fields 1 to 3 with LoginRequest, then writes Stage as 4 and GameStartCount as 5.
    /// </summary>
    private static void Write(Petito_Share.ClientServerPacket.ToServer.GameStartV2Request obj, ProtoBuf.ProtoWriter writer) {
		if (obj.GetType() != typeof(Petito_Share.ClientServerPacket.ToServer.GameStartV2Request)) ThrowUnexpectedSubtype(typeof(Petito_Share.ClientServerPacket.ToServer.GameStartV2Request), obj.GetType());
		{
			long value = obj.UserKey;
			if (value != default(long)) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt64(value, writer); }
		}
		{
			string value = obj.UserUUID;
			if (value != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(value, writer); }
		}
		{
			int value = obj.ServerKey;
			if (value != default(int)) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(value, writer); }
		}
		{
			int value = obj.Stage;
			if (value != default(int)) { ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteInt32(value, writer); }
		}
		{
			int value = obj.GameStartCount;
			if (value != default(int)) { ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); ProtoWriter.WriteInt32(value, writer); }
		}
	}
    /// <summary>
    /// Same merge-and-skip pattern. Stage and GameStartCount are taken as sent, with no range
    /// checks.
    /// </summary>
    private static Petito_Share.ClientServerPacket.ToServer.GameStartV2Request Read(Petito_Share.ClientServerPacket.ToServer.GameStartV2Request obj, ProtoBuf.ProtoReader reader) {
		int num;
		while((num = reader.ReadFieldHeader()) > 0)
		{
			switch(num)
			{
			case 1:
			{
				if(obj == null) { var created = new Petito_Share.ClientServerPacket.ToServer.GameStartV2Request(); ProtoReader.NoteObject(created, reader); obj = created; }
				Int64 value;
				value = reader.ReadInt64(); 
				// UserKey is read as 64 bits here too, matching the WriteInt64 call in the writer.
				obj.UserKey = value; break;
			}
			case 2:
			{
				string value;
				if(obj == null) { var created = new Petito_Share.ClientServerPacket.ToServer.GameStartV2Request(); ProtoReader.NoteObject(created, reader); obj = created; }
				value = reader.ReadString(); if (value != null) {
				obj.UserUUID = value;
				}
				break;
			}
			case 3:
			{
				if(obj == null) { var created = new Petito_Share.ClientServerPacket.ToServer.GameStartV2Request(); ProtoReader.NoteObject(created, reader); obj = created; }
				Int32 value;
				value = reader.ReadInt32(); 
				obj.ServerKey = value; break;
			}
			case 4:
			{
				if(obj == null) { var created = new Petito_Share.ClientServerPacket.ToServer.GameStartV2Request(); ProtoReader.NoteObject(created, reader); obj = created; }
				Int32 value;
				value = reader.ReadInt32(); 
				// Field 4 means Stage in this message, while in LoginRequest the same number
				// carries ContentVersion.
				obj.Stage = value; break;
			}
			case 5:
			{
				if(obj == null) { var created = new Petito_Share.ClientServerPacket.ToServer.GameStartV2Request(); ProtoReader.NoteObject(created, reader); obj = created; }
				Int32 value;
				value = reader.ReadInt32(); 
				obj.GameStartCount = value; break;
			}
			default:
			{
				if(obj == null) { var created = new Petito_Share.ClientServerPacket.ToServer.GameStartV2Request(); ProtoReader.NoteObject(created, reader); obj = created; }
				// Skipped fields leave every known property untouched.
				reader.SkipField();
			break;
			}
			}
		}
		if(obj == null) { var created = new Petito_Share.ClientServerPacket.ToServer.GameStartV2Request(); ProtoReader.NoteObject(created, reader); obj = created; }
		return obj;
	}
    /// <summary>
    /// Writes the game start request. Fields 1 to 3 match LoginRequest, the item list is field 4,
    /// Heart is 5 and GameStartCount is 6.
    /// </summary>
    private static void Write(Petito_Share.ClientServerPacket.ToServer.BeginGameStartRequest obj, ProtoBuf.ProtoWriter writer) {
		if (obj.GetType() != typeof(Petito_Share.ClientServerPacket.ToServer.BeginGameStartRequest)) ThrowUnexpectedSubtype(typeof(Petito_Share.ClientServerPacket.ToServer.BeginGameStartRequest), obj.GetType());
		{
			long value = obj.UserKey;
			if (value != default(long)) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt64(value, writer); }
		}
		{
			string value = obj.UserUUID;
			if (value != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(value, writer); }
		}
		{
			int value = obj.ServerKey;
			if (value != default(int)) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(value, writer); }
		}
		{
			// A null list and an empty list both write nothing, so a reader cannot tell them
			// apart.
			List<Petito_Share.ClientServerPacket.ShareFormat.ConsumableItem> list = obj.UseItemList;
		// Each ConsumableItem gets its own field 4 header and length-prefixed body in list order,
		// forming a repeated field. The finally block disposes the enumerator even if an item
		// write throws.
		if (list != null) { List<Petito_Share.ClientServerPacket.ShareFormat.ConsumableItem>.Enumerator enumerator = list.GetEnumerator(); try { while (enumerator.MoveNext()) { Petito_Share.ClientServerPacket.ShareFormat.ConsumableItem current = enumerator.Current; ProtoWriter.WriteFieldHeader(4, WireType.String, writer); SubItemToken token = ProtoWriter.StartSubItem(current, writer); Write(current, writer); ProtoWriter.EndSubItem(token, writer); } } finally { enumerator.Dispose(); } }
		}
		{
			int value = obj.Heart;
			// Heart uses field 5 here, unlike GameStartV2Request, where field 5 is GameStartCount.
			if (value != default(int)) { ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); ProtoWriter.WriteInt32(value, writer); }
		}
		{
			int value = obj.GameStartCount;
			// GameStartCount is field 6 in this message, and zero is omitted.
			if (value != default(int)) { ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer); ProtoWriter.WriteInt32(value, writer); }
		}
	}
}
