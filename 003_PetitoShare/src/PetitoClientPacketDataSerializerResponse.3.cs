/*
 * Converts between protobuf wire bytes and the response objects for the item inventory, hearts,
 * story books, stage, illustrations, mini figures, characters, end of game and game start count.
 * Read methods rebuild an object from a ProtoReader, and Write methods emit one to a ProtoWriter
 * using the same field numbers, with field 1 always the ResultNumber. Lists of nested entries go
 * through the element type's own Read and Write overloads, wrapped in sub-item tokens that bound
 * each entry. Reading is lenient: unknown fields are skipped, absent fields keep their prior
 * value, and an object is returned even for an empty message. Writing leaves out integer fields
 * equal to zero, so zero and absent look the same on the wire.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;

public sealed partial class PetitoClientPacketDataSerializerResponse : global::ProtoBuf.Meta.TypeModel {
	/// <summary>
	/// Rebuilds a UserItemInventoryResponse from field 1 ResultNumber, field 2 Heart and repeated
	/// field 3 ConsumableItem entries. If instance is given, fields in the stream overwrite its
	/// values and inventory entries are appended to its existing list. If instance is null, a new
	/// object is created on the first field or at the end, so the result is never null.
	/// </summary>
	private static Petito_Share.ClientServerPacket.ToClient.UserItemInventoryResponse Read(Petito_Share.ClientServerPacket.ToClient.UserItemInventoryResponse instance, global::ProtoBuf.ProtoReader source) {
		int num;
		// ReadFieldHeader returns 0 when the current message or sub-item has no more fields, which
		// ends the loop; each pass handles exactly one field.
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num)
			{
				case 1:
					// The object is created only when a field arrives, and it is registered with
					// the reader through NoteObject before any value is set on it.
					if (instance == null)
						{ var created = new Petito_Share.ClientServerPacket.ToClient.UserItemInventoryResponse(); global::ProtoBuf.ProtoReader.NoteObject(created, source); instance = created; }
					// Read as a varint int32; field 1 holds the ResultNumber in every response
					// here.
					instance.ResultNumber = source.ReadInt32();
					continue;
				case 2:
					if (instance == null)
						{ var created = new Petito_Share.ClientServerPacket.ToClient.UserItemInventoryResponse(); global::ProtoBuf.ProtoReader.NoteObject(created, source); instance = created; }
					instance.Heart = source.ReadInt32();
					continue;
				case 3:
					if (instance == null)
						{ var created = new Petito_Share.ClientServerPacket.ToClient.UserItemInventoryResponse(); global::ProtoBuf.ProtoReader.NoteObject(created, source); instance = created; }
					{
						// An existing list is reused so that a merge appends: an instance already
						// holding 2 items plus 3 items in the stream ends with 5.
						var original = instance.ItemInventory;
						var list = original ?? new global::System.Collections.Generic.List<Petito_Share.ClientServerPacket.ShareFormat.ConsumableItem>();
						// Remembers field 3 so the loop below can take consecutive repeated
						// entries without going back through the switch.
						int fieldNumber = source.FieldNumber;
						do {
							// Each entry is a length-prefixed sub-message. StartSubItem limits
							// reading to that length so the element Read stops at its end, and
							// EndSubItem must be called with the same token before the next header
							// is read.
							var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
							// Passing null makes the ConsumableItem overload create a fresh object
							// for each record.
							var item = Read((Petito_Share.ClientServerPacket.ShareFormat.ConsumableItem)null, source);
							global::ProtoBuf.ProtoReader.EndSubItem(token, source);
							list.Add(item);
						} while (source.TryReadFieldHeader(fieldNumber));
						// The setter is called only when a new list was made, so a list the caller
						// supplied stays in place.
						if (!ReferenceEquals(original, list))
							instance.ItemInventory = list;
					}
					continue;
				// Field numbers not listed are passed over by SkipField according to their wire
				// type, so extra fields in a reply do not stop the read. An object is still
				// created even when the field is skipped.
				default:
					if (instance == null)
						{ var created = new Petito_Share.ClientServerPacket.ToClient.UserItemInventoryResponse(); global::ProtoBuf.ProtoReader.NoteObject(created, source); instance = created; }
					source.SkipField();
					continue;
			}
		}
		
		// A message with no fields, such as a zero-length sub-item, still yields a new default
		// object here, so callers never receive null.
		if (instance == null)
			{ var created = new Petito_Share.ClientServerPacket.ToClient.UserItemInventoryResponse(); global::ProtoBuf.ProtoReader.NoteObject(created, source); instance = created; }
		return instance;
	}
	/// <summary>
	/// Writes UserHeartResponse as field 1 ResultNumber, field 2 Heart and field 3
	/// NextHeartRegenSecond, all as varints. obj must not be null, because GetType is called on it
	/// first.
	/// </summary>
	private static void Write(Petito_Share.ClientServerPacket.ToClient.UserHeartResponse obj, global::ProtoBuf.ProtoWriter dest) {
		// Only the exact type is accepted; an instance of a derived type makes
		// ThrowUnexpectedSubtype throw instead of being written with the base layout.
		if (obj.GetType() != typeof(Petito_Share.ClientServerPacket.ToClient.UserHeartResponse))
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Petito_Share.ClientServerPacket.ToClient.UserHeartResponse), obj.GetType());
		// Fields equal to zero are left out. With ResultNumber 0, Heart 5 and NextHeartRegenSecond
		// 120, only fields 2 and 3 are written, and reading them back into a new object leaves
		// ResultNumber at 0.
		if (obj.ResultNumber != default(int)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(obj.ResultNumber, dest); }
		if (obj.Heart != default(int)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(obj.Heart, dest); }
		if (obj.NextHeartRegenSecond != default(int)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(obj.NextHeartRegenSecond, dest); }
	}
	/// <summary>
	/// Reads the three integer fields of UserHeartResponse in whatever order they arrive. If a
	/// field number repeats, the later value overwrites the earlier one.
	/// </summary>
	private static Petito_Share.ClientServerPacket.ToClient.UserHeartResponse Read(Petito_Share.ClientServerPacket.ToClient.UserHeartResponse instance, global::ProtoBuf.ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num)
			{
				case 1:
					if (instance == null)
						{ var created = new Petito_Share.ClientServerPacket.ToClient.UserHeartResponse(); global::ProtoBuf.ProtoReader.NoteObject(created, source); instance = created; }
					instance.ResultNumber = source.ReadInt32();
					continue;
				case 2:
					if (instance == null)
						{ var created = new Petito_Share.ClientServerPacket.ToClient.UserHeartResponse(); global::ProtoBuf.ProtoReader.NoteObject(created, source); instance = created; }
					instance.Heart = source.ReadInt32();
					continue;
				case 3:
					if (instance == null)
						{ var created = new Petito_Share.ClientServerPacket.ToClient.UserHeartResponse(); global::ProtoBuf.ProtoReader.NoteObject(created, source); instance = created; }
					instance.NextHeartRegenSecond = source.ReadInt32();
					continue;
				default:
					if (instance == null)
						{ var created = new Petito_Share.ClientServerPacket.ToClient.UserHeartResponse(); global::ProtoBuf.ProtoReader.NoteObject(created, source); instance = created; }
					source.SkipField();
					continue;
			}
		}
		
		if (instance == null)
			{ var created = new Petito_Share.ClientServerPacket.ToClient.UserHeartResponse(); global::ProtoBuf.ProtoReader.NoteObject(created, source); instance = created; }
		return instance;
	}
	/// <summary>
	/// Writes the ResultNumber, then each StoryBook as its own field 2 record. A null or empty
	/// StoryBookList writes no field 2 at all, and the reader then leaves the list unchanged, which
	/// is null on a new object.
	/// </summary>
	private static void Write(Petito_Share.ClientServerPacket.ToClient.UserStoryBookResponse obj, global::ProtoBuf.ProtoWriter dest) {
		if (obj.GetType() != typeof(Petito_Share.ClientServerPacket.ToClient.UserStoryBookResponse))
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Petito_Share.ClientServerPacket.ToClient.UserStoryBookResponse), obj.GetType());
		if (obj.ResultNumber != default(int)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(obj.ResultNumber, dest); }
		if (obj.StoryBookList != null) {
			foreach (var item in obj.StoryBookList) {
				// Field 2 is declared length-delimited. StartSubItem opens the record, the
				// StoryBook overload writes its body, and EndSubItem closes it with the same
				// token, so these three calls must stay in this order for each item.
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
				var token = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
				Write(item, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
			}
		}
	}
	/// <summary>
	/// Mirrors the Write above: field 1 is ResultNumber and each field 2 record is one StoryBook
	/// appended to StoryBookList, merging into the list when instance already has one.
	/// </summary>
	private static Petito_Share.ClientServerPacket.ToClient.UserStoryBookResponse Read(Petito_Share.ClientServerPacket.ToClient.UserStoryBookResponse instance, global::ProtoBuf.ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num)
			{
				case 1:
					if (instance == null)
						{ var created = new Petito_Share.ClientServerPacket.ToClient.UserStoryBookResponse(); global::ProtoBuf.ProtoReader.NoteObject(created, source); instance = created; }
					instance.ResultNumber = source.ReadInt32();
					continue;
				case 2:
					if (instance == null)
						{ var created = new Petito_Share.ClientServerPacket.ToClient.UserStoryBookResponse(); global::ProtoBuf.ProtoReader.NoteObject(created, source); instance = created; }
					{
						var original = instance.StoryBookList;
						var list = original ?? new global::System.Collections.Generic.List<Petito_Share.ClientServerPacket.ShareFormat.StoryBook>();
						// Uses the same consecutive-entry loop as the inventory Read, here keyed
						// on field 2.
						int fieldNumber = source.FieldNumber;
						do {
							var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
							var item = Read((Petito_Share.ClientServerPacket.ShareFormat.StoryBook)null, source);
							global::ProtoBuf.ProtoReader.EndSubItem(token, source);
							list.Add(item);
						} while (source.TryReadFieldHeader(fieldNumber));
						if (!ReferenceEquals(original, list))
							instance.StoryBookList = list;
					}
					continue;
				default:
					if (instance == null)
						{ var created = new Petito_Share.ClientServerPacket.ToClient.UserStoryBookResponse(); global::ProtoBuf.ProtoReader.NoteObject(created, source); instance = created; }
					source.SkipField();
					continue;
			}
		}
		
		if (instance == null)
			{ var created = new Petito_Share.ClientServerPacket.ToClient.UserStoryBookResponse(); global::ProtoBuf.ProtoReader.NoteObject(created, source); instance = created; }
		return instance;
	}
	/// <summary>
	/// UserStageResponse carries only ResultNumber in field 1 and Stage in field 2; a Stage of 0 is
	/// not written and reads back as 0.
	/// </summary>
	private static void Write(Petito_Share.ClientServerPacket.ToClient.UserStageResponse obj, global::ProtoBuf.ProtoWriter dest) {
		if (obj.GetType() != typeof(Petito_Share.ClientServerPacket.ToClient.UserStageResponse))
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Petito_Share.ClientServerPacket.ToClient.UserStageResponse), obj.GetType());
		if (obj.ResultNumber != default(int)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(obj.ResultNumber, dest); }
		if (obj.Stage != default(int)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(obj.Stage, dest); }
	}
	/// <summary>
	/// Field 2 sets Stage; any field other than 1 and 2 is skipped.
	/// </summary>
	private static Petito_Share.ClientServerPacket.ToClient.UserStageResponse Read(Petito_Share.ClientServerPacket.ToClient.UserStageResponse instance, global::ProtoBuf.ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num)
			{
				case 1:
					if (instance == null)
						{ var created = new Petito_Share.ClientServerPacket.ToClient.UserStageResponse(); global::ProtoBuf.ProtoReader.NoteObject(created, source); instance = created; }
					instance.ResultNumber = source.ReadInt32();
					continue;
				case 2:
					if (instance == null)
						{ var created = new Petito_Share.ClientServerPacket.ToClient.UserStageResponse(); global::ProtoBuf.ProtoReader.NoteObject(created, source); instance = created; }
					instance.Stage = source.ReadInt32();
					continue;
				default:
					if (instance == null)
						{ var created = new Petito_Share.ClientServerPacket.ToClient.UserStageResponse(); global::ProtoBuf.ProtoReader.NoteObject(created, source); instance = created; }
					source.SkipField();
					continue;
			}
		}
		
		if (instance == null)
			{ var created = new Petito_Share.ClientServerPacket.ToClient.UserStageResponse(); global::ProtoBuf.ProtoReader.NoteObject(created, source); instance = created; }
		return instance;
	}
	/// <summary>
	/// Writes the rows of IllustdList as repeated field 2 entries through the BitGroupListRow
	/// overload, which the mini figure and character responses also use.
	/// </summary>
	private static void Write(Petito_Share.ClientServerPacket.ToClient.UserIllustResponse obj, global::ProtoBuf.ProtoWriter dest) {
		if (obj.GetType() != typeof(Petito_Share.ClientServerPacket.ToClient.UserIllustResponse))
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Petito_Share.ClientServerPacket.ToClient.UserIllustResponse), obj.GetType());
		if (obj.ResultNumber != default(int)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(obj.ResultNumber, dest); }
		// Null and empty lists give the same bytes: no field 2 records.
		if (obj.IllustdList != null) {
			foreach (var item in obj.IllustdList) {
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
				var token = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
				Write(item, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
			}
		}
	}
	/// <summary>
	/// Each field 2 record becomes one BitGroupListRow, appended to IllustdList in stream order, so
	/// the rows keep the order in which they were written.
	/// </summary>
	private static Petito_Share.ClientServerPacket.ToClient.UserIllustResponse Read(Petito_Share.ClientServerPacket.ToClient.UserIllustResponse instance, global::ProtoBuf.ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num)
			{
				case 1:
					if (instance == null)
						{ var created = new Petito_Share.ClientServerPacket.ToClient.UserIllustResponse(); global::ProtoBuf.ProtoReader.NoteObject(created, source); instance = created; }
					instance.ResultNumber = source.ReadInt32();
					continue;
				case 2:
					if (instance == null)
						{ var created = new Petito_Share.ClientServerPacket.ToClient.UserIllustResponse(); global::ProtoBuf.ProtoReader.NoteObject(created, source); instance = created; }
					{
						// For example, a stream with two field 2 records and no existing list
						// produces a new list of two rows, which is then assigned to the instance.
						var original = instance.IllustdList;
						var list = original ?? new global::System.Collections.Generic.List<Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow>();
						int fieldNumber = source.FieldNumber;
						do {
							var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
							var item = Read((Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow)null, source);
							global::ProtoBuf.ProtoReader.EndSubItem(token, source);
							list.Add(item);
						} while (source.TryReadFieldHeader(fieldNumber));
						if (!ReferenceEquals(original, list))
							instance.IllustdList = list;
					}
					continue;
				default:
					if (instance == null)
						{ var created = new Petito_Share.ClientServerPacket.ToClient.UserIllustResponse(); global::ProtoBuf.ProtoReader.NoteObject(created, source); instance = created; }
					source.SkipField();
					continue;
			}
		}
		
		if (instance == null)
			{ var created = new Petito_Share.ClientServerPacket.ToClient.UserIllustResponse(); global::ProtoBuf.ProtoReader.NoteObject(created, source); instance = created; }
		return instance;
	}
	/// <summary>
	/// Uses the same layout as the illustration response, with SDList in field 2. The bytes alone
	/// cannot tell the two apart, so the caller must choose the right Read.
	/// </summary>
	private static void Write(Petito_Share.ClientServerPacket.ToClient.UserSDResponse obj, global::ProtoBuf.ProtoWriter dest) {
		if (obj.GetType() != typeof(Petito_Share.ClientServerPacket.ToClient.UserSDResponse))
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Petito_Share.ClientServerPacket.ToClient.UserSDResponse), obj.GetType());
		if (obj.ResultNumber != default(int)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(obj.ResultNumber, dest); }
		if (obj.SDList != null) {
			foreach (var item in obj.SDList) {
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
				var token = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
				Write(item, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
			}
		}
	}
	/// <summary>
	/// Reads ResultNumber and BitGroupListRow entries into SDList, merging into an existing list in
	/// the same way as the other list Reads.
	/// </summary>
	private static Petito_Share.ClientServerPacket.ToClient.UserSDResponse Read(Petito_Share.ClientServerPacket.ToClient.UserSDResponse instance, global::ProtoBuf.ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num)
			{
				case 1:
					if (instance == null)
						{ var created = new Petito_Share.ClientServerPacket.ToClient.UserSDResponse(); global::ProtoBuf.ProtoReader.NoteObject(created, source); instance = created; }
					instance.ResultNumber = source.ReadInt32();
					continue;
				case 2:
					if (instance == null)
						{ var created = new Petito_Share.ClientServerPacket.ToClient.UserSDResponse(); global::ProtoBuf.ProtoReader.NoteObject(created, source); instance = created; }
					{
						var original = instance.SDList;
						var list = original ?? new global::System.Collections.Generic.List<Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow>();
						int fieldNumber = source.FieldNumber;
						do {
							var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
							// Each row is read into a fresh object and bounded by the token opened
							// just above.
							var item = Read((Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow)null, source);
							global::ProtoBuf.ProtoReader.EndSubItem(token, source);
							list.Add(item);
						} while (source.TryReadFieldHeader(fieldNumber));
						if (!ReferenceEquals(original, list))
							instance.SDList = list;
					}
					continue;
				default:
					if (instance == null)
						{ var created = new Petito_Share.ClientServerPacket.ToClient.UserSDResponse(); global::ProtoBuf.ProtoReader.NoteObject(created, source); instance = created; }
					source.SkipField();
					continue;
			}
		}
		
		if (instance == null)
			{ var created = new Petito_Share.ClientServerPacket.ToClient.UserSDResponse(); global::ProtoBuf.ProtoReader.NoteObject(created, source); instance = created; }
		return instance;
	}
	/// <summary>
	/// CharacterList is written with the same field 2 BitGroupListRow layout, after ResultNumber in
	/// field 1.
	/// </summary>
	private static void Write(Petito_Share.ClientServerPacket.ToClient.UserCharacterResponse obj, global::ProtoBuf.ProtoWriter dest) {
		if (obj.GetType() != typeof(Petito_Share.ClientServerPacket.ToClient.UserCharacterResponse))
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Petito_Share.ClientServerPacket.ToClient.UserCharacterResponse), obj.GetType());
		if (obj.ResultNumber != default(int)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(obj.ResultNumber, dest); }
		if (obj.CharacterList != null) {
			foreach (var item in obj.CharacterList) {
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
				var token = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
				Write(item, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
			}
		}
	}
	/// <summary>
	/// Reads the character response; rows keep their stream order and unknown fields are skipped.
	/// </summary>
	private static Petito_Share.ClientServerPacket.ToClient.UserCharacterResponse Read(Petito_Share.ClientServerPacket.ToClient.UserCharacterResponse instance, global::ProtoBuf.ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num)
			{
				case 1:
					if (instance == null)
						{ var created = new Petito_Share.ClientServerPacket.ToClient.UserCharacterResponse(); global::ProtoBuf.ProtoReader.NoteObject(created, source); instance = created; }
					instance.ResultNumber = source.ReadInt32();
					continue;
				case 2:
					if (instance == null)
						{ var created = new Petito_Share.ClientServerPacket.ToClient.UserCharacterResponse(); global::ProtoBuf.ProtoReader.NoteObject(created, source); instance = created; }
					{
						// An existing CharacterList is appended to rather than replaced.
						var original = instance.CharacterList;
						var list = original ?? new global::System.Collections.Generic.List<Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow>();
						int fieldNumber = source.FieldNumber;
						do {
							var token = global::ProtoBuf.ProtoReader.StartSubItem(source);
							var item = Read((Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow)null, source);
							global::ProtoBuf.ProtoReader.EndSubItem(token, source);
							list.Add(item);
						} while (source.TryReadFieldHeader(fieldNumber));
						if (!ReferenceEquals(original, list))
							instance.CharacterList = list;
					}
					continue;
				default:
					if (instance == null)
						{ var created = new Petito_Share.ClientServerPacket.ToClient.UserCharacterResponse(); global::ProtoBuf.ProtoReader.NoteObject(created, source); instance = created; }
					source.SkipField();
					continue;
			}
		}
		
		if (instance == null)
			{ var created = new Petito_Share.ClientServerPacket.ToClient.UserCharacterResponse(); global::ProtoBuf.ProtoReader.NoteObject(created, source); instance = created; }
		return instance;
	}

	/// <summary>
	/// EndGameStartResponse holds only ResultNumber; when it is 0 nothing is written, which gives
	/// an empty message body.
	/// </summary>
	private static void Write(Petito_Share.ClientServerPacket.ToClient.EndGameStartResponse obj, global::ProtoBuf.ProtoWriter dest) {
		if (obj.GetType() != typeof(Petito_Share.ClientServerPacket.ToClient.EndGameStartResponse))
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Petito_Share.ClientServerPacket.ToClient.EndGameStartResponse), obj.GetType());
		if (obj.ResultNumber != default(int)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(obj.ResultNumber, dest); }
	}
	/// <summary>
	/// Only field 1 is known, so every other field goes to the default case. An empty body still
	/// returns a new object with ResultNumber 0.
	/// </summary>
	private static Petito_Share.ClientServerPacket.ToClient.EndGameStartResponse Read(Petito_Share.ClientServerPacket.ToClient.EndGameStartResponse instance, global::ProtoBuf.ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num)
			{
				case 1:
					if (instance == null)
						{ var created = new Petito_Share.ClientServerPacket.ToClient.EndGameStartResponse(); global::ProtoBuf.ProtoReader.NoteObject(created, source); instance = created; }
					instance.ResultNumber = source.ReadInt32();
					continue;
				default:
					if (instance == null)
						{ var created = new Petito_Share.ClientServerPacket.ToClient.EndGameStartResponse(); global::ProtoBuf.ProtoReader.NoteObject(created, source); instance = created; }
					source.SkipField();
					continue;
			}
		}
		
		if (instance == null)
			{ var created = new Petito_Share.ClientServerPacket.ToClient.EndGameStartResponse(); global::ProtoBuf.ProtoReader.NoteObject(created, source); instance = created; }
		return instance;
	}
	/// <summary>
	/// Writes ResultNumber and GameStartCount as varints in fields 1 and 2, leaving out each one
	/// when it is zero.
	/// </summary>
	private static void Write(Petito_Share.ClientServerPacket.ToClient.UserGameStartCountResponse obj, global::ProtoBuf.ProtoWriter dest) {
		if (obj.GetType() != typeof(Petito_Share.ClientServerPacket.ToClient.UserGameStartCountResponse))
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Petito_Share.ClientServerPacket.ToClient.UserGameStartCountResponse), obj.GetType());
		if (obj.ResultNumber != default(int)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(obj.ResultNumber, dest); }
		if (obj.GameStartCount != default(int)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(obj.GameStartCount, dest); }
	}
	/// <summary>
	/// GameStartCount comes from field 2. If the stream has no field 2, a new object keeps 0 and a
	/// passed-in instance keeps its earlier count.
	/// </summary>
	private static Petito_Share.ClientServerPacket.ToClient.UserGameStartCountResponse Read(Petito_Share.ClientServerPacket.ToClient.UserGameStartCountResponse instance, global::ProtoBuf.ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num)
			{
				case 1:
					if (instance == null)
						{ var created = new Petito_Share.ClientServerPacket.ToClient.UserGameStartCountResponse(); global::ProtoBuf.ProtoReader.NoteObject(created, source); instance = created; }
					instance.ResultNumber = source.ReadInt32();
					continue;
				case 2:
					if (instance == null)
						{ var created = new Petito_Share.ClientServerPacket.ToClient.UserGameStartCountResponse(); global::ProtoBuf.ProtoReader.NoteObject(created, source); instance = created; }
					instance.GameStartCount = source.ReadInt32();
					continue;
				default:
					if (instance == null)
						{ var created = new Petito_Share.ClientServerPacket.ToClient.UserGameStartCountResponse(); global::ProtoBuf.ProtoReader.NoteObject(created, source); instance = created; }
					source.SkipField();
					continue;
			}
		}
		
		// Covers the empty-message case for this type, as in the other Read methods.
		if (instance == null)
			{ var created = new Petito_Share.ClientServerPacket.ToClient.UserGameStartCountResponse(); global::ProtoBuf.ProtoReader.NoteObject(created, source); instance = created; }
		return instance;
	}
}
