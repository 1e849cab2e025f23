public sealed partial class PetitoClientPacketDataSerializerRequest : global::ProtoBuf.Meta.TypeModel
{
    #region Read/Write Methods
    
    /// <summary>
    /// Fills obj from the reader, or creates one, by taking field headers one at a time until
    /// ReadFieldHeader returns 0 at the end of the message or of the enclosing sub-item. A non-null
    /// obj passed in is merged into, so fields absent from the input keep their current values.
    /// </summary>
    private static global::Petito_Share.ClientServerPacket.ToServer.UserAchievementAcquireRequest Read(global::Petito_Share.ClientServerPacket.ToServer.UserAchievementAcquireRequest obj, global::ProtoBuf.ProtoReader reader)
    {

        int fieldNumber;
        // Fields may arrive in any order and may repeat. For a scalar field the last occurrence
        // wins, because each case simply assigns. Both the continue in each case and the break in
        // default go back to this loop.
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            long longValue;
            switch (fieldNumber)
            {
                
                case 1:
                // The instance is created only when the first field arrives, and is then
                // registered with the reader through NoteObject. Every case and the default repeat
                // this guard, so whichever field comes first creates the object exactly once.
                if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.UserAchievementAcquireRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                {
                    // The value is read as a varint and assigned without a range check. For
                    // example, the bytes 0x08 0xAC 0x02 are header 0x08 (field 1, varint) followed
                    // by 300: 0x2C from the first byte plus 2×128 from the second.
                    longValue = reader.ReadInt64();
                    obj.UserKey = longValue;
                    continue;
                }
                
                case 2:
                if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.UserAchievementAcquireRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                {
                    // Only a non-null result is stored, so the property keeps its previous value
                    // otherwise. An empty string on the wire still arrives as "" and is assigned.
                    string stringValue; stringValue = reader.ReadString(); if (stringValue != null) obj.UserUUID = stringValue;
                    continue;
                }
                
                case 3:
                if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.UserAchievementAcquireRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                {
                    // ServerKey is a 32-bit varint. A negative number arrives as a ten-byte
                    // sign-extended varint and comes back as the same negative int.
                    int intValue; intValue = reader.ReadInt32();
                    obj.ServerKey = intValue;
                    continue;
                }
                
                case 4:
                if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.UserAchievementAcquireRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                {
                    int intValue; intValue = reader.ReadInt32();
                    // Field 4 here holds AchievementId. The group request uses the same number for
                    // AchievementGroupId, so the two messages can only be told apart by the type
                    // being read, not by their bytes.
                    obj.AchievementId = intValue;
                    continue;
                }
                
                case 5:
                if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.UserAchievementAcquireRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                {
                    // The current RewardItem is captured first, so a repeated field 5 merges into
                    // the item already built instead of discarding it.
                    global::Petito_Share.ClientServerPacket.ShareFormat.RewardItem existing = obj.RewardItem;
                    // StartSubItem reads the length prefix of the nested message and limits the
                    // reader to those bytes. The nested Read therefore stops at the end of the
                    // reward item, not at the end of the outer message.
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    // The nested message goes to the RewardItem overload of Read, which the
                    // compiler picks by the type of existing.
                    global::Petito_Share.ClientServerPacket.ShareFormat.RewardItem rewardItem = Read(existing, reader);
                    // The token from StartSubItem must be handed back here before the next outer
                    // header is read. This step closes the nested scope and restores the outer
                    // limit.
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    // Only a non-null result replaces the property, which guards against a null
                    // coming back from the nested read.
                    if (rewardItem != null) obj.RewardItem = rewardItem;
                    continue;
                }
                
                case 6:
                if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.UserAchievementAcquireRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                {
                    int intValue; intValue = reader.ReadInt32();
                    // LanguageNumber is stored as a plain int, and the reader gives its values no
                    // further meaning.
                    obj.LanguageNumber = intValue;
                    continue;
                }
                
                default:
                {
                    if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.UserAchievementAcquireRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Unknown field numbers are skipped according to their wire type instead of
                    // causing a failure. A message with extra fields therefore still reads, and
                    // only the known fields are kept.
                    reader.SkipField();
                    break;
                }
            }
        }
        // Empty input never enters the loop, so this line is what makes the method return a fresh
        // object instead of null.
        if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.UserAchievementAcquireRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// Writes each non-default property as a tagged field, in ascending field number. A field equal
    /// to its default, or a null reference, is left out, and Read then leaves that property as the
    /// new object holds it.
    /// </summary>
    private static void Write(global::Petito_Share.ClientServerPacket.ToServer.UserAchievementGroupAcquireRequest obj, global::ProtoBuf.ProtoWriter writer)
    {
        // Only the exact type is accepted. An instance of a derived class throws, because this
        // method knows only the base fields. A null obj also fails here, with a
        // NullReferenceException from GetType, so callers must pass an instance.
        if (((object)obj).GetType() != typeof(global::Petito_Share.ClientServerPacket.ToServer.UserAchievementGroupAcquireRequest)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ToServer.UserAchievementGroupAcquireRequest), ((object)obj).GetType());
        {
            long userKey = obj.UserKey;
            // A UserKey of 0 writes nothing at all, so on the wire it cannot be told apart from an
            // absent key.
            if (userKey != default(long))
            {
                // The header is the field number shifted left by three, combined with the wire
                // type. Field 1 as a varint gives the single byte 0x08.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt64(userKey, writer);
            }
        }
        {
            string userUuid = obj.UserUUID;
            // Only null is skipped. An empty UserUUID is still written as 0x12 0x00 (field 2,
            // length-delimited, length zero), and Read restores it as "" rather than null.
            if (userUuid != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(userUuid, writer);
            }
        }
        {
            int serverKey = obj.ServerKey;
            if (serverKey != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                // A negative ServerKey is written as a ten-byte varint, while small positive
                // values take one or two bytes after the 0x18 header.
                global::ProtoBuf.ProtoWriter.WriteInt32(serverKey, writer);
            }
        }
        {
            int achievementGroupId = obj.AchievementGroupId;
            if (achievementGroupId != default(int))
            {
                // Field 4 carries the group id under header 0x20, the same header the
                // single-achievement request uses for AchievementId.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(achievementGroupId, writer);
            }
        }
        {
            global::Petito_Share.ClientServerPacket.ShareFormat.RewardItem rewardItem = obj.RewardItem;
            // A null RewardItem writes no field 5, and on read the property then keeps whatever
            // the new instance starts with.
            if (rewardItem != null) {
                // Header 0x2A marks field 5 as length-delimited, which is how the nested reward
                // message is framed.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
                // StartSubItem opens a length-prefixed scope for the nested message, and the token
                // must be passed to EndSubItem after the inner Write. This pairing is what lets
                // the outer message carry the inner one as a single field.
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(rewardItem, writer);
                // This call goes to the RewardItem overload of Write, which the compiler picks by
                // the argument type.
                Write(rewardItem, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        {
            int languageNumber = obj.LanguageNumber;
            if (languageNumber != default(int))
            {
                // Field 6 as a varint gives header 0x30, and a LanguageNumber of 0 is omitted.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(languageNumber, writer);
            }
        }
    }

    /// <summary>
    /// Mirrors the group Write above. The field numbers 1 to 6 and their wire types must stay in
    /// step with it, or values land in the wrong properties or are skipped.
    /// </summary>
    private static global::Petito_Share.ClientServerPacket.ToServer.UserAchievementGroupAcquireRequest Read(global::Petito_Share.ClientServerPacket.ToServer.UserAchievementGroupAcquireRequest obj, global::ProtoBuf.ProtoReader reader)
    {

        int fieldNumber;
        // The loop ends when the reader reports field 0, which happens at the end of the stream or
        // at the limit set by an enclosing StartSubItem.
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            long longValue;
            switch (fieldNumber)
            {
                
                case 1:
                // The object is created lazily on the first recognised or unknown field and
                // registered with NoteObject, exactly as in the single-achievement reader.
                if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.UserAchievementGroupAcquireRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                {
                    longValue = reader.ReadInt64();
                    obj.UserKey = longValue;
                    continue;
                }
                
                case 2:
                if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.UserAchievementGroupAcquireRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                {
                    string stringValue; stringValue = reader.ReadString(); if (stringValue != null) obj.UserUUID = stringValue;
                    continue;
                }
                
                case 3:
                if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.UserAchievementGroupAcquireRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                {
                    int intValue; intValue = reader.ReadInt32();
                    obj.ServerKey = intValue;
                    continue;
                }
                
                case 4:
                if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.UserAchievementGroupAcquireRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                {
                    int intValue; intValue = reader.ReadInt32();
                    // A repeated field 4 overwrites the earlier value, so only the last group id
                    // in the input is kept.
                    obj.AchievementGroupId = intValue;
                    continue;
                }
                
                case 5:
                if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.UserAchievementGroupAcquireRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                {
                    // Existing reward data is passed down so that a second field 5 merges into it
                    // rather than starting a new item.
                    global::Petito_Share.ClientServerPacket.ShareFormat.RewardItem existing = obj.RewardItem;
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    global::Petito_Share.ClientServerPacket.ShareFormat.RewardItem rewardItem = Read(existing, reader);
                    // EndSubItem must run before the next outer field header is read, or the
                    // reader would still be limited to the nested message's bytes.
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    if (rewardItem != null) obj.RewardItem = rewardItem;
                    continue;
                }
                
                case 6:
                if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.UserAchievementGroupAcquireRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                {
                    int intValue; intValue = reader.ReadInt32();
                    obj.LanguageNumber = intValue;
                    continue;
                }
                
                default:
                {
                    if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.UserAchievementGroupAcquireRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Skipping unknown fields lets a newer sender add fields without breaking this
                    // reader.
                    reader.SkipField();
                    break;
                }
            }
        }
        // Input with no fields yields a new, empty request rather than null.
        if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.UserAchievementGroupAcquireRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// Writes the six request fields in order 1 to 6, each only when it is nonzero or non-null. A
    /// purchase with Star and UseStar both at 0 therefore sends just the identity fields and
    /// OpenSubId.
    /// </summary>
    private static void Write(global::Petito_Share.ClientServerPacket.ToServer.BuySubStoryRequest obj, global::ProtoBuf.ProtoWriter writer)
    {
        // Rejects derived types and null in the same way as the other writers.
        if (((object)obj).GetType() != typeof(global::Petito_Share.ClientServerPacket.ToServer.BuySubStoryRequest)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ToServer.BuySubStoryRequest), ((object)obj).GetType());
        {
            long userKey = obj.UserKey;
            if (userKey != default(long))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt64(userKey, writer);
            }
        }
        {
            string userUuid = obj.UserUUID;
            if (userUuid != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(userUuid, writer);
            }
        }
        {
            int serverKey = obj.ServerKey;
            if (serverKey != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(serverKey, writer);
            }
        }
        {
            // OpenSubId goes as field 4 under header 0x20, and 0 is treated as absent.
            int openSubId = obj.OpenSubId;
            if (openSubId != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(openSubId, writer);
            }
        }
        {
            // Star and UseStar are independent plain ints. Nothing here checks that one is related
            // to the other or that either is non-negative.
            int star = obj.Star;
            if (star != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
                // Star goes under header 0x28. A value such as 150 takes two bytes after it: 0x96
                // then 0x01.
                global::ProtoBuf.ProtoWriter.WriteInt32(star, writer);
            }
        }
        {
            int useStar = obj.UseStar;
            if (useStar != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
                // UseStar goes under header 0x30. A negative value takes ten bytes, like any
                // negative int32 varint.
                global::ProtoBuf.ProtoWriter.WriteInt32(useStar, writer);
            }
        }
    }

    /// <summary>
    /// Reads the six BuySubStoryRequest fields back into obj, creating it on first use. Absent
    /// fields leave the matching properties as they were.
    /// </summary>
    private static global::Petito_Share.ClientServerPacket.ToServer.BuySubStoryRequest Read(global::Petito_Share.ClientServerPacket.ToServer.BuySubStoryRequest obj, global::ProtoBuf.ProtoReader reader)
    {

        int fieldNumber;
        // Each header read yields one field number, and the switch routes it to its property or to
        // SkipField.
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            long longValue;
            switch (fieldNumber)
            {
                
                case 1:
                if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.BuySubStoryRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                {
                    longValue = reader.ReadInt64();
                    obj.UserKey = longValue;
                    continue;
                }
                
                case 2:
                if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.BuySubStoryRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                {
                    string stringValue; stringValue = reader.ReadString(); if (stringValue != null) obj.UserUUID = stringValue;
                    continue;
                }
                
                case 3:
                if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.BuySubStoryRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                {
                    int intValue; intValue = reader.ReadInt32();
                    obj.ServerKey = intValue;
                    continue;
                }
                
                case 4:
                if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.BuySubStoryRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                {
                    int intValue; intValue = reader.ReadInt32();
                    // The value read is stored unchanged, so whether an id of 0 is valid is
                    // decided after reading, not here.
                    obj.OpenSubId = intValue;
                    continue;
                }
                
                case 5:
                if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.BuySubStoryRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                {
                    int intValue; intValue = reader.ReadInt32();
                    // Star and UseStar accept any 32-bit value, including negatives, with no check
                    // against each other.
                    obj.Star = intValue;
                    continue;
                }
                
                case 6:
                if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.BuySubStoryRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                {
                    int intValue; intValue = reader.ReadInt32();
                    obj.UseStar = intValue;
                    continue;
                }
                
                default:
                {
                    if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.BuySubStoryRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // A field with a number above 6 is skipped by wire type, so its bytes are
                    // consumed without touching obj.
                    reader.SkipField();
                    break;
                }
            }
        }
        // When the message is empty, this still creates and registers a request, so callers always
        // receive an object.
        if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.BuySubStoryRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// Writes the three identity fields, then the device type, Adid and LanguageNumber. Each is
    /// written only when it is not its default.
    /// </summary>
    private static void Write(global::Petito_Share.ClientServerPacket.ToServer.UserDeviceMiscRegeditRequest obj, global::ProtoBuf.ProtoWriter writer)
    {
        // Only an exact UserDeviceMiscRegeditRequest is written, and a subclass instance throws.
        if (((object)obj).GetType() != typeof(global::Petito_Share.ClientServerPacket.ToServer.UserDeviceMiscRegeditRequest)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ToServer.UserDeviceMiscRegeditRequest), ((object)obj).GetType());
        {
            long userKey = obj.UserKey;
            if (userKey != default(long))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt64(userKey, writer);
            }
        }
        {
            string userUuid = obj.UserUUID;
            if (userUuid != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(userUuid, writer);
            }
        }
        {
            int serverKey = obj.ServerKey;
            if (serverKey != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(serverKey, writer);
            }
        }
        {
            global::Petito_Share.Petito_Enum.DeviceTypes deviceType = obj.DeviceType;
            // The enum member whose value is 0 counts as default and is left out. Reading a
            // message without field 4 therefore leaves DeviceType as the new object holds it.
            if (deviceType != default(global::Petito_Share.Petito_Enum.DeviceTypes))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
                // The enum is sent as its underlying int. For example, a member with value 2
                // becomes 0x20 0x02.
                global::ProtoBuf.ProtoWriter.WriteInt32((int)deviceType, writer);
            }
        }
        {
            string adid = obj.Adid;
            // Adid is skipped only when null. An empty Adid is written with length zero and read
            // back as "".
            if (adid != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(adid, writer);
            }
        }
        {
            int languageNumber = obj.LanguageNumber;
            if (languageNumber != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(languageNumber, writer);
            }
        }
    }

    /// <summary>
    /// Reads the device-registration fields. Field 4 is turned back into DeviceTypes by a plain
    /// cast from the int read.
    /// </summary>
    private static global::Petito_Share.ClientServerPacket.ToServer.UserDeviceMiscRegeditRequest Read(global::Petito_Share.ClientServerPacket.ToServer.UserDeviceMiscRegeditRequest obj, global::ProtoBuf.ProtoReader reader)
    {

        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            long longValue;
            switch (fieldNumber)
            {
                
                case 1:
                if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.UserDeviceMiscRegeditRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                {
                    longValue = reader.ReadInt64();
                    obj.UserKey = longValue;
                    continue;
                }
                
                case 2:
                if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.UserDeviceMiscRegeditRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                {
                    string stringValue; stringValue = reader.ReadString(); if (stringValue != null) obj.UserUUID = stringValue;
                    continue;
                }
                
                case 3:
                if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.UserDeviceMiscRegeditRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                {
                    int intValue; intValue = reader.ReadInt32();
                    obj.ServerKey = intValue;
                    continue;
                }
                
                case 4:
                if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.UserDeviceMiscRegeditRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                {
                    // The cast does not check that the number names a defined member. Any int
                    // read, such as 99, is stored in DeviceType as it is.
                    global::Petito_Share.Petito_Enum.DeviceTypes deviceType; deviceType = (global::Petito_Share.Petito_Enum.DeviceTypes)reader.ReadInt32();
                    obj.DeviceType = deviceType;
                    continue;
                }
                
                case 5:
                if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.UserDeviceMiscRegeditRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                {
                    // Adid is assigned only when the string read is non-null.
                    string stringValue; stringValue = reader.ReadString(); if (stringValue != null) obj.Adid = stringValue;
                    continue;
                }
                
                case 6:
                if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.UserDeviceMiscRegeditRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                {
                    int intValue; intValue = reader.ReadInt32();
                    // The last LanguageNumber seen in the input wins if field 6 appears more than
                    // once.
                    obj.LanguageNumber = intValue;
                    continue;
                }
                
                default:
                {
                    if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.UserDeviceMiscRegeditRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Unknown fields are consumed by wire type so that later known fields are
                    // still read correctly.
                    reader.SkipField();
                    break;
                }
            }
        }
        if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.UserDeviceMiscRegeditRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// Shares fields 1 to 4 with the misc registration message, then carries PushToken as field 5
    /// and IsIgnorePush as field 6 instead of Adid and a language number.
    /// </summary>
    private static void Write(global::Petito_Share.ClientServerPacket.ToServer.UserDevicePushRegeditRequest obj, global::ProtoBuf.ProtoWriter writer)
    {
        // Rejects subclasses and null, like the other writers.
        if (((object)obj).GetType() != typeof(global::Petito_Share.ClientServerPacket.ToServer.UserDevicePushRegeditRequest)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ToServer.UserDevicePushRegeditRequest), ((object)obj).GetType());
        {
            long userKey = obj.UserKey;
            if (userKey != default(long))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt64(userKey, writer);
            }
        }
        {
            string userUuid = obj.UserUUID;
            if (userUuid != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(userUuid, writer);
            }
        }
        {
            int serverKey = obj.ServerKey;
            if (serverKey != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(serverKey, writer);
            }
        }
        {
            global::Petito_Share.Petito_Enum.DeviceTypes deviceType = obj.DeviceType;
            // A DeviceTypes value of 0 is omitted, as in the misc registration writer.
            if (deviceType != default(global::Petito_Share.Petito_Enum.DeviceTypes))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32((int)deviceType, writer);
            }
        }
        {
            string pushToken = obj.PushToken;
            // A null PushToken writes nothing, while an empty token is sent as a zero-length
            // string.
            if (pushToken != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(pushToken, writer);
            }
        }
        {
            bool isIgnorePush = obj.IsIgnorePush;
            // False is the default and is never written, so only true appears on the wire.
            if (isIgnorePush != default(bool))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
                // True is encoded as the varint 1, giving the bytes 0x30 0x01.
                global::ProtoBuf.ProtoWriter.WriteBoolean(isIgnorePush, writer);
            }
        }
    }

    /// <summary>
    /// Reads the push registration fields. Field 5 is read as a string and field 6 as a boolean, so
    /// the wire types must match what the writer above emits.
    /// </summary>
    private static global::Petito_Share.ClientServerPacket.ToServer.UserDevicePushRegeditRequest Read(global::Petito_Share.ClientServerPacket.ToServer.UserDevicePushRegeditRequest obj, global::ProtoBuf.ProtoReader reader)
    {

        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            long longValue;
            switch (fieldNumber)
            {
                
                case 1:
                if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.UserDevicePushRegeditRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                {
                    longValue = reader.ReadInt64();
                    obj.UserKey = longValue;
                    continue;
                }
                
                case 2:
                if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.UserDevicePushRegeditRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                {
                    string stringValue; stringValue = reader.ReadString(); if (stringValue != null) obj.UserUUID = stringValue;
                    continue;
                }
                
                case 3:
                if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.UserDevicePushRegeditRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                {
                    int intValue; intValue = reader.ReadInt32();
                    obj.ServerKey = intValue;
                    continue;
                }
                
                case 4:
                if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.UserDevicePushRegeditRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                {
                    // The device type is cast from the int read with no range check, as in the
                    // misc registration reader.
                    global::Petito_Share.Petito_Enum.DeviceTypes deviceType; deviceType = (global::Petito_Share.Petito_Enum.DeviceTypes)reader.ReadInt32();
                    obj.DeviceType = deviceType;
                    continue;
                }
                
                case 5:
                if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.UserDevicePushRegeditRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                {
                    // PushToken changes only when the string read is non-null.
                    string stringValue; stringValue = reader.ReadString(); if (stringValue != null) obj.PushToken = stringValue;
                    continue;
                }
                
                case 6:
                if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.UserDevicePushRegeditRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                {
                    // The boolean comes from a varint: 0 reads as false, and per the protobuf
                    // convention any nonzero value reads as true.
                    bool boolValue; boolValue = reader.ReadBoolean();
                    obj.IsIgnorePush = boolValue;
                    continue;
                }
                
                default:
                {
                    if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.UserDevicePushRegeditRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // An unknown field is skipped by wire type, and obj is still created before
                    // the skip, so even a message of only unknown fields returns an object.
                    reader.SkipField();
                    break;
                }
            }
        }
        if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.UserDevicePushRegeditRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// Writes only the three identity fields shared by every request in this group. A request with
    /// all three at their defaults produces an empty message.
    /// </summary>
    private static void Write(global::Petito_Share.ClientServerPacket.ToServer.UserDevicePushRequest obj, global::ProtoBuf.ProtoWriter writer)
    {
        // Only the exact UserDevicePushRequest type is accepted here.
        if (((object)obj).GetType() != typeof(global::Petito_Share.ClientServerPacket.ToServer.UserDevicePushRequest)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ToServer.UserDevicePushRequest), ((object)obj).GetType());
        {
            long userKey = obj.UserKey;
            if (userKey != default(long))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt64(userKey, writer);
            }
        }
        {
            string userUuid = obj.UserUUID;
            if (userUuid != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(userUuid, writer);
            }
        }
        {
            int serverKey = obj.ServerKey;
            if (serverKey != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(serverKey, writer);
            }
        }
    }

    /// <summary>
    /// Reads back just the three identity fields, and every other field number is skipped.
    /// </summary>
    private static global::Petito_Share.ClientServerPacket.ToServer.UserDevicePushRequest Read(global::Petito_Share.ClientServerPacket.ToServer.UserDevicePushRequest obj, global::ProtoBuf.ProtoReader reader)
    {

        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                
                case 1:
                if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.UserDevicePushRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                {
                    // The 64-bit varint is read and assigned with no range check.
                    long longValue; longValue = reader.ReadInt64();
                    obj.UserKey = longValue;
                    continue;
                }
                
                case 2:
                if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.UserDevicePushRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                {
                    // UserUUID is assigned only when the string read is non-null.
                    string stringValue; stringValue = reader.ReadString(); if (stringValue != null) obj.UserUUID = stringValue;
                    continue;
                }
                
                case 3:
                if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.UserDevicePushRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                {
                    int intValue; intValue = reader.ReadInt32();
                    obj.ServerKey = intValue;
                    continue;
                }
                
                default:
                {
                    if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.UserDevicePushRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    // Any field beyond 3, including fields that the push registration message
                    // carries, is skipped here.
                    reader.SkipField();
                    break;
                }
            }
        }
        // An empty message still produces a registered instance, so the method never returns null.
        if (obj == null) { obj = new global::Petito_Share.ClientServerPacket.ToServer.UserDevicePushRequest(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    #endregion
}
