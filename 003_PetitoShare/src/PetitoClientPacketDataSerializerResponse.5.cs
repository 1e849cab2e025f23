/*
 * Converts server-to-client reply objects to and from protocol-buffer bytes, with one static Write
 * and one static Read overload per message type on a shared TypeModel subclass. Write first
 * rejects any object whose runtime type is not exactly the declared type, then emits each
 * non-default property as a numbered field. Read loops over field headers until the message ends,
 * creates the target object when it first needs it, and fills properties by field number.
 * Reward-limit lists pass each element to the UnityReward Write and Read overloads of the same
 * class, wrapped in sub-item tokens. No state is shared beyond the ProtoWriter or ProtoReader
 * passed in, so both sides must agree on the field numbers.
 */
using System;
using System.Collections.Generic;
using Petito_Share.ClientServerPacket.ShareFormat;
using ProtoBuf.Meta;
using ProtoBuf;


public sealed partial class PetitoClientPacketDataSerializerResponse : TypeModel
{
    /// <summary>
    /// Emits at most one field. The exact-type check throws for a subclass, whose extra properties
    /// would otherwise be dropped without notice. obj must be non-null, because GetType
    /// dereferences it.
    /// </summary>
    private static void Write(global::Petito_Share.ClientServerPacket.ToClient.NickNameCheckResponse obj, global::ProtoBuf.ProtoWriter dest)
    {
        if (obj.GetType() != typeof(global::Petito_Share.ClientServerPacket.ToClient.NickNameCheckResponse)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ToClient.NickNameCheckResponse), obj.GetType());
        var val_ResultNumber = obj.ResultNumber;
        // Zero is skipped, so a ResultNumber of 0 produces an empty message, and the reader then
        // keeps whatever the newly constructed object holds. A value of 5 becomes the two bytes 08
        // 05: the tag is field 1 shifted left 3 with wire type 0, followed by the varint 5.
        if (val_ResultNumber != default(int))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            // A negative result code is sign-extended to 64 bits as a varint, so -1 takes ten
            // bytes instead of one.
            ProtoBuf.ProtoWriter.WriteInt32(val_ResultNumber, dest);
        };
    }
    /// <summary>
    /// Passing an existing obj merges the stream into it, and passing null makes Read create one.
    /// ReadFieldHeader returns 0 at the end of the message or sub-message, which ends the loop.
    /// </summary>
    private static global::Petito_Share.ClientServerPacket.ToClient.NickNameCheckResponse Read(global::Petito_Share.ClientServerPacket.ToClient.NickNameCheckResponse obj, global::ProtoBuf.ProtoReader source)
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0) switch (field)
        {

            case 1:
                // The object is built lazily on the first field and registered with NoteObject so
                // the reader can track it. Every case repeats the null check because any field may
                // arrive first.
                if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.NickNameCheckResponse(), source);
                var val_ResultNumber = source.ReadInt32();
                obj.ResultNumber = val_ResultNumber;
                continue;
            default:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.NickNameCheckResponse(), source);
                // Unknown field numbers are skipped rather than rejected, so a sender that adds
                // fields does not break this reader.
                source.SkipField();
                continue;;
        };
        // An empty message never enters the loop, so creating the object here means the result is
        // non-null even for zero bytes of input.
        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.NickNameCheckResponse(), source);
        return obj;
    }
    /// <summary>
    /// Writes five fields in fixed order from 1 to 5, each only when it differs from its default. A
    /// response with every property at zero therefore serializes to no bytes at all.
    /// </summary>
    private static void Write(global::Petito_Share.ClientServerPacket.ToClient.GameInItemUseItemResponse obj, global::ProtoBuf.ProtoWriter dest)
    {
        if (obj.GetType() != typeof(global::Petito_Share.ClientServerPacket.ToClient.GameInItemUseItemResponse)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ToClient.GameInItemUseItemResponse), obj.GetType());
        var val_ResultNumber = obj.ResultNumber;
        if (val_ResultNumber != default(int))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(val_ResultNumber, dest);
        };
        var val_ConsumableItemType = obj.ConsumableItemType;
        // Enums are written as their int value, and the member with value 0 is omitted like any
        // zero int.
        if (val_ConsumableItemType != default(global::Petito_Share.Petito_Enum.ConsumableItemTypes))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32((int)val_ConsumableItemType, dest);
        };
        var val_InGameItemUseType = obj.InGameItemUseType;
        if (val_InGameItemUseType != default(global::Petito_Share.Petito_Enum.InGameItemUseTypes))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32((int)val_InGameItemUseType, dest);
        };
        var val_ItemCount = obj.ItemCount;
        // As a worked example, an ItemCount of 300 is written as 20 AC 02. The tag 0x20 is field 4
        // with wire type 0, and 300 is split into 7-bit groups: 0x2C with the continuation bit set
        // (0xAC), then 0x02.
        if (val_ItemCount != default(int))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(val_ItemCount, dest);
        };
        var val_GameStartCount = obj.GameStartCount;
        if (val_GameStartCount != default(int))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(val_GameStartCount, dest);
        };
    }
    /// <summary>
    /// Fields may arrive in any order and may repeat. A repeated number overwrites the earlier
    /// value, so the last occurrence wins.
    /// </summary>
    private static global::Petito_Share.ClientServerPacket.ToClient.GameInItemUseItemResponse Read(global::Petito_Share.ClientServerPacket.ToClient.GameInItemUseItemResponse obj, global::ProtoBuf.ProtoReader source)
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0) switch (field)
        {

            case 1:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.GameInItemUseItemResponse(), source);
                var val_ResultNumber = source.ReadInt32();
                obj.ResultNumber = val_ResultNumber;
                continue;
            case 2:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.GameInItemUseItemResponse(), source);
                // The cast accepts any int, so a number with no named member in
                // ConsumableItemTypes is stored unchanged; nothing here checks it.
                var val_ConsumableItemType = (global::Petito_Share.Petito_Enum.ConsumableItemTypes)source.ReadInt32();
                obj.ConsumableItemType = val_ConsumableItemType;
                continue;
            case 3:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.GameInItemUseItemResponse(), source);
                var val_InGameItemUseType = (global::Petito_Share.Petito_Enum.InGameItemUseTypes)source.ReadInt32();
                obj.InGameItemUseType = val_InGameItemUseType;
                continue;
            case 4:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.GameInItemUseItemResponse(), source);
                var val_ItemCount = source.ReadInt32();
                obj.ItemCount = val_ItemCount;
                continue;
            case 5:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.GameInItemUseItemResponse(), source);
                var val_GameStartCount = source.ReadInt32();
                obj.GameStartCount = val_GameStartCount;
                continue;
            default:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.GameInItemUseItemResponse(), source);
                source.SkipField();
                continue;;
        };
        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.GameInItemUseItemResponse(), source);
        return obj;
    }
    /// <summary>
    /// Follows the same scheme as the item-use reply with three varint fields. Result, Star and
    /// UseStar use the tags 0x08, 0x10 and 0x18.
    /// </summary>
    private static void Write(global::Petito_Share.ClientServerPacket.ToClient.GameContinueResponse obj, global::ProtoBuf.ProtoWriter dest)
    {
        if (obj.GetType() != typeof(global::Petito_Share.ClientServerPacket.ToClient.GameContinueResponse)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ToClient.GameContinueResponse), obj.GetType());
        var val_ResultNumber = obj.ResultNumber;
        if (val_ResultNumber != default(int))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(val_ResultNumber, dest);
        };
        var val_Star = obj.Star;
        // A Star of 0 looks the same on the wire as a missing Star, so the reader treats both
        // alike.
        if (val_Star != default(int))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(val_Star, dest);
        };
        var val_UseStar = obj.UseStar;
        if (val_UseStar != default(int))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(val_UseStar, dest);
        };
    }
    /// <summary>
    /// Decodes the three varint fields of the continue reply. Fields it does not know are skipped,
    /// and an empty stream still yields a new object.
    /// </summary>
    private static global::Petito_Share.ClientServerPacket.ToClient.GameContinueResponse Read(global::Petito_Share.ClientServerPacket.ToClient.GameContinueResponse obj, global::ProtoBuf.ProtoReader source)
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0) switch (field)
        {

            case 1:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.GameContinueResponse(), source);
                var val_ResultNumber = source.ReadInt32();
                obj.ResultNumber = val_ResultNumber;
                continue;
            case 2:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.GameContinueResponse(), source);
                var val_Star = source.ReadInt32();
                obj.Star = val_Star;
                continue;
            case 3:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.GameContinueResponse(), source);
                var val_UseStar = source.ReadInt32();
                obj.UseStar = val_UseStar;
                continue;
            default:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.GameContinueResponse(), source);
                source.SkipField();
                continue;;
        };
        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.GameContinueResponse(), source);
        return obj;
    }
    /// <summary>
    /// Writes the result code, then each reward-limit entry as its own length-prefixed field 2,
    /// then the heart time as field 3. The list is not packed, so three entries produce three
    /// separate 0x12 headers, each followed by that entry's length and bytes.
    /// </summary>
    private static void Write(global::Petito_Share.ClientServerPacket.ToClient.UserUnityRewardResponse obj, global::ProtoBuf.ProtoWriter dest)
    {
        if (obj.GetType() != typeof(global::Petito_Share.ClientServerPacket.ToClient.UserUnityRewardResponse)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ToClient.UserUnityRewardResponse), obj.GetType());
        var val_ResultNumber = obj.ResultNumber;
        if (val_ResultNumber != default(int))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(val_ResultNumber, dest);
        };
        var val_UnityRewardLimitList = obj.UnityRewardLimitList;
        // A null list and an empty list both write nothing for field 2, so the receiver cannot
        // tell them apart.
        if (val_UnityRewardLimitList != null)
        {
            var arr_Item1 = val_UnityRewardLimitList;
            foreach(var val_Item in arr_Item1) 
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                // StartSubItem opens a length-prefixed region and EndSubItem closes it after the
                // nested Write finishes. The token ties the two calls together, so they must stay
                // paired around each element.
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(val_Item, dest);
                global::PetitoClientPacketDataSerializerResponse.Write(val_Item, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        };
        var val_HeartAcquireTime = obj.HeartAcquireTime;
        // TimeSpan.Zero is skipped like a zero int. Any other span is written by BclHelpers as a
        // nested message, which is why the header uses the length-delimited String wire type
        // rather than Variant.
        if (val_HeartAcquireTime != System.TimeSpan.Zero)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
            ProtoBuf.BclHelpers.WriteTimeSpan(val_HeartAcquireTime, dest);
        };
    }
    /// <summary>
    /// Reads the result code, the reward-limit entries and the heart time in whatever order they
    /// arrive.
    /// </summary>
    private static global::Petito_Share.ClientServerPacket.ToClient.UserUnityRewardResponse Read(global::Petito_Share.ClientServerPacket.ToClient.UserUnityRewardResponse obj, global::ProtoBuf.ProtoReader source)
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0) switch (field)
        {

            case 1:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.UserUnityRewardResponse(), source);
                var val_ResultNumber = source.ReadInt32();
                obj.ResultNumber = val_ResultNumber;
                continue;
            case 2:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.UserUnityRewardResponse(), source);
                // If obj already holds a list, incoming entries are appended to it; otherwise a
                // new list collects them.
                var val_UnityRewardLimitList = obj.UnityRewardLimitList;
                var val_UnityRewardLimitList_Target = val_UnityRewardLimitList ?? new System.Collections.Generic.List<global::Petito_Share.ClientServerPacket.ShareFormat.UnityReward>();
                // The current field number is saved so that TryReadFieldHeader below consumes the
                // next header only when it carries the same number. This reads a run of adjacent
                // entries in one pass.
                int fieldNumber = source.FieldNumber;
                do
                {
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    // Each entry is decoded by the UnityReward Read overload within its own
                    // sub-item bounds, starting from default(UnityReward) rather than any existing
                    // entry.
                    global::Petito_Share.ClientServerPacket.ShareFormat.UnityReward item = global::PetitoClientPacketDataSerializerResponse.Read(default(global::Petito_Share.ClientServerPacket.ShareFormat.UnityReward), source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    val_UnityRewardLimitList_Target.Add(item);
                }
                while (source.TryReadFieldHeader(fieldNumber) != false);
                // The property is assigned only when a new list was created, since an existing
                // list was filled in place. As an example, suppose fields 2, 2, 3, 2 arrive. The
                // first pass reads two entries into a new list and assigns it, field 3 sets the
                // heart time, and the later field 2 finds that list and appends a third entry.
                System.Collections.Generic.List<global::Petito_Share.ClientServerPacket.ShareFormat.UnityReward> newList = (val_UnityRewardLimitList == val_UnityRewardLimitList_Target) ? null : val_UnityRewardLimitList_Target;
                if (newList != null)
                {
                        obj.UnityRewardLimitList = newList;
                };
                continue;
            case 3:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.UserUnityRewardResponse(), source);
                // ReadTimeSpan reads the nested message that WriteTimeSpan produced. If field 3 is
                // missing, HeartAcquireTime stays as the object was constructed.
                var val_HeartAcquireTime = ProtoBuf.BclHelpers.ReadTimeSpan(source);
                obj.HeartAcquireTime = val_HeartAcquireTime;
                continue;
            default:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.UserUnityRewardResponse(), source);
                source.SkipField();
                continue;;
        };
        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.UserUnityRewardResponse(), source);
        return obj;
    }
    /// <summary>
    /// Writes the same three fields, with the same numbers and wire types, as the
    /// UserUnityRewardResponse writer. Both replies therefore share one wire layout, and bytes
    /// written for either decode into the other's matching properties.
    /// </summary>
    private static void Write(global::Petito_Share.ClientServerPacket.ToClient.UserUnityRewardItemUpdateResponse obj, global::ProtoBuf.ProtoWriter dest)
    {
        if (obj.GetType() != typeof(global::Petito_Share.ClientServerPacket.ToClient.UserUnityRewardItemUpdateResponse)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ToClient.UserUnityRewardItemUpdateResponse), obj.GetType());
        var val_ResultNumber = obj.ResultNumber;
        if (val_ResultNumber != default(int))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(val_ResultNumber, dest);
        };
        var val_UnityRewardLimitList = obj.UnityRewardLimitList;
        if (val_UnityRewardLimitList != null)
        {
            var arr_Item1 = val_UnityRewardLimitList;
            foreach(var val_Item in arr_Item1) 
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(val_Item, dest);
                global::PetitoClientPacketDataSerializerResponse.Write(val_Item, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        };
        var val_HeartAcquireTime = obj.HeartAcquireTime;
        if (val_HeartAcquireTime != System.TimeSpan.Zero)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
            ProtoBuf.BclHelpers.WriteTimeSpan(val_HeartAcquireTime, dest);
        };
    }
    /// <summary>
    /// Mirrors the UserUnityRewardResponse reader, including appending reward entries to any list
    /// obj already holds and assigning a list only when it is new.
    /// </summary>
    private static global::Petito_Share.ClientServerPacket.ToClient.UserUnityRewardItemUpdateResponse Read(global::Petito_Share.ClientServerPacket.ToClient.UserUnityRewardItemUpdateResponse obj, global::ProtoBuf.ProtoReader source)
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0) switch (field)
        {

            case 1:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.UserUnityRewardItemUpdateResponse(), source);
                var val_ResultNumber = source.ReadInt32();
                obj.ResultNumber = val_ResultNumber;
                continue;
            case 2:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.UserUnityRewardItemUpdateResponse(), source);
                var val_UnityRewardLimitList = obj.UnityRewardLimitList;
                var val_UnityRewardLimitList_Target = val_UnityRewardLimitList ?? new System.Collections.Generic.List<global::Petito_Share.ClientServerPacket.ShareFormat.UnityReward>();
                int fieldNumber = source.FieldNumber;
                do
                {
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                    global::Petito_Share.ClientServerPacket.ShareFormat.UnityReward item = global::PetitoClientPacketDataSerializerResponse.Read(default(global::Petito_Share.ClientServerPacket.ShareFormat.UnityReward), source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    val_UnityRewardLimitList_Target.Add(item);
                }
                while (source.TryReadFieldHeader(fieldNumber) != false);
                System.Collections.Generic.List<global::Petito_Share.ClientServerPacket.ShareFormat.UnityReward> newList = (val_UnityRewardLimitList == val_UnityRewardLimitList_Target) ? null : val_UnityRewardLimitList_Target;
                if (newList != null)
                {
                        obj.UnityRewardLimitList = newList;
                };
                continue;
            case 3:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.UserUnityRewardItemUpdateResponse(), source);
                var val_HeartAcquireTime = ProtoBuf.BclHelpers.ReadTimeSpan(source);
                obj.HeartAcquireTime = val_HeartAcquireTime;
                continue;
            default:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.UserUnityRewardItemUpdateResponse(), source);
                source.SkipField();
                continue;;
        };
        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.UserUnityRewardItemUpdateResponse(), source);
        return obj;
    }
    /// <summary>
    /// Shares fields 1 to 3 with the continue reply and adds the changed nickname as field 4.
    /// </summary>
    private static void Write(global::Petito_Share.ClientServerPacket.ToClient.UserNickNameChangeResponse obj, global::ProtoBuf.ProtoWriter dest)
    {
        if (obj.GetType() != typeof(global::Petito_Share.ClientServerPacket.ToClient.UserNickNameChangeResponse)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ToClient.UserNickNameChangeResponse), obj.GetType());
        var val_ResultNumber = obj.ResultNumber;
        if (val_ResultNumber != default(int))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(val_ResultNumber, dest);
        };
        var val_Star = obj.Star;
        if (val_Star != default(int))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(val_Star, dest);
        };
        var val_UseStar = obj.UseStar;
        if (val_UseStar != default(int))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(val_UseStar, dest);
        };
        System.String val_ChangedNickName = obj.ChangedNickName;
        // Only null is skipped. An empty nickname is still written as 22 00 (tag 0x22 for field 4,
        // then a zero length), so empty and null stay distinct on the wire.
        if (val_ChangedNickName != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
            // The string is written as UTF-8 after a varint byte-length prefix, so a character
            // that needs several bytes counts more than once toward that length.
            ProtoBuf.ProtoWriter.WriteString(val_ChangedNickName, dest);
        };
    }
    /// <summary>
    /// Decodes the three star and result varints plus the changed nickname, skipping any field
    /// number it does not handle.
    /// </summary>
    private static global::Petito_Share.ClientServerPacket.ToClient.UserNickNameChangeResponse Read(global::Petito_Share.ClientServerPacket.ToClient.UserNickNameChangeResponse obj, global::ProtoBuf.ProtoReader source)
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0) switch (field)
        {

            case 1:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.UserNickNameChangeResponse(), source);
                var val_ResultNumber = source.ReadInt32();
                obj.ResultNumber = val_ResultNumber;
                continue;
            case 2:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.UserNickNameChangeResponse(), source);
                var val_Star = source.ReadInt32();
                obj.Star = val_Star;
                continue;
            case 3:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.UserNickNameChangeResponse(), source);
                var val_UseStar = source.ReadInt32();
                obj.UseStar = val_UseStar;
                continue;
            case 4:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.UserNickNameChangeResponse(), source);
                string val_ChangedNickName;
                val_ChangedNickName = source.ReadString();
                // The property is set only when the read value is non-null; otherwise any nickname
                // already on obj is left untouched.
                if (val_ChangedNickName != null)
                {
                        obj.ChangedNickName = val_ChangedNickName;
                };
                continue;
            default:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.UserNickNameChangeResponse(), source);
                source.SkipField();
                continue;;
        };
        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.UserNickNameChangeResponse(), source);
        return obj;
    }
    /// <summary>
    /// Carries nothing but the result code, so a zero code produces an empty message.
    /// </summary>
    private static void Write(global::Petito_Share.ClientServerPacket.ToClient.LinkBenderUnRegistResponse obj, global::ProtoBuf.ProtoWriter dest)
    {
        if (obj.GetType() != typeof(global::Petito_Share.ClientServerPacket.ToClient.LinkBenderUnRegistResponse)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ToClient.LinkBenderUnRegistResponse), obj.GetType());
        var val_ResultNumber = obj.ResultNumber;
        if (val_ResultNumber != default(int))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(val_ResultNumber, dest);
        };
    }
    /// <summary>
    /// Has a single known field. Anything else in the stream is skipped, and an empty stream yields
    /// a new object.
    /// </summary>
    private static global::Petito_Share.ClientServerPacket.ToClient.LinkBenderUnRegistResponse Read(global::Petito_Share.ClientServerPacket.ToClient.LinkBenderUnRegistResponse obj, global::ProtoBuf.ProtoReader source)
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0) switch (field)
        {

            case 1:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.LinkBenderUnRegistResponse(), source);
                var val_ResultNumber = source.ReadInt32();
                obj.ResultNumber = val_ResultNumber;
                continue;
            default:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.LinkBenderUnRegistResponse(), source);
                source.SkipField();
                continue;;
        };
        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.LinkBenderUnRegistResponse(), source);
        return obj;
    }
    /// <summary>
    /// Uses the same one-field layout as the removal reply: tag 0x08 followed by the result code,
    /// or nothing when the code is zero.
    /// </summary>
    private static void Write(global::Petito_Share.ClientServerPacket.ToClient.LinkBenderCheckResponse obj, global::ProtoBuf.ProtoWriter dest)
    {
        if (obj.GetType() != typeof(global::Petito_Share.ClientServerPacket.ToClient.LinkBenderCheckResponse)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ToClient.LinkBenderCheckResponse), obj.GetType());
        var val_ResultNumber = obj.ResultNumber;
        if (val_ResultNumber != default(int))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(val_ResultNumber, dest);
        };
    }
    /// <summary>
    /// Always returns a non-null object, even for an empty stream, because of the creation after
    /// the loop. Callers can then read ResultNumber directly.
    /// </summary>
    private static global::Petito_Share.ClientServerPacket.ToClient.LinkBenderCheckResponse Read(global::Petito_Share.ClientServerPacket.ToClient.LinkBenderCheckResponse obj, global::ProtoBuf.ProtoReader source)
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0) switch (field)
        {

            case 1:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.LinkBenderCheckResponse(), source);
                var val_ResultNumber = source.ReadInt32();
                obj.ResultNumber = val_ResultNumber;
                continue;
            default:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.LinkBenderCheckResponse(), source);
                source.SkipField();
                continue;;
        };
        if (obj == null) ProtoBuf.ProtoReader.NoteObject(obj = new global::Petito_Share.ClientServerPacket.ToClient.LinkBenderCheckResponse(), source);
        return obj;
    }
    /// <summary>
    /// Uses the same single-field layout as the check and removal replies, so all three encode
    /// identically for the same result code.
    /// </summary>
    private static void Write(global::Petito_Share.ClientServerPacket.ToClient.LinkBenderRegistResponse obj, global::ProtoBuf.ProtoWriter dest)
    {
        if (obj.GetType() != typeof(global::Petito_Share.ClientServerPacket.ToClient.LinkBenderRegistResponse)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ToClient.LinkBenderRegistResponse), obj.GetType());
        var val_ResultNumber = obj.ResultNumber;
        if (val_ResultNumber != default(int))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(val_ResultNumber, dest);
        };
    }
}
