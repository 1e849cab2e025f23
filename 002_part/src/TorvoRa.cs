/*
 * Encodes and decodes eight request messages in the protobuf wire format, with one Write and one
 * Read overload per request type on the partial class PetitoClientPacketDataSerializerRequest, which extends protobuf-net's
 * TypeModel. Every message uses fields 1 to 3 for UserKey, UserUUID and ServerKey, and any higher
 * numbers carry that type's own values. Reward items travel as a nested, length-prefixed
 * sub-message handled by the RewardItem overloads of Write and Read. Writers emit fields in
 * ascending number and skip zero and null values. Readers accept fields in any order, create their
 * target lazily, let the last occurrence of a field win, and skip numbers they do not know.
 */
using Petito_Share;
using Petito_Share.ClientServerPacket;
using Petito_Share.ClientServerPacket.ShareFormat;
using Petito_Share.ClientServerPacket.ToServer;
using ProtoBuf;
using ProtoBuf.Meta;
using System;

public sealed partial class PetitoClientPacketDataSerializerRequest : TypeModel
{
    /// <summary>
    /// Writes fields 1 to 4 in ascending order; request must be non-null, because GetType is called
    /// on it before anything is written.
    /// </summary>
    private static void Write(UserMailBoxRequest request, ProtoWriter writer)
    {
        // A subclass instance would have only these four fields written and lose anything it adds,
        // so ThrowUnexpectedSubtype stops the write before any byte is emitted.
        if (request.GetType() != typeof(UserMailBoxRequest))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(UserMailBoxRequest), request.GetType());
        }
        long userKey = request.UserKey;
        // Zero is the default and is omitted; a reader then never touches UserKey, so a freshly
        // created object still ends with 0. Example: UserKey 300 gives header byte 0x08 (field 1
        // shifted left 3, Variant 0) followed by varint bytes 0xAC 0x02.
        if (userKey != 0L)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt64(userKey, writer);
        }
        string userUUID = request.UserUUID;
        // A null string is left out entirely; WireType.String makes the value length-prefixed
        // UTF-8, and its header byte is 0x12 (2 shifted left 3, OR 2).
        if (userUUID != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(userUUID, writer);
        }
        int serverKey = request.ServerKey;
        // ServerKey 3 encodes as 0x18 0x03; a negative int32 written as Variant is sign-extended
        // to a ten-byte varint.
        if (serverKey != 0)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt32(serverKey, writer);
        }
        int pageIndex = request.PageIndex;
        // A PageIndex of 0 is not sent, so on the wire 0 and an absent page index look identical.
        if (pageIndex != 0)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoWriter.WriteInt32(pageIndex, writer);
        }
    }

    /// <summary>
    /// Fills the passed instance, or a new one when it is null, from consecutive fields until
    /// ReadFieldHeader returns 0 at the end of the message or sub-message. Fields may come in any
    /// order, and a repeated field number overwrites the earlier value.
    /// </summary>
    private static UserMailBoxRequest Read(UserMailBoxRequest request, ProtoReader reader)
    {
        for (int fieldNumber = reader.ReadFieldHeader(); fieldNumber > 0; fieldNumber = reader.ReadFieldHeader())
        {
            if (fieldNumber == 1)
            {
                // The instance is created only when the first field arrives and is registered with
                // NoteObject before that field's value is consumed; every branch repeats this
                // check so that whichever field comes first triggers it.
                if (request == null)
                {
                    UserMailBoxRequest created = new UserMailBoxRequest();
                    ProtoReader.NoteObject(created, reader);
                    request = created;
                }
                // Passing an existing request merges into it: only fields present in the data are
                // overwritten, and the rest keep their current values.
                long userKey = reader.ReadInt64();
                request.UserKey = userKey;
                continue;
            }
            if (fieldNumber == 2)
            {
                if (request == null)
                {
                    UserMailBoxRequest created = new UserMailBoxRequest();
                    ProtoReader.NoteObject(created, reader);
                    request = created;
                }
                string userUUID = reader.ReadString();
                // Only a non-null string is assigned, so a request passed in keeps its UserUUID
                // otherwise.
                if (userUUID != null)
                {
                    request.UserUUID = userUUID;
                }
                continue;
            }
            if (fieldNumber == 3)
            {
                if (request == null)
                {
                    UserMailBoxRequest created = new UserMailBoxRequest();
                    ProtoReader.NoteObject(created, reader);
                    request = created;
                }
                int serverKey = reader.ReadInt32();
                request.ServerKey = serverKey;
                continue;
            }
            if (fieldNumber == 4)
            {
                if (request == null)
                {
                    UserMailBoxRequest created = new UserMailBoxRequest();
                    ProtoReader.NoteObject(created, reader);
                    request = created;
                }
                int pageIndex = reader.ReadInt32();
                request.PageIndex = pageIndex;
                continue;
            }
            // Any other field number still causes the instance to be created, and SkipField then
            // steps over the value by its wire type, so extra fields do not stop the read.
            if (request == null)
            {
                UserMailBoxRequest created = new UserMailBoxRequest();
                ProtoReader.NoteObject(created, reader);
                request = created;
            }
            reader.SkipField();
        }
        // Reached when the data holds no fields at all: an empty payload still yields a new,
        // registered instance, never null.
        if (request == null)
        {
            UserMailBoxRequest created = new UserMailBoxRequest();
            ProtoReader.NoteObject(created, reader);
            request = created;
        }
        return request;
    }

    /// <summary>
    /// Same layout as the mailbox listing request without field 4; a request with UserKey 0, a null
    /// UserUUID and ServerKey 0 produces no bytes at all.
    /// </summary>
    private static void Write(UserMailBoxCheckRequest request, ProtoWriter writer)
    {
        // Exact-type check as in the other writers; a derived type throws before output begins.
        if (request.GetType() != typeof(UserMailBoxCheckRequest))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(UserMailBoxCheckRequest), request.GetType());
        }
        long userKey = request.UserKey;
        if (userKey != 0L)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt64(userKey, writer);
        }
        string userUUID = request.UserUUID;
        if (userUUID != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(userUUID, writer);
        }
        int serverKey = request.ServerKey;
        if (serverKey != 0)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt32(serverKey, writer);
        }
    }

    /// <summary>
    /// Reads fields 1 to 3 with the same lazy creation and merge rules; a mailbox listing payload
    /// read here loses its page index, because field 4 falls through to SkipField.
    /// </summary>
    private static UserMailBoxCheckRequest Read(UserMailBoxCheckRequest request, ProtoReader reader)
    {
        for (int fieldNumber = reader.ReadFieldHeader(); fieldNumber > 0; fieldNumber = reader.ReadFieldHeader())
        {
            if (fieldNumber == 1)
            {
                if (request == null)
                {
                    UserMailBoxCheckRequest created = new UserMailBoxCheckRequest();
                    ProtoReader.NoteObject(created, reader);
                    request = created;
                }
                long userKey = reader.ReadInt64();
                request.UserKey = userKey;
                continue;
            }
            if (fieldNumber == 2)
            {
                if (request == null)
                {
                    UserMailBoxCheckRequest created = new UserMailBoxCheckRequest();
                    ProtoReader.NoteObject(created, reader);
                    request = created;
                }
                // A null result keeps whatever UserUUID the passed instance already held.
                string userUUID = reader.ReadString();
                if (userUUID != null)
                {
                    request.UserUUID = userUUID;
                }
                continue;
            }
            if (fieldNumber == 3)
            {
                if (request == null)
                {
                    UserMailBoxCheckRequest created = new UserMailBoxCheckRequest();
                    ProtoReader.NoteObject(created, reader);
                    request = created;
                }
                int serverKey = reader.ReadInt32();
                request.ServerKey = serverKey;
                continue;
            }
            if (request == null)
            {
                UserMailBoxCheckRequest created = new UserMailBoxCheckRequest();
                ProtoReader.NoteObject(created, reader);
                request = created;
            }
            // Skipped values are discarded and never stored on the request.
            reader.SkipField();
        }
        // An empty input returns a new check request with all defaults.
        if (request == null)
        {
            UserMailBoxCheckRequest created = new UserMailBoxCheckRequest();
            ProtoReader.NoteObject(created, reader);
            request = created;
        }
        return request;
    }

    /// <summary>
    /// Writes the three common fields, MailIndex as field 4 and the reward item as a nested message
    /// in field 5.
    /// </summary>
    private static void Write(UserMailAcquireRequest request, ProtoWriter writer)
    {
        if (request.GetType() != typeof(UserMailAcquireRequest))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(UserMailAcquireRequest), request.GetType());
        }
        long userKey = request.UserKey;
        if (userKey != 0L)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt64(userKey, writer);
        }
        string userUUID = request.UserUUID;
        if (userUUID != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(userUUID, writer);
        }
        int serverKey = request.ServerKey;
        if (serverKey != 0)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt32(serverKey, writer);
        }
        // MailIndex 0 is never written, so a reader cannot tell it from a missing index.
        int mailIndex = request.MailIndex;
        if (mailIndex != 0)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoWriter.WriteInt32(mailIndex, writer);
        }
        RewardItem rewardItem = request.RewardItem;
        if (rewardItem != null)
        {
            // Field 5 uses WireType.String because a sub-message is length-prefixed; its header
            // byte is 0x2A (5 shifted left 3, OR 2).
            ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
            // StartSubItem and EndSubItem bracket the nested write so the writer can record the
            // sub-message length; the token must go back to the matching EndSubItem, and the calls
            // must nest in order.
            SubItemToken token = ProtoWriter.StartSubItem(rewardItem, writer);
            // Resolves to the RewardItem overload of Write by static type, not back into this
            // method.
            Write(rewardItem, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
    }

    /// <summary>
    /// Reads fields 1 to 4 like the other requests, plus a nested RewardItem in field 5.
    /// </summary>
    private static UserMailAcquireRequest Read(UserMailAcquireRequest request, ProtoReader reader)
    {
        for (int fieldNumber = reader.ReadFieldHeader(); fieldNumber > 0; fieldNumber = reader.ReadFieldHeader())
        {
            if (fieldNumber == 1)
            {
                if (request == null)
                {
                    UserMailAcquireRequest created = new UserMailAcquireRequest();
                    ProtoReader.NoteObject(created, reader);
                    request = created;
                }
                long userKey = reader.ReadInt64();
                request.UserKey = userKey;
                continue;
            }
            if (fieldNumber == 2)
            {
                if (request == null)
                {
                    UserMailAcquireRequest created = new UserMailAcquireRequest();
                    ProtoReader.NoteObject(created, reader);
                    request = created;
                }
                string userUUID = reader.ReadString();
                if (userUUID != null)
                {
                    request.UserUUID = userUUID;
                }
                continue;
            }
            if (fieldNumber == 3)
            {
                if (request == null)
                {
                    UserMailAcquireRequest created = new UserMailAcquireRequest();
                    ProtoReader.NoteObject(created, reader);
                    request = created;
                }
                int serverKey = reader.ReadInt32();
                request.ServerKey = serverKey;
                continue;
            }
            if (fieldNumber == 4)
            {
                if (request == null)
                {
                    UserMailAcquireRequest created = new UserMailAcquireRequest();
                    ProtoReader.NoteObject(created, reader);
                    request = created;
                }
                // A field 4 here is always taken as MailIndex; the number itself carries no
                // meaning beyond this type's layout.
                int mailIndex = reader.ReadInt32();
                request.MailIndex = mailIndex;
                continue;
            }
            if (fieldNumber == 5)
            {
                if (request == null)
                {
                    UserMailAcquireRequest created = new UserMailAcquireRequest();
                    ProtoReader.NoteObject(created, reader);
                    request = created;
                }
                // The current RewardItem is handed to the nested Read, so when field 5 appears
                // twice the second read receives the item produced by the first.
                RewardItem existing = request.RewardItem;
                // StartSubItem limits the reader to the sub-message's length, so the nested loop's
                // ReadFieldHeader returns 0 at its end; EndSubItem then returns to the outer
                // message.
                SubItemToken token = ProtoReader.StartSubItem(reader);
                RewardItem readItem = Read(existing, reader);
                ProtoReader.EndSubItem(token, reader);
                RewardItem rewardItem = readItem;
                // A null result leaves any existing RewardItem on the request in place.
                if (rewardItem != null)
                {
                    request.RewardItem = rewardItem;
                }
                continue;
            }
            if (request == null)
            {
                UserMailAcquireRequest created = new UserMailAcquireRequest();
                ProtoReader.NoteObject(created, reader);
                request = created;
            }
            // An unknown field, for example field 6 from an achievement claim payload, is stepped
            // over here.
            reader.SkipField();
        }
        if (request == null)
        {
            UserMailAcquireRequest created = new UserMailAcquireRequest();
            ProtoReader.NoteObject(created, reader);
            request = created;
        }
        // With no fields read, the returned request has a null RewardItem and MailIndex 0.
        return request;
    }

    /// <summary>
    /// Field 4 carries LanguageNumber here, while other requests use 4 for a page, mail or
    /// achievement value, so the bytes alone do not say which request they hold.
    /// </summary>
    private static void Write(UserDailyRewardRequest request, ProtoWriter writer)
    {
        // Rejects derived types before writing anything.
        if (request.GetType() != typeof(UserDailyRewardRequest))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(UserDailyRewardRequest), request.GetType());
        }
        long userKey = request.UserKey;
        if (userKey != 0L)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt64(userKey, writer);
        }
        string userUUID = request.UserUUID;
        if (userUUID != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(userUUID, writer);
        }
        int serverKey = request.ServerKey;
        if (serverKey != 0)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt32(serverKey, writer);
        }
        int languageNumber = request.LanguageNumber;
        // LanguageNumber 0 is omitted, so on the wire it cannot be told apart from an unset
        // language.
        if (languageNumber != 0)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoWriter.WriteInt32(languageNumber, writer);
        }
    }

    /// <summary>
    /// Mirrors the writer's layout; a field 4 is read as LanguageNumber whatever the sender stored
    /// there.
    /// </summary>
    private static UserDailyRewardRequest Read(UserDailyRewardRequest request, ProtoReader reader)
    {
        for (int fieldNumber = reader.ReadFieldHeader(); fieldNumber > 0; fieldNumber = reader.ReadFieldHeader())
        {
            if (fieldNumber == 1)
            {
                if (request == null)
                {
                    UserDailyRewardRequest created = new UserDailyRewardRequest();
                    ProtoReader.NoteObject(created, reader);
                    request = created;
                }
                long userKey = reader.ReadInt64();
                request.UserKey = userKey;
                continue;
            }
            if (fieldNumber == 2)
            {
                if (request == null)
                {
                    UserDailyRewardRequest created = new UserDailyRewardRequest();
                    ProtoReader.NoteObject(created, reader);
                    request = created;
                }
                string userUUID = reader.ReadString();
                if (userUUID != null)
                {
                    request.UserUUID = userUUID;
                }
                continue;
            }
            if (fieldNumber == 3)
            {
                if (request == null)
                {
                    UserDailyRewardRequest created = new UserDailyRewardRequest();
                    ProtoReader.NoteObject(created, reader);
                    request = created;
                }
                int serverKey = reader.ReadInt32();
                request.ServerKey = serverKey;
                continue;
            }
            if (fieldNumber == 4)
            {
                if (request == null)
                {
                    UserDailyRewardRequest created = new UserDailyRewardRequest();
                    ProtoReader.NoteObject(created, reader);
                    request = created;
                }
                // No range check is made; any int32 from the data is assigned as sent.
                int languageNumber = reader.ReadInt32();
                request.LanguageNumber = languageNumber;
                continue;
            }
            if (request == null)
            {
                UserDailyRewardRequest created = new UserDailyRewardRequest();
                ProtoReader.NoteObject(created, reader);
                request = created;
            }
            // Fields numbered 5 and above are skipped without error.
            reader.SkipField();
        }
        if (request == null)
        {
            UserDailyRewardRequest created = new UserDailyRewardRequest();
            ProtoReader.NoteObject(created, reader);
            request = created;
        }
        return request;
    }

    /// <summary>
    /// Only the three common fields; the layout matches the mailbox check and achievement list
    /// requests byte for byte.
    /// </summary>
    private static void Write(UserDailyRewardCheckRequest request, ProtoWriter writer)
    {
        if (request.GetType() != typeof(UserDailyRewardCheckRequest))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(UserDailyRewardCheckRequest), request.GetType());
        }
        long userKey = request.UserKey;
        if (userKey != 0L)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt64(userKey, writer);
        }
        string userUUID = request.UserUUID;
        if (userUUID != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(userUUID, writer);
        }
        // ServerKey 0 is omitted like every other default.
        int serverKey = request.ServerKey;
        if (serverKey != 0)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt32(serverKey, writer);
        }
    }

    /// <summary>
    /// Reads fields 1 to 3; a daily reward payload read here drops its language through SkipField.
    /// </summary>
    private static UserDailyRewardCheckRequest Read(UserDailyRewardCheckRequest request, ProtoReader reader)
    {
        for (int fieldNumber = reader.ReadFieldHeader(); fieldNumber > 0; fieldNumber = reader.ReadFieldHeader())
        {
            if (fieldNumber == 1)
            {
                if (request == null)
                {
                    UserDailyRewardCheckRequest created = new UserDailyRewardCheckRequest();
                    ProtoReader.NoteObject(created, reader);
                    request = created;
                }
                long userKey = reader.ReadInt64();
                request.UserKey = userKey;
                continue;
            }
            if (fieldNumber == 2)
            {
                if (request == null)
                {
                    UserDailyRewardCheckRequest created = new UserDailyRewardCheckRequest();
                    ProtoReader.NoteObject(created, reader);
                    request = created;
                }
                // Only a non-null UserUUID overwrites the current value.
                string userUUID = reader.ReadString();
                if (userUUID != null)
                {
                    request.UserUUID = userUUID;
                }
                continue;
            }
            if (fieldNumber == 3)
            {
                if (request == null)
                {
                    UserDailyRewardCheckRequest created = new UserDailyRewardCheckRequest();
                    ProtoReader.NoteObject(created, reader);
                    request = created;
                }
                int serverKey = reader.ReadInt32();
                request.ServerKey = serverKey;
                continue;
            }
            if (request == null)
            {
                UserDailyRewardCheckRequest created = new UserDailyRewardCheckRequest();
                ProtoReader.NoteObject(created, reader);
                request = created;
            }
            reader.SkipField();
        }
        // An empty payload still yields a new instance registered with NoteObject.
        if (request == null)
        {
            UserDailyRewardCheckRequest created = new UserDailyRewardCheckRequest();
            ProtoReader.NoteObject(created, reader);
            request = created;
        }
        return request;
    }

    /// <summary>
    /// Same three-field layout as the check requests, so these bytes decode equally well as any of
    /// them; the type must be known before decoding.
    /// </summary>
    private static void Write(UserAchievementRequest request, ProtoWriter writer)
    {
        if (request.GetType() != typeof(UserAchievementRequest))
        {
            // Throws for derived types, as every writer here does.
            TypeModel.ThrowUnexpectedSubtype(typeof(UserAchievementRequest), request.GetType());
        }
        long userKey = request.UserKey;
        if (userKey != 0L)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt64(userKey, writer);
        }
        string userUUID = request.UserUUID;
        if (userUUID != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(userUUID, writer);
        }
        int serverKey = request.ServerKey;
        if (serverKey != 0)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt32(serverKey, writer);
        }
    }

    /// <summary>
    /// Reads fields 1 to 3 and skips everything else, so a claim payload read here keeps only
    /// UserKey, UserUUID and ServerKey.
    /// </summary>
    private static UserAchievementRequest Read(UserAchievementRequest request, ProtoReader reader)
    {
        for (int fieldNumber = reader.ReadFieldHeader(); fieldNumber > 0; fieldNumber = reader.ReadFieldHeader())
        {
            if (fieldNumber == 1)
            {
                if (request == null)
                {
                    UserAchievementRequest created = new UserAchievementRequest();
                    ProtoReader.NoteObject(created, reader);
                    request = created;
                }
                long userKey = reader.ReadInt64();
                request.UserKey = userKey;
                continue;
            }
            if (fieldNumber == 2)
            {
                if (request == null)
                {
                    UserAchievementRequest created = new UserAchievementRequest();
                    ProtoReader.NoteObject(created, reader);
                    request = created;
                }
                string userUUID = reader.ReadString();
                if (userUUID != null)
                {
                    request.UserUUID = userUUID;
                }
                continue;
            }
            if (fieldNumber == 3)
            {
                if (request == null)
                {
                    UserAchievementRequest created = new UserAchievementRequest();
                    ProtoReader.NoteObject(created, reader);
                    request = created;
                }
                // A repeated field 3 leaves the last value read.
                int serverKey = reader.ReadInt32();
                request.ServerKey = serverKey;
                continue;
            }
            if (request == null)
            {
                UserAchievementRequest created = new UserAchievementRequest();
                ProtoReader.NoteObject(created, reader);
                request = created;
            }
            reader.SkipField();
        }
        if (request == null)
        {
            UserAchievementRequest created = new UserAchievementRequest();
            ProtoReader.NoteObject(created, reader);
            request = created;
        }
        // Never returns null, even for zero-length input.
        return request;
    }

    /// <summary>
    /// Layout identical to the achievement list request; only the type chosen by the caller tells
    /// the two apart.
    /// </summary>
    private static void Write(UserAchievementGroupRequest request, ProtoWriter writer)
    {
        if (request.GetType() != typeof(UserAchievementGroupRequest))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(UserAchievementGroupRequest), request.GetType());
        }
        long userKey = request.UserKey;
        if (userKey != 0L)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt64(userKey, writer);
        }
        string userUUID = request.UserUUID;
        if (userUUID != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(userUUID, writer);
        }
        int serverKey = request.ServerKey;
        if (serverKey != 0)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt32(serverKey, writer);
        }
    }

    /// <summary>
    /// Reads fields 1 to 3 with the same lazy creation, merging and skipping as the achievement
    /// list reader.
    /// </summary>
    private static UserAchievementGroupRequest Read(UserAchievementGroupRequest request, ProtoReader reader)
    {
        for (int fieldNumber = reader.ReadFieldHeader(); fieldNumber > 0; fieldNumber = reader.ReadFieldHeader())
        {
            if (fieldNumber == 1)
            {
                if (request == null)
                {
                    UserAchievementGroupRequest created = new UserAchievementGroupRequest();
                    ProtoReader.NoteObject(created, reader);
                    request = created;
                }
                long userKey = reader.ReadInt64();
                request.UserKey = userKey;
                continue;
            }
            if (fieldNumber == 2)
            {
                if (request == null)
                {
                    UserAchievementGroupRequest created = new UserAchievementGroupRequest();
                    ProtoReader.NoteObject(created, reader);
                    request = created;
                }
                // As elsewhere, a null string never clears an existing UserUUID.
                string userUUID = reader.ReadString();
                if (userUUID != null)
                {
                    request.UserUUID = userUUID;
                }
                continue;
            }
            if (fieldNumber == 3)
            {
                if (request == null)
                {
                    UserAchievementGroupRequest created = new UserAchievementGroupRequest();
                    ProtoReader.NoteObject(created, reader);
                    request = created;
                }
                int serverKey = reader.ReadInt32();
                request.ServerKey = serverKey;
                continue;
            }
            if (request == null)
            {
                UserAchievementGroupRequest created = new UserAchievementGroupRequest();
                ProtoReader.NoteObject(created, reader);
                request = created;
            }
            // Extra fields, such as an achievement id in field 4, are skipped.
            reader.SkipField();
        }
        if (request == null)
        {
            UserAchievementGroupRequest created = new UserAchievementGroupRequest();
            ProtoReader.NoteObject(created, reader);
            request = created;
        }
        // An empty payload returns a new group request with all defaults.
        return request;
    }

    /// <summary>
    /// Writes fields 1 to 6: the common three, AchievementId as 4, a nested RewardItem as 5 and
    /// LanguageNumber as 6. Language is field 6 here, but field 4 in the daily reward request.
    /// </summary>
    private static void Write(UserAchievementAcquireRequest request, ProtoWriter writer)
    {
        if (request.GetType() != typeof(UserAchievementAcquireRequest))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(UserAchievementAcquireRequest), request.GetType());
        }
        long userKey = request.UserKey;
        if (userKey != 0L)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt64(userKey, writer);
        }
        string userUUID = request.UserUUID;
        if (userUUID != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(userUUID, writer);
        }
        int serverKey = request.ServerKey;
        if (serverKey != 0)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt32(serverKey, writer);
        }
        // AchievementId 0 is not written, so a reader sees the same result as when no id is set.
        int achievementId = request.AchievementId;
        if (achievementId != 0)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoWriter.WriteInt32(achievementId, writer);
        }
        RewardItem rewardItem = request.RewardItem;
        if (rewardItem != null)
        {
            // Header byte 0x2A again; the sub-message is length-prefixed exactly as in the mail
            // claim request.
            ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
            // The token from StartSubItem must reach EndSubItem after the nested write, or the
            // sub-message length is never completed.
            SubItemToken token = ProtoWriter.StartSubItem(rewardItem, writer);
            // Calls the RewardItem overload, chosen by the argument's static type.
            Write(rewardItem, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        int languageNumber = request.LanguageNumber;
        // LanguageNumber 0 is omitted; a value such as 2 writes header byte 0x30 (6 shifted left
        // 3, Variant 0) followed by 0x02.
        if (languageNumber != 0)
        {
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
            ProtoWriter.WriteInt32(languageNumber, writer);
        }
    }
}
