/*
 * Converts shop and character replies between objects and the protobuf wire format, with one
 * private static Read and Write overload per reply type in this partial TypeModel. Each Write
 * first checks the object's exact type. It then emits only fields that differ from their defaults
 * and hands list elements and child objects to other overloads as length-delimited sub-items. Each
 * Read loops over field headers until the message ends, creates the reply on first need, stores
 * fields by number and skips unknown numbers instead of failing. A Read and its matching Write
 * must agree on every field number, because nothing else links them.
 */
using System;
using Petito_Share;
using System.Collections.Generic;
using ProtoBuf.Meta;
using ProtoBuf;
using Petito_Share.ClientServerPacket.ToClient;
using Petito_Share.ClientServerPacket.ShareFormat;

public sealed partial class PetitoClientPacketDataSerializerResponse : TypeModel
{
	/// <summary>
	/// Fills a BuyShopStarResponse from the reader. It starts from obj when the caller passes one
	/// and otherwise creates the object on first need. Fields absent from the stream keep their
	/// current values. Here Star is field 4, the reward list is field 5 and IsDirectAcquire is
	/// field 6, each one number later than the matching layout in BuyShopRealMoneyResponse, so the
	/// two replies cannot be read with each other's code.
	/// </summary>
	private static global::Petito_Share.ClientServerPacket.ToClient.BuyShopStarResponse Read(global::Petito_Share.ClientServerPacket.ToClient.BuyShopStarResponse obj, global::ProtoBuf.ProtoReader reader)
	{
		int num;
		// ReadFieldHeader returns the next field number and returns zero or less once the current
		// message or sub-item is used up, which is what ends the loop.
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			case 1:
				// Every case repeats this null check, so the object exists and is registered with
				// the reader through NoteObject before any field is stored, whichever field number
				// arrives first in the stream.
				if (obj == null)
				{
					global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.BuyShopStarResponse(), reader);
				}
				// Int32 fields travel as varints; a negative value is sign-extended and takes ten
				// bytes on the wire, while small positive values take one byte.
				obj.ResultNumber = reader.ReadInt32();
				break;
			case 2:
				if (obj == null)
				{
					global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.BuyShopStarResponse(), reader);
				}
				obj.LastIndex = reader.ReadInt32();
				break;
			case 3:
				if (obj == null)
				{
					global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.BuyShopStarResponse(), reader);
				}
				obj.Count = reader.ReadInt32();
				break;
			case 4:
				if (obj == null)
				{
					global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.BuyShopStarResponse(), reader);
				}
				obj.Star = reader.ReadInt32();
				break;
			case 5:
				if (obj == null)
				{
					global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.BuyShopStarResponse(), reader);
				}
				{
					// value2 keeps the list the object already held, so incoming items are
					// appended to it rather than replacing it; a fresh list is made only when the
					// property was null.
					List<global::Petito_Share.ClientServerPacket.ShareFormat.RewardItem> rewardItemList = obj.RewardItemList;
					List<global::Petito_Share.ClientServerPacket.ShareFormat.RewardItem> value2 = rewardItemList;
					if (rewardItemList == null)
					{
						rewardItemList = new List<global::Petito_Share.ClientServerPacket.ShareFormat.RewardItem>();
					}
					// The loop keeps consuming items while the next header repeats this field
					// number; for three consecutive field-5 entries the body runs three times and
					// the list grows by three.
					num = reader.FieldNumber;
					do
					{
						List<global::Petito_Share.ClientServerPacket.ShareFormat.RewardItem> list = rewardItemList;
						// StartSubItem reads the element's length prefix and limits the nested
						// read to that many bytes; EndSubItem must be called afterwards to check
						// the element ended exactly there and to restore the outer limit.
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
						// Passing null makes the nested Read build a new RewardItem for every
						// element, including a zero-length element, which still yields a default
						// RewardItem rather than null.
						global::Petito_Share.ClientServerPacket.ShareFormat.RewardItem item = global::PetitoClientPacketDataSerializerResponse.Read((global::Petito_Share.ClientServerPacket.ShareFormat.RewardItem)null, reader);
						global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
						list.Add(item);
					}
					while (reader.TryReadFieldHeader(num));
					// The list is assigned back only when it was newly created; a list the object
					// already owned was filled in place and needs no assignment.
					if (rewardItemList != value2)
					{
						obj.RewardItemList = rewardItemList;
					}
				}
				break;
			case 6:
				if (obj == null)
				{
					global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.BuyShopStarResponse(), reader);
				}
				obj.IsDirectAcquire = reader.ReadBoolean();
				break;
			// Unknown field numbers are skipped according to their wire type, so any extra fields
			// in a reply are passed over without error.
			default:
				if (obj == null)
				{
					global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.BuyShopStarResponse(), reader);
				}
				reader.SkipField();
				break;
			}
		}
		// An empty message yields no headers at all, so this final check guarantees a non-null
		// object, with every field at its default, is returned.
		if (obj == null)
		{
			global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.BuyShopStarResponse(), reader);
		}
		return obj;
	}

	/// <summary>
	/// Writes a BuyShopRealMoneyResponse as fields 1 to 5 in ascending order, which is the order
	/// its Read below expects, although that Read accepts fields in any order.
	/// </summary>
	private static void Write(global::Petito_Share.ClientServerPacket.ToClient.BuyShopRealMoneyResponse obj, global::ProtoBuf.ProtoWriter writer)
	{
		// An instance of a derived type is rejected with an exception, since only this type's own
		// fields would be written and the extra data would be lost silently.
		if (obj.GetType() != typeof(global::Petito_Share.ClientServerPacket.ToClient.BuyShopRealMoneyResponse))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ToClient.BuyShopRealMoneyResponse), obj.GetType());
		}
		int resultNumber = obj.ResultNumber;
		// Zero is not written because the reader leaves a missing field at its default, so 0 still
		// round-trips. For ResultNumber 3 the output is the tag byte 0x08 (field 1 shifted left
		// three bits, wire type 0) followed by 0x03.
		if (resultNumber != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(resultNumber, writer);
		}
		int lastIndex = obj.LastIndex;
		if (lastIndex != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(lastIndex, writer);
		}
		int count = obj.Count;
		if (count != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(count, writer);
		}
		List<global::Petito_Share.ClientServerPacket.ShareFormat.RewardItem> rewardItemList = obj.RewardItemList;
		// A null list and an empty list both produce no bytes, so on reading, case 4 never runs
		// and the list is left as the object's constructor set it.
		if (rewardItemList != null)
		{
			List<global::Petito_Share.ClientServerPacket.ShareFormat.RewardItem> list = rewardItemList;
			using (List<global::Petito_Share.ClientServerPacket.ShareFormat.RewardItem>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					global::Petito_Share.ClientServerPacket.ShareFormat.RewardItem item = enumerator.Current;
					// Each element gets its own header with field 4 and the length-delimited wire
					// type, giving the tag byte 0x22 ((4 << 3) | 2). The Read loop relies on
					// repeated entries sharing this number to collect them into one list.
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
					// StartSubItem begins the element's length-prefixed block; EndSubItem, called
					// after the element's fields are written, completes the prefix with the
					// element's byte length.
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem((object)item, writer);
					global::PetitoClientPacketDataSerializerResponse.Write(item, writer);
					global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
				}
			}
		}
		bool isDirectAcquire = obj.IsDirectAcquire;
		// False is the default and is omitted; true is written as field 5 with the varint value 1.
		if (isDirectAcquire)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteBoolean(isDirectAcquire, writer);
		}
	}

	/// <summary>
	/// Mirrors the writer above: ResultNumber, LastIndex and Count as fields 1 to 3, RewardItemList
	/// as repeated field 4 and IsDirectAcquire as field 5.
	/// </summary>
	private static global::Petito_Share.ClientServerPacket.ToClient.BuyShopRealMoneyResponse Read(global::Petito_Share.ClientServerPacket.ToClient.BuyShopRealMoneyResponse obj, global::ProtoBuf.ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			case 1:
				if (obj == null)
				{
					global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.BuyShopRealMoneyResponse(), reader);
				}
				obj.ResultNumber = reader.ReadInt32();
				break;
			case 2:
				if (obj == null)
				{
					global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.BuyShopRealMoneyResponse(), reader);
				}
				obj.LastIndex = reader.ReadInt32();
				break;
			case 3:
				if (obj == null)
				{
					global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.BuyShopRealMoneyResponse(), reader);
				}
				obj.Count = reader.ReadInt32();
				break;
			case 4:
				if (obj == null)
				{
					global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.BuyShopRealMoneyResponse(), reader);
				}
				{
					List<global::Petito_Share.ClientServerPacket.ShareFormat.RewardItem> rewardItemList = obj.RewardItemList;
					List<global::Petito_Share.ClientServerPacket.ShareFormat.RewardItem> value2 = rewardItemList;
					if (rewardItemList == null)
					{
						rewardItemList = new List<global::Petito_Share.ClientServerPacket.ShareFormat.RewardItem>();
					}
					// Consecutive field-4 entries are drained here in one pass; if field 4
					// reappears after another field, this case runs again and appends to the same
					// list.
					num = reader.FieldNumber;
					do
					{
						List<global::Petito_Share.ClientServerPacket.ShareFormat.RewardItem> list = rewardItemList;
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
						global::Petito_Share.ClientServerPacket.ShareFormat.RewardItem item = global::PetitoClientPacketDataSerializerResponse.Read((global::Petito_Share.ClientServerPacket.ShareFormat.RewardItem)null, reader);
						global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
						list.Add(item);
					}
					while (reader.TryReadFieldHeader(num));
					// Only a list created just above needs to be stored back on the object.
					if (rewardItemList != value2)
					{
						obj.RewardItemList = rewardItemList;
					}
				}
				break;
			case 5:
				if (obj == null)
				{
					global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.BuyShopRealMoneyResponse(), reader);
				}
				obj.IsDirectAcquire = reader.ReadBoolean();
				break;
			default:
				if (obj == null)
				{
					global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.BuyShopRealMoneyResponse(), reader);
				}
				reader.SkipField();
				break;
			}
		}
		if (obj == null)
		{
			global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.BuyShopRealMoneyResponse(), reader);
		}
		return obj;
	}

	/// <summary>
	/// Writes a UserShopRecordResponse: ResultNumber as field 1, then each BitGroupListRow of
	/// ShopRerocdList as its own length-delimited field-2 entry.
	/// </summary>
	private static void Write(global::Petito_Share.ClientServerPacket.ToClient.UserShopRecordResponse obj, global::ProtoBuf.ProtoWriter writer)
	{
		if (obj.GetType() != typeof(global::Petito_Share.ClientServerPacket.ToClient.UserShopRecordResponse))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ToClient.UserShopRecordResponse), obj.GetType());
		}
		int resultNumber = obj.ResultNumber;
		if (resultNumber != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(resultNumber, writer);
		}
		// A null list writes nothing, so the receiver's list is left as constructed, exactly as
		// for an empty list.
		List<global::Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow> shopRerocdList = obj.ShopRerocdList;
		if (shopRerocdList != null)
		{
			List<global::Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow> list = shopRerocdList;
			using (List<global::Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					global::Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow item = enumerator.Current;
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem((object)item, writer);
					global::PetitoClientPacketDataSerializerResponse.Write(item, writer);
					global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
				}
				// Returning after the loop simply ends the method, because no field follows the
				// list in this message.
				return;
			}
		}
	}

	/// <summary>
	/// Reads ResultNumber from field 1 and appends every field-2 sub-item to ShopRerocdList; field
	/// numbers must stay in step with the Write above.
	/// </summary>
	private static global::Petito_Share.ClientServerPacket.ToClient.UserShopRecordResponse Read(global::Petito_Share.ClientServerPacket.ToClient.UserShopRecordResponse obj, global::ProtoBuf.ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			case 1:
				if (obj == null)
				{
					global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.UserShopRecordResponse(), reader);
				}
				obj.ResultNumber = reader.ReadInt32();
				break;
			case 2:
				if (obj == null)
				{
					global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.UserShopRecordResponse(), reader);
				}
				{
					// Existing rows on a passed-in object are kept and new rows are appended after
					// them, so reusing an object across reads accumulates rows.
					List<global::Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow> shopRerocdList = obj.ShopRerocdList;
					List<global::Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow> value2 = shopRerocdList;
					if (shopRerocdList == null)
					{
						shopRerocdList = new List<global::Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow>();
					}
					// If field 2 reappears later after other fields, this case runs again and
					// keeps appending to the same list rather than starting over.
					num = reader.FieldNumber;
					do
					{
						List<global::Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow> list = shopRerocdList;
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
						// A null starting object makes the nested BitGroupListRow Read build a new
						// row for each sub-item.
						global::Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow item = global::PetitoClientPacketDataSerializerResponse.Read((global::Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow)null, reader);
						global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
						list.Add(item);
					}
					while (reader.TryReadFieldHeader(num));
					if (shopRerocdList != value2)
					{
						obj.ShopRerocdList = shopRerocdList;
					}
				}
				break;
			default:
				if (obj == null)
				{
					global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.UserShopRecordResponse(), reader);
				}
				reader.SkipField();
				break;
			}
		}
		if (obj == null)
		{
			global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.UserShopRecordResponse(), reader);
		}
		return obj;
	}

	/// <summary>
	/// Writes a UserPartTimeItemResponse: ResultNumber as field 1 when non-zero, then each
	/// PartTimeItem as its own length-delimited field-2 entry.
	/// </summary>
	private static void Write(global::Petito_Share.ClientServerPacket.ToClient.UserPartTimeItemResponse obj, global::ProtoBuf.ProtoWriter writer)
	{
		if (obj.GetType() != typeof(global::Petito_Share.ClientServerPacket.ToClient.UserPartTimeItemResponse))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ToClient.UserPartTimeItemResponse), obj.GetType());
		}
		int resultNumber = obj.ResultNumber;
		if (resultNumber != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(resultNumber, writer);
		}
		// Skipping a null list means the receiver cannot tell it from an empty one; both read back
		// as the constructor's value.
		List<global::Petito_Share.ClientServerPacket.ShareFormat.PartTimeItem> partTimeItemList = obj.PartTimeItemList;
		if (partTimeItemList != null)
		{
			List<global::Petito_Share.ClientServerPacket.ShareFormat.PartTimeItem> list = partTimeItemList;
			using (List<global::Petito_Share.ClientServerPacket.ShareFormat.PartTimeItem>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					global::Petito_Share.ClientServerPacket.ShareFormat.PartTimeItem item = enumerator.Current;
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem((object)item, writer);
					global::PetitoClientPacketDataSerializerResponse.Write(item, writer);
					global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
				}
				return;
			}
		}
	}

	/// <summary>
	/// Reads ResultNumber from field 1 and collects field-2 sub-items into PartTimeItemList,
	/// appending to any list the object already holds.
	/// </summary>
	private static global::Petito_Share.ClientServerPacket.ToClient.UserPartTimeItemResponse Read(global::Petito_Share.ClientServerPacket.ToClient.UserPartTimeItemResponse obj, global::ProtoBuf.ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			case 1:
				if (obj == null)
				{
					global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.UserPartTimeItemResponse(), reader);
				}
				obj.ResultNumber = reader.ReadInt32();
				break;
			case 2:
				if (obj == null)
				{
					global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.UserPartTimeItemResponse(), reader);
				}
				{
					List<global::Petito_Share.ClientServerPacket.ShareFormat.PartTimeItem> partTimeItemList = obj.PartTimeItemList;
					List<global::Petito_Share.ClientServerPacket.ShareFormat.PartTimeItem> value2 = partTimeItemList;
					if (partTimeItemList == null)
					{
						partTimeItemList = new List<global::Petito_Share.ClientServerPacket.ShareFormat.PartTimeItem>();
					}
					// Consecutive field-2 entries are consumed by this loop; two entries separated
					// by another field are joined by a second pass through this case.
					num = reader.FieldNumber;
					do
					{
						List<global::Petito_Share.ClientServerPacket.ShareFormat.PartTimeItem> list = partTimeItemList;
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
						// Each PartTimeItem is read inside its own length limit, so a short or
						// malformed element cannot run into the next one without EndSubItem
						// detecting it.
						global::Petito_Share.ClientServerPacket.ShareFormat.PartTimeItem item = global::PetitoClientPacketDataSerializerResponse.Read((global::Petito_Share.ClientServerPacket.ShareFormat.PartTimeItem)null, reader);
						global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
						list.Add(item);
					}
					while (reader.TryReadFieldHeader(num));
					if (partTimeItemList != value2)
					{
						obj.PartTimeItemList = partTimeItemList;
					}
				}
				break;
			default:
				if (obj == null)
				{
					global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.UserPartTimeItemResponse(), reader);
				}
				reader.SkipField();
				break;
			}
		}
		if (obj == null)
		{
			global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.UserPartTimeItemResponse(), reader);
		}
		return obj;
	}

	/// <summary>
	/// Writes a BuyCharacterResponse as four varint fields: ResultNumber 1, CharacterId 2, Star 3
	/// and UnlockStar 4, each omitted when zero.
	/// </summary>
	private static void Write(global::Petito_Share.ClientServerPacket.ToClient.BuyCharacterResponse obj, global::ProtoBuf.ProtoWriter writer)
	{
		if (obj.GetType() != typeof(global::Petito_Share.ClientServerPacket.ToClient.BuyCharacterResponse))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ToClient.BuyCharacterResponse), obj.GetType());
		}
		int resultNumber = obj.ResultNumber;
		if (resultNumber != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(resultNumber, writer);
		}
		// A CharacterId of 0 is not sent, so the reader cannot distinguish an id of zero from an
		// absent one; both leave the property at its default.
		int characterId = obj.CharacterId;
		if (characterId != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(characterId, writer);
		}
		int star = obj.Star;
		if (star != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(star, writer);
		}
		// For UnlockStar 200 the output is tag 0x20 ((4 << 3) | 0) followed by the two varint
		// bytes 0xC8 0x01, since 200 needs more than seven bits.
		int unlockStar = obj.UnlockStar;
		if (unlockStar != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(unlockStar, writer);
		}
	}

	/// <summary>
	/// Reads the four int fields of BuyCharacterResponse by number; their order in the stream does
	/// not matter, and a repeated number overwrites the earlier value.
	/// </summary>
	private static global::Petito_Share.ClientServerPacket.ToClient.BuyCharacterResponse Read(global::Petito_Share.ClientServerPacket.ToClient.BuyCharacterResponse obj, global::ProtoBuf.ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			case 1:
				if (obj == null)
				{
					global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.BuyCharacterResponse(), reader);
				}
				obj.ResultNumber = reader.ReadInt32();
				break;
			case 2:
				if (obj == null)
				{
					global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.BuyCharacterResponse(), reader);
				}
				obj.CharacterId = reader.ReadInt32();
				break;
			case 3:
				if (obj == null)
				{
					global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.BuyCharacterResponse(), reader);
				}
				obj.Star = reader.ReadInt32();
				break;
			case 4:
				if (obj == null)
				{
					global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.BuyCharacterResponse(), reader);
				}
				obj.UnlockStar = reader.ReadInt32();
				break;
			default:
				if (obj == null)
				{
					global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.BuyCharacterResponse(), reader);
				}
				reader.SkipField();
				break;
			}
		}
		if (obj == null)
		{
			global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.BuyCharacterResponse(), reader);
		}
		return obj;
	}

	/// <summary>
	/// Writes a UserShopTimeLimitResponse: ResultNumber as field 1, then the single ShopTimeLimit
	/// child as one length-delimited field-2 entry.
	/// </summary>
	private static void Write(global::Petito_Share.ClientServerPacket.ToClient.UserShopTimeLimitResponse obj, global::ProtoBuf.ProtoWriter writer)
	{
		if (obj.GetType() != typeof(global::Petito_Share.ClientServerPacket.ToClient.UserShopTimeLimitResponse))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ToClient.UserShopTimeLimitResponse), obj.GetType());
		}
		int resultNumber = obj.ResultNumber;
		if (resultNumber != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(resultNumber, writer);
		}
		global::Petito_Share.ClientServerPacket.ShareFormat.ShopTimeLimit shopTimeLimit = obj.ShopTimeLimit;
		// A null child is omitted entirely, which on reading leaves ShopTimeLimit at whatever the
		// object already held.
		if (shopTimeLimit != null)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			// The child is written inside a sub-item so that its length prefix lets the reader
			// bound the nested read.
			global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem((object)shopTimeLimit, writer);
			global::PetitoClientPacketDataSerializerResponse.Write(shopTimeLimit, writer);
			global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
		}
	}

	/// <summary>
	/// Reads ResultNumber from field 1 and the nested ShopTimeLimit from field 2; unlike the list
	/// cases, field 2 holds a single object.
	/// </summary>
	private static global::Petito_Share.ClientServerPacket.ToClient.UserShopTimeLimitResponse Read(global::Petito_Share.ClientServerPacket.ToClient.UserShopTimeLimitResponse obj, global::ProtoBuf.ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			case 1:
				if (obj == null)
				{
					global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.UserShopTimeLimitResponse(), reader);
				}
				obj.ResultNumber = reader.ReadInt32();
				break;
			case 2:
				if (obj == null)
				{
					global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.UserShopTimeLimitResponse(), reader);
				}
				{
					// The current ShopTimeLimit, possibly null, is handed to the nested Read as
					// its starting object, so a second field-2 entry is read on top of the first
					// instead of into a separate list.
					global::Petito_Share.ClientServerPacket.ShareFormat.ShopTimeLimit shopTimeLimit = obj.ShopTimeLimit;
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
					global::Petito_Share.ClientServerPacket.ShareFormat.ShopTimeLimit value2 = global::PetitoClientPacketDataSerializerResponse.Read(shopTimeLimit, reader);
					global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
					global::Petito_Share.ClientServerPacket.ShareFormat.ShopTimeLimit value = value2;
					// Only a non-null result is stored, so the property is never cleared by
					// reading.
					if (value != null)
					{
						obj.ShopTimeLimit = value;
					}
				}
				break;
			default:
				if (obj == null)
				{
					global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.UserShopTimeLimitResponse(), reader);
				}
				reader.SkipField();
				break;
			}
		}
		if (obj == null)
		{
			global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.UserShopTimeLimitResponse(), reader);
		}
		return obj;
	}

	/// <summary>
	/// Writes a UserChoiceMainCharacterUpdateResponse: ResultNumber as field 1, AfterCharacterId as
	/// field 2 and BeforeCharacterId as field 3, each skipped when zero.
	/// </summary>
	private static void Write(global::Petito_Share.ClientServerPacket.ToClient.UserChoiceMainCharacterUpdateResponse obj, global::ProtoBuf.ProtoWriter writer)
	{
		if (obj.GetType() != typeof(global::Petito_Share.ClientServerPacket.ToClient.UserChoiceMainCharacterUpdateResponse))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ToClient.UserChoiceMainCharacterUpdateResponse), obj.GetType());
		}
		int resultNumber = obj.ResultNumber;
		if (resultNumber != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(resultNumber, writer);
		}
		// The new character id comes before the old one in field numbering, so swapping fields 2
		// and 3 here or in the Read below would exchange the two ids on the receiving side.
		int afterCharacterId = obj.AfterCharacterId;
		if (afterCharacterId != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(afterCharacterId, writer);
		}
		int beforeCharacterId = obj.BeforeCharacterId;
		if (beforeCharacterId != 0)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			global::ProtoBuf.ProtoWriter.WriteInt32(beforeCharacterId, writer);
		}
	}

	/// <summary>
	/// Reads the three int fields by number; a reply with only ResultNumber set leaves both
	/// character ids at their defaults.
	/// </summary>
	private static global::Petito_Share.ClientServerPacket.ToClient.UserChoiceMainCharacterUpdateResponse Read(global::Petito_Share.ClientServerPacket.ToClient.UserChoiceMainCharacterUpdateResponse obj, global::ProtoBuf.ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			case 1:
				if (obj == null)
				{
					global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.UserChoiceMainCharacterUpdateResponse(), reader);
				}
				obj.ResultNumber = reader.ReadInt32();
				break;
			case 2:
				if (obj == null)
				{
					global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.UserChoiceMainCharacterUpdateResponse(), reader);
				}
				obj.AfterCharacterId = reader.ReadInt32();
				break;
			case 3:
				if (obj == null)
				{
					global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.UserChoiceMainCharacterUpdateResponse(), reader);
				}
				obj.BeforeCharacterId = reader.ReadInt32();
				break;
			default:
				if (obj == null)
				{
					global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.UserChoiceMainCharacterUpdateResponse(), reader);
				}
				reader.SkipField();
				break;
			}
		}
		// A zero-length reply still produces an object, registered with the reader, whose three
		// fields all keep their defaults.
		if (obj == null)
		{
			global::ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.UserChoiceMainCharacterUpdateResponse(), reader);
		}
		return obj;
	}
}
