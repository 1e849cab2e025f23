/*
 * Encodes and decodes client-to-server request messages in protobuf wire format. Each message type
 * has a pair of static overloads, Write and Read, and the compiler picks the pair by the
 * argument's type. Write emits fields in ascending field-number order and leaves out numbers equal
 * to 0 and null references. Read loops over field headers, dispatches on field number, skips
 * unknown fields and creates the message object only when it first needs it. Embedded messages
 * such as ShopStar, ShopRealMoney and RewardItem travel as length-delimited sub-items, framed by a
 * StartSubItem and EndSubItem pair that share a token.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class PetitoClientPacketDataSerializerRequest : TypeModel {
	private static void Write(Petito_Share.ClientServerPacket.ToServer.UserAchievementAccumulateRequest value, ProtoWriter writer)
	{
		// Only the exact declared type is accepted; a subclass instance makes
		// ThrowUnexpectedSubtype throw instead of being written with its extra members dropped.
		if(value.GetType() != typeof(Petito_Share.ClientServerPacket.ToServer.UserAchievementAccumulateRequest))
			ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Petito_Share.ClientServerPacket.ToServer.UserAchievementAccumulateRequest), value.GetType());
		long num = value.UserKey;
		// Field 1 is a varint and is left out when 0. For UserKey = 5 the writer emits tag byte 8,
		// which is (1 << 3) | 0 for a varint, followed by 5. For UserKey = 0 nothing is emitted,
		// and the reader leaves whatever value the new object's constructor set.
		if(num != default(long)) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt64(num, writer); }
		string text = value.UserUUID;
		// Null is the only string left out. Any other text is written length-prefixed under field
		// 2, whose tag byte is (2 << 3) | 2 = 18.
		if(text != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(text, writer); }
		int number = value.ServerKey;
		if(number != default(int)) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(number, writer); }
	}

	/// <summary>
	/// Merges fields into value, which may be null. ReadFieldHeader returns 0 at the end of the
	/// message or the enclosing sub-item, and that ends the loop. When a field number repeats, the
	/// later value overwrites the earlier one.
	/// </summary>
	private static Petito_Share.ClientServerPacket.ToServer.UserAchievementAccumulateRequest Read(Petito_Share.ClientServerPacket.ToServer.UserAchievementAccumulateRequest value, ProtoReader reader)
	{
		int num;
		// The chained ifs pair with their else blocks in reverse order: the innermost block skips
		// unknown fields, the first else handles field 3 and the outermost else handles field 1.
		// For header 2, the test num != 1 passes and num != 2 fails, so control lands in the
		// UserUUID branch. To add a field, add one more test and one more else in the mirrored
		// position.
		while((num = reader.ReadFieldHeader()) > 0) if(num != 1) if(num != 2) if(num != 3) {
					// Every branch creates the object on first use and registers it with
					// NoteObject before touching it. SkipField consumes the unknown field's
					// payload so the next header is read from the right position.
					if(value == null) ProtoReader.NoteObject(value = new Petito_Share.ClientServerPacket.ToServer.UserAchievementAccumulateRequest(), reader);
					reader.SkipField();
				}
				else {
					if(value == null) ProtoReader.NoteObject(value = new Petito_Share.ClientServerPacket.ToServer.UserAchievementAccumulateRequest(), reader);
					// ServerKey is stored without a check, so an explicit 0 on the wire overwrites
					// an earlier value.
					value.ServerKey = reader.ReadInt32();
				}
				else {
					if(value == null) ProtoReader.NoteObject(value = new Petito_Share.ClientServerPacket.ToServer.UserAchievementAccumulateRequest(), reader);
					string text = reader.ReadString();
					// A null string leaves any existing UserUUID in place instead of clearing it.
					if(text != null) value.UserUUID = text;
				}
			else {
				if(value == null) ProtoReader.NoteObject(value = new Petito_Share.ClientServerPacket.ToServer.UserAchievementAccumulateRequest(), reader);
				value.UserKey = reader.ReadInt64();
			}
		// Guarantees a non-null result even when the message holds no fields, so this method never
		// returns null.
		if(value == null) ProtoReader.NoteObject(value = new Petito_Share.ClientServerPacket.ToServer.UserAchievementAccumulateRequest(), reader);
		return value;
	}

	/// <summary>
	/// Carries the same first three fields as the achievement request, then the nested ShopStar as
	/// field 4 and LanguageNumber as field 5.
	/// </summary>
	private static void Write(Petito_Share.ClientServerPacket.ToServer.BuyShopStarRequest value, ProtoWriter writer)
	{
		if(value.GetType() != typeof(Petito_Share.ClientServerPacket.ToServer.BuyShopStarRequest))
			ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Petito_Share.ClientServerPacket.ToServer.BuyShopStarRequest), value.GetType());
		long num = value.UserKey;
		if(num != default(long)) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt64(num, writer); }
		string text = value.UserUUID;
		if(text != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(text, writer); }
		int number = value.ServerKey;
		if(number != default(int)) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(number, writer); }
		Petito_Share.ClientServerPacket.ShareFormat.ShopStar shopStar = value.ShopStar;
		// StartSubItem opens a length-delimited sub-item, the ShopStar overload of Write fills it,
		// and EndSubItem with the same token closes it. The tag byte is (4 << 3) | 2 = 34. The
		// three calls must stay paired in this order.
		if(shopStar != null) { ProtoWriter.WriteFieldHeader(4, WireType.String, writer); SubItemToken token = ProtoWriter.StartSubItem(shopStar, writer); Write(shopStar, writer); ProtoWriter.EndSubItem(token, writer); }
		number = value.LanguageNumber;
		// A LanguageNumber of 0 is left out and reads back as the constructor's value.
		if(number != default(int)) { ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); ProtoWriter.WriteInt32(number, writer); }
	}

	/// <summary>
	/// Uses the same dispatch scheme with five fields: the innermost else handles field 5 and the
	/// outermost handles field 1.
	/// </summary>
	private static Petito_Share.ClientServerPacket.ToServer.BuyShopStarRequest Read(Petito_Share.ClientServerPacket.ToServer.BuyShopStarRequest value, ProtoReader reader)
	{
		int num;
		while((num = reader.ReadFieldHeader()) > 0) if(num != 1) if(num != 2) if(num != 3) if(num != 4) if(num != 5) {
						if(value == null) ProtoReader.NoteObject(value = new Petito_Share.ClientServerPacket.ToServer.BuyShopStarRequest(), reader);
						reader.SkipField();
					}
					else {
						if(value == null) ProtoReader.NoteObject(value = new Petito_Share.ClientServerPacket.ToServer.BuyShopStarRequest(), reader);
						// LanguageNumber comes from field 5. As everywhere here, a repeated field
						// keeps the last value read.
						value.LanguageNumber = reader.ReadInt32();
					}
					else {
						if(value == null) ProtoReader.NoteObject(value = new Petito_Share.ClientServerPacket.ToServer.BuyShopStarRequest(), reader);
						// The existing ShopStar, which is null on its first occurrence, is passed
						// to the nested Read so that a repeated field 4 can be merged into the
						// same object.
						Petito_Share.ClientServerPacket.ShareFormat.ShopStar shopStar = value.ShopStar;
						// StartSubItem reads the length prefix and bounds the reader to it, so the
						// nested Read's header loop stops at the sub-item's end. EndSubItem with
						// the token restores the outer bounds.
						SubItemToken token = ProtoReader.StartSubItem(reader);
						shopStar = Read(shopStar, reader);
						ProtoReader.EndSubItem(token, reader);
						Petito_Share.ClientServerPacket.ShareFormat.ShopStar shopStar2 = shopStar;
						// Assigned only when non-null, so a null result never clears an existing
						// ShopStar.
						if(shopStar2 != null) value.ShopStar = shopStar2;
					}
					else {
						if(value == null) ProtoReader.NoteObject(value = new Petito_Share.ClientServerPacket.ToServer.BuyShopStarRequest(), reader);
						value.ServerKey = reader.ReadInt32();
					}
					else {
						if(value == null) ProtoReader.NoteObject(value = new Petito_Share.ClientServerPacket.ToServer.BuyShopStarRequest(), reader);
						string text = reader.ReadString();
						if(text != null) value.UserUUID = text;
					}
				else {
					if(value == null) ProtoReader.NoteObject(value = new Petito_Share.ClientServerPacket.ToServer.BuyShopStarRequest(), reader);
					value.UserKey = reader.ReadInt64();
				}
		if(value == null) ProtoReader.NoteObject(value = new Petito_Share.ClientServerPacket.ToServer.BuyShopStarRequest(), reader);
		return value;
	}

	/// <summary>
	/// Matches the star purchase request field for field, with ShopRealMoney in place of ShopStar
	/// under field 4 and LanguageNumber under field 5.
	/// </summary>
	private static void Write(Petito_Share.ClientServerPacket.ToServer.BuyShopRealMoneyRequest value, ProtoWriter writer)
	{
		if(value.GetType() != typeof(Petito_Share.ClientServerPacket.ToServer.BuyShopRealMoneyRequest))
			ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Petito_Share.ClientServerPacket.ToServer.BuyShopRealMoneyRequest), value.GetType());
		long num = value.UserKey;
		if(num != default(long)) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt64(num, writer); }
		string text = value.UserUUID;
		if(text != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(text, writer); }
		int number = value.ServerKey;
		if(number != default(int)) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(number, writer); }
		Petito_Share.ClientServerPacket.ShareFormat.ShopRealMoney shopRealMoney = value.ShopRealMoney;
		// Uses the same sub-item pairing as ShopStar, handing the body to the ShopRealMoney
		// overload of Write.
		if(shopRealMoney != null) { ProtoWriter.WriteFieldHeader(4, WireType.String, writer); SubItemToken token = ProtoWriter.StartSubItem(shopRealMoney, writer); Write(shopRealMoney, writer); ProtoWriter.EndSubItem(token, writer); }
		number = value.LanguageNumber;
		if(number != default(int)) { ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); ProtoWriter.WriteInt32(number, writer); }
	}

	/// <summary>
	/// Field 4 is read into the existing ShopRealMoney, as in the star request. Unknown numbers
	/// such as 6 are skipped, so input carrying extra fields still decodes.
	/// </summary>
	private static Petito_Share.ClientServerPacket.ToServer.BuyShopRealMoneyRequest Read(Petito_Share.ClientServerPacket.ToServer.BuyShopRealMoneyRequest value, ProtoReader reader)
	{
		int num;
		while((num = reader.ReadFieldHeader()) > 0) if(num != 1) if(num != 2) if(num != 3) if(num != 4) if(num != 5) {
						if(value == null) ProtoReader.NoteObject(value = new Petito_Share.ClientServerPacket.ToServer.BuyShopRealMoneyRequest(), reader);
						reader.SkipField();
					}
					else {
						if(value == null) ProtoReader.NoteObject(value = new Petito_Share.ClientServerPacket.ToServer.BuyShopRealMoneyRequest(), reader);
						value.LanguageNumber = reader.ReadInt32();
					}
					else {
						if(value == null) ProtoReader.NoteObject(value = new Petito_Share.ClientServerPacket.ToServer.BuyShopRealMoneyRequest(), reader);
						Petito_Share.ClientServerPacket.ShareFormat.ShopRealMoney shopRealMoney = value.ShopRealMoney;
						SubItemToken token = ProtoReader.StartSubItem(reader);
						shopRealMoney = Read(shopRealMoney, reader);
						ProtoReader.EndSubItem(token, reader);
						Petito_Share.ClientServerPacket.ShareFormat.ShopRealMoney shopRealMoney2 = shopRealMoney;
						// Keeps the existing ShopRealMoney when the nested read yields null.
						if(shopRealMoney2 != null) value.ShopRealMoney = shopRealMoney2;
					}
					else {
						if(value == null) ProtoReader.NoteObject(value = new Petito_Share.ClientServerPacket.ToServer.BuyShopRealMoneyRequest(), reader);
						value.ServerKey = reader.ReadInt32();
					}
					else {
						if(value == null) ProtoReader.NoteObject(value = new Petito_Share.ClientServerPacket.ToServer.BuyShopRealMoneyRequest(), reader);
						string text = reader.ReadString();
						if(text != null) value.UserUUID = text;
					}
				else {
					if(value == null) ProtoReader.NoteObject(value = new Petito_Share.ClientServerPacket.ToServer.BuyShopRealMoneyRequest(), reader);
					value.UserKey = reader.ReadInt64();
				}
		if(value == null) ProtoReader.NoteObject(value = new Petito_Share.ClientServerPacket.ToServer.BuyShopRealMoneyRequest(), reader);
		return value;
	}

	/// <summary>
	/// Carries only the three shared identity fields. With UserKey 0, UserUUID null and ServerKey
	/// 0, it writes zero bytes.
	/// </summary>
	private static void Write(Petito_Share.ClientServerPacket.ToServer.UserShopRecordRequest value, ProtoWriter writer)
	{
		if(value.GetType() != typeof(Petito_Share.ClientServerPacket.ToServer.UserShopRecordRequest))
			ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Petito_Share.ClientServerPacket.ToServer.UserShopRecordRequest), value.GetType());
		long num = value.UserKey;
		if(num != default(long)) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt64(num, writer); }
		string text = value.UserUUID;
		if(text != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(text, writer); }
		int number = value.ServerKey;
		if(number != default(int)) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(number, writer); }
	}

	/// <summary>
	/// For an empty input, ReadFieldHeader returns 0 at once, the loop body never runs, and the
	/// final line supplies a fresh object.
	/// </summary>
	private static Petito_Share.ClientServerPacket.ToServer.UserShopRecordRequest Read(Petito_Share.ClientServerPacket.ToServer.UserShopRecordRequest value, ProtoReader reader)
	{
		int num;
		while((num = reader.ReadFieldHeader()) > 0) if(num != 1) if(num != 2) if(num != 3) {
					if(value == null) ProtoReader.NoteObject(value = new Petito_Share.ClientServerPacket.ToServer.UserShopRecordRequest(), reader);
					reader.SkipField();
				}
				else {
					if(value == null) ProtoReader.NoteObject(value = new Petito_Share.ClientServerPacket.ToServer.UserShopRecordRequest(), reader);
					value.ServerKey = reader.ReadInt32();
				}
				else {
					if(value == null) ProtoReader.NoteObject(value = new Petito_Share.ClientServerPacket.ToServer.UserShopRecordRequest(), reader);
					string text = reader.ReadString();
					if(text != null) value.UserUUID = text;
				}
			else {
				if(value == null) ProtoReader.NoteObject(value = new Petito_Share.ClientServerPacket.ToServer.UserShopRecordRequest(), reader);
				value.UserKey = reader.ReadInt64();
			}
		if(value == null) ProtoReader.NoteObject(value = new Petito_Share.ClientServerPacket.ToServer.UserShopRecordRequest(), reader);
		return value;
	}

	/// <summary>
	/// Uses the same field layout as the shop record request: 1 is UserKey, 2 is UserUUID and 3 is
	/// ServerKey.
	/// </summary>
	private static void Write(Petito_Share.ClientServerPacket.ToServer.UserPartTimeItemRequest value, ProtoWriter writer)
	{
		if(value.GetType() != typeof(Petito_Share.ClientServerPacket.ToServer.UserPartTimeItemRequest))
			ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Petito_Share.ClientServerPacket.ToServer.UserPartTimeItemRequest), value.GetType());
		long num = value.UserKey;
		if(num != default(long)) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt64(num, writer); }
		string text = value.UserUUID;
		if(text != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(text, writer); }
		int number = value.ServerKey;
		if(number != default(int)) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(number, writer); }
	}

	/// <summary>
	/// Uses the same three-field dispatch. A field such as 4 reaches SkipField and is dropped
	/// without touching the object.
	/// </summary>
	private static Petito_Share.ClientServerPacket.ToServer.UserPartTimeItemRequest Read(Petito_Share.ClientServerPacket.ToServer.UserPartTimeItemRequest value, ProtoReader reader)
	{
		int num;
		while((num = reader.ReadFieldHeader()) > 0) if(num != 1) if(num != 2) if(num != 3) {
					if(value == null) ProtoReader.NoteObject(value = new Petito_Share.ClientServerPacket.ToServer.UserPartTimeItemRequest(), reader);
					reader.SkipField();
				}
				else {
					if(value == null) ProtoReader.NoteObject(value = new Petito_Share.ClientServerPacket.ToServer.UserPartTimeItemRequest(), reader);
					value.ServerKey = reader.ReadInt32();
				}
				else {
					if(value == null) ProtoReader.NoteObject(value = new Petito_Share.ClientServerPacket.ToServer.UserPartTimeItemRequest(), reader);
					string text = reader.ReadString();
					if(text != null) value.UserUUID = text;
				}
			else {
				if(value == null) ProtoReader.NoteObject(value = new Petito_Share.ClientServerPacket.ToServer.UserPartTimeItemRequest(), reader);
				value.UserKey = reader.ReadInt64();
			}
		if(value == null) ProtoReader.NoteObject(value = new Petito_Share.ClientServerPacket.ToServer.UserPartTimeItemRequest(), reader);
		return value;
	}

	/// <summary>
	/// Adds five int32 fields numbered 4 to 8 and the RewardItem OpenSubCahpter as field 9 to the
	/// identity fields. Each int is left out when 0. For CharacterId = 12 and Star = 0, only field
	/// 4 appears: tag byte 32, then 12.
	/// </summary>
	private static void Write(Petito_Share.ClientServerPacket.ToServer.BuyCharacterRequest value, ProtoWriter writer)
	{
		if(value.GetType() != typeof(Petito_Share.ClientServerPacket.ToServer.BuyCharacterRequest))
			ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Petito_Share.ClientServerPacket.ToServer.BuyCharacterRequest), value.GetType());
		long num = value.UserKey;
		if(num != default(long)) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt64(num, writer); }
		string text = value.UserUUID;
		if(text != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(text, writer); }
		int number = value.ServerKey;
		if(number != default(int)) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(number, writer); }
		// The single local number is reused for every int field. Each assignment comes right
		// before its own check, so every pair of lines must stay together.
		number = value.CharacterId;
		if(number != default(int)) { ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteInt32(number, writer); }
		number = value.Star;
		if(number != default(int)) { ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); ProtoWriter.WriteInt32(number, writer); }
		number = value.UnlockChapter;
		if(number != default(int)) { ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer); ProtoWriter.WriteInt32(number, writer); }
		number = value.UnlockStory;
		if(number != default(int)) { ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer); ProtoWriter.WriteInt32(number, writer); }
		number = value.UnlockStar;
		if(number != default(int)) { ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer); ProtoWriter.WriteInt32(number, writer); }
		Petito_Share.ClientServerPacket.ShareFormat.RewardItem openSubCahpter = value.OpenSubCahpter;
		// Writes the nested RewardItem under field 9, with tag byte (9 << 3) | 2 = 74. The
		// RewardItem overload of Write fills it between the paired sub-item calls.
		if(openSubCahpter != null) { ProtoWriter.WriteFieldHeader(9, WireType.String, writer); SubItemToken token = ProtoWriter.StartSubItem(openSubCahpter, writer); Write(openSubCahpter, writer); ProtoWriter.EndSubItem(token, writer); }
	}

	private static Petito_Share.ClientServerPacket.ToServer.BuyCharacterRequest Read(Petito_Share.ClientServerPacket.ToServer.BuyCharacterRequest value, ProtoReader reader)
	{
		int num;
		// The chain is nine tests deep. The innermost else handles field 9, the next five else
		// blocks handle 8 down to 4, then come 3 and 2, and the outermost handles 1. Because the
		// int fields share one type, a misplaced else would send a value to the wrong property
		// without any compile error.
		while((num = reader.ReadFieldHeader()) > 0) if(num != 1) if(num != 2) if(num != 3) if(num != 4) if(num != 5) if(num != 6) if(num != 7) if(num != 8) if(num != 9) {
								if(value == null) ProtoReader.NoteObject(value = new Petito_Share.ClientServerPacket.ToServer.BuyCharacterRequest(), reader);
								reader.SkipField();
							}
							else {
								if(value == null) ProtoReader.NoteObject(value = new Petito_Share.ClientServerPacket.ToServer.BuyCharacterRequest(), reader);
								// The existing OpenSubCahpter is passed to the nested Read, as
								// with ShopStar, and is replaced only by a non-null result.
								Petito_Share.ClientServerPacket.ShareFormat.RewardItem openSubCahpter = value.OpenSubCahpter;
								SubItemToken token = ProtoReader.StartSubItem(reader);
								openSubCahpter = Read(openSubCahpter, reader);
								ProtoReader.EndSubItem(token, reader);
								Petito_Share.ClientServerPacket.ShareFormat.RewardItem openSubCahpter2 = openSubCahpter;
								if(openSubCahpter2 != null) value.OpenSubCahpter = openSubCahpter2;
							}
							else {
								if(value == null) ProtoReader.NoteObject(value = new Petito_Share.ClientServerPacket.ToServer.BuyCharacterRequest(), reader);
								value.UnlockStar = reader.ReadInt32();
							}
							else {
								if(value == null) ProtoReader.NoteObject(value = new Petito_Share.ClientServerPacket.ToServer.BuyCharacterRequest(), reader);
								value.UnlockStory = reader.ReadInt32();
							}
							else {
								if(value == null) ProtoReader.NoteObject(value = new Petito_Share.ClientServerPacket.ToServer.BuyCharacterRequest(), reader);
								value.UnlockChapter = reader.ReadInt32();
							}
							else {
								if(value == null) ProtoReader.NoteObject(value = new Petito_Share.ClientServerPacket.ToServer.BuyCharacterRequest(), reader);
								value.Star = reader.ReadInt32();
							}
							else {
								if(value == null) ProtoReader.NoteObject(value = new Petito_Share.ClientServerPacket.ToServer.BuyCharacterRequest(), reader);
								value.CharacterId = reader.ReadInt32();
							}
						else {
							if(value == null) ProtoReader.NoteObject(value = new Petito_Share.ClientServerPacket.ToServer.BuyCharacterRequest(), reader);
							value.ServerKey = reader.ReadInt32();
						}
					else {
						if(value == null) ProtoReader.NoteObject(value = new Petito_Share.ClientServerPacket.ToServer.BuyCharacterRequest(), reader);
						string text = reader.ReadString();
						if(text != null) value.UserUUID = text;
					}
				else {
					if(value == null) ProtoReader.NoteObject(value = new Petito_Share.ClientServerPacket.ToServer.BuyCharacterRequest(), reader);
					value.UserKey = reader.ReadInt64();
				}
		// Ensures that a message with no fields still yields an object.
		if(value == null) ProtoReader.NoteObject(value = new Petito_Share.ClientServerPacket.ToServer.BuyCharacterRequest(), reader);
		return value;
	}

	/// <summary>
	/// Writes the same three identity fields as the shop record request, in the same order and with
	/// the same rules for leaving out 0 and null.
	/// </summary>
	private static void Write(Petito_Share.ClientServerPacket.ToServer.UserShopTimeLimitRequest value, ProtoWriter writer)
	{
		if(value.GetType() != typeof(Petito_Share.ClientServerPacket.ToServer.UserShopTimeLimitRequest))
			ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Petito_Share.ClientServerPacket.ToServer.UserShopTimeLimitRequest), value.GetType());
		long num = value.UserKey;
		if(num != default(long)) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt64(num, writer); }
		string text = value.UserUUID;
		if(text != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(text, writer); }
		int number = value.ServerKey;
		if(number != default(int)) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(number, writer); }
	}
}
