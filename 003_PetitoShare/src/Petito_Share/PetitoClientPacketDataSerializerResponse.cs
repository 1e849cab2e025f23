/*
 * Converts server-to-client response messages and the shared records inside them to and from
 * protobuf-net's binary wire format. There is one static Write and one static Read overload per
 * type, chosen by parameter type. Each Write first rejects subclasses, then emits only fields
 * whose value is not zero, so on the wire a default value and a missing field look the same. Each
 * Read loops over field headers until the message ends, creates its target object only when
 * needed, registers it with the reader, and skips field numbers it does not know. Stage scores
 * travel as repeated key/value sub-messages that Read merges into a dictionary.
 */
#pragma warning disable CS0108
#pragma warning disable CS1591

    public sealed partial class PetitoClientPacketDataSerializerResponse : global::ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Decodes a LinkBenderRegistResponse. It merges into value when the caller passes an
        /// existing instance and builds a new one otherwise. Field 1 is the only known field. Any
        /// other field number is skipped, so extra fields in the payload do not stop decoding.
        /// </summary>
        private static global::Petito_Share.ClientServerPacket.ToClient.LinkBenderRegistResponse Read(global::Petito_Share.ClientServerPacket.ToClient.LinkBenderRegistResponse value, global::ProtoBuf.ProtoReader source)
        {
            int num;
            // ReadFieldHeader returns the next field number, or zero when the current message has
            // no more data, and that zero ends the loop.
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            // The instance is created only when the first field arrives.
                            // NoteObject registers it with the reader's object tracking before any
                            // property is assigned.
                            if ((object)value == null)
                            {
                                value = new global::Petito_Share.ClientServerPacket.ToClient.LinkBenderRegistResponse();
                                global::ProtoBuf.ProtoReader.NoteObject(value, source);
                            }
                            // If field 1 appears more than once, each occurrence overwrites the
                            // last, so the final one wins.
                            int x = source.ReadInt32();
                            value.ResultNumber = x;
                        }
                        break;
                    default:
                        {
                            if ((object)value == null)
                            {
                                value = new global::Petito_Share.ClientServerPacket.ToClient.LinkBenderRegistResponse();
                                global::ProtoBuf.ProtoReader.NoteObject(value, source);
                            }
                            // For an unknown field the instance is still created. Then the field's
                            // payload is consumed according to its wire type, so the next header
                            // read lines up.
                            source.SkipField();
                        }
                        break;
                }
            }
            // An empty payload never enters the loop, so this fallback guarantees a non-null
            // result. ResultNumber then keeps its constructed value, which is also how a zero
            // ResultNumber arrives, because Write omits zero.
            if ((object)value == null)
            {
                value = new global::Petito_Share.ClientServerPacket.ToClient.LinkBenderRegistResponse();
                global::ProtoBuf.ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        /// <summary>
        /// Encodes AccountDeleteResponse as at most one field. Example: ResultNumber 3 becomes the
        /// header byte 0x08 (field 1, varint) followed by 0x03, two bytes in all. ResultNumber 0
        /// writes nothing.
        /// </summary>
        private static void Write(global::Petito_Share.ClientServerPacket.ToClient.AccountDeleteResponse value, global::ProtoBuf.ProtoWriter dest)
        {
            // This is an exact-type check. A subclass could carry members this method cannot
            // encode, so ThrowUnexpectedSubtype raises an exception instead of writing a partial
            // message. value must be non-null, because GetType is called on it.
            if ((object)value.GetType() != typeof(global::Petito_Share.ClientServerPacket.ToClient.AccountDeleteResponse))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ToClient.AccountDeleteResponse), value.GetType());
            }
            int num = value.ResultNumber;
            // Zero is skipped because the reader's default already gives zero. Negative values are
            // still written, and under the standard int32 varint encoding each one takes ten
            // bytes.
            if (num != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
            }
        }
        /// <summary>
        /// Mirrors the Write above. Field 1 fills ResultNumber, every other field is skipped, and
        /// an empty payload still yields a freshly constructed instance.
        /// </summary>
        private static global::Petito_Share.ClientServerPacket.ToClient.AccountDeleteResponse Read(global::Petito_Share.ClientServerPacket.ToClient.AccountDeleteResponse value, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            if ((object)value == null)
                            {
                                value = new global::Petito_Share.ClientServerPacket.ToClient.AccountDeleteResponse();
                                global::ProtoBuf.ProtoReader.NoteObject(value, source);
                            }
                            int x = source.ReadInt32();
                            value.ResultNumber = x;
                        }
                        break;
                    default:
                        {
                            if ((object)value == null)
                            {
                                value = new global::Petito_Share.ClientServerPacket.ToClient.AccountDeleteResponse();
                                global::ProtoBuf.ProtoReader.NoteObject(value, source);
                            }
                            source.SkipField();
                        }
                        break;
                }
            }
            if ((object)value == null)
            {
                value = new global::Petito_Share.ClientServerPacket.ToClient.AccountDeleteResponse();
                global::ProtoBuf.ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        /// <summary>
        /// Uses the same single-field layout as AccountDeleteResponse. The two messages produce
        /// identical bytes for equal ResultNumber values, so only the type the caller asks for
        /// tells them apart when reading.
        /// </summary>
        private static void Write(global::Petito_Share.ClientServerPacket.ToClient.UseriOSReStorePurchasedReqsponse value, global::ProtoBuf.ProtoWriter dest)
        {
            if ((object)value.GetType() != typeof(global::Petito_Share.ClientServerPacket.ToClient.UseriOSReStorePurchasedReqsponse))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ToClient.UseriOSReStorePurchasedReqsponse), value.GetType());
            }
            int num = value.ResultNumber;
            if (num != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
            }
        }
        /// <summary>
        /// Returns value when one is supplied, updated in place. This lets a caller merge this
        /// message onto an existing response. Otherwise it creates a new one on the first field or
        /// at the end.
        /// </summary>
        private static global::Petito_Share.ClientServerPacket.ToClient.UseriOSReStorePurchasedReqsponse Read(global::Petito_Share.ClientServerPacket.ToClient.UseriOSReStorePurchasedReqsponse value, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            if ((object)value == null)
                            {
                                value = new global::Petito_Share.ClientServerPacket.ToClient.UseriOSReStorePurchasedReqsponse();
                                global::ProtoBuf.ProtoReader.NoteObject(value, source);
                            }
                            int x = source.ReadInt32();
                            value.ResultNumber = x;
                        }
                        break;
                    default:
                        {
                            if ((object)value == null)
                            {
                                value = new global::Petito_Share.ClientServerPacket.ToClient.UseriOSReStorePurchasedReqsponse();
                                global::ProtoBuf.ProtoReader.NoteObject(value, source);
                            }
                            source.SkipField();
                        }
                        break;
                }
            }
            if ((object)value == null)
            {
                value = new global::Petito_Share.ClientServerPacket.ToClient.UseriOSReStorePurchasedReqsponse();
                global::ProtoBuf.ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        /// <summary>
        /// Writes four int fields in ascending field-number order and omits each one that is zero.
        /// Example: ResultNumber 0, Heart 5, Key 0 and ClearScore 300 give 0x10 0x05 for Heart and
        /// 0x20 0xAC 0x02 for ClearScore, five bytes in total.
        /// </summary>
        private static void Write(global::Petito_Share.ClientServerPacket.ToClient.GameEndReGameResponse value, global::ProtoBuf.ProtoWriter dest)
        {
            if ((object)value.GetType() != typeof(global::Petito_Share.ClientServerPacket.ToClient.GameEndReGameResponse))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ToClient.GameEndReGameResponse), value.GetType());
            }
            int num = value.ResultNumber;
            if (num != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
            }
            // Heart, Key and ClearScore use fields 2, 3 and 4. These numbers must match the cases
            // in the Read below, or values will land in the wrong properties or be skipped.
            int num2 = value.Heart;
            if (num2 != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(num2, dest);
            }
            int num3 = value.Key;
            if (num3 != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(num3, dest);
            }
            int num4 = value.ClearScore;
            if (num4 != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(num4, dest);
            }
        }
        /// <summary>
        /// Each case assigns one property. Fields may arrive in any order. A field that is absent
        /// leaves its property at the value it already had, which is the constructed default for a
        /// new object.
        /// </summary>
        private static global::Petito_Share.ClientServerPacket.ToClient.GameEndReGameResponse Read(global::Petito_Share.ClientServerPacket.ToClient.GameEndReGameResponse value, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            if ((object)value == null)
                            {
                                value = new global::Petito_Share.ClientServerPacket.ToClient.GameEndReGameResponse();
                                global::ProtoBuf.ProtoReader.NoteObject(value, source);
                            }
                            int x = source.ReadInt32();
                            value.ResultNumber = x;
                            // Reading field 1 does not reset the other properties, so a message
                            // carrying only ResultNumber merged onto an existing instance keeps
                            // its earlier Heart, Key and ClearScore.
                            break;
                        }
                    case 2:
                        {
                            if ((object)value == null)
                            {
                                value = new global::Petito_Share.ClientServerPacket.ToClient.GameEndReGameResponse();
                                global::ProtoBuf.ProtoReader.NoteObject(value, source);
                            }
                            int x2 = source.ReadInt32();
                            value.Heart = x2;
                            break;
                        }
                    case 3:
                        {
                            if ((object)value == null)
                            {
                                value = new global::Petito_Share.ClientServerPacket.ToClient.GameEndReGameResponse();
                                global::ProtoBuf.ProtoReader.NoteObject(value, source);
                            }
                            int x3 = source.ReadInt32();
                            value.Key = x3;
                            break;
                        }
                    case 4:
                        {
                            if ((object)value == null)
                            {
                                value = new global::Petito_Share.ClientServerPacket.ToClient.GameEndReGameResponse();
                                global::ProtoBuf.ProtoReader.NoteObject(value, source);
                            }
                            int x4 = source.ReadInt32();
                            value.ClearScore = x4;
                        }
                        break;
                    default:
                        {
                            if ((object)value == null)
                            {
                                value = new global::Petito_Share.ClientServerPacket.ToClient.GameEndReGameResponse();
                                global::ProtoBuf.ProtoReader.NoteObject(value, source);
                            }
                            source.SkipField();
                        }
                        break;
                }
            }
            if ((object)value == null)
            {
                value = new global::Petito_Share.ClientServerPacket.ToClient.GameEndReGameResponse();
                global::ProtoBuf.ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        /// <summary>
        /// Writes ResultNumber, then each UserStageList entry as its own repeated field 2. Each
        /// entry is a length-delimited sub-message with the key as field 1 and the value as field
        /// 2. A null dictionary and an empty one both write nothing, so the reader cannot tell them
        /// apart.
        /// </summary>
        private static void Write(global::Petito_Share.ClientServerPacket.ToClient.UserStageScoreResponse value, global::ProtoBuf.ProtoWriter dest)
        {
            if ((object)value.GetType() != typeof(global::Petito_Share.ClientServerPacket.ToClient.UserStageScoreResponse))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ToClient.UserStageScoreResponse), value.GetType());
            }
            int num = value.ResultNumber;
            if (num != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
            }
            global::System.Collections.Generic.Dictionary<int, int> userStageList = value.UserStageList;
            if (userStageList != null)
            {
                // Entries are written in the dictionary's enumeration order, which is not sorted.
                // The reader rebuilds the dictionary by key, so the order of entries on the wire
                // has no effect.
                using (global::System.Collections.Generic.Dictionary<int, int>.Enumerator enumerator = userStageList.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        global::System.Collections.Generic.KeyValuePair<int, int> current = enumerator.Current;
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                        // StartSubItem with a null object opens a length-prefixed block without
                        // reference tracking. The returned token must be handed to EndSubItem
                        // after the entry's fields, so that the block is closed and its length is
                        // recorded.
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, dest);
                        int key = current.Key;
                        // A zero key or zero value is omitted inside the entry, and the reader
                        // defaults both to zero, so such pairs still round-trip. Example: the
                        // entry {3: 1200} becomes 0x12 0x05 0x08 0x03 0x10 0xB0 0x09, which is
                        // header, length, key field and value field.
                        if (key != 0)
                        {
                            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                            global::ProtoBuf.ProtoWriter.WriteInt32(key, dest);
                        }
                        int value2 = current.Value;
                        if (value2 != 0)
                        {
                            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                            global::ProtoBuf.ProtoWriter.WriteInt32(value2, dest);
                        }
                        global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                    }
                }
            }
        }
        /// <summary>
        /// Decodes a UserStageScoreResponse. The outer loop handles ResultNumber and the start of
        /// each run of stage entries. The nested loop decodes the key and value inside one entry.
        /// </summary>
        private static global::Petito_Share.ClientServerPacket.ToClient.UserStageScoreResponse Read(global::Petito_Share.ClientServerPacket.ToClient.UserStageScoreResponse value, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            if ((object)value == null)
                            {
                                value = new global::Petito_Share.ClientServerPacket.ToClient.UserStageScoreResponse();
                                global::ProtoBuf.ProtoReader.NoteObject(value, source);
                            }
                            int x = source.ReadInt32();
                            value.ResultNumber = x;
                        }
                        break;
                    // The outer ReadFieldHeader has already consumed the header of the first entry
                    // in this run, so the do/while below starts straight at that entry's body.
                    case 2:
                        {
                            if ((object)value == null)
                            {
                                value = new global::Petito_Share.ClientServerPacket.ToClient.UserStageScoreResponse();
                                global::ProtoBuf.ProtoReader.NoteObject(value, source);
                            }
                            // Starts from the instance's current dictionary, so entries from
                            // earlier runs in this message, or from a merged instance, add up
                            // rather than being replaced. A new dictionary is created only when
                            // none exists yet.
                            global::System.Collections.Generic.Dictionary<int, int> userStageList = value.UserStageList;
                            if (userStageList == null)
                            {
                                userStageList = new global::System.Collections.Generic.Dictionary<int, int>();
                            }
                            // The do/while reads one entry, then calls TryReadFieldHeader(2). That
                            // call consumes the next header only if it is field 2 again, so a run
                            // of consecutive entries is read here. Any other header is left for
                            // the outer loop, and a later field 2 comes back through this case
                            // into the same dictionary.
                            do
                            {
                                // Key and value are reset to zero for every entry. A field missing
                                // from an entry therefore reads as zero instead of carrying over
                                // from the previous entry.
                                int num2 = default(int);
                                int num3 = default(int);
                                // StartSubItem limits the inner loop to this entry's length.
                                // ReadFieldHeader then returns zero at the end of the entry rather
                                // than at the end of the outer message.
                                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
                                int num4;
                                while ((num4 = source.ReadFieldHeader()) > 0)
                                {
                                    switch (num4)
                                    {
                                        case 1:
                                            {
                                                num2 = source.ReadInt32();
                                                break;
                                            }
                                        case 2:
                                            {
                                                num3 = source.ReadInt32();
                                                break;
                                            }
                                        // An unknown field inside an entry is skipped, and the key
                                        // and value gathered so far stay intact.
                                        default:
                                            {
                                                source.SkipField();
                                                break;
                                            }
                                    }
                                }
                                // EndSubItem checks that the entry's bytes were fully consumed and
                                // restores the outer message as the reader's current scope. Only
                                // after that can the next header be read.
                                global::ProtoBuf.ProtoReader.EndSubItem(token, source);
                                // Assigning through the indexer means a repeated key keeps the
                                // last value instead of throwing, as Add would. Example: the
                                // entries (5, 100) then (5, 250) leave stage 5 mapped to 250.
                                userStageList[num2] = num3;
                            }
                            while (source.TryReadFieldHeader(2));
                            if (userStageList != null)
                            {
                                // Attaches the dictionary to the instance. This is the same object
                                // when one already existed, and the newly created one otherwise.
                                value.UserStageList = userStageList;
                            }
                        }
                        break;
                    default:
                        {
                            if ((object)value == null)
                            {
                                value = new global::Petito_Share.ClientServerPacket.ToClient.UserStageScoreResponse();
                                global::ProtoBuf.ProtoReader.NoteObject(value, source);
                            }
                            source.SkipField();
                        }
                        break;
                }
            }
            if ((object)value == null)
            {
                value = new global::Petito_Share.ClientServerPacket.ToClient.UserStageScoreResponse();
                global::ProtoBuf.ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        /// <summary>
        /// Writes an AcccountLinkBenderType as field 1 holding its integer value. Unlike the
        /// message fields above, zero is not skipped here, so the field is always present.
        /// </summary>
        private static void Write(global::Petito_Share.Petito_Enum.AcccountLinkBenderType value, global::ProtoBuf.ProtoWriter dest)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32((int)value, dest);
        }
        /// <summary>
        /// Reads only the varint payload and ignores value, so the caller must already have
        /// consumed the field header. Any integer is accepted, including one with no named enum
        /// member.
        /// </summary>
        private static global::Petito_Share.Petito_Enum.AcccountLinkBenderType Read(global::Petito_Share.Petito_Enum.AcccountLinkBenderType value, global::ProtoBuf.ProtoReader source)
        {
            return (global::Petito_Share.Petito_Enum.AcccountLinkBenderType)source.ReadInt32();
        }
        /// <summary>
        /// ConsumableItem carries an enum type in field 1 and a count in field 2. The enum is cast
        /// to its int value for the wire, and each field is skipped when it is zero.
        /// </summary>
        private static void Write(global::Petito_Share.ClientServerPacket.ShareFormat.ConsumableItem value, global::ProtoBuf.ProtoWriter dest)
        {
            if ((object)value.GetType() != typeof(global::Petito_Share.ClientServerPacket.ShareFormat.ConsumableItem))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ShareFormat.ConsumableItem), value.GetType());
            }
            global::Petito_Share.Petito_Enum.ConsumableItemTypes consumableItemType = value.ConsumableItemType;
            // Comparing with 0 tests the enum's underlying value. Whichever member equals zero is
            // never written and reads back as the constructed default.
            if (consumableItemType != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32((int)consumableItemType, dest);
            }
            int num = value.Count;
            if (num != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
            }
        }
        /// <summary>
        /// Follows the same pattern of lazy creation and skipping unknown fields as the response
        /// readers. A payload with neither field yields a freshly constructed item.
        /// </summary>
        private static global::Petito_Share.ClientServerPacket.ShareFormat.ConsumableItem Read(global::Petito_Share.ClientServerPacket.ShareFormat.ConsumableItem value, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            if ((object)value == null)
                            {
                                value = new global::Petito_Share.ClientServerPacket.ShareFormat.ConsumableItem();
                                global::ProtoBuf.ProtoReader.NoteObject(value, source);
                            }
                            // The cast does no validation, so an item type number with no named
                            // member reaches ConsumableItemType unchanged.
                            global::Petito_Share.Petito_Enum.ConsumableItemTypes consumableItemType = (global::Petito_Share.Petito_Enum.ConsumableItemTypes)source.ReadInt32();
                            value.ConsumableItemType = consumableItemType;
                        }
                        break;
                    case 2:
                        {
                            if ((object)value == null)
                            {
                                value = new global::Petito_Share.ClientServerPacket.ShareFormat.ConsumableItem();
                                global::ProtoBuf.ProtoReader.NoteObject(value, source);
                            }
                            // Count is taken as sent. Negative numbers decode from their ten-byte
                            // form without any range check here.
                            int count = source.ReadInt32();
                            value.Count = count;
                        }
                        break;
                    default:
                        {
                            if ((object)value == null)
                            {
                                value = new global::Petito_Share.ClientServerPacket.ShareFormat.ConsumableItem();
                                global::ProtoBuf.ProtoReader.NoteObject(value, source);
                            }
                            source.SkipField();
                        }
                        break;
                }
            }
            if ((object)value == null)
            {
                value = new global::Petito_Share.ClientServerPacket.ShareFormat.ConsumableItem();
                global::ProtoBuf.ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        /// <summary>
        /// StoryBook has three integer-valued fields and a TimeSpan in field 4. BclHelpers writes
        /// the TimeSpan as a length-delimited sub-message, which is why its header uses
        /// WireType.String rather than Variant.
        /// </summary>
        private static void Write(global::Petito_Share.ClientServerPacket.ShareFormat.StoryBook value, global::ProtoBuf.ProtoWriter dest)
        {
            if ((object)value.GetType() != typeof(global::Petito_Share.ClientServerPacket.ShareFormat.StoryBook))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ShareFormat.StoryBook), value.GetType());
            }
            global::Petito_Share.Petito_Enum.StoryTypes storyType = value.StoryType;
            // StoryType is checked against the enum's zero value. A book whose type is the zero
            // member carries no field 1, and the reader leaves StoryType at its default.
            if (storyType != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32((int)storyType, dest);
            }
            int chapter = value.Chapter;
            if (chapter != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(chapter, dest);
            }
            int openStoryId = value.OpenStoryId;
            if (openStoryId != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(openStoryId, dest);
            }
            global::System.TimeSpan openDelayTime = value.OpenDelayTime;
            // Only a duration of exactly zero is skipped. Negative and very small nonzero
            // durations are written like any other.
            if (!(openDelayTime == global::System.TimeSpan.Zero))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.BclHelpers.WriteTimeSpan(openDelayTime, dest);
            }
        }
        /// <summary>
        /// Fields 1 to 3 are plain varints. Field 4 must be decoded as the TimeSpan sub-message
        /// that the Write above produced.
        /// </summary>
        private static global::Petito_Share.ClientServerPacket.ShareFormat.StoryBook Read(global::Petito_Share.ClientServerPacket.ShareFormat.StoryBook value, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            if ((object)value == null)
                            {
                                value = new global::Petito_Share.ClientServerPacket.ShareFormat.StoryBook();
                                global::ProtoBuf.ProtoReader.NoteObject(value, source);
                            }
                            global::Petito_Share.Petito_Enum.StoryTypes storyType = (global::Petito_Share.Petito_Enum.StoryTypes)source.ReadInt32();
                            value.StoryType = storyType;
                            break;
                        }
                    case 2:
                        {
                            if ((object)value == null)
                            {
                                value = new global::Petito_Share.ClientServerPacket.ShareFormat.StoryBook();
                                global::ProtoBuf.ProtoReader.NoteObject(value, source);
                            }
                            int chapter = source.ReadInt32();
                            value.Chapter = chapter;
                            break;
                        }
                    case 3:
                        {
                            if ((object)value == null)
                            {
                                value = new global::Petito_Share.ClientServerPacket.ShareFormat.StoryBook();
                                global::ProtoBuf.ProtoReader.NoteObject(value, source);
                            }
                            int openStoryId = source.ReadInt32();
                            value.OpenStoryId = openStoryId;
                            break;
                        }
                    case 4:
                        {
                            if ((object)value == null)
                            {
                                value = new global::Petito_Share.ClientServerPacket.ShareFormat.StoryBook();
                                global::ProtoBuf.ProtoReader.NoteObject(value, source);
                            }
                            // ReadTimeSpan consumes the whole sub-message produced by
                            // WriteTimeSpan. Reading field 4 with ReadInt32 instead would misread
                            // the length-delimited payload.
                            global::System.TimeSpan openDelayTime = global::ProtoBuf.BclHelpers.ReadTimeSpan(source);
                            value.OpenDelayTime = openDelayTime;
                        }
                        break;
                    default:
                        {
                            if ((object)value == null)
                            {
                                value = new global::Petito_Share.ClientServerPacket.ShareFormat.StoryBook();
                                global::ProtoBuf.ProtoReader.NoteObject(value, source);
                            }
                            source.SkipField();
                        }
                        break;
                }
            }
            if ((object)value == null)
            {
                value = new global::Petito_Share.ClientServerPacket.ShareFormat.StoryBook();
                global::ProtoBuf.ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        /// <summary>
        /// ShopTimeLimit pairs a Uid in field 1 with PurchasableTime in field 2. It uses the same
        /// zero omission and TimeSpan sub-message encoding as StoryBook.
        /// </summary>
        private static void Write(global::Petito_Share.ClientServerPacket.ShareFormat.ShopTimeLimit value, global::ProtoBuf.ProtoWriter dest)
        {
            if ((object)value.GetType() != typeof(global::Petito_Share.ClientServerPacket.ShareFormat.ShopTimeLimit))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ShareFormat.ShopTimeLimit), value.GetType());
            }
            // A Uid of zero is not written, so on the receiving side it cannot be told apart from
            // a record that never had a Uid.
            int uid = value.Uid;
            if (uid != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(uid, dest);
            }
            global::System.TimeSpan purchasableTime = value.PurchasableTime;
            if (!(purchasableTime == global::System.TimeSpan.Zero))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.BclHelpers.WriteTimeSpan(purchasableTime, dest);
            }
        }
        /// <summary>
        /// Field 2 must be read with ReadTimeSpan to match the sub-message written above. A zero
        /// PurchasableTime never appears on the wire, so it comes back as the constructed default.
        /// </summary>
        private static global::Petito_Share.ClientServerPacket.ShareFormat.ShopTimeLimit Read(global::Petito_Share.ClientServerPacket.ShareFormat.ShopTimeLimit value, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            if ((object)value == null)
                            {
                                value = new global::Petito_Share.ClientServerPacket.ShareFormat.ShopTimeLimit();
                                global::ProtoBuf.ProtoReader.NoteObject(value, source);
                            }
                            int uid = source.ReadInt32();
                            value.Uid = uid;
                            break;
                        }
                    case 2:
                        {
                            if ((object)value == null)
                            {
                                value = new global::Petito_Share.ClientServerPacket.ShareFormat.ShopTimeLimit();
                                global::ProtoBuf.ProtoReader.NoteObject(value, source);
                            }
                            global::System.TimeSpan purchasableTime = global::ProtoBuf.BclHelpers.ReadTimeSpan(source);
                            value.PurchasableTime = purchasableTime;
                        }
                        break;
                    default:
                        {
                            if ((object)value == null)
                            {
                                value = new global::Petito_Share.ClientServerPacket.ShareFormat.ShopTimeLimit();
                                global::ProtoBuf.ProtoReader.NoteObject(value, source);
                            }
                            source.SkipField();
                        }
                        break;
                }
            }
            if ((object)value == null)
            {
                value = new global::Petito_Share.ClientServerPacket.ShareFormat.ShopTimeLimit();
                global::ProtoBuf.ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        /// <summary>
        /// RewardItem writes RewardType, ItemType and ItemCount as fields 1, 2 and 3, and omits
        /// each one that is zero. Example: RewardType with underlying value 2, ItemType 0 and
        /// ItemCount 10 give 0x08 0x02 0x18 0x0A.
        /// </summary>
        private static void Write(global::Petito_Share.ClientServerPacket.ShareFormat.RewardItem value, global::ProtoBuf.ProtoWriter dest)
        {
            if ((object)value.GetType() != typeof(global::Petito_Share.ClientServerPacket.ShareFormat.RewardItem))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ShareFormat.RewardItem), value.GetType());
            }
            global::Petito_Share.Petito_Enum.RewardTypes rewardType = value.RewardType;
            if (rewardType != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32((int)rewardType, dest);
            }
            // ItemType is a plain int rather than an enum, so it is written directly with no cast.
            int itemType = value.ItemType;
            if (itemType != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(itemType, dest);
            }
            int itemCount = value.ItemCount;
            if (itemCount != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(itemCount, dest);
            }
        }
        /// <summary>
        /// Decodes fields 1 to 3 in any order. RewardType is cast from the raw integer without
        /// validation, and unknown fields are skipped.
        /// </summary>
        private static global::Petito_Share.ClientServerPacket.ShareFormat.RewardItem Read(global::Petito_Share.ClientServerPacket.ShareFormat.RewardItem value, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        {
                            if ((object)value == null)
                            {
                                value = new global::Petito_Share.ClientServerPacket.ShareFormat.RewardItem();
                                global::ProtoBuf.ProtoReader.NoteObject(value, source);
                            }
                            global::Petito_Share.Petito_Enum.RewardTypes rewardType = (global::Petito_Share.Petito_Enum.RewardTypes)source.ReadInt32();
                            value.RewardType = rewardType;
                            break;
                        }
                    case 2:
                        {
                            if ((object)value == null)
                            {
                                value = new global::Petito_Share.ClientServerPacket.ShareFormat.RewardItem();
                                global::ProtoBuf.ProtoReader.NoteObject(value, source);
                            }
                            int itemType = source.ReadInt32();
                            value.ItemType = itemType;
                            break;
                        }
                    case 3:
                        {
                            if ((object)value == null)
                            {
                                value = new global::Petito_Share.ClientServerPacket.ShareFormat.RewardItem();
                                global::ProtoBuf.ProtoReader.NoteObject(value, source);
                            }
                            int itemCount = source.ReadInt32();
                            value.ItemCount = itemCount;
                        }
                        break;
                    default:
                        {
                            if ((object)value == null)
                            {
                                value = new global::Petito_Share.ClientServerPacket.ShareFormat.RewardItem();
                                global::ProtoBuf.ProtoReader.NoteObject(value, source);
                            }
                            source.SkipField();
                        }
                        break;
                }
            }
            if ((object)value == null)
            {
                value = new global::Petito_Share.ClientServerPacket.ShareFormat.RewardItem();
                global::ProtoBuf.ProtoReader.NoteObject(value, source);
            }
            return value;
        }
        /// <summary>
        /// Encodes a standalone StoryTypes value as a one-field message with its integer in field
        /// 1, written even when zero. Inside StoryBook the same enum is written inline instead, and
        /// zero is omitted there.
        /// </summary>
        private static void Write(global::Petito_Share.Petito_Enum.StoryTypes value, global::ProtoBuf.ProtoWriter dest)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32((int)value, dest);
        }
        /// <summary>
        /// Like the AcccountLinkBenderType reader, this returns the raw integer cast to the enum
        /// and never uses the incoming value.
        /// </summary>
        private static global::Petito_Share.Petito_Enum.StoryTypes Read(global::Petito_Share.Petito_Enum.StoryTypes value, global::ProtoBuf.ProtoReader source)
        {
            return (global::Petito_Share.Petito_Enum.StoryTypes)source.ReadInt32();
        }
        /// <summary>
        /// StoryReward writes StoryRewardType and OpenId as fields 1 and 2. Each is omitted when
        /// zero, in the same layout as the other shared records.
        /// </summary>
        private static void Write(global::Petito_Share.ClientServerPacket.ShareFormat.StoryReward value, global::ProtoBuf.ProtoWriter dest)
        {
            if ((object)value.GetType() != typeof(global::Petito_Share.ClientServerPacket.ShareFormat.StoryReward))
            {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ShareFormat.StoryReward), value.GetType());
            }
            global::Petito_Share.Petito_Enum.StoryRewardTypes storyRewardType = value.StoryRewardType;
            // The zero member of StoryRewardTypes is never written. A reader sees its field 1 as
            // absent and keeps the default.
            if (storyRewardType != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32((int)storyRewardType, dest);
            }
            int openId = value.OpenId;
            if (openId != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(openId, dest);
            }
        }
    }
