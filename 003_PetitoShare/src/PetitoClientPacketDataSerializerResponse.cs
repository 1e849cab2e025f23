/*
 * Converts five server-to-client response types to and from protobuf wire format, with one static
 * Write and one Read overload per type on a TypeModel subclass. Each Write first checks for the
 * exact runtime type, then writes each field as a header followed by its value, in field-number
 * order. Each Read loops over field headers until the message ends, creating the object on the
 * first field or merging into the one it is given. LoginResponse nests ConsumableItem, StoryBook
 * and ShopTimeLimit values through the overloads for those types. Those calls are bracketed by
 * paired sub-item tokens, and the field numbers in each Write must stay equal to the case numbers
 * in its Read.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using Petito_Share;
using Petito_Share.ClientServerPacket;
using Petito_Share.ClientServerPacket.ToClient;
using Petito_Share.ClientServerPacket.ShareFormat; 
using static Petito_Share.Petito_Enum;


public sealed partial class PetitoClientPacketDataSerializerResponse : TypeModel 
{
    static readonly Dictionary<System.Type, int> knownTypes;

    /// <summary>
    /// Writes only the fields of an AccountLinkCheckResponse into the current message of dest. The
    /// caller frames that message, so no length or end marker is written here.
    /// </summary>
    static void Write(global::Petito_Share.ClientServerPacket.ToClient.AccountLinkCheckResponse obj, ProtoWriter dest) 
    {
        // Only the exact type is accepted, so a derived instance throws before any byte is
        // written. obj must not be null, because GetType on null throws.
        if (((object)obj).GetType() != typeof(global::Petito_Share.ClientServerPacket.ToClient.AccountLinkCheckResponse)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ToClient.AccountLinkCheckResponse), ((object)obj).GetType());

        // Zero counts as empty and is left out. With ResultNumber 5 the output is tag byte 0x08
        // (field 1, varint) followed by 0x05. With 0 nothing is written, and the reader keeps
        // whatever the object's constructor set.
        bool field1Is0 = obj.ResultNumber == 0;
        if (!field1Is0)
        {
            // The header must come before the value, and its wire type must match the write call
            // after it. A negative value is sign-extended to ten varint bytes.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.ResultNumber, dest);
        }

        // NONE acts as the empty value and is skipped. Any other member is written as its
        // underlying int.
        bool field2Empty = obj.BenderType == AcccountLinkBenderType.NONE;
        if (!field2Empty)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32((int)obj.BenderType, dest);
        }
    }

    /// <summary>
    /// Reads fields until ReadFieldHeader returns 0 at the end of the current message. Values are
    /// merged into obj when one is passed, otherwise into a new instance.
    /// </summary>
    static global::Petito_Share.ClientServerPacket.ToClient.AccountLinkCheckResponse Read(global::Petito_Share.ClientServerPacket.ToClient.AccountLinkCheckResponse obj, ProtoReader source) 
    {
        int field;
        // Fields may arrive in any order and may repeat. A repeated scalar overwrites the earlier
        // value, so the last one wins.
        while ((field = source.ReadFieldHeader()) > 0){
            switch (field)
            {
                case 1:
                    // The instance is created on the first field and registered with the reader
                    // through NoteObject before any value is set on it.
                    if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToClient.AccountLinkCheckResponse(); ProtoReader.NoteObject(obj, source); }
                    {int field1Value = source.ReadInt32(); obj.ResultNumber = field1Value; };
                    break;
                case 2:
                    // The int is cast with no range check, so a number not named in
                    // AcccountLinkBenderType still reaches BenderType as that raw value.
                    if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToClient.AccountLinkCheckResponse(); ProtoReader.NoteObject(obj, source); }
                    {AcccountLinkBenderType field2Value = (AcccountLinkBenderType)source.ReadInt32() ; obj.BenderType = field2Value; };
                    break;
                default:
                    if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToClient.AccountLinkCheckResponse(); ProtoReader.NoteObject(obj, source); }
                    // Unknown field numbers are consumed according to their wire type and dropped,
                    // so extra fields do not stop the read.
                    source.SkipField();
                    break;
            }
        }
        // Handles an empty message: the loop never runs, and a fresh instance is still returned
        // instead of null.
        if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToClient.AccountLinkCheckResponse(); ProtoReader.NoteObject(obj, source); };
        return obj;
    }
    /// <summary>
    /// Same pattern for the linked-account login result: result code, user key, UUID and service
    /// serial as fields 1 to 4.
    /// </summary>
    static void Write(global::Petito_Share.ClientServerPacket.ToClient.LoginAccountWithLinkBenderResponse obj, ProtoWriter dest) 
    {
        if (((object)obj).GetType() != typeof(global::Petito_Share.ClientServerPacket.ToClient.LoginAccountWithLinkBenderResponse)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ToClient.LoginAccountWithLinkBenderResponse), ((object)obj).GetType());

        bool field1Is0 = obj.ResultNumber == 0;
        if (!field1Is0)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.ResultNumber, dest);
        }

        // UserKey is a signed long written as a plain varint. For 300 the bytes are 0x10, 0xAC,
        // 0x02: the field-2 tag, then seven-bit groups, low group first, with the high bit set on
        // every group but the last.
        bool field2Is0 = obj.UserKey == 0;
        if (!field2Is0)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt64(obj.UserKey, dest);
        }

        // Only null counts as empty. An empty string is still written, as tag 0x1A followed by
        // length byte 0, and reads back as an empty string rather than null.
        bool field3Empty = obj.UUID == null;
        if (!field3Empty)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
            ProtoWriter.WriteString(obj.UUID, dest);
        }

        // ServiceSerial is unsigned, so values above long.MaxValue survive the WriteUInt64 and
        // ReadUInt64 pair unchanged.
        bool field4Is0 = obj.ServiceSerial == 0;
        if (!field4Is0)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            ProtoWriter.WriteUInt64(obj.ServiceSerial, dest);
        }
    }

    /// <summary>
    /// Mirror of the Write above. Each case number must match the field number used there, or a
    /// value lands in the wrong property or is skipped.
    /// </summary>
    static global::Petito_Share.ClientServerPacket.ToClient.LoginAccountWithLinkBenderResponse Read(global::Petito_Share.ClientServerPacket.ToClient.LoginAccountWithLinkBenderResponse obj, ProtoReader source) 
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0){
            switch (field)
            {
                case 1:
                    if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToClient.LoginAccountWithLinkBenderResponse(); ProtoReader.NoteObject(obj, source); }
                    {int field1Value = source.ReadInt32(); obj.ResultNumber = field1Value; };
                    break;
                case 2:
                    if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToClient.LoginAccountWithLinkBenderResponse(); ProtoReader.NoteObject(obj, source); }
                    {long field2Value = source.ReadInt64(); obj.UserKey = field2Value; };
                    break;
                case 3:
                    // A null from ReadString leaves the current UUID in place instead of clearing
                    // it.
                    if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToClient.LoginAccountWithLinkBenderResponse(); ProtoReader.NoteObject(obj, source); }
                    {string field3Value = source.ReadString(); if (field3Value != null) { obj.UUID = field3Value; } };
                    break;
                case 4:
                    if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToClient.LoginAccountWithLinkBenderResponse(); ProtoReader.NoteObject(obj, source); }
                    {ulong field4Value = source.ReadUInt64(); obj.ServiceSerial = field4Value; };
                    break;
                default:
                    if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToClient.LoginAccountWithLinkBenderResponse(); ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
        }
        if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToClient.LoginAccountWithLinkBenderResponse(); ProtoReader.NoteObject(obj, source); };
        return obj;
    }
    /// <summary>
    /// BenderType takes field 2 here, so the later fields shift: UserKey is field 3, UUID is 4 and
    /// ServiceSerial is 5. In LoginAccountWithLinkBenderResponse the same values use 2, 3 and 4.
    /// </summary>
    static void Write(global::Petito_Share.ClientServerPacket.ToClient.AccountCreateResponse obj, ProtoWriter dest) 
    {
        if (((object)obj).GetType() != typeof(global::Petito_Share.ClientServerPacket.ToClient.AccountCreateResponse)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ToClient.AccountCreateResponse), ((object)obj).GetType());

        bool field1Is0 = obj.ResultNumber == 0;
        if (!field1Is0)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.ResultNumber, dest);
        }

        // NONE is skipped exactly as in AccountLinkCheckResponse.
        bool field2Empty = obj.BenderType == AcccountLinkBenderType.NONE;
        if (!field2Empty)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32((int)obj.BenderType, dest);
        }

        bool field3Is0 = obj.UserKey == 0;
        if (!field3Is0)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteInt64(obj.UserKey, dest);
        }

        bool field4Empty = obj.UUID == null;
        if (!field4Empty)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
            ProtoWriter.WriteString(obj.UUID, dest);
        }

        bool field5Is0 = obj.ServiceSerial == 0;
        if (!field5Is0)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
            ProtoWriter.WriteUInt64(obj.ServiceSerial, dest);
        }
    }

    /// <summary>
    /// Reads the five fields using the numbering of the Write above. Fields that are absent keep
    /// the instance's existing values.
    /// </summary>
    static global::Petito_Share.ClientServerPacket.ToClient.AccountCreateResponse Read(global::Petito_Share.ClientServerPacket.ToClient.AccountCreateResponse obj, ProtoReader source) 
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0){
            switch (field)
            {
                case 1:
                    if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToClient.AccountCreateResponse(); ProtoReader.NoteObject(obj, source); }
                    {int field1Value = source.ReadInt32(); obj.ResultNumber = field1Value; };
                    break;
                case 2:
                    if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToClient.AccountCreateResponse(); ProtoReader.NoteObject(obj, source); }
                    {AcccountLinkBenderType field2Value = (AcccountLinkBenderType)source.ReadInt32() ; obj.BenderType = field2Value; };
                    break;
                case 3:
                    if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToClient.AccountCreateResponse(); ProtoReader.NoteObject(obj, source); }
                    {long field3Value = source.ReadInt64(); obj.UserKey = field3Value; };
                    break;
                case 4:
                    if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToClient.AccountCreateResponse(); ProtoReader.NoteObject(obj, source); }
                    {string field4Value = source.ReadString(); if (field4Value != null) { obj.UUID = field4Value; } };
                    break;
                case 5:
                    if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToClient.AccountCreateResponse(); ProtoReader.NoteObject(obj, source); }
                    {ulong field5Value = source.ReadUInt64(); obj.ServiceSerial = field5Value; };
                    break;
                default:
                    if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToClient.AccountCreateResponse(); ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
        }
        if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToClient.AccountCreateResponse(); ProtoReader.NoteObject(obj, source); };
        return obj;
    }
    /// <summary>
    /// Writes the result code, the timezone offset and the server clock. The clock is the one field
    /// in this file that is written with no empty check.
    /// </summary>
    static void Write(global::Petito_Share.ClientServerPacket.ToClient.ServerTimeResponse obj, ProtoWriter dest) 
    {
        if (((object)obj).GetType() != typeof(global::Petito_Share.ClientServerPacket.ToClient.ServerTimeResponse)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ToClient.ServerTimeResponse), ((object)obj).GetType());

        bool field1Is0 = obj.ResultNumber == 0;
        if (!field1Is0)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.ResultNumber, dest);
        }

        // TimeSpan.Zero counts as empty, so a zero offset is not sent and the reader keeps the
        // instance's own TimezoneAdjustInMins.
        bool field2Empty = obj.TimezoneAdjustInMins == TimeSpan.Zero;
        if (!field2Empty)
        {
            // BclHelpers encodes a TimeSpan as a nested length-delimited message, which is why the
            // wire type is String rather than Varint. The whole TimeSpan is sent, not a count of
            // minutes.
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            BclHelpers.WriteTimeSpan(obj.TimezoneAdjustInMins, dest);
        }

        // Field 3 is written in every ServerTimeResponse, even when ServerUtcDatetime is
        // default(DateTime), so a paired reader always receives it.
        ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
        BclHelpers.WriteDateTime(obj.ServerUtcDatetime, dest);
    }

    /// <summary>
    /// The two BclHelpers reads below consume the nested messages that WriteTimeSpan and
    /// WriteDateTime produced.
    /// </summary>
    static global::Petito_Share.ClientServerPacket.ToClient.ServerTimeResponse Read(global::Petito_Share.ClientServerPacket.ToClient.ServerTimeResponse obj, ProtoReader source) 
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0){
            switch (field)
            {
                case 1:
                    if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToClient.ServerTimeResponse(); ProtoReader.NoteObject(obj, source); }
                    {int field1Value = source.ReadInt32(); obj.ResultNumber = field1Value; };
                    break;
                case 2:
                    if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToClient.ServerTimeResponse(); ProtoReader.NoteObject(obj, source); }
                    {TimeSpan field2Value = BclHelpers.ReadTimeSpan(source); obj.TimezoneAdjustInMins = field2Value; };
                    break;
                case 3:
                    if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToClient.ServerTimeResponse(); ProtoReader.NoteObject(obj, source); }
                    {DateTime field3Value = BclHelpers.ReadDateTime(source); obj.ServerUtcDatetime = field3Value; };
                    break;
                default:
                    if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToClient.ServerTimeResponse(); ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
        }
        if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToClient.ServerTimeResponse(); ProtoReader.NoteObject(obj, source); };
        return obj;
    }
    /// <summary>
    /// Writes the full login state as fields 1 to 14. Scalars are skipped when zero and references
    /// when null. The two lists and ShopTimeLimit are written as nested sub-messages.
    /// </summary>
    static void Write(global::Petito_Share.ClientServerPacket.ToClient.LoginResponse obj, ProtoWriter dest) 
    {
        if (((object)obj).GetType() != typeof(global::Petito_Share.ClientServerPacket.ToClient.LoginResponse)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ToClient.LoginResponse), ((object)obj).GetType());

        bool field1Is0 = obj.ResultNumber == 0;
        if (!field1Is0)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.ResultNumber, dest);
        }

        // Heart, Star and Key follow the same int32 rule: zero is left out, so a Star of 0 sends
        // no field 3 at all.
        bool field2Is0 = obj.Heart == 0;
        if (!field2Is0)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.Heart, dest);
        }

        bool field3Is0 = obj.Star == 0;
        if (!field3Is0)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.Star, dest);
        }

        bool field4Is0 = obj.Key == 0;
        if (!field4Is0)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.Key, dest);
        }

        bool field5Empty = obj.NickName == null;
        if (!field5Empty)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
            ProtoWriter.WriteString(obj.NickName, dest);
        }

        // A null list writes nothing. An empty list also writes nothing because the loop body
        // never runs, so the reader cannot tell the two apart.
        bool field6Empty = obj.ItemInventory == null;
        if (!field6Empty)
        {
            List<ConsumableItem> list = obj.ItemInventory;
            foreach (var el in list)
            { 
                // Every element gets its own field-6 header (tag byte 0x32). Three items produce
                // three separate length-prefixed entries, not one packed block.
                ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
                // StartSubItem and EndSubItem bracket the element so its length can be written
                // ahead of its bytes. Each Start must be closed by End with the token it returned,
                // or the framing of every later field is wrong.
                SubItemToken token = ProtoWriter.StartSubItem(el, dest);
                Write((global::Petito_Share.ClientServerPacket.ShareFormat.ConsumableItem)el, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }

        // PrevLoginTime and LoginTime are skipped when zero and are otherwise written as nested
        // TimeSpan messages, like the server timezone offset.
        bool field7Empty = obj.PrevLoginTime == TimeSpan.Zero;
        if (!field7Empty)
        {
            ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
            BclHelpers.WriteTimeSpan(obj.PrevLoginTime, dest);
        }

        bool field8Empty = obj.LoginTime == TimeSpan.Zero;
        if (!field8Empty)
        {
            ProtoWriter.WriteFieldHeader(8, WireType.String, dest);
            BclHelpers.WriteTimeSpan(obj.LoginTime, dest);
        }

        bool field9Is0 = obj.ServerKey == 0;
        if (!field9Is0)
        {
            ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.ServerKey, dest);
        }

        // Same repeated layout as the inventory, with tag byte 0x52 (field 10) before each
        // StoryBook.
        bool field10Empty = obj.StoryBookList == null;
        if (!field10Empty)
        {
            List<StoryBook> list = obj.StoryBookList;
            foreach (var el in list)
            { 
                ProtoWriter.WriteFieldHeader(10, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(el, dest);
                Write((global::Petito_Share.ClientServerPacket.ShareFormat.StoryBook)el, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }

        bool field11Is0 = obj.ChoiceCharacter == 0;
        if (!field11Is0)
        {
            ProtoWriter.WriteFieldHeader(11, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.ChoiceCharacter, dest);
        }

        bool field12Is0 = obj.GameStartCount == 0;
        if (!field12Is0)
        {
            ProtoWriter.WriteFieldHeader(12, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.GameStartCount, dest);
        }

        // A value of zero is indistinguishable on the wire from a field that was never set.
        bool field13Is0 = obj.NextHeartRegenSecond == 0;
        if (!field13Is0)
        {
            ProtoWriter.WriteFieldHeader(13, WireType.Variant, dest);
            ProtoWriter.WriteInt32(obj.NextHeartRegenSecond, dest);
        }

        // ShopTimeLimit is a single nested message, written once with tag byte 0x72. Null sends
        // nothing.
        bool field14Empty = obj.ShopTimeLimit == null;
        if (!field14Empty)
        {
            ProtoWriter.WriteFieldHeader(14, WireType.String, dest);
            SubItemToken token = ProtoWriter.StartSubItem(obj.ShopTimeLimit, dest);
            Write(obj.ShopTimeLimit, dest);
            ProtoWriter.EndSubItem(token, dest);
        }
    }

    /// <summary>
    /// Reads a login response, merging into obj when one is given. Only the list cases and the
    /// nested ShopTimeLimit case do more than read one value.
    /// </summary>
    static global::Petito_Share.ClientServerPacket.ToClient.LoginResponse Read(global::Petito_Share.ClientServerPacket.ToClient.LoginResponse obj, ProtoReader source) 
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0){
            switch (field)
            {
                case 1:
                    if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToClient.LoginResponse(); ProtoReader.NoteObject(obj, source); }
                    {int field1Value = source.ReadInt32(); obj.ResultNumber = field1Value; };
                    break;
                case 2:
                    if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToClient.LoginResponse(); ProtoReader.NoteObject(obj, source); }
                    {int field2Value = source.ReadInt32(); obj.Heart = field2Value; };
                    break;
                case 3:
                    if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToClient.LoginResponse(); ProtoReader.NoteObject(obj, source); }
                    {int field3Value = source.ReadInt32(); obj.Star = field3Value; };
                    break;
                case 4:
                    if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToClient.LoginResponse(); ProtoReader.NoteObject(obj, source); }
                    {int field4Value = source.ReadInt32(); obj.Key = field4Value; };
                    break;
                case 5:
                    if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToClient.LoginResponse(); ProtoReader.NoteObject(obj, source); }
                    {string field5Value = source.ReadString(); if (field5Value != null) { obj.NickName = field5Value; } };
                    break;
                // Appends to the instance's existing ItemInventory if there is one, otherwise
                // starts a new list. fieldNumber holds 6 for the loop that follows.
                case 6:
                    if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToClient.LoginResponse(); ProtoReader.NoteObject(obj, source); }
                    {List<ConsumableItem> field6Value = obj.ItemInventory; List<ConsumableItem> oldValue556 = field6Value; if(field6Value == null) { field6Value = new List<ConsumableItem>(); }; int fieldNumber = source.FieldNumber;
                        // Reads one length-limited element, then continues while the next header
                        // is also field 6. TryReadFieldHeader consumes a header only when it
                        // matches, so any other field is left for the outer loop.
                        do { SubItemToken token557 = ProtoReader.StartSubItem(source); ConsumableItem tmp554 = Read((global::Petito_Share.ClientServerPacket.ShareFormat.ConsumableItem)null, source); ProtoReader.EndSubItem(token557, source); field6Value.Add(tmp554); }
                        while(source.TryReadFieldHeader(fieldNumber));
                        // The list is assigned back only when it was created here, since an
                        // existing list was filled in place. Field-6 entries that are not adjacent
                        // enter this case again and append to the same list.
                        List<ConsumableItem> newValue558 = (object)oldValue556 == (object)field6Value ? null : field6Value; if (newValue558 != null) { obj.ItemInventory = newValue558; } };
                    break;
                case 7:
                    if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToClient.LoginResponse(); ProtoReader.NoteObject(obj, source); }
                    {TimeSpan field7Value = BclHelpers.ReadTimeSpan(source); obj.PrevLoginTime = field7Value; };
                    break;
                case 8:
                    if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToClient.LoginResponse(); ProtoReader.NoteObject(obj, source); }
                    {TimeSpan field8Value = BclHelpers.ReadTimeSpan(source); obj.LoginTime = field8Value; };
                    break;
                case 9:
                    if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToClient.LoginResponse(); ProtoReader.NoteObject(obj, source); }
                    {int field9Value = source.ReadInt32(); obj.ServerKey = field9Value; };
                    break;
                // StoryBookList is read the same way: consecutive field-10 entries are read in one
                // pass, and later runs are appended to the same list.
                case 10:
                    if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToClient.LoginResponse(); ProtoReader.NoteObject(obj, source); }
                    {List<StoryBook> field10Value = obj.StoryBookList; List<StoryBook> oldValue563 = field10Value; if(field10Value == null) { field10Value = new List<StoryBook>(); }; int fieldNumber = source.FieldNumber;
                        do { SubItemToken token564 = ProtoReader.StartSubItem(source); StoryBook tmp561 = Read((global::Petito_Share.ClientServerPacket.ShareFormat.StoryBook)null, source); ProtoReader.EndSubItem(token564, source); field10Value.Add(tmp561); }
                        while(source.TryReadFieldHeader(fieldNumber));
                        List<StoryBook> newValue565 = (object)oldValue563 == (object)field10Value ? null : field10Value; if (newValue565 != null) { obj.StoryBookList = newValue565; } };
                    break;
                case 11:
                    if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToClient.LoginResponse(); ProtoReader.NoteObject(obj, source); }
                    {int field11Value = source.ReadInt32(); obj.ChoiceCharacter = field11Value; };
                    break;
                case 12:
                    if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToClient.LoginResponse(); ProtoReader.NoteObject(obj, source); }
                    {int field12Value = source.ReadInt32(); obj.GameStartCount = field12Value; };
                    break;
                case 13:
                    if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToClient.LoginResponse(); ProtoReader.NoteObject(obj, source); }
                    {int field13Value = source.ReadInt32(); obj.NextHeartRegenSecond = field13Value; };
                    break;
                // The current ShopTimeLimit, possibly null, is passed to its own Read so an
                // existing instance receives the fields. The result replaces the property only
                // when it is not null.
                case 14:
                    if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToClient.LoginResponse(); ProtoReader.NoteObject(obj, source); }
                    {SubItemToken token578 = ProtoReader.StartSubItem(source);
        global::Petito_Share.ClientServerPacket.ShareFormat.ShopTimeLimit field14Value = Read(obj.ShopTimeLimit, source); 
                        ProtoReader.EndSubItem(token578, source); if ((object)field14Value != null) { obj.ShopTimeLimit = field14Value; } };
                    break;
                default:
                    if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToClient.LoginResponse(); ProtoReader.NoteObject(obj, source); }
                    source.SkipField();
                    break;
            }
        }
        // As in the other readers, an empty message still yields a new LoginResponse, never null.
        if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToClient.LoginResponse(); ProtoReader.NoteObject(obj, source); };
        return obj;
    }
}
