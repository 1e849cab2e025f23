/*
 * Turns several client-to-server request objects into protobuf wire bytes and builds them back,
 * with one Write and one Read overload per request type inside a TypeModel subclass. Each Write
 * checks that the object is exactly the declared type, then emits field headers and values in
 * ascending field order, skipping any value that equals its type's default. Each Read loops over
 * field headers until the reader reports the end of the message and assigns the matching property,
 * skipping any field number it does not know. The object is created lazily and handed to
 * ProtoReader.NoteObject as soon as it exists, so every request comes back non-null even when the
 * payload is empty. All request types share fields 1 to 3 (UserKey as int64, UserUUID as string,
 * ServerKey as int32), and only EndGameStartRequest and GameInItemBuyWithStarRequest add further
 * numbered fields.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using ProtoBuf.Serializers;
public sealed partial class PetitoClientPacketDataSerializerRequest : TypeModel
{
    /// <summary>
    /// Merges one UserStoryBookRequest from the reader into obj, or into a new instance when obj is
    /// null, and returns it. Fields present on the wire overwrite what obj already holds, and
    /// absent fields keep their current values. A field that appears twice ends with the last value
    /// read, because each occurrence assigns again.
    /// </summary>
    private static global::Petito_Share.ClientServerPacket.ToServer.UserStoryBookRequest Read(global::Petito_Share.ClientServerPacket.ToServer.UserStoryBookRequest obj, ProtoReader reader)
    {
        int num;
        // ReadFieldHeader returns the next field number, or zero or less once the message or
        // sub-message is done, so this loop consumes exactly one message.
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                {
                    // The instance is created only when the first field arrives and is passed to
                    // NoteObject right away, so the reader knows about it before any value is
                    // stored in it.
                    if (obj == null)
                    {
                        global::Petito_Share.ClientServerPacket.ToServer.UserStoryBookRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.UserStoryBookRequest();
                        ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    // Field 1 is read as a varint int64. For example, the bytes 08 AC 02 give
                    // field 1 and then the value 300 (0x2C plus 2 times 128).
                    long s2 = reader.ReadInt64();
                    obj.UserKey = s2;
                    continue;
                }
                case 2:
                {
                    if (obj == null)
                    {
                        global::Petito_Share.ClientServerPacket.ToServer.UserStoryBookRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.UserStoryBookRequest();
                        ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    string s1 = reader.ReadString();
                    // Only a non-null result is stored, so a null string leaves UserUUID as it
                    // was, while an empty string on the wire is stored as an empty string.
                    if(s1!=null) { obj.UserUUID = s1; }
                    continue;
                }
                case 3:
                {
                    if (obj == null)
                    {
                        global::Petito_Share.ClientServerPacket.ToServer.UserStoryBookRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.UserStoryBookRequest();
                        ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    // Field 3 is read as an int32 varint. A negative ServerKey comes in as a
                    // ten-byte sign-extended varint and reads back to the same negative number.
                    int s = reader.ReadInt32();
                    obj.ServerKey = s;
                    continue;
                }
            }
            // Execution reaches here only for field numbers the switch does not handle, because
            // every known case ends in continue. The object is still created here so that an
            // unknown field alone still produces a noted instance.
            if (obj == null)
            {
                global::Petito_Share.ClientServerPacket.ToServer.UserStoryBookRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.UserStoryBookRequest();
                ProtoReader.NoteObject(tmp, reader);
                obj = tmp;
            }
            // SkipField uses the wire type from the header just read to step past the value, which
            // keeps the reader aligned on the next header and lets newer senders add fields
            // without breaking this reader.
            reader.SkipField();
        }
        // An empty message, or a payload with no field headers at all, still yields a fresh
        // default instance instead of null.
        if (obj == null)
        {
            global::Petito_Share.ClientServerPacket.ToServer.UserStoryBookRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.UserStoryBookRequest();
            ProtoReader.NoteObject(tmp, reader);
            obj = tmp;
        }
        return obj;
    }
    /// <summary>
    /// Emits a UserStageRequest as fields 1 to 3 in ascending order. Any field holding its type's
    /// default is left out entirely, so the Read overload below rebuilds it as whatever the
    /// constructor sets.
    /// </summary>
    private static void Write(global::Petito_Share.ClientServerPacket.ToServer.UserStageRequest obj, ProtoWriter writer)
    {
        // Only the exact runtime type is accepted. A subclass instance makes
        // ThrowUnexpectedSubtype throw before anything is written, so no partial fields reach the
        // writer.
        if (obj.GetType() != typeof(global::Petito_Share.ClientServerPacket.ToServer.UserStageRequest))
            ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ToServer.UserStageRequest), obj.GetType());
        long val = obj.UserKey;
        // A UserKey of zero writes nothing. UserKey 300 writes header byte 08 (field 1 shifted
        // left by three, wire type 0), then AC 02.
        if (val != default(long))
        {
            // The header must come before its value, because WriteInt64 encodes according to the
            // wire type the header just set.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt64(val, writer);
        }
        string val2 = obj.UserUUID;
        // Only null is skipped here; an empty string is still written as header 12 followed by
        // length 00. For example, "abc" becomes 12 03 61 62 63.
        if (val2 != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(val2, writer);
        }
        int val3 = obj.ServerKey;
        // A ServerKey of zero is omitted. A negative ServerKey is written as a ten-byte
        // sign-extended varint after header 18, because WireType.Variant carries int32 that way.
        if (val3 != default(int))
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt32(val3, writer);
        }
    }
    /// <summary>
    /// Rebuilds a UserStageRequest from fields 1 to 3 with the same lazy creation, merge and skip
    /// rules as the UserStoryBookRequest reader above.
    /// </summary>
    private static global::Petito_Share.ClientServerPacket.ToServer.UserStageRequest Read(global::Petito_Share.ClientServerPacket.ToServer.UserStageRequest obj, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                {
                    if (obj == null)
                    {
                        global::Petito_Share.ClientServerPacket.ToServer.UserStageRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.UserStageRequest();
                        ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    long s2 = reader.ReadInt64();
                    obj.UserKey = s2;
                    continue;
                }
                case 2:
                {
                    if (obj == null)
                    {
                        global::Petito_Share.ClientServerPacket.ToServer.UserStageRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.UserStageRequest();
                        ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    string s1 = reader.ReadString();
                    // The null guard keeps any UserUUID already on a passed-in obj when the reader
                    // returns null for this field.
                    if(s1!=null) { obj.UserUUID = s1; }
                    continue;
                }
                case 3:
                {
                    if (obj == null)
                    {
                        global::Petito_Share.ClientServerPacket.ToServer.UserStageRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.UserStageRequest();
                        ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    int s = reader.ReadInt32();
                    obj.ServerKey = s;
                    continue;
                }
            }
            // Reached only for field numbers other than 1 to 3. Creating the object first means a
            // message made only of unknown fields still returns a noted instance.
            if (obj == null)
            {
                global::Petito_Share.ClientServerPacket.ToServer.UserStageRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.UserStageRequest();
                ProtoReader.NoteObject(tmp, reader);
                obj = tmp;
            }
            reader.SkipField();
        }
        // Covers a message with no fields, which Write produces when every property holds its
        // default.
        if (obj == null)
        {
            global::Petito_Share.ClientServerPacket.ToServer.UserStageRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.UserStageRequest();
            ProtoReader.NoteObject(tmp, reader);
            obj = tmp;
        }
        return obj;
    }
    /// <summary>
    /// Writes a UserIllustRequest with the same three-field layout. Because the bytes match those
    /// of the other three-field requests, the type that gets built is decided by which Read
    /// overload the caller picks, not by anything in the payload.
    /// </summary>
    private static void Write(global::Petito_Share.ClientServerPacket.ToServer.UserIllustRequest obj, ProtoWriter writer)
    {
        // A derived type makes ThrowUnexpectedSubtype throw, so extra subclass members can never
        // be silently dropped from the output.
        if (obj.GetType() != typeof(global::Petito_Share.ClientServerPacket.ToServer.UserIllustRequest))
            ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ToServer.UserIllustRequest), obj.GetType());
        long val = obj.UserKey;
        if (val != default(long))
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt64(val, writer);
        }
        string val2 = obj.UserUUID;
        if (val2 != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(val2, writer);
        }
        int val3 = obj.ServerKey;
        if (val3 != default(int))
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt32(val3, writer);
        }
    }
    /// <summary>
    /// Reads a UserIllustRequest. A header with field number 4 or higher, such as the
    /// GameStartCount field of EndGameStartRequest, falls through to SkipField instead of failing.
    /// </summary>
    private static global::Petito_Share.ClientServerPacket.ToServer.UserIllustRequest Read(global::Petito_Share.ClientServerPacket.ToServer.UserIllustRequest obj, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                {
                    if (obj == null)
                    {
                        global::Petito_Share.ClientServerPacket.ToServer.UserIllustRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.UserIllustRequest();
                        ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    long s2 = reader.ReadInt64();
                    obj.UserKey = s2;
                    continue;
                }
                case 2:
                {
                    if (obj == null)
                    {
                        global::Petito_Share.ClientServerPacket.ToServer.UserIllustRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.UserIllustRequest();
                        ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    string s1 = reader.ReadString();
                    if(s1!=null) { obj.UserUUID = s1; }
                    continue;
                }
                case 3:
                {
                    if (obj == null)
                    {
                        global::Petito_Share.ClientServerPacket.ToServer.UserIllustRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.UserIllustRequest();
                        ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    int s = reader.ReadInt32();
                    obj.ServerKey = s;
                    continue;
                }
            }
            if (obj == null)
            {
                global::Petito_Share.ClientServerPacket.ToServer.UserIllustRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.UserIllustRequest();
                ProtoReader.NoteObject(tmp, reader);
                obj = tmp;
            }
            // Skipping keeps the reader aligned for the next ReadFieldHeader call. Without it the
            // reader would treat value bytes as a header.
            reader.SkipField();
        }
        if (obj == null)
        {
            global::Petito_Share.ClientServerPacket.ToServer.UserIllustRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.UserIllustRequest();
            ProtoReader.NoteObject(tmp, reader);
            obj = tmp;
        }
        return obj;
    }
    /// <summary>
    /// Writes a UserSDRequest as UserKey, UserUUID and ServerKey under field numbers 1, 2 and 3.
    /// Defaults are omitted, so an all-default object writes zero bytes.
    /// </summary>
    private static void Write(global::Petito_Share.ClientServerPacket.ToServer.UserSDRequest obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(global::Petito_Share.ClientServerPacket.ToServer.UserSDRequest))
            ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ToServer.UserSDRequest), obj.GetType());
        long val = obj.UserKey;
        if (val != default(long))
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt64(val, writer);
        }
        string val2 = obj.UserUUID;
        if (val2 != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(val2, writer);
        }
        int val3 = obj.ServerKey;
        // ServerKey is compared with zero, not checked for range. Any int, including int.MinValue,
        // is written when it is non-zero.
        if (val3 != default(int))
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt32(val3, writer);
        }
    }
    /// <summary>
    /// Reads a UserSDRequest, building it on demand so that the returned reference is never null,
    /// even when the input holds no fields.
    /// </summary>
    private static global::Petito_Share.ClientServerPacket.ToServer.UserSDRequest Read(global::Petito_Share.ClientServerPacket.ToServer.UserSDRequest obj, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                {
                    if (obj == null)
                    {
                        global::Petito_Share.ClientServerPacket.ToServer.UserSDRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.UserSDRequest();
                        ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    long s2 = reader.ReadInt64();
                    obj.UserKey = s2;
                    continue;
                }
                case 2:
                {
                    if (obj == null)
                    {
                        global::Petito_Share.ClientServerPacket.ToServer.UserSDRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.UserSDRequest();
                        ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    string s1 = reader.ReadString();
                    if(s1!=null) { obj.UserUUID = s1; }
                    continue;
                }
                case 3:
                {
                    if (obj == null)
                    {
                        global::Petito_Share.ClientServerPacket.ToServer.UserSDRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.UserSDRequest();
                        ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    // ReadInt32 takes the varint from field 3, so a ten-byte negative value
                    // written by the matching Write comes back unchanged.
                    int s = reader.ReadInt32();
                    obj.ServerKey = s;
                    continue;
                }
            }
            if (obj == null)
            {
                global::Petito_Share.ClientServerPacket.ToServer.UserSDRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.UserSDRequest();
                ProtoReader.NoteObject(tmp, reader);
                obj = tmp;
            }
            reader.SkipField();
        }
        if (obj == null)
        {
            global::Petito_Share.ClientServerPacket.ToServer.UserSDRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.UserSDRequest();
            ProtoReader.NoteObject(tmp, reader);
            obj = tmp;
        }
        return obj;
    }
    /// <summary>
    /// Writes a UserCharacterRequest with the shared three-field layout. The order 1, 2, 3 puts
    /// fields in ascending number order, though the Read loop below would accept any order.
    /// </summary>
    private static void Write(global::Petito_Share.ClientServerPacket.ToServer.UserCharacterRequest obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(global::Petito_Share.ClientServerPacket.ToServer.UserCharacterRequest))
            ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ToServer.UserCharacterRequest), obj.GetType());
        long val = obj.UserKey;
        if (val != default(long))
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt64(val, writer);
        }
        string val2 = obj.UserUUID;
        if (val2 != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(val2, writer);
        }
        int val3 = obj.ServerKey;
        if (val3 != default(int))
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt32(val3, writer);
        }
    }
    /// <summary>
    /// Reads a UserCharacterRequest. Each case builds the object if needed, reads the value with
    /// the reader that matches its wire type, and continues to the next header.
    /// </summary>
    private static global::Petito_Share.ClientServerPacket.ToServer.UserCharacterRequest Read(global::Petito_Share.ClientServerPacket.ToServer.UserCharacterRequest obj, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                {
                    if (obj == null)
                    {
                        global::Petito_Share.ClientServerPacket.ToServer.UserCharacterRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.UserCharacterRequest();
                        ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    long s2 = reader.ReadInt64();
                    obj.UserKey = s2;
                    continue;
                }
                case 2:
                {
                    if (obj == null)
                    {
                        global::Petito_Share.ClientServerPacket.ToServer.UserCharacterRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.UserCharacterRequest();
                        ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    string s1 = reader.ReadString();
                    if(s1!=null) { obj.UserUUID = s1; }
                    continue;
                }
                case 3:
                {
                    if (obj == null)
                    {
                        global::Petito_Share.ClientServerPacket.ToServer.UserCharacterRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.UserCharacterRequest();
                        ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    int s = reader.ReadInt32();
                    obj.ServerKey = s;
                    continue;
                }
            }
            if (obj == null)
            {
                global::Petito_Share.ClientServerPacket.ToServer.UserCharacterRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.UserCharacterRequest();
                ProtoReader.NoteObject(tmp, reader);
                obj = tmp;
            }
            // Unknown fields are dropped rather than kept, so sending the object on again after a
            // read loses them.
            reader.SkipField();
        }
        // Returns a default UserCharacterRequest when the loop never ran, for example when an
        // empty buffer is handed in.
        if (obj == null)
        {
            global::Petito_Share.ClientServerPacket.ToServer.UserCharacterRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.UserCharacterRequest();
            ProtoReader.NoteObject(tmp, reader);
            obj = tmp;
        }
        return obj;
    }
    /// <summary>
    /// Writes an EndGameStartRequest, which adds GameStartCount as field 4 after the three shared
    /// fields.
    /// </summary>
    private static void Write(global::Petito_Share.ClientServerPacket.ToServer.EndGameStartRequest obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(global::Petito_Share.ClientServerPacket.ToServer.EndGameStartRequest))
            ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ToServer.EndGameStartRequest), obj.GetType());
        long val = obj.UserKey;
        if (val != default(long))
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt64(val, writer);
        }
        string val2 = obj.UserUUID;
        if (val2 != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(val2, writer);
        }
        int val3 = obj.ServerKey;
        if (val3 != default(int))
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt32(val3, writer);
        }
        // GameStartCount uses header byte 20 (4 shifted left by three, wire type 0). A count of 5
        // becomes 20 05, and a count of zero writes nothing, so zero and absent cannot be told
        // apart after a read.
        int val4 = obj.GameStartCount;
        if (val4 != default(int))
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoWriter.WriteInt32(val4, writer);
        }
    }
    /// <summary>
    /// Reads an EndGameStartRequest from fields 1 to 4, merging into obj when one is passed in.
    /// </summary>
    private static global::Petito_Share.ClientServerPacket.ToServer.EndGameStartRequest Read(global::Petito_Share.ClientServerPacket.ToServer.EndGameStartRequest obj, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                {
                    if (obj == null)
                    {
                        global::Petito_Share.ClientServerPacket.ToServer.EndGameStartRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.EndGameStartRequest();
                        ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    long s2 = reader.ReadInt64();
                    obj.UserKey = s2;
                    continue;
                }
                case 2:
                {
                    if (obj == null)
                    {
                        global::Petito_Share.ClientServerPacket.ToServer.EndGameStartRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.EndGameStartRequest();
                        ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    string s1 = reader.ReadString();
                    if(s1!=null) { obj.UserUUID = s1; }
                    continue;
                }
                case 3:
                {
                    if (obj == null)
                    {
                        global::Petito_Share.ClientServerPacket.ToServer.EndGameStartRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.EndGameStartRequest();
                        ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    int s3 = reader.ReadInt32();
                    obj.ServerKey = s3;
                    continue;
                }
                // Field 4 fills GameStartCount. When it is missing from the payload,
                // GameStartCount stays at whatever the constructor or the passed-in obj held.
                case 4:
                {
                    if (obj == null)
                    {
                        global::Petito_Share.ClientServerPacket.ToServer.EndGameStartRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.EndGameStartRequest();
                        ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    int s = reader.ReadInt32();
                    obj.GameStartCount = s;
                    continue;
                }
            }
            if (obj == null)
            {
                global::Petito_Share.ClientServerPacket.ToServer.EndGameStartRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.EndGameStartRequest();
                ProtoReader.NoteObject(tmp, reader);
                obj = tmp;
            }
            // Only field numbers outside 1 to 4 reach this skip.
            reader.SkipField();
        }
        if (obj == null)
        {
            global::Petito_Share.ClientServerPacket.ToServer.EndGameStartRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.EndGameStartRequest();
            ProtoReader.NoteObject(tmp, reader);
            obj = tmp;
        }
        return obj;
    }
    /// <summary>
    /// Writes a UserGameStartCountRequest using only fields 1 to 3; no field 4 is emitted for this
    /// type.
    /// </summary>
    private static void Write(global::Petito_Share.ClientServerPacket.ToServer.UserGameStartCountRequest obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(global::Petito_Share.ClientServerPacket.ToServer.UserGameStartCountRequest))
            ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ToServer.UserGameStartCountRequest), obj.GetType());
        long val = obj.UserKey;
        if (val != default(long))
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt64(val, writer);
        }
        string val2 = obj.UserUUID;
        if (val2 != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(val2, writer);
        }
        int val3 = obj.ServerKey;
        // Header 18 is field 3 with wire type 0. A ServerKey of 1 becomes 18 01.
        if (val3 != default(int))
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt32(val3, writer);
        }
    }
    /// <summary>
    /// Reads a UserGameStartCountRequest. Any field 4 in the input is skipped here, because the
    /// switch knows only 1 to 3.
    /// </summary>
    private static global::Petito_Share.ClientServerPacket.ToServer.UserGameStartCountRequest Read(global::Petito_Share.ClientServerPacket.ToServer.UserGameStartCountRequest obj, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                {
                    if (obj == null)
                    {
                        global::Petito_Share.ClientServerPacket.ToServer.UserGameStartCountRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.UserGameStartCountRequest();
                        ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    long s2 = reader.ReadInt64();
                    obj.UserKey = s2;
                    continue;
                }
                case 2:
                {
                    if (obj == null)
                    {
                        global::Petito_Share.ClientServerPacket.ToServer.UserGameStartCountRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.UserGameStartCountRequest();
                        ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    string s1 = reader.ReadString();
                    if(s1!=null) { obj.UserUUID = s1; }
                    continue;
                }
                case 3:
                {
                    if (obj == null)
                    {
                        global::Petito_Share.ClientServerPacket.ToServer.UserGameStartCountRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.UserGameStartCountRequest();
                        ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    int s = reader.ReadInt32();
                    obj.ServerKey = s;
                    continue;
                }
            }
            if (obj == null)
            {
                global::Petito_Share.ClientServerPacket.ToServer.UserGameStartCountRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.UserGameStartCountRequest();
                ProtoReader.NoteObject(tmp, reader);
                obj = tmp;
            }
            // SkipField steps past a varint, a length-delimited block or a fixed-width value
            // according to the header's wire type.
            reader.SkipField();
        }
        if (obj == null)
        {
            global::Petito_Share.ClientServerPacket.ToServer.UserGameStartCountRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.UserGameStartCountRequest();
            ProtoReader.NoteObject(tmp, reader);
            obj = tmp;
        }
        return obj;
    }
    /// <summary>
    /// Writes a GameInItemBuyWithStarRequest: the three shared fields, then the item type, the use
    /// type, UseStar, Star and GameStartCount as fields 4 to 8. Every value is a varint, and every
    /// default value is omitted.
    /// </summary>
    private static void Write(global::Petito_Share.ClientServerPacket.ToServer.GameInItemBuyWithStarRequest obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(global::Petito_Share.ClientServerPacket.ToServer.GameInItemBuyWithStarRequest))
            ThrowUnexpectedSubtype(typeof(global::Petito_Share.ClientServerPacket.ToServer.GameInItemBuyWithStarRequest), obj.GetType());
        long val = obj.UserKey;
        if (val != default(long))
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt64(val, writer);
        }
        string val2 = obj.UserUUID;
        if (val2 != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(val2, writer);
        }
        int val3 = obj.ServerKey;
        if (val3 != default(int))
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
            ProtoWriter.WriteInt32(val3, writer);
        }
        // default of an enum is its zero value, so an item type whose number is 0 is never written
        // and reads back only through the constructor's value.
        global::Petito_Share.Petito_Enum.ConsumableItemTypes val4 = obj.ConsumableItemType;
        if (val4 != default(global::Petito_Share.Petito_Enum.ConsumableItemTypes))
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            // The enum goes on the wire as its int number, so renumbering the enum members changes
            // what the other side decodes.
            ProtoWriter.WriteInt32((int)val4, writer);
        }
        global::Petito_Share.Petito_Enum.InGameItemUseTypes val5 = obj.InGameItemUseType;
        // Field 5 follows the same rule as field 4: a zero-valued use type is omitted, and any
        // other value is written as its int under header 28.
        if (val5 != default(global::Petito_Share.Petito_Enum.InGameItemUseTypes))
        {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
            ProtoWriter.WriteInt32((int)val5, writer);
        }
        // UseStar is field 6, header 30. For example, a UseStar of 3 becomes 30 03.
        int val6 = obj.UseStar;
        if (val6 != default(int))
        {
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
            ProtoWriter.WriteInt32(val6, writer);
        }
        // Star is field 7, header 38. A negative value is written as a ten-byte varint, like the
        // other int32 fields.
        int val7 = obj.Star;
        if (val7 != default(int))
        {
            ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
            ProtoWriter.WriteInt32(val7, writer);
        }
        // GameStartCount here is field 8, header 40, unlike EndGameStartRequest, where the same
        // property name uses field 4.
        int val8 = obj.GameStartCount;
        if (val8 != default(int))
        {
            ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
            ProtoWriter.WriteInt32(val8, writer);
        }
    }
    /// <summary>
    /// Reads a GameInItemBuyWithStarRequest from fields 1 to 8. Each present field overwrites its
    /// property, and fields 9 and up are skipped.
    /// </summary>
    private static global::Petito_Share.ClientServerPacket.ToServer.GameInItemBuyWithStarRequest Read(global::Petito_Share.ClientServerPacket.ToServer.GameInItemBuyWithStarRequest obj, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                {
                    if (obj == null)
                    {
                        global::Petito_Share.ClientServerPacket.ToServer.GameInItemBuyWithStarRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.GameInItemBuyWithStarRequest();
                        ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    long s5 = reader.ReadInt64();
                    obj.UserKey = s5;
                    continue;
                }
                case 2:
                {
                    if (obj == null)
                    {
                        global::Petito_Share.ClientServerPacket.ToServer.GameInItemBuyWithStarRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.GameInItemBuyWithStarRequest();
                        ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    string s4 = reader.ReadString();
                    if(s4!=null) { obj.UserUUID = s4; }
                    continue;
                }
                case 3:
                {
                    if (obj == null)
                    {
                        global::Petito_Share.ClientServerPacket.ToServer.GameInItemBuyWithStarRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.GameInItemBuyWithStarRequest();
                        ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    int s3 = reader.ReadInt32();
                    obj.ServerKey = s3;
                    continue;
                }
                case 4:
                {
                    if (obj == null)
                    {
                        global::Petito_Share.ClientServerPacket.ToServer.GameInItemBuyWithStarRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.GameInItemBuyWithStarRequest();
                        ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    // The int is cast straight to the enum with no range check, so a wire number
                    // with no named member still produces an enum value holding that number. For
                    // example, 7 gives (ConsumableItemTypes)7.
                    global::Petito_Share.Petito_Enum.ConsumableItemTypes s2 = (global::Petito_Share.Petito_Enum.ConsumableItemTypes)reader.ReadInt32();
                    obj.ConsumableItemType = s2;
                    continue;
                }
                case 5:
                {
                    if (obj == null)
                    {
                        global::Petito_Share.ClientServerPacket.ToServer.GameInItemBuyWithStarRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.GameInItemBuyWithStarRequest();
                        ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    // Field 5 is cast to InGameItemUseTypes in the same unchecked way as field 4.
                    global::Petito_Share.Petito_Enum.InGameItemUseTypes s1 = (global::Petito_Share.Petito_Enum.InGameItemUseTypes)reader.ReadInt32();
                    obj.InGameItemUseType = s1;
                    continue;
                }
                case 6:
                {
                    if (obj == null)
                    {
                        global::Petito_Share.ClientServerPacket.ToServer.GameInItemBuyWithStarRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.GameInItemBuyWithStarRequest();
                        ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    // Field 6 maps to UseStar. The local names do not follow field numbers, so go
                    // by the case label and the property assigned.
                    int s = reader.ReadInt32();
                    obj.UseStar = s;
                    continue;
                }
                case 7:
                {
                    if (obj == null)
                    {
                        global::Petito_Share.ClientServerPacket.ToServer.GameInItemBuyWithStarRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.GameInItemBuyWithStarRequest();
                        ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    // Field 7 maps to Star and field 8 maps to GameStartCount. Swapping these
                    // cases would exchange the two values silently, since both are plain int32
                    // varints.
                    int s8 = reader.ReadInt32();
                    obj.Star = s8;
                    continue;
                }
                case 8:
                {
                    if (obj == null)
                    {
                        global::Petito_Share.ClientServerPacket.ToServer.GameInItemBuyWithStarRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.GameInItemBuyWithStarRequest();
                        ProtoReader.NoteObject(tmp, reader);
                        obj = tmp;
                    }
                    int s7 = reader.ReadInt32();
                    obj.GameStartCount = s7;
                    continue;
                }
            }
            // Reached only for field numbers outside 1 to 8. The instance is still created so that
            // the method never returns null.
            if (obj == null)
            {
                global::Petito_Share.ClientServerPacket.ToServer.GameInItemBuyWithStarRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.GameInItemBuyWithStarRequest();
                ProtoReader.NoteObject(tmp, reader);
                obj = tmp;
            }
            // Skipping unknown fields lets this reader accept messages from senders that add
            // fields beyond 8.
            reader.SkipField();
        }
        // A buffer with no fields gives a default GameInItemBuyWithStarRequest, matching what
        // Write produces for an all-default object.
        if (obj == null)
        {
            global::Petito_Share.ClientServerPacket.ToServer.GameInItemBuyWithStarRequest tmp = new global::Petito_Share.ClientServerPacket.ToServer.GameInItemBuyWithStarRequest();
            ProtoReader.NoteObject(tmp, reader);
            obj = tmp;
        }
        return obj;
    }
}
