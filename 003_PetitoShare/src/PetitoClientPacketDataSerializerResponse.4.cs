/*
 * Converts each server reply object into protobuf wire data and back, with one private static
 * Write and Read overload per reply type, chosen by overload resolution on the static type of the
 * first argument. Each Write checks the exact runtime type, then emits only non-default fields,
 * each as a field header followed by its value. Nested rows are written as length-delimited
 * sub-items through the overload for their row type. Each Read loops over field headers until the
 * reader reports the end of the current message, creates its target lazily on the first field,
 * registers it with the reader, and returns a default instance for an empty message. Both
 * directions must agree on field numbers, and repeated list fields are read back by appending to
 * whatever list is already present.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

// パーシャルクラス
public sealed partial class PetitoClientPacketDataSerializerResponse : global::ProtoBuf.Meta.TypeModel
{
	/// <summary>
	/// Takes an existing instance to merge into, or null to build a new one. Scalars are
	/// overwritten and list entries are appended, so passing a populated object adds to its
	/// AchievementGroupList instead of replacing it.
	/// </summary>
	private static global::Petito_Share.ClientServerPacket.ToClient.UserAchievementGroupResponse Read( global::Petito_Share.ClientServerPacket.ToClient.UserAchievementGroupResponse request, global::ProtoBuf.ProtoReader reader )
	{
		// ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
		// loop. Fields may arrive in any order, and a scalar that arrives twice keeps the last
		// value read.
		while ( reader.ReadFieldHeader() > 0 )
		{
			switch ( reader.FieldNumber )
			{
				// ResultNumber ( 1 )
				case 1:
					{
						// The instance is built by whichever field arrives first, so every case,
						// including default, repeats this null check.
						if ( request == null )
						{
							request = new global::Petito_Share.ClientServerPacket.ToClient.UserAchievementGroupResponse();
							// The new object is registered with the reader right after
							// construction and before any nested row is read, so the reader's
							// object tracking sees the parent before its children.
							global::ProtoBuf.ProtoReader.NoteObject( request, reader );
						}

						// Field 1 is read as a varint int32. A sender whose ResultNumber was 0
						// omits field 1, so the property then keeps whatever the constructor set.
						request.ResultNumber = reader.ReadInt32();
						break;
					}
				// AchievementGroupList ( 2 )
				case 2:
					{
						if ( request == null )
						{
							request = new global::Petito_Share.ClientServerPacket.ToClient.UserAchievementGroupResponse();
							global::ProtoBuf.ProtoReader.NoteObject( request, reader );
						}

						// The current list is fetched rather than replaced. If field 2 appears in
						// two separate runs, for example before and after field 1, both runs end
						// up in the same list in wire order.
						List<global::Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow> val = request.AchievementGroupList;
						List<global::Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow> oldVal = val;
						// A null list is replaced by a fresh one, which is assigned back below. An
						// existing list is filled in place.
						if ( val == null )
						{
							val = new List<global::Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow>();
						}
						{
							// Remembering this field number lets the loop below take a run of
							// consecutive field-2 entries in one pass.
							int tag = reader.FieldNumber;
							// TryReadFieldHeader consumes the next header only when it carries the
							// same tag. A different field is left unread for the outer while loop,
							// so nothing is lost when the run ends.
							do
							{
								// StartSubItem reads the length prefix and limits the reader to
								// that many bytes. The nested Read therefore stops at the row's
								// end, when its own header loop sees 0.
								var token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
								// The typed null selects the BitGroupListRow overload and makes it
								// construct a new row, so each entry gets its own object.
								var item = Read((global::Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow)null, reader);
								// EndSubItem restores the parent's byte limit. Without it, the
								// remaining parent fields would still be read as if they were
								// inside the row.
								global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
								val.Add(item);
							}
							while ( reader.TryReadFieldHeader(tag) );
						}
						// The setter is called only when a new list was created. For example, a
						// message with three field-2 entries read into a null property ends with
						// one new three-item list, assigned once.
						if ( !object.ReferenceEquals(oldVal, val) )
						{
							request.AchievementGroupList = val;
						}
						break;
					}
				// Unknown field numbers are not rejected. The object is created first, then
				// SkipField discards the field according to its wire type, so a message carrying
				// extra fields still decodes.
				default:
					{
						if ( request == null )
						{
							request = new global::Petito_Share.ClientServerPacket.ToClient.UserAchievementGroupResponse();
							global::ProtoBuf.ProtoReader.NoteObject( request, reader );
						}

						reader.SkipField();
						break;
					}
			}
		}
		// インスタンスが未生成なら生成
		if ( request == null )
		{
			// This branch runs only when the message had no fields at all, such as a zero-length
			// body. The caller still receives a non-null instance with constructor defaults.
			request = new global::Petito_Share.ClientServerPacket.ToClient.UserAchievementGroupResponse();
			global::ProtoBuf.ProtoReader.NoteObject( request, reader );
		}
		return request;
	}

	/// <summary>
	/// Writes ResultNumber as field 1, then each AchievementList row as field 2. Fields go out in
	/// ascending number order, though every Read here accepts any order.
	/// </summary>
	private static void Write( global::Petito_Share.ClientServerPacket.ToClient.UserAchievementAcquireResponse captureTarget, global::ProtoBuf.ProtoWriter writer )
	{
		// Only the exact declared type is accepted. A subclass instance causes
		// ThrowUnexpectedSubtype to raise an exception before any byte is written.
		if ( captureTarget.GetType() != typeof(global::Petito_Share.ClientServerPacket.ToClient.UserAchievementAcquireResponse) )
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype( typeof(global::Petito_Share.ClientServerPacket.ToClient.UserAchievementAcquireResponse), captureTarget.GetType());
		}
		{
			int val = captureTarget.ResultNumber;
			// Default values are left out. A ResultNumber of 0 writes nothing, while 3 writes
			// header byte 0x08 (field 1 shifted left three bits, wire type 0) followed by value
			// byte 0x03.
			if ( val != default(int) )
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader( 1, global::ProtoBuf.WireType.Variant, writer );
				// WriteInt32 with varint encoding sign-extends negative values, so a negative
				// ResultNumber takes ten bytes on the wire.
				global::ProtoBuf.ProtoWriter.WriteInt32( val, writer );
			}
		}
		{
			List<global::Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow> val = captureTarget.AchievementList;
			// A null list and an empty list both produce no bytes, so after a round trip the
			// reader cannot tell them apart.
			if ( val != null )
			{
				List<global::Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow> collectionItem = val;
			foreach (global::Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow item in collectionItem)
			{
				// Every element gets its own header, byte 0x12 for field 2 with the
				// length-delimited wire type. There is no count prefix; the reader rebuilds the
				// list from consecutive headers.
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer );
				// StartSubItem reserves room for the length prefix, and EndSubItem fills in the
				// byte count of what the row overload wrote between them. The two calls must stay
				// paired around Write(item, writer).
				var token = global::ProtoBuf.ProtoWriter.StartSubItem( item, writer );
				Write(item, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem( token, writer );
			}
			}
		}
	}

	/// <summary>
	/// Follows the same lazy-creation and merge rules as the group reader above, but collects its
	/// field-2 rows into AchievementList.
	/// </summary>
	private static global::Petito_Share.ClientServerPacket.ToClient.UserAchievementAcquireResponse Read( global::Petito_Share.ClientServerPacket.ToClient.UserAchievementAcquireResponse request, global::ProtoBuf.ProtoReader reader )
	{
		while ( reader.ReadFieldHeader() > 0 )
		{
			switch ( reader.FieldNumber )
			{
				// ResultNumber ( 1 )
				case 1:
					{
						if ( request == null )
						{
							request = new global::Petito_Share.ClientServerPacket.ToClient.UserAchievementAcquireResponse();
							global::ProtoBuf.ProtoReader.NoteObject( request, reader );
						}

						// Field 1 may appear more than once; each occurrence overwrites the
						// previous ResultNumber.
						request.ResultNumber = reader.ReadInt32();
						break;
					}
				// AchievementList ( 2 )
				case 2:
					{
						if ( request == null )
						{
							request = new global::Petito_Share.ClientServerPacket.ToClient.UserAchievementAcquireResponse();
							global::ProtoBuf.ProtoReader.NoteObject( request, reader );
						}

						// An instance passed in with rows already in AchievementList keeps them,
						// and the decoded rows are added after them.
						List<global::Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow> val = request.AchievementList;
						List<global::Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow> oldVal = val;
						if ( val == null )
						{
							val = new List<global::Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow>();
						}
						{
							int tag = reader.FieldNumber;
							do
							{
								var token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
								// Each row is decoded by the BitGroupListRow overload inside the
								// byte window opened on the line before.
								var item = Read((global::Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow)null, reader);
								global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
								val.Add(item);
							}
							while ( reader.TryReadFieldHeader(tag) );
						}
						if ( !object.ReferenceEquals(oldVal, val) )
						{
							request.AchievementList = val;
						}
						break;
					}
				default:
					{
						if ( request == null )
						{
							request = new global::Petito_Share.ClientServerPacket.ToClient.UserAchievementAcquireResponse();
							global::ProtoBuf.ProtoReader.NoteObject( request, reader );
						}

						// Skipping by wire type keeps the reader aligned: a length-delimited
						// unknown field is jumped over whole, including any nested content.
						reader.SkipField();
						break;
					}
			}
		}
		// インスタンスが未生成なら生成
		if ( request == null )
		{
			// Guarantees a non-null return even when the message body was empty.
			request = new global::Petito_Share.ClientServerPacket.ToClient.UserAchievementAcquireResponse();
			global::ProtoBuf.ProtoReader.NoteObject( request, reader );
		}
		return request;
	}

	/// <summary>
	/// The wire layout matches UserAchievementAcquireResponse exactly, field 1 for ResultNumber and
	/// field 2 for rows, but the list comes from AchievementGroupList. Either reader could decode
	/// the other's bytes.
	/// </summary>
	private static void Write( global::Petito_Share.ClientServerPacket.ToClient.UserAchievementGroupAcquireResponse captureTarget, global::ProtoBuf.ProtoWriter writer )
	{
		if ( captureTarget.GetType() != typeof(global::Petito_Share.ClientServerPacket.ToClient.UserAchievementGroupAcquireResponse) )
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype( typeof(global::Petito_Share.ClientServerPacket.ToClient.UserAchievementGroupAcquireResponse), captureTarget.GetType());
		}
		{
			int val = captureTarget.ResultNumber;
			// A zero ResultNumber is omitted here too, so a reply with 0 and an empty list
			// serializes to zero bytes.
			if ( val != default(int) )
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader( 1, global::ProtoBuf.WireType.Variant, writer );
				global::ProtoBuf.ProtoWriter.WriteInt32( val, writer );
			}
		}
		{
			// Rows are written in list order, and the reader appends them in the order read, so
			// list order survives a round trip.
			List<global::Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow> val = captureTarget.AchievementGroupList;
			if ( val != null )
			{
				List<global::Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow> collectionItem = val;
			foreach (global::Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow item in collectionItem)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer );
				var token = global::ProtoBuf.ProtoWriter.StartSubItem( item, writer );
				Write(item, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem( token, writer );
			}
			}
		}
	}

	/// <summary>
	/// Mirrors the UserAchievementGroupResponse reader: field 1 fills ResultNumber, runs of field 2
	/// append to AchievementGroupList, and anything else is skipped.
	/// </summary>
	private static global::Petito_Share.ClientServerPacket.ToClient.UserAchievementGroupAcquireResponse Read( global::Petito_Share.ClientServerPacket.ToClient.UserAchievementGroupAcquireResponse request, global::ProtoBuf.ProtoReader reader )
	{
		while ( reader.ReadFieldHeader() > 0 )
		{
			switch ( reader.FieldNumber )
			{
				// ResultNumber ( 1 )
				case 1:
					{
						if ( request == null )
						{
							request = new global::Petito_Share.ClientServerPacket.ToClient.UserAchievementGroupAcquireResponse();
							global::ProtoBuf.ProtoReader.NoteObject( request, reader );
						}

						request.ResultNumber = reader.ReadInt32();
						break;
					}
				// AchievementGroupList ( 2 )
				case 2:
					{
						if ( request == null )
						{
							request = new global::Petito_Share.ClientServerPacket.ToClient.UserAchievementGroupAcquireResponse();
							global::ProtoBuf.ProtoReader.NoteObject( request, reader );
						}

						List<global::Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow> val = request.AchievementGroupList;
						List<global::Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow> oldVal = val;
						if ( val == null )
						{
							val = new List<global::Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow>();
						}
						{
							// The tag is read back from the reader, not hard-coded, so the run
							// continues only while headers keep carrying field 2.
							int tag = reader.FieldNumber;
							do
							{
								var token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
								var item = Read((global::Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow)null, reader);
								global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
								val.Add(item);
							}
							while ( reader.TryReadFieldHeader(tag) );
						}
						if ( !object.ReferenceEquals(oldVal, val) )
						{
							request.AchievementGroupList = val;
						}
						break;
					}
				default:
					{
						if ( request == null )
						{
							request = new global::Petito_Share.ClientServerPacket.ToClient.UserAchievementGroupAcquireResponse();
							global::ProtoBuf.ProtoReader.NoteObject( request, reader );
						}

						reader.SkipField();
						break;
					}
			}
		}
		// インスタンスが未生成なら生成
		if ( request == null )
		{
			request = new global::Petito_Share.ClientServerPacket.ToClient.UserAchievementGroupAcquireResponse();
			global::ProtoBuf.ProtoReader.NoteObject( request, reader );
		}
		return request;
	}

	/// <summary>
	/// Writes four int32 fields, 1 through 4, each omitted when zero. For example, ResultNumber 0,
	/// OpenSubId 12, Star 0 and UseStar 5 produce the bytes 10 0C 20 05.
	/// </summary>
	private static void Write( global::Petito_Share.ClientServerPacket.ToClient.BuySubStoryResponse captureTarget, global::ProtoBuf.ProtoWriter writer )
	{
		if ( captureTarget.GetType() != typeof(global::Petito_Share.ClientServerPacket.ToClient.BuySubStoryResponse) )
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype( typeof(global::Petito_Share.ClientServerPacket.ToClient.BuySubStoryResponse), captureTarget.GetType());
		}
		{
			int val = captureTarget.ResultNumber;
			if ( val != default(int) )
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader( 1, global::ProtoBuf.WireType.Variant, writer );
				global::ProtoBuf.ProtoWriter.WriteInt32( val, writer );
			}
		}
		{
			int val = captureTarget.OpenSubId;
			if ( val != default(int) )
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader( 2, global::ProtoBuf.WireType.Variant, writer );
				global::ProtoBuf.ProtoWriter.WriteInt32( val, writer );
			}
		}
		{
			// A Star of 0 is never sent, so the reader cannot tell a zero balance from an absent
			// field and leaves the constructor's value.
			int val = captureTarget.Star;
			if ( val != default(int) )
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader( 3, global::ProtoBuf.WireType.Variant, writer );
				global::ProtoBuf.ProtoWriter.WriteInt32( val, writer );
			}
		}
		{
			int val = captureTarget.UseStar;
			if ( val != default(int) )
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader( 4, global::ProtoBuf.WireType.Variant, writer );
				global::ProtoBuf.ProtoWriter.WriteInt32( val, writer );
			}
		}
	}

	/// <summary>
	/// Each of the four known fields is assigned straight from ReadInt32. No value is checked or
	/// related to another here; for example, UseStar may exceed Star.
	/// </summary>
	private static global::Petito_Share.ClientServerPacket.ToClient.BuySubStoryResponse Read( global::Petito_Share.ClientServerPacket.ToClient.BuySubStoryResponse request, global::ProtoBuf.ProtoReader reader )
	{
		while ( reader.ReadFieldHeader() > 0 )
		{
			switch ( reader.FieldNumber )
			{
				// ResultNumber ( 1 )
				case 1:
					{
						if ( request == null )
						{
							request = new global::Petito_Share.ClientServerPacket.ToClient.BuySubStoryResponse();
							global::ProtoBuf.ProtoReader.NoteObject( request, reader );
						}

						request.ResultNumber = reader.ReadInt32();
						break;
					}
				// OpenSubId ( 2 )
				case 2:
					{
						if ( request == null )
						{
							request = new global::Petito_Share.ClientServerPacket.ToClient.BuySubStoryResponse();
							global::ProtoBuf.ProtoReader.NoteObject( request, reader );
						}

						// OpenSubId is taken as read; a negative value arrives intact because the
						// writer's sign-extended varint decodes back to the same int.
						request.OpenSubId = reader.ReadInt32();
						break;
					}
				// Star ( 3 )
				case 3:
					{
						if ( request == null )
						{
							request = new global::Petito_Share.ClientServerPacket.ToClient.BuySubStoryResponse();
							global::ProtoBuf.ProtoReader.NoteObject( request, reader );
						}

						request.Star = reader.ReadInt32();
						break;
					}
				// UseStar ( 4 )
				case 4:
					{
						if ( request == null )
						{
							request = new global::Petito_Share.ClientServerPacket.ToClient.BuySubStoryResponse();
							global::ProtoBuf.ProtoReader.NoteObject( request, reader );
						}

						request.UseStar = reader.ReadInt32();
						break;
					}
				default:
					{
						if ( request == null )
						{
							request = new global::Petito_Share.ClientServerPacket.ToClient.BuySubStoryResponse();
							global::ProtoBuf.ProtoReader.NoteObject( request, reader );
						}

						reader.SkipField();
						break;
					}
			}
		}
		// インスタンスが未生成なら生成
		if ( request == null )
		{
			request = new global::Petito_Share.ClientServerPacket.ToClient.BuySubStoryResponse();
			global::ProtoBuf.ProtoReader.NoteObject( request, reader );
		}
		return request;
	}

	/// <summary>
	/// Only ResultNumber is carried, so a reply with ResultNumber 0 serializes to an empty message,
	/// which the reader turns back into a default instance.
	/// </summary>
	private static void Write( global::Petito_Share.ClientServerPacket.ToClient.UserDeviceMiscRegeditResponse captureTarget, global::ProtoBuf.ProtoWriter writer )
	{
		if ( captureTarget.GetType() != typeof(global::Petito_Share.ClientServerPacket.ToClient.UserDeviceMiscRegeditResponse) )
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype( typeof(global::Petito_Share.ClientServerPacket.ToClient.UserDeviceMiscRegeditResponse), captureTarget.GetType());
		}
		{
			int val = captureTarget.ResultNumber;
			if ( val != default(int) )
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader( 1, global::ProtoBuf.WireType.Variant, writer );
				global::ProtoBuf.ProtoWriter.WriteInt32( val, writer );
			}
		}
	}

	/// <summary>
	/// Any field other than 1 falls to default and is skipped, so this reader tolerates messages of
	/// richer layouts that share field 1.
	/// </summary>
	private static global::Petito_Share.ClientServerPacket.ToClient.UserDeviceMiscRegeditResponse Read( global::Petito_Share.ClientServerPacket.ToClient.UserDeviceMiscRegeditResponse request, global::ProtoBuf.ProtoReader reader )
	{
		while ( reader.ReadFieldHeader() > 0 )
		{
			switch ( reader.FieldNumber )
			{
				// ResultNumber ( 1 )
				case 1:
					{
						if ( request == null )
						{
							request = new global::Petito_Share.ClientServerPacket.ToClient.UserDeviceMiscRegeditResponse();
							global::ProtoBuf.ProtoReader.NoteObject( request, reader );
						}

						request.ResultNumber = reader.ReadInt32();
						break;
					}
				default:
					{
						if ( request == null )
						{
							request = new global::Petito_Share.ClientServerPacket.ToClient.UserDeviceMiscRegeditResponse();
							global::ProtoBuf.ProtoReader.NoteObject( request, reader );
						}

						reader.SkipField();
						break;
					}
			}
		}
		// インスタンスが未生成なら生成
		if ( request == null )
		{
			request = new global::Petito_Share.ClientServerPacket.ToClient.UserDeviceMiscRegeditResponse();
			global::ProtoBuf.ProtoReader.NoteObject( request, reader );
		}
		return request;
	}

	/// <summary>
	/// Same single-field layout as the device registration reply above: field 1 as a varint,
	/// omitted when zero.
	/// </summary>
	private static void Write( global::Petito_Share.ClientServerPacket.ToClient.UserDevicePushRegeditResponse captureTarget, global::ProtoBuf.ProtoWriter writer )
	{
		if ( captureTarget.GetType() != typeof(global::Petito_Share.ClientServerPacket.ToClient.UserDevicePushRegeditResponse) )
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype( typeof(global::Petito_Share.ClientServerPacket.ToClient.UserDevicePushRegeditResponse), captureTarget.GetType());
		}
		{
			int val = captureTarget.ResultNumber;
			if ( val != default(int) )
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader( 1, global::ProtoBuf.WireType.Variant, writer );
				global::ProtoBuf.ProtoWriter.WriteInt32( val, writer );
			}
		}
	}

	/// <summary>
	/// Follows the same pattern, with an empty message still yielding a new instance after the
	/// loop.
	/// </summary>
	private static global::Petito_Share.ClientServerPacket.ToClient.UserDevicePushRegeditResponse Read( global::Petito_Share.ClientServerPacket.ToClient.UserDevicePushRegeditResponse request, global::ProtoBuf.ProtoReader reader )
	{
		while ( reader.ReadFieldHeader() > 0 )
		{
			switch ( reader.FieldNumber )
			{
				// ResultNumber ( 1 )
				case 1:
					{
						if ( request == null )
						{
							request = new global::Petito_Share.ClientServerPacket.ToClient.UserDevicePushRegeditResponse();
							global::ProtoBuf.ProtoReader.NoteObject( request, reader );
						}

						request.ResultNumber = reader.ReadInt32();
						break;
					}
				default:
					{
						if ( request == null )
						{
							request = new global::Petito_Share.ClientServerPacket.ToClient.UserDevicePushRegeditResponse();
							global::ProtoBuf.ProtoReader.NoteObject( request, reader );
						}

						reader.SkipField();
						break;
					}
			}
		}
		// インスタンスが未生成なら生成
		if ( request == null )
		{
			request = new global::Petito_Share.ClientServerPacket.ToClient.UserDevicePushRegeditResponse();
			global::ProtoBuf.ProtoReader.NoteObject( request, reader );
		}
		return request;
	}

	/// <summary>
	/// Writes ResultNumber as field 1 and IsIgnorePush as field 2, both as varints.
	/// </summary>
	private static void Write( global::Petito_Share.ClientServerPacket.ToClient.UserDevicePushResponse captureTarget, global::ProtoBuf.ProtoWriter writer )
	{
		if ( captureTarget.GetType() != typeof(global::Petito_Share.ClientServerPacket.ToClient.UserDevicePushResponse) )
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype( typeof(global::Petito_Share.ClientServerPacket.ToClient.UserDevicePushResponse), captureTarget.GetType());
		}
		{
			int val = captureTarget.ResultNumber;
			if ( val != default(int) )
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader( 1, global::ProtoBuf.WireType.Variant, writer );
				global::ProtoBuf.ProtoWriter.WriteInt32( val, writer );
			}
		}
		{
			bool val = captureTarget.IsIgnorePush;
			// A false IsIgnorePush is not written; true writes header 0x10 (field 2, wire type 0)
			// and value 0x01.
			if ( val != default(bool) )
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader( 2, global::ProtoBuf.WireType.Variant, writer );
				global::ProtoBuf.ProtoWriter.WriteBoolean( val, writer );
			}
		}
	}

	private static global::Petito_Share.ClientServerPacket.ToClient.UserDevicePushResponse Read( global::Petito_Share.ClientServerPacket.ToClient.UserDevicePushResponse request, global::ProtoBuf.ProtoReader reader )
	{
		while ( reader.ReadFieldHeader() > 0 )
		{
			switch ( reader.FieldNumber )
			{
				// ResultNumber ( 1 )
				case 1:
					{
						if ( request == null )
						{
							request = new global::Petito_Share.ClientServerPacket.ToClient.UserDevicePushResponse();
							global::ProtoBuf.ProtoReader.NoteObject( request, reader );
						}

						request.ResultNumber = reader.ReadInt32();
						break;
					}
				// IsIgnorePush ( 2 )
				case 2:
					{
						if ( request == null )
						{
							request = new global::Petito_Share.ClientServerPacket.ToClient.UserDevicePushResponse();
							global::ProtoBuf.ProtoReader.NoteObject( request, reader );
						}

						// ReadBoolean treats any nonzero varint as true, so only an explicit field
						// 2 can set the flag; an absent field leaves the constructor value.
						request.IsIgnorePush = reader.ReadBoolean();
						break;
					}
				default:
					{
						if ( request == null )
						{
							request = new global::Petito_Share.ClientServerPacket.ToClient.UserDevicePushResponse();
							global::ProtoBuf.ProtoReader.NoteObject( request, reader );
						}

						reader.SkipField();
						break;
					}
			}
		}
		// インスタンスが未生成なら生成
		if ( request == null )
		{
			request = new global::Petito_Share.ClientServerPacket.ToClient.UserDevicePushResponse();
			global::ProtoBuf.ProtoReader.NoteObject( request, reader );
		}
		return request;
	}

	/// <summary>
	/// Same shape as the achievement reply writers, but field 2 carries AchievementAccumulate
	/// entries, each serialized by the Write overload for that type.
	/// </summary>
	private static void Write( global::Petito_Share.ClientServerPacket.ToClient.UserAchievementAccumulateResponse captureTarget, global::ProtoBuf.ProtoWriter writer )
	{
		if ( captureTarget.GetType() != typeof(global::Petito_Share.ClientServerPacket.ToClient.UserAchievementAccumulateResponse) )
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype( typeof(global::Petito_Share.ClientServerPacket.ToClient.UserAchievementAccumulateResponse), captureTarget.GetType());
		}
		{
			int val = captureTarget.ResultNumber;
			if ( val != default(int) )
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader( 1, global::ProtoBuf.WireType.Variant, writer );
				global::ProtoBuf.ProtoWriter.WriteInt32( val, writer );
			}
		}
		{
			// Entries are written as separate length-delimited field-2 items in list order; a null
			// list writes nothing.
			List<global::Petito_Share.ClientServerPacket.ShareFormat.AchievementAccumulate> val = captureTarget.AchievementAccumulateList;
			if ( val != null )
			{
				List<global::Petito_Share.ClientServerPacket.ShareFormat.AchievementAccumulate> collectionItem = val;
			foreach (global::Petito_Share.ClientServerPacket.ShareFormat.AchievementAccumulate item in collectionItem)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer );
				var token = global::ProtoBuf.ProtoWriter.StartSubItem( item, writer );
				Write(item, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem( token, writer );
			}
			}
		}
	}

	/// <summary>
	/// Collects field-2 entries into AchievementAccumulateList by the same append-and-assign rules
	/// used for the row lists above.
	/// </summary>
	private static global::Petito_Share.ClientServerPacket.ToClient.UserAchievementAccumulateResponse Read( global::Petito_Share.ClientServerPacket.ToClient.UserAchievementAccumulateResponse request, global::ProtoBuf.ProtoReader reader )
	{
		while ( reader.ReadFieldHeader() > 0 )
		{
			switch ( reader.FieldNumber )
			{
				// ResultNumber ( 1 )
				case 1:
					{
						if ( request == null )
						{
							request = new global::Petito_Share.ClientServerPacket.ToClient.UserAchievementAccumulateResponse();
							global::ProtoBuf.ProtoReader.NoteObject( request, reader );
						}

						request.ResultNumber = reader.ReadInt32();
						break;
					}
				// AchievementAccumulateList ( 2 )
				case 2:
					{
						if ( request == null )
						{
							request = new global::Petito_Share.ClientServerPacket.ToClient.UserAchievementAccumulateResponse();
							global::ProtoBuf.ProtoReader.NoteObject( request, reader );
						}

						List<global::Petito_Share.ClientServerPacket.ShareFormat.AchievementAccumulate> val = request.AchievementAccumulateList;
						List<global::Petito_Share.ClientServerPacket.ShareFormat.AchievementAccumulate> oldVal = val;
						if ( val == null )
						{
							val = new List<global::Petito_Share.ClientServerPacket.ShareFormat.AchievementAccumulate>();
						}
						{
							int tag = reader.FieldNumber;
							do
							{
								var token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
								// The typed null selects the AchievementAccumulate overload, which
								// builds each entry inside its own sub-item window.
								var item = Read((global::Petito_Share.ClientServerPacket.ShareFormat.AchievementAccumulate)null, reader);
								global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
								val.Add(item);
							}
							while ( reader.TryReadFieldHeader(tag) );
						}
						if ( !object.ReferenceEquals(oldVal, val) )
						{
							request.AchievementAccumulateList = val;
						}
						break;
					}
				default:
					{
						if ( request == null )
						{
							request = new global::Petito_Share.ClientServerPacket.ToClient.UserAchievementAccumulateResponse();
							global::ProtoBuf.ProtoReader.NoteObject( request, reader );
						}

						reader.SkipField();
						break;
					}
			}
		}
		// インスタンスが未生成なら生成
		if ( request == null )
		{
			request = new global::Petito_Share.ClientServerPacket.ToClient.UserAchievementAccumulateResponse();
			global::ProtoBuf.ProtoReader.NoteObject( request, reader );
		}
		return request;
	}

	/// <summary>
	/// Writes six fields: four int32 values as fields 1 to 4, the reward list as repeated field 5,
	/// and IsDirectAcquire as field 6. Each is omitted when zero, false or null.
	/// </summary>
	private static void Write( global::Petito_Share.ClientServerPacket.ToClient.BuyShopStarResponse captureTarget, global::ProtoBuf.ProtoWriter writer )
	{
		if ( captureTarget.GetType() != typeof(global::Petito_Share.ClientServerPacket.ToClient.BuyShopStarResponse) )
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype( typeof(global::Petito_Share.ClientServerPacket.ToClient.BuyShopStarResponse), captureTarget.GetType());
		}
		{
			int val = captureTarget.ResultNumber;
			if ( val != default(int) )
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader( 1, global::ProtoBuf.WireType.Variant, writer );
				global::ProtoBuf.ProtoWriter.WriteInt32( val, writer );
			}
		}
		{
			// LastIndex and Count follow the same zero-omission rule, so a LastIndex of 0 cannot
			// be told apart from a missing one after reading.
			int val = captureTarget.LastIndex;
			if ( val != default(int) )
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader( 2, global::ProtoBuf.WireType.Variant, writer );
				global::ProtoBuf.ProtoWriter.WriteInt32( val, writer );
			}
		}
		{
			int val = captureTarget.Count;
			if ( val != default(int) )
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader( 3, global::ProtoBuf.WireType.Variant, writer );
				global::ProtoBuf.ProtoWriter.WriteInt32( val, writer );
			}
		}
		{
			int val = captureTarget.Star;
			if ( val != default(int) )
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader( 4, global::ProtoBuf.WireType.Variant, writer );
				global::ProtoBuf.ProtoWriter.WriteInt32( val, writer );
			}
		}
		{
			// Reward entries use field 5, so each element header is the byte 0x2A (5 shifted left
			// three bits, plus wire type 2).
			List<global::Petito_Share.ClientServerPacket.ShareFormat.RewardItem> val = captureTarget.RewardItemList;
			if ( val != null )
			{
				List<global::Petito_Share.ClientServerPacket.ShareFormat.RewardItem> collectionItem = val;
			foreach (global::Petito_Share.ClientServerPacket.ShareFormat.RewardItem item in collectionItem)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer );
				var token = global::ProtoBuf.ProtoWriter.StartSubItem( item, writer );
				// The RewardItem overload writes each entry's body between the start and end
				// tokens that frame its length.
				Write(item, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem( token, writer );
			}
			}
		}
		{
			// IsDirectAcquire is written after the reward list, so a true flag adds the bytes 30
			// 01 at the end of the message.
			bool val = captureTarget.IsDirectAcquire;
			if ( val != default(bool) )
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader( 6, global::ProtoBuf.WireType.Variant, writer );
				global::ProtoBuf.ProtoWriter.WriteBoolean( val, writer );
			}
		}
	}
}
