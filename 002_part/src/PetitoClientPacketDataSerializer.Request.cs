/*
 * Converts client-to-server request messages to and from protobuf wire format using protobuf-net's
 * low-level ProtoReader and ProtoWriter. Each Write overload checks that the instance is exactly
 * the expected type. It then emits every property holding a non-default value as a numbered field,
 * in ascending field order. Each Read overload loops over field headers until the current message
 * ends, creating the target object lazily, filling properties by field number and skipping numbers
 * it does not know. Nested messages and list entries are written and read by other Read/Write
 * overloads of this class inside StartSubItem/EndSubItem pairs, which manage the length prefix
 * around each nested value. Every request shares the same first three fields: UserKey as 1,
 * UserUUID as 2 and ServerKey as 3.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
public sealed partial class PetitoClientPacketDataSerializerRequest : TypeModel {
	/// <summary>
	/// Builds a BeginGameStartRequest from the reader, or merges fields into the instance passed
	/// in; an existing instance keeps any property the stream does not carry.
	/// </summary>
	private static global::Petito_Share.ClientServerPacket.ToServer.BeginGameStartRequest Read(global::Petito_Share.ClientServerPacket.ToServer.BeginGameStartRequest instance, global::ProtoBuf.ProtoReader source)
	{
		int num;
		// ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
		// loop; the loop consumes each header and its value in whatever order they arrive.
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num) {
			case 1:
				// Each case creates the object before setting a property, so the first field of
				// any number allocates it. NoteObject registers the new object with the reader
				// before its fields are filled.
				if (instance == null)
				{
				instance = new global::Petito_Share.ClientServerPacket.ToServer.BeginGameStartRequest();
				global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				instance.UserKey = source.ReadInt64();
				continue;
			case 2:
				if (instance == null)
				{
				instance = new global::Petito_Share.ClientServerPacket.ToServer.BeginGameStartRequest();
				global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				{
					// A null string leaves the current UserUUID as it is instead of overwriting
					// it.
					var __routed_value = source.ReadString();
					if (__routed_value != null) instance.UserUUID = __routed_value;
				}
				continue;
			case 3:
				if (instance == null)
				{
				instance = new global::Petito_Share.ClientServerPacket.ToServer.BeginGameStartRequest();
				global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				instance.ServerKey = source.ReadInt32();
				continue;
			case 4:
				if (instance == null)
				{
				instance = new global::Petito_Share.ClientServerPacket.ToServer.BeginGameStartRequest();
				global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				{
				// An existing list is reused, so reading into a populated instance appends. For
				// example, two items already present plus three field-4 entries in the stream
				// gives five items.
				var subitem = instance.UseItemList ?? new global::System.Collections.Generic.List<global::Petito_Share.ClientServerPacket.ShareFormat.ConsumableItem>();
				// The current field number is saved so the do/while below keeps consuming entries
				// as long as the next header repeats it.
				int num33 = source.FieldNumber;
				do {
					// Each list entry is a length-delimited sub-message; StartSubItem bounds
					// reading to that entry's bytes and EndSubItem moves past its end, so a short
					// item cannot read into the next field.
					var subtoken = ProtoReader.StartSubItem(source);
					// default(...) is null for the element type, so the element's Read overload
					// creates a fresh object for every entry instead of merging into a shared one.
					var value = global::PetitoClientPacketDataSerializerRequest.Read(default(global::Petito_Share.ClientServerPacket.ShareFormat.ConsumableItem), source);
					ProtoReader.EndSubItem(subtoken, source);
					subitem.Add(value);
				} while (source.TryReadFieldHeader(num33));
				// Only a newly created list needs assigning back; when the existing list was
				// appended to in place, the reference comparison yields null and the property is
				// left alone.
				var routed_var = ((object)(instance.UseItemList)) == (object)(subitem) ? null : subitem;
				if (routed_var != null) instance.UseItemList = routed_var;
				}
				continue;
			case 5:
				if (instance == null)
				{
				instance = new global::Petito_Share.ClientServerPacket.ToServer.BeginGameStartRequest();
				global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				instance.Heart = source.ReadInt32();
				continue;
			case 6:
				if (instance == null)
				{
				instance = new global::Petito_Share.ClientServerPacket.ToServer.BeginGameStartRequest();
				global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				instance.GameStartCount = source.ReadInt32();
				continue;
			// Unknown field numbers are skipped with their payload, so a message carrying extra
			// fields still reads; the instance is still created so the result is never null.
			default:
				if (instance == null)
				{
				instance = new global::Petito_Share.ClientServerPacket.ToServer.BeginGameStartRequest();
				global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				source.SkipField();
				continue;
			}
		}
		// A message with no fields at all still produces a fresh, registered instance rather than
		// returning null.
		if (instance == null)
		{
			instance = new global::Petito_Share.ClientServerPacket.ToServer.BeginGameStartRequest();
			global::ProtoBuf.ProtoReader.NoteObject(instance, source);
		}
		return instance;
	}
	/// <summary>
	/// Writes a GameEndRequest as fields 1 to 10 in ascending order. The type check rejects
	/// subclasses, because only the fields of exactly this type would be written.
	/// </summary>
	private static void Write(global::Petito_Share.ClientServerPacket.ToServer.GameEndRequest instance, global::ProtoBuf.ProtoWriter dest)
	{
		if (((object)(instance)).GetType() != typeof(global::Petito_Share.ClientServerPacket.ToServer.GameEndRequest)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ToServer.GameEndRequest), ((object)(instance)).GetType());
		{
			long num = instance.UserKey;
			// Zero, null and false values are not written. On reading, an absent field leaves the
			// property at whatever the new instance already holds, so only values matching that
			// starting state survive a round trip when omitted.
			if (num != 0L) {
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt64(num, dest);
			}
		}
		{
			string num2 = instance.UserUUID;
			if (num2 != null) {
			// Strings use the length-delimited wire type, the same one used for nested messages
			// below.
			ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
			ProtoWriter.WriteString(num2, dest);
			}
		}
		{
			int num3 = instance.ServerKey;
			if (num3 != 0) {
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteInt32(num3, dest);
			}
		}
		{
			int num4 = instance.Stage;
			if (num4 != 0) {
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
			ProtoWriter.WriteInt32(num4, dest);
			}
		}
		{
			bool num5 = instance.Clear;
			// The boolean is emitted only when true; false is represented by the field's absence.
			if (num5) {
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
			ProtoWriter.WriteBoolean(num5, dest);
			}
		}
		{
			int num6 = instance.ClearBonusStar;
			if (num6 != 0) {
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
			ProtoWriter.WriteInt32(num6, dest);
			}
		}
		{
			int num7 = instance.TheRestTurnCount;
			if (num7 != 0) {
			ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
			ProtoWriter.WriteInt32(num7, dest);
			}
		}
		{
			// RewardItem is written as a nested message under field 8. StartSubItem opens a
			// length-prefixed region, the Write overload for the item's type fills it, and
			// EndSubItem completes the prefix; a null RewardItem omits the field.
			var num8 = instance.RewardItem;
			if (num8 != null) { ProtoWriter.WriteFieldHeader(8, WireType.String, dest);
			var tok = ProtoWriter.StartSubItem(num8, dest);
			global::PetitoClientPacketDataSerializerRequest.Write(num8, dest);
			ProtoWriter.EndSubItem(tok, dest); }
		}
		{
			int num9 = instance.TheRestBlockCount;
			if (num9 != 0) {
			ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
			ProtoWriter.WriteInt32(num9, dest);
			}
		}
		{
			int num10 = instance.ClearScore;
			if (num10 != 0) {
			ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest);
			ProtoWriter.WriteInt32(num10, dest);
			}
		}
	}
	/// <summary>
	/// Reads a GameEndRequest using the same lazy-create, switch-on-field-number loop. Field 8 is
	/// the only nested value.
	/// </summary>
	private static global::Petito_Share.ClientServerPacket.ToServer.GameEndRequest Read(global::Petito_Share.ClientServerPacket.ToServer.GameEndRequest instance, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num) {
			case 1:
				if (instance == null)
				{
				instance = new global::Petito_Share.ClientServerPacket.ToServer.GameEndRequest();
				global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				instance.UserKey = source.ReadInt64();
				continue;
			case 2:
				if (instance == null)
				{
				instance = new global::Petito_Share.ClientServerPacket.ToServer.GameEndRequest();
				global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				{
					var __routed_value = source.ReadString();
					if (__routed_value != null) instance.UserUUID = __routed_value;
				}
				continue;
			case 3:
				if (instance == null)
				{
				instance = new global::Petito_Share.ClientServerPacket.ToServer.GameEndRequest();
				global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				instance.ServerKey = source.ReadInt32();
				continue;
			case 4:
				if (instance == null)
				{
				instance = new global::Petito_Share.ClientServerPacket.ToServer.GameEndRequest();
				global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				instance.Stage = source.ReadInt32();
				continue;
			case 5:
				if (instance == null)
				{
				instance = new global::Petito_Share.ClientServerPacket.ToServer.GameEndRequest();
				global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				instance.Clear = source.ReadBoolean();
				continue;
			case 6:
				if (instance == null)
				{
				instance = new global::Petito_Share.ClientServerPacket.ToServer.GameEndRequest();
				global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				instance.ClearBonusStar = source.ReadInt32();
				continue;
			case 7:
				if (instance == null)
				{
				instance = new global::Petito_Share.ClientServerPacket.ToServer.GameEndRequest();
				global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				instance.TheRestTurnCount = source.ReadInt32();
				continue;
			case 8:
				if (instance == null)
				{
				instance = new global::Petito_Share.ClientServerPacket.ToServer.GameEndRequest();
				global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				{
					var subtoken = ProtoReader.StartSubItem(source);
					// The current RewardItem is passed in, so a second field-8 entry in the stream
					// merges into the object built from the first instead of replacing it.
					var __routed_value = global::PetitoClientPacketDataSerializerRequest.Read(instance.RewardItem, source);
					ProtoReader.EndSubItem(subtoken, source);
					// The returned object is assigned only when non-null, which keeps an existing
					// RewardItem in place otherwise.
					if (__routed_value != null) instance.RewardItem = __routed_value;
				}
				continue;
			case 9:
				if (instance == null)
				{
				instance = new global::Petito_Share.ClientServerPacket.ToServer.GameEndRequest();
				global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				instance.TheRestBlockCount = source.ReadInt32();
				continue;
			case 10:
				if (instance == null)
				{
				instance = new global::Petito_Share.ClientServerPacket.ToServer.GameEndRequest();
				global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				instance.ClearScore = source.ReadInt32();
				continue;
			// Fields outside 1 to 10 are skipped, and the object is still created.
			default:
				if (instance == null)
				{
				instance = new global::Petito_Share.ClientServerPacket.ToServer.GameEndRequest();
				global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				source.SkipField();
				continue;
			}
		}
		if (instance == null)
		{
			instance = new global::Petito_Share.ClientServerPacket.ToServer.GameEndRequest();
			global::ProtoBuf.ProtoReader.NoteObject(instance, source);
		}
		return instance;
	}
	/// <summary>
	/// Writes a StoryOpenRequest. It carries an enum, an int32 group, a repeated nested list and a
	/// TimeSpan, and follows the same exact-type check and default-omission rules as the other
	/// writers.
	/// </summary>
	private static void Write(global::Petito_Share.ClientServerPacket.ToServer.StoryOpenRequest instance, global::ProtoBuf.ProtoWriter dest)
	{
		if (((object)(instance)).GetType() != typeof(global::Petito_Share.ClientServerPacket.ToServer.StoryOpenRequest)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ToServer.StoryOpenRequest), ((object)(instance)).GetType());
		{
			long num = instance.UserKey;
			if (num != 0L) {
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt64(num, dest);
			}
		}
		{
			string num2 = instance.UserUUID;
			if (num2 != null) {
			ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
			ProtoWriter.WriteString(num2, dest);
			}
		}
		{
			int num3 = instance.ServerKey;
			if (num3 != 0) {
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteInt32(num3, dest);
			}
		}
		{
			global::Petito_Share.Petito_Enum.StoryTypes num4 = instance.StoryType;
			// StoryTypes.NONE is treated as the default and omitted; any other member is sent as
			// its underlying int32 value.
			if (num4 != global::Petito_Share.Petito_Enum.StoryTypes.NONE) {
				ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
				ProtoWriter.WriteInt32((int)num4, dest);
			}
		}
		{
			int num5 = instance.ChapterId;
			if (num5 != 0) {
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
			ProtoWriter.WriteInt32(num5, dest);
			}
		}
		{
			int num6 = instance.StoryId;
			if (num6 != 0) {
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
			ProtoWriter.WriteInt32(num6, dest);
			}
		}
		{
			int num7 = instance.Key;
			if (num7 != 0) {
			ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
			ProtoWriter.WriteInt32(num7, dest);
			}
		}
		{
			int num8 = instance.UseKey;
			if (num8 != 0) {
			ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
			ProtoWriter.WriteInt32(num8, dest);
			}
		}
		{
			var num9 = instance.StoryRewardList;
			// Each reward is written as its own field-9 entry with its own header and length
			// prefix, rather than as one packed block. A null list and an empty list both write
			// nothing, so the reader cannot tell them apart.
			if (num9 != null) {
				var colPtr0 = num9;
				foreach(var t in colPtr0) {
					ProtoWriter.WriteFieldHeader(9, WireType.String, dest);
					var tok = ProtoWriter.StartSubItem(t, dest);
					global::PetitoClientPacketDataSerializerRequest.Write(t, dest);
					ProtoWriter.EndSubItem(tok, dest); }
			}
		}
		{
			global::System.TimeSpan num10 = instance.DelayInterval;
			// A zero TimeSpan is omitted. Any other value is written by BclHelpers.WriteTimeSpan
			// as a length-delimited sub-message, which is why the header uses the String wire
			// type.
			if (num10 != global::System.TimeSpan.Zero) {
			ProtoWriter.WriteFieldHeader(10, WireType.String, dest);
			ProtoBuf.BclHelpers.WriteTimeSpan(num10, dest);
			}
		}
	}
	/// <summary>
	/// Reads a StoryOpenRequest; fields 1 to 8 are scalars, 9 appends story rewards and 10 holds
	/// the delay interval.
	/// </summary>
	private static global::Petito_Share.ClientServerPacket.ToServer.StoryOpenRequest Read(global::Petito_Share.ClientServerPacket.ToServer.StoryOpenRequest instance, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num) {
			case 1:
				if (instance == null)
				{
				instance = new global::Petito_Share.ClientServerPacket.ToServer.StoryOpenRequest();
				global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				instance.UserKey = source.ReadInt64();
				continue;
			case 2:
				if (instance == null)
				{
				instance = new global::Petito_Share.ClientServerPacket.ToServer.StoryOpenRequest();
				global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				{
					var __routed_value = source.ReadString();
					if (__routed_value != null) instance.UserUUID = __routed_value;
				}
				continue;
			case 3:
				if (instance == null)
				{
				instance = new global::Petito_Share.ClientServerPacket.ToServer.StoryOpenRequest();
				global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				instance.ServerKey = source.ReadInt32();
				continue;
			case 4:
				if (instance == null)
				{
				instance = new global::Petito_Share.ClientServerPacket.ToServer.StoryOpenRequest();
				global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				// The cast does not validate the number, so an int32 with no matching StoryTypes
				// member is stored as an undefined enum value.
				instance.StoryType = ((global::Petito_Share.Petito_Enum.StoryTypes)source.ReadInt32());
				continue;
			case 5:
				if (instance == null)
				{
				instance = new global::Petito_Share.ClientServerPacket.ToServer.StoryOpenRequest();
				global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				instance.ChapterId = source.ReadInt32();
				continue;
			case 6:
				if (instance == null)
				{
				instance = new global::Petito_Share.ClientServerPacket.ToServer.StoryOpenRequest();
				global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				instance.StoryId = source.ReadInt32();
				continue;
			case 7:
				if (instance == null)
				{
				instance = new global::Petito_Share.ClientServerPacket.ToServer.StoryOpenRequest();
				global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				instance.Key = source.ReadInt32();
				continue;
			case 8:
				if (instance == null)
				{
				instance = new global::Petito_Share.ClientServerPacket.ToServer.StoryOpenRequest();
				global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				instance.UseKey = source.ReadInt32();
				continue;
			case 9:
				if (instance == null)
				{
				instance = new global::Petito_Share.ClientServerPacket.ToServer.StoryOpenRequest();
				global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				{
				// Same append-in-place rule as the item list in the game start reader: existing
				// rewards are kept and new entries are added after them.
				var subitem = instance.StoryRewardList ?? new global::System.Collections.Generic.List<global::Petito_Share.ClientServerPacket.ShareFormat.StoryReward>();
				int num34 = source.FieldNumber;
				do {
					var subtoken = ProtoReader.StartSubItem(source);
					var value = global::PetitoClientPacketDataSerializerRequest.Read(default(global::Petito_Share.ClientServerPacket.ShareFormat.StoryReward), source);
					ProtoReader.EndSubItem(subtoken, source);
					subitem.Add(value);
				} while (source.TryReadFieldHeader(num34));
				var routed_var = ((object)(instance.StoryRewardList)) == (object)(subitem) ? null : subitem;
				if (routed_var != null) instance.StoryRewardList = routed_var;
				}
				continue;
			case 10:
				if (instance == null)
				{
				instance = new global::Petito_Share.ClientServerPacket.ToServer.StoryOpenRequest();
				global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				// ReadTimeSpan reads the sub-message written by WriteTimeSpan and overwrites
				// DelayInterval; an absent field 10 leaves the property as it was.
				instance.DelayInterval = ProtoBuf.BclHelpers.ReadTimeSpan(source);
				continue;
			// Unrecognised numbers are skipped, so fields added by a newer sender do not break
			// reading.
			default:
				if (instance == null)
				{
				instance = new global::Petito_Share.ClientServerPacket.ToServer.StoryOpenRequest();
				global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				source.SkipField();
				continue;
			}
		}
		if (instance == null)
		{
			instance = new global::Petito_Share.ClientServerPacket.ToServer.StoryOpenRequest();
			global::ProtoBuf.ProtoReader.NoteObject(instance, source);
		}
		return instance;
	}
	/// <summary>
	/// Writes the three shared fields only; an instance with all of them at default values produces
	/// an empty message.
	/// </summary>
	private static void Write(global::Petito_Share.ClientServerPacket.ToServer.UserItemInventoryRequest instance, global::ProtoBuf.ProtoWriter dest)
	{
		if (((object)(instance)).GetType() != typeof(global::Petito_Share.ClientServerPacket.ToServer.UserItemInventoryRequest)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ToServer.UserItemInventoryRequest), ((object)(instance)).GetType());
		{
			long num = instance.UserKey;
			if (num != 0L) {
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt64(num, dest);
			}
		}
		{
			string num2 = instance.UserUUID;
			if (num2 != null) {
			ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
			ProtoWriter.WriteString(num2, dest);
			}
		}
		{
			int num3 = instance.ServerKey;
			if (num3 != 0) {
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteInt32(num3, dest);
			}
		}
	}
	/// <summary>
	/// Reads the three shared fields and skips anything else; an empty message still yields a new
	/// instance.
	/// </summary>
	private static global::Petito_Share.ClientServerPacket.ToServer.UserItemInventoryRequest Read(global::Petito_Share.ClientServerPacket.ToServer.UserItemInventoryRequest instance, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num) {
			case 1:
				if (instance == null)
				{
				instance = new global::Petito_Share.ClientServerPacket.ToServer.UserItemInventoryRequest();
				global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				instance.UserKey = source.ReadInt64();
				continue;
			case 2:
				if (instance == null)
				{
				instance = new global::Petito_Share.ClientServerPacket.ToServer.UserItemInventoryRequest();
				global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				{
					var __routed_value = source.ReadString();
					if (__routed_value != null) instance.UserUUID = __routed_value;
				}
				continue;
			case 3:
				if (instance == null)
				{
				instance = new global::Petito_Share.ClientServerPacket.ToServer.UserItemInventoryRequest();
				global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				instance.ServerKey = source.ReadInt32();
				continue;
			default:
				if (instance == null)
				{
				instance = new global::Petito_Share.ClientServerPacket.ToServer.UserItemInventoryRequest();
				global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				source.SkipField();
				continue;
			}
		}
		if (instance == null)
		{
			instance = new global::Petito_Share.ClientServerPacket.ToServer.UserItemInventoryRequest();
			global::ProtoBuf.ProtoReader.NoteObject(instance, source);
		}
		return instance;
	}
	/// <summary>
	/// Writes the same three shared fields as the inventory request, with the same exact-type check
	/// and omission of zero and null values.
	/// </summary>
	private static void Write(global::Petito_Share.ClientServerPacket.ToServer.UserHeartRequest instance, global::ProtoBuf.ProtoWriter dest)
	{
		if (((object)(instance)).GetType() != typeof(global::Petito_Share.ClientServerPacket.ToServer.UserHeartRequest)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ToServer.UserHeartRequest), ((object)(instance)).GetType());
		{
			long num = instance.UserKey;
			if (num != 0L) {
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt64(num, dest);
			}
		}
		{
			string num2 = instance.UserUUID;
			if (num2 != null) {
			ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
			ProtoWriter.WriteString(num2, dest);
			}
		}
		{
			int num3 = instance.ServerKey;
			if (num3 != 0) {
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteInt32(num3, dest);
			}
		}
	}
	/// <summary>
	/// Reads the three shared fields with the same lazy creation; other field numbers are skipped.
	/// </summary>
	private static global::Petito_Share.ClientServerPacket.ToServer.UserHeartRequest Read(global::Petito_Share.ClientServerPacket.ToServer.UserHeartRequest instance, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num) {
			case 1:
				if (instance == null)
				{
				instance = new global::Petito_Share.ClientServerPacket.ToServer.UserHeartRequest();
				global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				instance.UserKey = source.ReadInt64();
				continue;
			case 2:
				if (instance == null)
				{
				instance = new global::Petito_Share.ClientServerPacket.ToServer.UserHeartRequest();
				global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				{
					var __routed_value = source.ReadString();
					if (__routed_value != null) instance.UserUUID = __routed_value;
				}
				continue;
			case 3:
				if (instance == null)
				{
				instance = new global::Petito_Share.ClientServerPacket.ToServer.UserHeartRequest();
				global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				instance.ServerKey = source.ReadInt32();
				continue;
			default:
				if (instance == null)
				{
				instance = new global::Petito_Share.ClientServerPacket.ToServer.UserHeartRequest();
				global::ProtoBuf.ProtoReader.NoteObject(instance, source);
				}
				source.SkipField();
				continue;
			}
		}
		if (instance == null)
		{
			instance = new global::Petito_Share.ClientServerPacket.ToServer.UserHeartRequest();
			global::ProtoBuf.ProtoReader.NoteObject(instance, source);
		}
		return instance;
	}
	/// <summary>
	/// Writes the three shared fields for a story book request; the exact-type check runs before
	/// any bytes are written, so a rejected subtype leaves the writer untouched.
	/// </summary>
	private static void Write(global::Petito_Share.ClientServerPacket.ToServer.UserStoryBookRequest instance, global::ProtoBuf.ProtoWriter dest)
	{
		if (((object)(instance)).GetType() != typeof(global::Petito_Share.ClientServerPacket.ToServer.UserStoryBookRequest)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ToServer.UserStoryBookRequest), ((object)(instance)).GetType());
		{
			long num = instance.UserKey;
			if (num != 0L) {
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt64(num, dest);
			}
		}
		{
			string num2 = instance.UserUUID;
			if (num2 != null) {
			ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
			ProtoWriter.WriteString(num2, dest);
			}
		}
		{
			int num3 = instance.ServerKey;
			if (num3 != 0) {
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteInt32(num3, dest);
			}
		}
	}
}
