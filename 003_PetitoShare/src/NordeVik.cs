/*
 * Turns each server reply object into protobuf fields on a ProtoWriter and rebuilds it from a
 * ProtoReader, with one Write and Read pair per reply type. Each Write emits the reply's
 * properties in ascending field-number order and leaves out any that hold zero, null or
 * TimeSpan.Zero. Nested reward items, mailbox entries and achievement rows go to the matching
 * Write or Read overload inside a length-prefixed sub-item. Each Read loops over field headers
 * until the current message ends, creates the reply only when it first needs it, and skips any
 * field number it does not handle. Both sides must agree on the field numbers, because those
 * numbers alone tie bytes to properties.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using scg = global::System.Collections.Generic;
using System;
using System.Collections.Generic;
using ProtoBuf;
/** An auto-generated serializer based on the type model stored in this instance. */
public sealed partial class PetitoClientPacketDataSerializerResponse : ProtoBuf.Meta.TypeModel {
  /// <summary>
  /// Writes the star purchase reply as six variant fields, numbered 1 to 6: ResultNumber,
  /// ConsumableItemType, InGameItemUseType, UseStar, Star, GameStartCount. A reply whose properties
  /// are all zero produces no bytes at all, and Read turns that back into a freshly created reply.
  /// </summary>
  private static void Write(Petito_Share.ClientServerPacket.ToClient.GameInItemBuyWithStarResponse   obj, ProtoBuf.ProtoWriter dest) {
		// Only the exact reply type is accepted. A derived instance throws here, because the
		// writes below cover only this type's own properties.
		if (obj.GetType() != typeof(Petito_Share.ClientServerPacket.ToClient.GameInItemBuyWithStarResponse)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Petito_Share.ClientServerPacket.ToClient.GameInItemBuyWithStarResponse), obj.GetType());
		int _ResultNumber;
		// A zero value is not written, so the reader leaves ResultNumber at whatever the reply
		// already holds. Example: 150 becomes header byte 0x08 (field 1, variant) followed by 0x96
		// 0x01. A negative value is sign-extended to 64 bits and takes ten bytes.
		if ((_ResultNumber = obj.ResultNumber) != default(int)) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(_ResultNumber, dest);
		}
		Petito_Share.Petito_Enum.ConsumableItemTypes _ConsumableItemType;
		if ((_ConsumableItemType = obj.ConsumableItemType) != default(Petito_Share.Petito_Enum.ConsumableItemTypes)) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
			// The enum travels as its underlying integer, and Read casts it straight back without
			// checking that the number names a defined member.
			ProtoBuf.ProtoWriter.WriteInt32((int)(_ConsumableItemType), dest);
		}
		Petito_Share.Petito_Enum.InGameItemUseTypes _InGameItemUseType;
		if ((_InGameItemUseType = obj.InGameItemUseType) != default(Petito_Share.Petito_Enum.InGameItemUseTypes)) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32((int)(_InGameItemUseType), dest);
		}
		int _UseStar;
		if ((_UseStar = obj.UseStar) != default(int)) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(_UseStar, dest);
		}
		int _Star;
		if ((_Star = obj.Star) != default(int)) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(_Star, dest);
		}
		int _GameStartCount;
		if ((_GameStartCount = obj.GameStartCount) != default(int)) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(_GameStartCount, dest);
		}
	}
  /// <summary>
  /// Rebuilds the star purchase reply. When an instance is passed in, it fills that instance, so
  /// only fields present in the input change. When obj is null, it creates the reply lazily. Fields
  /// may arrive in any order, and a repeated field keeps its last value because each case simply
  /// assigns.
  /// </summary>
  private static Petito_Share.ClientServerPacket.ToClient.GameInItemBuyWithStarResponse Read(Petito_Share.ClientServerPacket.ToClient.GameInItemBuyWithStarResponse   obj, ProtoBuf.ProtoReader source) {
		int num;
		// ReadFieldHeader returns zero at the end of the current message or sub-item, which ends
		// the loop. Every handled case ends in continue, so only unhandled field numbers fall
		// through to the skip below.
		while ((num = source.ReadFieldHeader()) > 0) {
			int i;
			switch (num) {
				case 1: {
					// The reply is created on first use and registered with NoteObject for the
					// reader's object tracking. The same block repeats in every case because any
					// field can be the first one seen.
					if (obj == null) {
Petito_Share.ClientServerPacket.ToClient.GameInItemBuyWithStarResponse created = new Petito_Share.ClientServerPacket.ToClient.GameInItemBuyWithStarResponse();     ProtoBuf.ProtoReader.NoteObject(created, source);
   obj= created;}
					i = source.ReadInt32();
					obj.ResultNumber=i;
					continue;
				}
				case 2: {
					if (obj == null) {
Petito_Share.ClientServerPacket.ToClient.GameInItemBuyWithStarResponse created = new Petito_Share.ClientServerPacket.ToClient.GameInItemBuyWithStarResponse();     ProtoBuf.ProtoReader.NoteObject(created, source);
   obj= created;}
					Petito_Share.Petito_Enum.ConsumableItemTypes itemType = (Petito_Share.Petito_Enum.ConsumableItemTypes)source.ReadInt32();
					obj.ConsumableItemType=itemType;
					continue;
				}
				case 3: {
					if (obj == null) {
Petito_Share.ClientServerPacket.ToClient.GameInItemBuyWithStarResponse created = new Petito_Share.ClientServerPacket.ToClient.GameInItemBuyWithStarResponse();     ProtoBuf.ProtoReader.NoteObject(created, source);
   obj= created;}
					Petito_Share.Petito_Enum.InGameItemUseTypes useType = (Petito_Share.Petito_Enum.InGameItemUseTypes)source.ReadInt32();
					obj.InGameItemUseType=useType;
					continue;
				}
				case 4: {
					if (obj == null) {
Petito_Share.ClientServerPacket.ToClient.GameInItemBuyWithStarResponse created = new Petito_Share.ClientServerPacket.ToClient.GameInItemBuyWithStarResponse();     ProtoBuf.ProtoReader.NoteObject(created, source);
   obj= created;}
					i = source.ReadInt32();
					obj.UseStar=i;
					continue;
				}
				case 5: {
					if (obj == null) {
Petito_Share.ClientServerPacket.ToClient.GameInItemBuyWithStarResponse created = new Petito_Share.ClientServerPacket.ToClient.GameInItemBuyWithStarResponse();     ProtoBuf.ProtoReader.NoteObject(created, source);
   obj= created;}
					i = source.ReadInt32();
					obj.Star=i;
					continue;
				}
				case 6: {
					if (obj == null) {
Petito_Share.ClientServerPacket.ToClient.GameInItemBuyWithStarResponse created = new Petito_Share.ClientServerPacket.ToClient.GameInItemBuyWithStarResponse();     ProtoBuf.ProtoReader.NoteObject(created, source);
   obj= created;}
					i = source.ReadInt32();
					obj.GameStartCount=i;
					continue;
				}
			}
			// Reached only for a field number no case handles. The reply is still created, so
			// input made only of unknown fields yields an object. SkipField consumes that field's
			// value by its wire type so that the next header lines up.
			if (obj == null) {
Petito_Share.ClientServerPacket.ToClient.GameInItemBuyWithStarResponse created = new Petito_Share.ClientServerPacket.ToClient.GameInItemBuyWithStarResponse();     ProtoBuf.ProtoReader.NoteObject(created, source);
   obj= created;}
 source.SkipField();
		}
  // An empty message never enters the loop, so the reply is created here. As a result, Read
  // returns a non-null object for every input that does not throw.
  if (obj == null) {
Petito_Share.ClientServerPacket.ToClient.GameInItemBuyWithStarResponse created = new Petito_Share.ClientServerPacket.ToClient.GameInItemBuyWithStarResponse();   ProtoBuf.ProtoReader.NoteObject(created, source);
   obj= created;}
  return obj;
  }
  /// <summary>
  /// Writes the mailbox listing: ResultNumber as field 1, then one field-2 entry per mailbox, each
  /// as a length-prefixed sub-message. A null list and an empty list both write no field 2, so the
  /// reader cannot tell them apart.
  /// </summary>
  private static void Write(Petito_Share.ClientServerPacket.ToClient.UserMailBoxResponse   obj, ProtoBuf.ProtoWriter dest) {
		if (obj.GetType() != typeof(Petito_Share.ClientServerPacket.ToClient.UserMailBoxResponse)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Petito_Share.ClientServerPacket.ToClient.UserMailBoxResponse), obj.GetType());
		int _ResultNumber;
		if ((_ResultNumber = obj.ResultNumber) != default(int)) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(_ResultNumber, dest);
		}
		scg::List<Petito_Share.ClientServerPacket.ShareFormat.MailBox> _MailBoxList;
		if ((_MailBoxList = obj.MailBoxList) != null) {
			foreach (Petito_Share.ClientServerPacket.ShareFormat.MailBox i in _MailBoxList) {
				// Every element gets its own field header, and elements are written in list order,
				// which the reader keeps by appending. Example: three mailboxes produce three
				// field-2 records, each starting with header byte 0x12.
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
// StartSubItem reserves the length prefix, and EndSubItem fills it in once the element's fields
// are written. Each token must be handed back to EndSubItem for the same element.
ProtoBuf.SubItemToken st = ProtoBuf.ProtoWriter.StartSubItem(i, dest);
				Write(i, dest);
ProtoBuf.ProtoWriter.EndSubItem(st, dest);
			}
		}
	}
  /// <summary>
  /// Rebuilds the mailbox listing. Entries are appended to any list the reply already holds, so
  /// reading into an existing reply extends its MailBoxList rather than replacing it.
  /// </summary>
  private static Petito_Share.ClientServerPacket.ToClient.UserMailBoxResponse Read(Petito_Share.ClientServerPacket.ToClient.UserMailBoxResponse   obj, ProtoBuf.ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			int i;
			switch (num) {
				case 1: {
					if (obj == null) {
Petito_Share.ClientServerPacket.ToClient.UserMailBoxResponse created = new Petito_Share.ClientServerPacket.ToClient.UserMailBoxResponse();     ProtoBuf.ProtoReader.NoteObject(created, source);
   obj= created;}
					i = source.ReadInt32();
					obj.ResultNumber=i;
					continue;
				}
				case 2: {
					if (obj == null) {
Petito_Share.ClientServerPacket.ToClient.UserMailBoxResponse created = new Petito_Share.ClientServerPacket.ToClient.UserMailBoxResponse();     ProtoBuf.ProtoReader.NoteObject(created, source);
   obj= created;}
					// prev keeps the reply's current list so the property is assigned only when a
					// new list has to be made.
					scg::List<Petito_Share.ClientServerPacket.ShareFormat.MailBox> prev = obj.MailBoxList;
					scg::List<Petito_Share.ClientServerPacket.ShareFormat.MailBox> def = prev ?? new scg::List<Petito_Share.ClientServerPacket.ShareFormat.MailBox>() ;
// The field number is kept so that TryReadFieldHeader below consumes further headers only while
// they repeat this same number.
i = source.FieldNumber;
					do {
scg::List<Petito_Share.ClientServerPacket.ShareFormat.MailBox> list = def;
// Each entry starts from the default value, so it is read as a new object within the bounds of its
// own sub-item.
ProtoBuf.SubItemToken st=ProtoBuf.ProtoReader.StartSubItem(source);     			Petito_Share.ClientServerPacket.ShareFormat.MailBox item = Read(default(Petito_Share.ClientServerPacket.ShareFormat.MailBox), source);
     ProtoBuf.ProtoReader.EndSubItem(st, source);
             list.Add(item);
} while (source.TryReadFieldHeader(i));
    // The reference comparison is true only when prev was null and a fresh list was built, so an
    // existing list is never reassigned.
    if ((object)prev != (object)def) obj.MailBoxList=def;
					continue;
				}
			}
			if (obj == null) {
Petito_Share.ClientServerPacket.ToClient.UserMailBoxResponse created = new Petito_Share.ClientServerPacket.ToClient.UserMailBoxResponse();     ProtoBuf.ProtoReader.NoteObject(created, source);
   obj= created;}
 source.SkipField();
		}
  if (obj == null) {
Petito_Share.ClientServerPacket.ToClient.UserMailBoxResponse created = new Petito_Share.ClientServerPacket.ToClient.UserMailBoxResponse();   ProtoBuf.ProtoReader.NoteObject(created, source);
   obj= created;}
  return obj;
  }
  /// <summary>
  /// Writes the mailbox check reply as three variant fields, ResultNumber, LastIndex and Count,
  /// each left out when it is zero.
  /// </summary>
  private static void Write(Petito_Share.ClientServerPacket.ToClient.UserMailBoxCheckResponse   obj, ProtoBuf.ProtoWriter dest) {
		if (obj.GetType() != typeof(Petito_Share.ClientServerPacket.ToClient.UserMailBoxCheckResponse)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Petito_Share.ClientServerPacket.ToClient.UserMailBoxCheckResponse), obj.GetType());
		int _ResultNumber;
		if ((_ResultNumber = obj.ResultNumber) != default(int)) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(_ResultNumber, dest);
		}
		int _LastIndex;
		// A LastIndex of zero is not written, so on reading it looks the same as an absent field:
		// both leave the property at its current value.
		if ((_LastIndex = obj.LastIndex) != default(int)) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(_LastIndex, dest);
		}
		int _Count;
		if ((_Count = obj.Count) != default(int)) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(_Count, dest);
		}
	}
  /// <summary>
  /// Rebuilds the mailbox check reply with the same lazy creation and unknown-field skipping as the
  /// other readers. All three fields are plain integer assignments, so a repeated field keeps its
  /// last value.
  /// </summary>
  private static Petito_Share.ClientServerPacket.ToClient.UserMailBoxCheckResponse Read(Petito_Share.ClientServerPacket.ToClient.UserMailBoxCheckResponse   obj, ProtoBuf.ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			int i;
			switch (num) {
				case 1: {
					if (obj == null) {
Petito_Share.ClientServerPacket.ToClient.UserMailBoxCheckResponse created = new Petito_Share.ClientServerPacket.ToClient.UserMailBoxCheckResponse();     ProtoBuf.ProtoReader.NoteObject(created, source);
   obj= created;}
					i = source.ReadInt32();
					obj.ResultNumber=i;
					continue;
				}
				case 2: {
					if (obj == null) {
Petito_Share.ClientServerPacket.ToClient.UserMailBoxCheckResponse created = new Petito_Share.ClientServerPacket.ToClient.UserMailBoxCheckResponse();     ProtoBuf.ProtoReader.NoteObject(created, source);
   obj= created;}
					i = source.ReadInt32();
					obj.LastIndex=i;
					continue;
				}
				case 3: {
					if (obj == null) {
Petito_Share.ClientServerPacket.ToClient.UserMailBoxCheckResponse created = new Petito_Share.ClientServerPacket.ToClient.UserMailBoxCheckResponse();     ProtoBuf.ProtoReader.NoteObject(created, source);
   obj= created;}
					i = source.ReadInt32();
					obj.Count=i;
					continue;
				}
			}
			if (obj == null) {
Petito_Share.ClientServerPacket.ToClient.UserMailBoxCheckResponse created = new Petito_Share.ClientServerPacket.ToClient.UserMailBoxCheckResponse();     ProtoBuf.ProtoReader.NoteObject(created, source);
   obj= created;}
 source.SkipField();
		}
  if (obj == null) {
Petito_Share.ClientServerPacket.ToClient.UserMailBoxCheckResponse created = new Petito_Share.ClientServerPacket.ToClient.UserMailBoxCheckResponse();   ProtoBuf.ProtoReader.NoteObject(created, source);
   obj= created;}
  return obj;
  }
  /// <summary>
  /// Writes the claim reply: ResultNumber, then MailIndex, then the claimed RewardItem as
  /// length-prefixed field 3 when it is not null.
  /// </summary>
  private static void Write(Petito_Share.ClientServerPacket.ToClient.UserMailAcquireResponse   obj, ProtoBuf.ProtoWriter dest) {
		if (obj.GetType() != typeof(Petito_Share.ClientServerPacket.ToClient.UserMailAcquireResponse)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Petito_Share.ClientServerPacket.ToClient.UserMailAcquireResponse), obj.GetType());
		int _ResultNumber;
		if ((_ResultNumber = obj.ResultNumber) != default(int)) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(_ResultNumber, dest);
		}
		int _MailIndex;
		if ((_MailIndex = obj.MailIndex) != default(int)) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(_MailIndex, dest);
		}
		Petito_Share.ClientServerPacket.ShareFormat.RewardItem _RewardItem;
		// A null RewardItem writes no field 3, and the reader then leaves RewardItem as it was.
		if ((_RewardItem = obj.RewardItem) != null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
ProtoBuf.SubItemToken st = ProtoBuf.ProtoWriter.StartSubItem(_RewardItem, dest);
			Write(_RewardItem, dest);
ProtoBuf.ProtoWriter.EndSubItem(st, dest);
		}
	}
  /// <summary>
  /// Rebuilds the claim reply. Field 3 is merged into the reward item already on the reply instead
  /// of always starting a new one.
  /// </summary>
  private static Petito_Share.ClientServerPacket.ToClient.UserMailAcquireResponse Read(Petito_Share.ClientServerPacket.ToClient.UserMailAcquireResponse   obj, ProtoBuf.ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			int i;
			switch (num) {
				case 1: {
					if (obj == null) {
Petito_Share.ClientServerPacket.ToClient.UserMailAcquireResponse created = new Petito_Share.ClientServerPacket.ToClient.UserMailAcquireResponse();     ProtoBuf.ProtoReader.NoteObject(created, source);
   obj= created;}
					i = source.ReadInt32();
					obj.ResultNumber=i;
					continue;
				}
				case 2: {
					if (obj == null) {
Petito_Share.ClientServerPacket.ToClient.UserMailAcquireResponse created = new Petito_Share.ClientServerPacket.ToClient.UserMailAcquireResponse();     ProtoBuf.ProtoReader.NoteObject(created, source);
   obj= created;}
					i = source.ReadInt32();
					obj.MailIndex=i;
					continue;
				}
				case 3: {
					if (obj == null) {
Petito_Share.ClientServerPacket.ToClient.UserMailAcquireResponse created = new Petito_Share.ClientServerPacket.ToClient.UserMailAcquireResponse();     ProtoBuf.ProtoReader.NoteObject(created, source);
   obj= created;}
					// The current reward item is passed to Read, so a second field 3 adds its
					// values onto the first instead of replacing it. When the current item is
					// null, Read starts from null.
					Petito_Share.ClientServerPacket.ShareFormat.RewardItem existing = obj.RewardItem;
ProtoBuf.SubItemToken st=ProtoBuf.ProtoReader.StartSubItem(source);     	Petito_Share.ClientServerPacket.ShareFormat.RewardItem read = Read(existing, source);
     ProtoBuf.ProtoReader.EndSubItem(st, source);
     Petito_Share.ClientServerPacket.ShareFormat.RewardItem def = read;
// Assigns only a non-null result, so this step never clears a reward the reply already holds.
if (def != null) {obj.RewardItem=def;}
					continue;
				}
			}
			if (obj == null) {
Petito_Share.ClientServerPacket.ToClient.UserMailAcquireResponse created = new Petito_Share.ClientServerPacket.ToClient.UserMailAcquireResponse();     ProtoBuf.ProtoReader.NoteObject(created, source);
   obj= created;}
 source.SkipField();
		}
  if (obj == null) {
Petito_Share.ClientServerPacket.ToClient.UserMailAcquireResponse created = new Petito_Share.ClientServerPacket.ToClient.UserMailAcquireResponse();   ProtoBuf.ProtoReader.NoteObject(created, source);
   obj= created;}
  return obj;
  }
  /// <summary>
  /// Writes the daily reward reply: ResultNumber, the time until the next reward as field 2, and
  /// the granted RewardItem as field 3.
  /// </summary>
  private static void Write(Petito_Share.ClientServerPacket.ToClient.UserDailyRewardResponse   obj, ProtoBuf.ProtoWriter dest) {
		if (obj.GetType() != typeof(Petito_Share.ClientServerPacket.ToClient.UserDailyRewardResponse)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Petito_Share.ClientServerPacket.ToClient.UserDailyRewardResponse), obj.GetType());
		int _ResultNumber;
		if ((_ResultNumber = obj.ResultNumber) != default(int)) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(_ResultNumber, dest);
		}
		System.TimeSpan _NextRewardTime;
		// TimeSpan.Zero is the default that gets skipped here. A zero wait therefore sends no
		// field 2, and the reader keeps its existing NextRewardTime.
		if ((_NextRewardTime = obj.NextRewardTime) != System.TimeSpan.Zero) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
// WriteTimeSpan encodes the span as a nested record, which is why the header uses WireType.String.
// The reader must decode it with ReadTimeSpan, not as a plain integer.
ProtoBuf.BclHelpers.WriteTimeSpan(_NextRewardTime, dest);
		}
		Petito_Share.ClientServerPacket.ShareFormat.RewardItem _RewardItem;
		if ((_RewardItem = obj.RewardItem) != null) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
ProtoBuf.SubItemToken st = ProtoBuf.ProtoWriter.StartSubItem(_RewardItem, dest);
			Write(_RewardItem, dest);
ProtoBuf.ProtoWriter.EndSubItem(st, dest);
		}
	}
  /// <summary>
  /// Rebuilds the daily reward reply. Field 2 is decoded through ReadTimeSpan and replaces
  /// NextRewardTime outright, while field 3 merges into the current reward item just as in the
  /// claim reply.
  /// </summary>
  private static Petito_Share.ClientServerPacket.ToClient.UserDailyRewardResponse Read(Petito_Share.ClientServerPacket.ToClient.UserDailyRewardResponse   obj, ProtoBuf.ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num) {
				case 1: {
					if (obj == null) {
Petito_Share.ClientServerPacket.ToClient.UserDailyRewardResponse created = new Petito_Share.ClientServerPacket.ToClient.UserDailyRewardResponse();     ProtoBuf.ProtoReader.NoteObject(created, source);
   obj= created;}
					int i = source.ReadInt32();
					obj.ResultNumber=i;
					continue;
				}
				case 2: {
					if (obj == null) {
Petito_Share.ClientServerPacket.ToClient.UserDailyRewardResponse created = new Petito_Share.ClientServerPacket.ToClient.UserDailyRewardResponse();     ProtoBuf.ProtoReader.NoteObject(created, source);
   obj= created;}
					// ReadTimeSpan consumes the whole nested record for the span itself, so no
					// StartSubItem and EndSubItem pair surrounds it here.
					System.TimeSpan def = ProtoBuf.BclHelpers.ReadTimeSpan(source);
					obj.NextRewardTime=def;
					continue;
				}
				case 3: {
					if (obj == null) {
Petito_Share.ClientServerPacket.ToClient.UserDailyRewardResponse created = new Petito_Share.ClientServerPacket.ToClient.UserDailyRewardResponse();     ProtoBuf.ProtoReader.NoteObject(created, source);
   obj= created;}
					Petito_Share.ClientServerPacket.ShareFormat.RewardItem existing = obj.RewardItem;
ProtoBuf.SubItemToken st=ProtoBuf.ProtoReader.StartSubItem(source);     	Petito_Share.ClientServerPacket.ShareFormat.RewardItem read = Read(existing, source);
     ProtoBuf.ProtoReader.EndSubItem(st, source);
     Petito_Share.ClientServerPacket.ShareFormat.RewardItem def = read;
if (def != null) {obj.RewardItem=def;}
					continue;
				}
			}
			if (obj == null) {
Petito_Share.ClientServerPacket.ToClient.UserDailyRewardResponse created = new Petito_Share.ClientServerPacket.ToClient.UserDailyRewardResponse();     ProtoBuf.ProtoReader.NoteObject(created, source);
   obj= created;}
 source.SkipField();
		}
  if (obj == null) {
Petito_Share.ClientServerPacket.ToClient.UserDailyRewardResponse created = new Petito_Share.ClientServerPacket.ToClient.UserDailyRewardResponse();   ProtoBuf.ProtoReader.NoteObject(created, source);
   obj= created;}
  return obj;
  }
  /// <summary>
  /// Writes the daily reward timer check with the same field 1 and field 2 layout as the daily
  /// reward reply but no reward item. Either reader can decode these bytes and fill the same two
  /// properties.
  /// </summary>
  private static void Write(Petito_Share.ClientServerPacket.ToClient.UserDailyRewardCheckResponse   obj, ProtoBuf.ProtoWriter dest) {
		if (obj.GetType() != typeof(Petito_Share.ClientServerPacket.ToClient.UserDailyRewardCheckResponse)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Petito_Share.ClientServerPacket.ToClient.UserDailyRewardCheckResponse), obj.GetType());
		int _ResultNumber;
		if ((_ResultNumber = obj.ResultNumber) != default(int)) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(_ResultNumber, dest);
		}
		System.TimeSpan _NextRewardTime;
		if ((_NextRewardTime = obj.NextRewardTime) != System.TimeSpan.Zero) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
ProtoBuf.BclHelpers.WriteTimeSpan(_NextRewardTime, dest);
		}
	}
  /// <summary>
  /// Rebuilds the timer check reply. A field 3, which the daily reward reply uses for its reward,
  /// is unknown here and gets skipped.
  /// </summary>
  private static Petito_Share.ClientServerPacket.ToClient.UserDailyRewardCheckResponse Read(Petito_Share.ClientServerPacket.ToClient.UserDailyRewardCheckResponse   obj, ProtoBuf.ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			switch (num) {
				case 1: {
					if (obj == null) {
Petito_Share.ClientServerPacket.ToClient.UserDailyRewardCheckResponse created = new Petito_Share.ClientServerPacket.ToClient.UserDailyRewardCheckResponse();     ProtoBuf.ProtoReader.NoteObject(created, source);
   obj= created;}
					int i = source.ReadInt32();
					obj.ResultNumber=i;
					continue;
				}
				case 2: {
					if (obj == null) {
Petito_Share.ClientServerPacket.ToClient.UserDailyRewardCheckResponse created = new Petito_Share.ClientServerPacket.ToClient.UserDailyRewardCheckResponse();     ProtoBuf.ProtoReader.NoteObject(created, source);
   obj= created;}
					System.TimeSpan def = ProtoBuf.BclHelpers.ReadTimeSpan(source);
					obj.NextRewardTime=def;
					continue;
				}
			}
			if (obj == null) {
Petito_Share.ClientServerPacket.ToClient.UserDailyRewardCheckResponse created = new Petito_Share.ClientServerPacket.ToClient.UserDailyRewardCheckResponse();     ProtoBuf.ProtoReader.NoteObject(created, source);
   obj= created;}
 source.SkipField();
		}
  if (obj == null) {
Petito_Share.ClientServerPacket.ToClient.UserDailyRewardCheckResponse created = new Petito_Share.ClientServerPacket.ToClient.UserDailyRewardCheckResponse();   ProtoBuf.ProtoReader.NoteObject(created, source);
   obj= created;}
  return obj;
  }
  /// <summary>
  /// Writes the achievement reply: ResultNumber, then each BitGroupListRow of AchievementList as
  /// its own field-2 sub-message, in list order.
  /// </summary>
  private static void Write(Petito_Share.ClientServerPacket.ToClient.UserAchievementResponse   obj, ProtoBuf.ProtoWriter dest) {
		if (obj.GetType() != typeof(Petito_Share.ClientServerPacket.ToClient.UserAchievementResponse)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Petito_Share.ClientServerPacket.ToClient.UserAchievementResponse), obj.GetType());
		int _ResultNumber;
		if ((_ResultNumber = obj.ResultNumber) != default(int)) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(_ResultNumber, dest);
		}
		scg::List<Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow> _AchievementList;
		// A null list and an empty list both write nothing for field 2.
		if ((_AchievementList = obj.AchievementList) != null) {
			foreach (Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow i in _AchievementList) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
ProtoBuf.SubItemToken st = ProtoBuf.ProtoWriter.StartSubItem(i, dest);
				Write(i, dest);
ProtoBuf.ProtoWriter.EndSubItem(st, dest);
			}
		}
	}
  /// <summary>
  /// Rebuilds the achievement reply with the same append-and-merge list handling as the mailbox
  /// listing. Rows are added to the existing AchievementList, and the property is assigned only
  /// when it was null.
  /// </summary>
  private static Petito_Share.ClientServerPacket.ToClient.UserAchievementResponse Read(Petito_Share.ClientServerPacket.ToClient.UserAchievementResponse   obj, ProtoBuf.ProtoReader source) {
		int num;
		while ((num = source.ReadFieldHeader()) > 0) {
			int i;
			switch (num) {
				case 1: {
					if (obj == null) {
Petito_Share.ClientServerPacket.ToClient.UserAchievementResponse created = new Petito_Share.ClientServerPacket.ToClient.UserAchievementResponse();     ProtoBuf.ProtoReader.NoteObject(created, source);
   obj= created;}
					i = source.ReadInt32();
					obj.ResultNumber=i;
					continue;
				}
				case 2: {
					if (obj == null) {
Petito_Share.ClientServerPacket.ToClient.UserAchievementResponse created = new Petito_Share.ClientServerPacket.ToClient.UserAchievementResponse();     ProtoBuf.ProtoReader.NoteObject(created, source);
   obj= created;}
					scg::List<Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow> prev = obj.AchievementList;
					scg::List<Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow> def = prev ?? new scg::List<Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow>() ;
// Example: headers arriving as field 2, field 2, field 1, field 2 give two rows in one pass, then
// ResultNumber, then a second pass that appends the third row to the same list.
i = source.FieldNumber;
					do {
scg::List<Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow> list = def;
// Each row starts from the default value and is read within its own length-prefixed sub-item, so
// rows never share an instance.
ProtoBuf.SubItemToken st=ProtoBuf.ProtoReader.StartSubItem(source);     			Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow item = Read(default(Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow), source);
     ProtoBuf.ProtoReader.EndSubItem(st, source);
             list.Add(item);
} while (source.TryReadFieldHeader(i));
    if ((object)prev != (object)def) obj.AchievementList=def;
					continue;
				}
			}
			if (obj == null) {
Petito_Share.ClientServerPacket.ToClient.UserAchievementResponse created = new Petito_Share.ClientServerPacket.ToClient.UserAchievementResponse();     ProtoBuf.ProtoReader.NoteObject(created, source);
   obj= created;}
 source.SkipField();
		}
  if (obj == null) {
Petito_Share.ClientServerPacket.ToClient.UserAchievementResponse created = new Petito_Share.ClientServerPacket.ToClient.UserAchievementResponse();   ProtoBuf.ProtoReader.NoteObject(created, source);
   obj= created;}
  return obj;
  }
  /// <summary>
  /// Writes the achievement group reply in the same shape as the achievement reply: field 1
  /// ResultNumber and repeated field-2 BitGroupListRow sub-messages. Its bytes therefore match an
  /// achievement reply that holds the same rows.
  /// </summary>
  private static void Write(Petito_Share.ClientServerPacket.ToClient.UserAchievementGroupResponse   obj, ProtoBuf.ProtoWriter dest) {
		if (obj.GetType() != typeof(Petito_Share.ClientServerPacket.ToClient.UserAchievementGroupResponse)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Petito_Share.ClientServerPacket.ToClient.UserAchievementGroupResponse), obj.GetType());
		int _ResultNumber;
		if ((_ResultNumber = obj.ResultNumber) != default(int)) {
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(_ResultNumber, dest);
		}
		scg::List<Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow> _AchievementGroupList;
		// Rows come from AchievementGroupList. With a null list only the result number is sent,
		// and nothing at all is sent when that number is zero too.
		if ((_AchievementGroupList = obj.AchievementGroupList) != null) {
			foreach (Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow i in _AchievementGroupList) {
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
ProtoBuf.SubItemToken st = ProtoBuf.ProtoWriter.StartSubItem(i, dest);
				Write(i, dest);
ProtoBuf.ProtoWriter.EndSubItem(st, dest);
			}
		}
	}
}

#endregion
#pragma warning restore 1591, 0612, 3021
