/*
 * Encodes and decodes six client-to-server request types in the protobuf wire format, through
 * paired static Write and Read overloads on a partial TypeModel class. Each Write first checks the
 * exact runtime type, then emits only fields that hold non-default values, tagging each with a
 * fixed field number and wire type. Nested messages and list items are framed as length-delimited
 * sub-items and encoded by other overloads of the same class. Each Read loops over field headers
 * until the reader reports the end of the message, creates the target object lazily, assigns the
 * fields it recognises and skips the rest. The field numbers in each Write must match those in the
 * paired Read, because they are the only link between the two sides.
 */
using System;
using System.Collections.Generic;
using ProtoBuf.Meta;


public sealed partial class PetitoClientPacketDataSerializerRequest : TypeModel { private static void
Write(Petito_Share.ClientServerPacket.ToServer.UserNickNameChangeRequest value, ProtoBuf.ProtoWriter writer)
{
  // The writer handles only the exact declared type. A subclass instance makes
  // ThrowUnexpectedSubtype raise an error before any field of this message is emitted.
  if (value.GetType()
  != typeof(Petito_Share.ClientServerPacket.ToServer.UserNickNameChangeRequest))
  { ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Petito_Share.ClientServerPacket.ToServer.UserNickNameChangeRequest), value.GetType());}
  // Zero counts as absent and is not written. The reader then leaves UserKey untouched, so a zero
  // key arrives as whatever the receiving object already holds. Example: UserKey 1 is sent as
  // header byte 8 (field 1 shifted left three bits, plus wire type 0 for varint) followed by byte
  // 1.
  long userKey = value.UserKey;
  if (userKey != 0L)
  { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer); ProtoBuf.ProtoWriter.WriteInt64(userKey, writer); }
  // A null string is omitted, but an empty string is still written as field 2 with length zero, so
  // null and empty stay distinct on the wire.
  string userUuid = value.UserUUID;
  if (userUuid == null){}
  else
  { ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer); ProtoBuf.ProtoWriter.WriteString(userUuid, writer); }
  // Example: ServerKey 300 gives header 24 (field 3 shifted left three bits, varint type 0). The
  // value follows as bytes 0xAC 0x02, because 300 splits into the seven-bit groups 44 and 2, and
  // the low group carries the continuation bit.
  int serverKey = value.ServerKey;
  if (serverKey != 0)
  { ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer); ProtoBuf.ProtoWriter.WriteInt32(serverKey, writer); }
  // Star and UseStar use fields 4 and 5 under the same zero-skipping rule, so zero values add no
  // bytes.
  int star = value.Star;
  if (star != 0)
  { ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer); ProtoBuf.ProtoWriter.WriteInt32(star, writer); }
  // A negative int is sign-extended to 64 bits by the varint encoding and takes ten bytes, while
  // small positive values take one.
  int useStar = value.UseStar;
  if (useStar != 0)
  { ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer); ProtoBuf.ProtoWriter.WriteInt32(useStar, writer); }
  // NickName and ChangeNickName go out as length-delimited UTF-8 strings in fields 6 and 7. Each
  // null check is independent, so either string may appear without the other.
  string nickName = value.NickName;
  if (nickName == null){}
  else
  { ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer); ProtoBuf.ProtoWriter.WriteString(nickName, writer); }
  string changeNickName = value.ChangeNickName;
  if (changeNickName == null){}
  else
  { ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, writer); ProtoBuf.ProtoWriter.WriteString(changeNickName, writer); }
 }
/// <summary>
/// Merges fields from the reader into value, which may be null or an existing instance. Fields
/// present overwrite properties, and absent fields leave them as they were.
/// </summary>
private static Petito_Share.ClientServerPacket.ToServer.
UserNickNameChangeRequest Read(Petito_Share.ClientServerPacket.ToServer.UserNickNameChangeRequest value,
ProtoBuf.ProtoReader reader)
{
  int field;
  // ReadFieldHeader returns 0 at the end of the current message or sub-item. A message with no
  // fields therefore skips the loop and reaches the creation step after it.
  while ((field = reader.ReadFieldHeader()) > 0)
  {
    long longValue;
    if (field != 1)
    {}
    else
    {
      // The object is created only when the first field arrives, and NoteObject registers it with
      // the reader at once. Every branch repeats this block, so whichever field comes first does
      // the creation.
      if (value == null)
      { Petito_Share.ClientServerPacket.ToServer.UserNickNameChangeRequest created =
                new Petito_Share.ClientServerPacket.ToServer.UserNickNameChangeRequest();
          ProtoBuf.ProtoReader.NoteObject(created, reader); value = created; }
      // If field 1 occurs more than once, each later value overwrites the earlier one, so the last
      // occurrence wins.
      longValue = reader.ReadInt64();
      value.UserKey = longValue;
      continue;
    }
    string text;
    if (field != 2)
    {}
    else
    {
      if (value == null)
      { Petito_Share.ClientServerPacket.ToServer.UserNickNameChangeRequest created =
                new Petito_Share.ClientServerPacket.ToServer.UserNickNameChangeRequest();
          ProtoBuf.ProtoReader.NoteObject(created, reader); value = created; }
      text = reader.ReadString();
      // Because of the null guard, a null result never clears a UserUUID already set on an object
      // passed in for merging.
      if (text != null) { value.UserUUID = text; }
      continue;
    }
    int number;
    if (field != 3)
    {}
    else
    {
      if (value == null)
      { Petito_Share.ClientServerPacket.ToServer.UserNickNameChangeRequest created =
                new Petito_Share.ClientServerPacket.ToServer.UserNickNameChangeRequest();
          ProtoBuf.ProtoReader.NoteObject(created, reader); value = created; }
      // The number local is shared by fields 3, 4 and 5; each branch assigns it before use, so no
      // value leaks between fields.
      number = reader.ReadInt32();
      value.ServerKey = number;
      continue;
    }
    if (field != 4)
    {}
    else
    {
      if (value == null)
      { Petito_Share.ClientServerPacket.ToServer.UserNickNameChangeRequest created =
                new Petito_Share.ClientServerPacket.ToServer.UserNickNameChangeRequest();
          ProtoBuf.ProtoReader.NoteObject(created, reader); value = created; }
      number = reader.ReadInt32();
      value.Star = number;
      continue;
    }
    if (field != 5)
    {}
    else
    {
      if (value == null)
      { Petito_Share.ClientServerPacket.ToServer.UserNickNameChangeRequest created =
                new Petito_Share.ClientServerPacket.ToServer.UserNickNameChangeRequest();
          ProtoBuf.ProtoReader.NoteObject(created, reader); value = created; }
      number = reader.ReadInt32();
      value.UseStar = number;
      continue;
    }
    if (field != 6)
    {}
    else
    {
      if (value == null)
      { Petito_Share.ClientServerPacket.ToServer.UserNickNameChangeRequest created =
                new Petito_Share.ClientServerPacket.ToServer.UserNickNameChangeRequest();
          ProtoBuf.ProtoReader.NoteObject(created, reader); value = created; }
      // Strings are assigned whole, so a repeated field 6 replaces the earlier nickname instead of
      // joining the two.
      text = reader.ReadString();
      if (text != null) { value.NickName = text; }
      continue;
    }
    if (field != 7)
    {}
    else
    {
      if (value == null)
      { Petito_Share.ClientServerPacket.ToServer.UserNickNameChangeRequest created =
                new Petito_Share.ClientServerPacket.ToServer.UserNickNameChangeRequest();
          ProtoBuf.ProtoReader.NoteObject(created, reader); value = created; }
      text = reader.ReadString();
      if (text != null) { value.ChangeNickName = text; }
      continue;
    }
    // Any field number other than 1 to 7 lands here. The object is still created, so a message
    // holding only unknown fields yields an instance. SkipField then consumes the payload
    // according to its wire type, which positions the reader on the next header.
    if (value == null) { Petito_Share.ClientServerPacket.ToServer.UserNickNameChangeRequest created =
            new Petito_Share.ClientServerPacket.ToServer.UserNickNameChangeRequest();
            ProtoBuf.ProtoReader.NoteObject(created, reader); value = created; }
    reader.SkipField();
  }
  // Reached when value is still null after the loop, which happens when the stream held no fields
  // and no object was passed in. Callers therefore receive a non-null request whose properties are
  // all as constructed.
  if (value == null) { Petito_Share.ClientServerPacket.ToServer.UserNickNameChangeRequest created = new
    Petito_Share.ClientServerPacket.ToServer.UserNickNameChangeRequest();
      ProtoBuf.ProtoReader.NoteObject(created, reader); value = created; }
  return value;
}
/// <summary>
/// Writes the unregister request: the identifying fields 1 to 3 shared by every request here, plus
/// BenderType in field 4.
/// </summary>
private static void Write(Petito_Share.ClientServerPacket.ToServer.LinkBenderUnRegistRequest value, ProtoBuf.ProtoWriter writer)
{
  if (value.GetType()
  != typeof(Petito_Share.ClientServerPacket.ToServer.LinkBenderUnRegistRequest))
  { ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(
  Petito_Share.ClientServerPacket.ToServer.LinkBenderUnRegistRequest),
  value.GetType());}
  long userKey = value.UserKey;
  if (userKey != 0L)
  { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant,
        writer); ProtoBuf.ProtoWriter.WriteInt64(userKey, writer); }
  string userUuid = value.UserUUID;
  if (userUuid == null){}
  else { ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
        ProtoBuf.ProtoWriter.WriteString(userUuid, writer); }
  int serverKey = value.ServerKey;
  if (serverKey != 0)
  { ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
       ProtoBuf.ProtoWriter.WriteInt32(serverKey, writer); }
  // The enum is compared with its default, the member whose value is 0, and skipped when equal.
  // Otherwise its underlying integer goes out as a varint, so the numeric values of the members
  // are what the wire carries.
  Petito_Share.Petito_Enum.AcccountLinkBenderType benderType = value.BenderType;
  if (benderType != default(Petito_Share.Petito_Enum.AcccountLinkBenderType))
  { ProtoBuf.ProtoWriter.
   WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer); ProtoBuf.ProtoWriter.WriteInt32((int)benderType, writer);
  }
 }
/// <summary>
/// Uses the same lazy-create, merge and skip pattern as the nickname reader, over fields 1 to 4.
/// </summary>
private static Petito_Share.ClientServerPacket.ToServer.LinkBenderUnRegistRequest Read(Petito_Share.ClientServerPacket.ToServer.LinkBenderUnRegistRequest value,
ProtoBuf.ProtoReader reader)
{
  int field;
  while ((field = reader.ReadFieldHeader()) > 0)
  {
    if (field != 1)
    {}
    else
    {
      if (value == null)
      { Petito_Share.ClientServerPacket.ToServer.LinkBenderUnRegistRequest created =
                new Petito_Share.ClientServerPacket.ToServer.LinkBenderUnRegistRequest();
          ProtoBuf.ProtoReader.NoteObject(created, reader); value = created; }
      // A repeated field 1 overwrites the earlier value, so the last key on the wire wins.
      long userKey = reader.ReadInt64();
      value.UserKey = userKey;
      continue;
    }
    if (field != 2)
    {}
    else
    {
      if (value == null)
      { Petito_Share.ClientServerPacket.ToServer.LinkBenderUnRegistRequest created =
                new Petito_Share.ClientServerPacket.ToServer.LinkBenderUnRegistRequest();
          ProtoBuf.ProtoReader.NoteObject(created, reader); value = created; }
      string userUuid = reader.ReadString();
      if (userUuid != null) { value.UserUUID = userUuid; }
      continue;
    }
    if (field != 3)
    {}
    else
    {
      if (value == null)
      { Petito_Share.ClientServerPacket.ToServer.LinkBenderUnRegistRequest created =
                new Petito_Share.ClientServerPacket.ToServer.LinkBenderUnRegistRequest();
          ProtoBuf.ProtoReader.NoteObject(created, reader); value = created; }
      int serverKey = reader.ReadInt32();
      value.ServerKey = serverKey;
      continue;
    }
    if (field != 4)
    {}
    else
    {
      if (value == null)
      { Petito_Share.ClientServerPacket.ToServer.LinkBenderUnRegistRequest created =
                new Petito_Share.ClientServerPacket.ToServer.LinkBenderUnRegistRequest();
          ProtoBuf.ProtoReader.NoteObject(created, reader); value = created; }
      // The integer is cast to the enum without checking that it names a defined member, so a
      // number this build does not know is stored as it is rather than rejected.
      Petito_Share.Petito_Enum.AcccountLinkBenderType benderType =
      (Petito_Share.Petito_Enum.AcccountLinkBenderType)reader.ReadInt32();
      value.BenderType = benderType;
      continue;
    }
    // Unknown fields are skipped rather than treated as errors, so messages that carry extra
    // fields still decode.
    if (value == null) {
            Petito_Share.ClientServerPacket.ToServer.LinkBenderUnRegistRequest created =
                new Petito_Share.ClientServerPacket.ToServer.LinkBenderUnRegistRequest();
            ProtoBuf.ProtoReader.NoteObject(created, reader); value = created; }
    reader.SkipField();
  }
  // A message with no fields still produces a fresh instance, never null.
  if (value == null) { Petito_Share.ClientServerPacket.ToServer.LinkBenderUnRegistRequest created
     = new Petito_Share.ClientServerPacket.ToServer.LinkBenderUnRegistRequest();
      ProtoBuf.ProtoReader.NoteObject(created, reader);
      value = created; }
  return value;
}
/// <summary>
/// Writes the check request, whose seven fields use the same numbering and encoding as
/// LinkBenderRegistRequest, including the nested AppleAccountLink in field 7.
/// </summary>
private static void Write(Petito_Share.ClientServerPacket.ToServer.LinkBenderCheckRequest value, ProtoBuf.ProtoWriter writer)
{
  if (value.GetType()
  != typeof(Petito_Share.ClientServerPacket.ToServer.LinkBenderCheckRequest))
  { ProtoBuf.Meta.TypeModel.
  ThrowUnexpectedSubtype(typeof(Petito_Share.ClientServerPacket.ToServer.LinkBenderCheckRequest), value.GetType());}
  long userKey = value.UserKey;
  if (userKey != 0L)
  { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
       ProtoBuf.ProtoWriter.WriteInt64(userKey, writer); }
  string userUuid = value.UserUUID;
  if (userUuid == null){}
  else { ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String,
        writer); ProtoBuf.ProtoWriter.WriteString(userUuid, writer); }
  int serverKey = value.ServerKey;
  if (serverKey != 0)
  { ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
       ProtoBuf.ProtoWriter.WriteInt32(serverKey, writer); }
  // Example: a BenderType with underlying value 2 is written as bytes 32 and 2, where 32 is field
  // 4 shifted three bits with varint type 0.
  Petito_Share.Petito_Enum.AcccountLinkBenderType benderType = value.BenderType;
  if (benderType != default(Petito_Share.Petito_Enum.AcccountLinkBenderType))
  { ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
     ProtoBuf.ProtoWriter.WriteInt32((int)benderType, writer); }
  // BenderId and BenderToken are written verbatim as strings; nothing here alters or checks their
  // content, and null leaves each field out.
  string benderId = value.BenderId;
  if (benderId == null){}
  else { ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String,
    writer); ProtoBuf.ProtoWriter.WriteString(benderId, writer); }
  string benderToken = value.BenderToken;
  if (benderToken == null){}
  else { ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String,
    writer); ProtoBuf.ProtoWriter.WriteString(benderToken, writer); }
  Petito_Share.ClientServerPacket.ShareFormat.AppleAccountLink appleAccountLink = value.AppleAccountLink;
  if (appleAccountLink == null){}
  else
  {
    // A nested message uses wire type String because it is length-delimited: header 58 is field 7
    // shifted three bits plus type 2.
    ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, writer);
    // StartSubItem opens the length-prefixed region, the AppleAccountLink overload of Write fills
    // it, and EndSubItem closes it through the token. The two calls must pair around exactly the
    // nested writes.
    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(appleAccountLink, writer);
    Write(appleAccountLink, writer); ProtoBuf.ProtoWriter.EndSubItem(token, writer);
  }
 }
/// <summary>
/// Merges up to seven fields into value, descending into a sub-item for field 7 and skipping any
/// other field number.
/// </summary>
private static Petito_Share.ClientServerPacket.ToServer.LinkBenderCheckRequest Read(Petito_Share.ClientServerPacket.ToServer.LinkBenderCheckRequest value,
ProtoBuf.ProtoReader reader)
{
  int field;
  while ((field = reader.ReadFieldHeader()) > 0)
  {
    // longValue and text are declared once per loop pass and are assigned inside the branch that
    // uses them before being read.
    long longValue;
    if (field != 1)
    {}
    else
    {
      if (value == null)
      { Petito_Share.ClientServerPacket.ToServer.LinkBenderCheckRequest created =
                new Petito_Share.ClientServerPacket.ToServer.LinkBenderCheckRequest();
          ProtoBuf.ProtoReader.NoteObject(created, reader); value = created; }
      longValue = reader.ReadInt64();
      value.UserKey = longValue;
      continue;
    }
    string text;
    if (field != 2)
    {}
    else
    {
      if (value == null)
      { Petito_Share.ClientServerPacket.ToServer.LinkBenderCheckRequest created =
                new Petito_Share.ClientServerPacket.ToServer.LinkBenderCheckRequest();
          ProtoBuf.ProtoReader.NoteObject(created, reader); value = created; }
      text = reader.ReadString();
      if (text != null) { value.UserUUID = text; }
      continue;
    }
    if (field != 3)
    {}
    else
    {
      if (value == null)
      { Petito_Share.ClientServerPacket.ToServer.LinkBenderCheckRequest created =
                new Petito_Share.ClientServerPacket.ToServer.LinkBenderCheckRequest();
          ProtoBuf.ProtoReader.NoteObject(created, reader); value = created; }
      int serverKey = reader.ReadInt32();
      value.ServerKey = serverKey;
      continue;
    }
    if (field != 4)
    {}
    else
    {
      if (value == null)
      { Petito_Share.ClientServerPacket.ToServer.LinkBenderCheckRequest created =
                new Petito_Share.ClientServerPacket.ToServer.LinkBenderCheckRequest();
          ProtoBuf.ProtoReader.NoteObject(created, reader); value = created; }
      // The enum value is cast from the raw integer with no range check, as in the unregister
      // reader.
      Petito_Share.Petito_Enum.AcccountLinkBenderType benderType =
      (Petito_Share.Petito_Enum.AcccountLinkBenderType)reader.ReadInt32();
      value.BenderType = benderType;
      continue;
    }
    if (field != 5)
    {}
    else
    {
      if (value == null)
      { Petito_Share.ClientServerPacket.ToServer.LinkBenderCheckRequest created =
                new Petito_Share.ClientServerPacket.ToServer.LinkBenderCheckRequest();
          ProtoBuf.ProtoReader.NoteObject(created, reader); value = created; }
      text = reader.ReadString();
      if (text != null) { value.BenderId = text; }
      continue;
    }
    if (field != 6)
    {}
    else
    {
      if (value == null)
      { Petito_Share.ClientServerPacket.ToServer.LinkBenderCheckRequest created =
                new Petito_Share.ClientServerPacket.ToServer.LinkBenderCheckRequest();
          ProtoBuf.ProtoReader.NoteObject(created, reader); value = created; }
      text = reader.ReadString();
      if (text != null) { value.BenderToken = text; }
      continue;
    }
    if (field != 7)
    {}
    else
    {
      if (value == null)
      { Petito_Share.ClientServerPacket.ToServer.LinkBenderCheckRequest created =
                new Petito_Share.ClientServerPacket.ToServer.LinkBenderCheckRequest();
          ProtoBuf.ProtoReader.NoteObject(created, reader); value = created; }
      // The AppleAccountLink already on the request, possibly null, is passed to its Read overload
      // together with the reader. The result is stored only when non-null, so a null result leaves
      // the previous link in place.
      Petito_Share.ClientServerPacket.ShareFormat.AppleAccountLink current = value.AppleAccountLink;
      // StartSubItem reads the length prefix and limits the reader to the nested bytes, so the
      // nested Read sees a zero header at the sub-item's end. EndSubItem then moves the reader
      // past it, back to this message's fields.
      ProtoBuf.SubItemToken
      token = ProtoBuf.ProtoReader.StartSubItem(reader);
      Petito_Share.ClientServerPacket.ShareFormat.
      AppleAccountLink read = Read(
        current, reader); ProtoBuf.ProtoReader.EndSubItem(token, reader);
        Petito_Share.ClientServerPacket.ShareFormat.AppleAccountLink appleAccountLink = read;
      if (appleAccountLink != null) { value.AppleAccountLink = appleAccountLink; }
      continue;
    }
    if (value == null) {
            Petito_Share.ClientServerPacket.ToServer.LinkBenderCheckRequest created =
                new Petito_Share.ClientServerPacket.ToServer.LinkBenderCheckRequest();
            ProtoBuf.ProtoReader.NoteObject(created, reader); value = created; }
    // Unknown fields are consumed by wire type, so the loop stays aligned on the next header.
    reader.SkipField();
  }
  // An empty message yields a fresh request rather than null.
  if (value == null) { Petito_Share.ClientServerPacket.ToServer.LinkBenderCheckRequest created
    = new Petito_Share.ClientServerPacket.ToServer.LinkBenderCheckRequest();
          ProtoBuf.ProtoReader.NoteObject(created, reader); value = created; }
  return value;
}
/// <summary>
/// Writes the register request with the same fields, numbers and null or zero skipping as the check
/// request.
/// </summary>
private static void Write(Petito_Share.ClientServerPacket.ToServer.LinkBenderRegistRequest value, ProtoBuf.ProtoWriter writer)
{
  if (value.GetType()
  != typeof(Petito_Share.ClientServerPacket.ToServer.LinkBenderRegistRequest))
  { ProtoBuf.Meta.TypeModel.
    ThrowUnexpectedSubtype(typeof(Petito_Share.ClientServerPacket.ToServer.LinkBenderRegistRequest),
    value.GetType());}
  long userKey = value.UserKey;
  if (userKey != 0L)
  { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
       ProtoBuf.ProtoWriter.WriteInt64(userKey, writer); }
  string userUuid = value.UserUUID;
  if (userUuid == null){}
  else { ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String,
        writer); ProtoBuf.ProtoWriter.WriteString(userUuid, writer); }
  int serverKey = value.ServerKey;
  if (serverKey != 0)
  { ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
    ProtoBuf.ProtoWriter.WriteInt32(serverKey, writer); }
  // An enum left at its zero member is not written, so the reader keeps whatever BenderType the
  // target already holds.
  Petito_Share.Petito_Enum.AcccountLinkBenderType benderType = value.BenderType;
  if (benderType != default(Petito_Share.Petito_Enum.AcccountLinkBenderType))
  { ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
     ProtoBuf.ProtoWriter.WriteInt32((int)benderType, writer); }
  string benderId = value.BenderId;
  if (benderId == null){}
  else { ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String,
    writer); ProtoBuf.ProtoWriter.WriteString(benderId, writer); }
  string benderToken = value.BenderToken;
  if (benderToken == null){}
  else { ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String,
    writer); ProtoBuf.ProtoWriter.WriteString(benderToken, writer); }
  Petito_Share.ClientServerPacket.ShareFormat.AppleAccountLink appleAccountLink = value.AppleAccountLink;
  if (appleAccountLink == null){}
  else
  {
    // The same framing as in the check request: header 58, then a length-delimited
    // AppleAccountLink written by its own overload.
    ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, writer);
    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(appleAccountLink, writer);
    Write(appleAccountLink, writer); ProtoBuf.ProtoWriter.EndSubItem(token, writer);
  }
 }
/// <summary>
/// Reads the register request field by field. It mirrors the check request reader, including the
/// merge of field 7 through a sub-item.
/// </summary>
private static Petito_Share.ClientServerPacket.ToServer.LinkBenderRegistRequest Read(Petito_Share.ClientServerPacket.ToServer.LinkBenderRegistRequest value,
ProtoBuf.ProtoReader reader)
{
  int field;
  while ((field = reader.ReadFieldHeader()) > 0)
  {
    long longValue;
    if (field != 1)
    {}
    else
    {
      if (value == null)
      { Petito_Share.ClientServerPacket.ToServer.LinkBenderRegistRequest created =
                new Petito_Share.ClientServerPacket.ToServer.LinkBenderRegistRequest();
          ProtoBuf.ProtoReader.NoteObject(created, reader); value = created; }
      // For scalar fields the last occurrence wins, because every occurrence assigns the property
      // again.
      longValue = reader.ReadInt64();
      value.UserKey = longValue;
      continue;
    }
    string text;
    if (field != 2)
    {}
    else
    {
      if (value == null)
      { Petito_Share.ClientServerPacket.ToServer.LinkBenderRegistRequest created =
                new Petito_Share.ClientServerPacket.ToServer.LinkBenderRegistRequest();
          ProtoBuf.ProtoReader.NoteObject(created, reader); value = created; }
      text = reader.ReadString();
      if (text != null) { value.UserUUID = text; }
      continue;
    }
    if (field != 3)
    {}
    else
    {
      if (value == null)
      { Petito_Share.ClientServerPacket.ToServer.LinkBenderRegistRequest created =
                new Petito_Share.ClientServerPacket.ToServer.LinkBenderRegistRequest();
          ProtoBuf.ProtoReader.NoteObject(created, reader); value = created; }
      int serverKey = reader.ReadInt32();
      value.ServerKey = serverKey;
      continue;
    }
    if (field != 4)
    {}
    else
    {
      if (value == null)
      { Petito_Share.ClientServerPacket.ToServer.LinkBenderRegistRequest created =
                new Petito_Share.ClientServerPacket.ToServer.LinkBenderRegistRequest();
          ProtoBuf.ProtoReader.NoteObject(created, reader); value = created; }
      Petito_Share.Petito_Enum.AcccountLinkBenderType benderType =
      (Petito_Share.Petito_Enum.AcccountLinkBenderType)reader.ReadInt32();
      value.BenderType = benderType;
      continue;
    }
    if (field != 5)
    {}
    else
    {
      if (value == null)
      { Petito_Share.ClientServerPacket.ToServer.LinkBenderRegistRequest created =
                new Petito_Share.ClientServerPacket.ToServer.LinkBenderRegistRequest();
          ProtoBuf.ProtoReader.NoteObject(created, reader); value = created; }
      text = reader.ReadString();
      if (text != null) { value.BenderId = text; }
      continue;
    }
    if (field != 6)
    {}
    else
    {
      if (value == null)
      { Petito_Share.ClientServerPacket.ToServer.LinkBenderRegistRequest created =
                new Petito_Share.ClientServerPacket.ToServer.LinkBenderRegistRequest();
          ProtoBuf.ProtoReader.NoteObject(created, reader); value = created; }
      text = reader.ReadString();
      if (text != null) { value.BenderToken = text; }
      continue;
    }
    if (field != 7)
    {}
    else
    {
      if (value == null)
      { Petito_Share.ClientServerPacket.ToServer.LinkBenderRegistRequest created =
                new Petito_Share.ClientServerPacket.ToServer.LinkBenderRegistRequest();
          ProtoBuf.ProtoReader.NoteObject(created, reader); value = created; }
      // The current link is passed down, and a non-null result replaces it on the request.
      Petito_Share.ClientServerPacket.ShareFormat.AppleAccountLink current = value.AppleAccountLink;
      ProtoBuf.SubItemToken
      token = ProtoBuf.ProtoReader.StartSubItem(reader);
      Petito_Share.ClientServerPacket.ShareFormat.
      AppleAccountLink read = Read(
        current, reader); ProtoBuf.ProtoReader.EndSubItem(token, reader);
        Petito_Share.ClientServerPacket.ShareFormat.AppleAccountLink appleAccountLink = read;
      if (appleAccountLink != null) { value.AppleAccountLink = appleAccountLink; }
      continue;
    }
    // Field numbers above 7 are skipped by wire type after the object has been created.
    if (value == null) {
            Petito_Share.ClientServerPacket.ToServer.LinkBenderRegistRequest created =
                new Petito_Share.ClientServerPacket.ToServer.LinkBenderRegistRequest();
            ProtoBuf.ProtoReader.NoteObject(created, reader); value = created; }
    reader.SkipField();
  }
  // With no fields at all, the method still returns a new, registered instance.
  if (value == null) { Petito_Share.ClientServerPacket.ToServer.LinkBenderRegistRequest created
    = new Petito_Share.ClientServerPacket.ToServer.LinkBenderRegistRequest();
          ProtoBuf.ProtoReader.NoteObject(created, reader); value = created; }
  return value;
}
/// <summary>
/// Account deletion carries only the three identifying fields. A request with zero keys and a null
/// UserUUID therefore writes no bytes at all, and it reads back as a fresh AccountDeleteRequest.
/// </summary>
private static void Write(Petito_Share.ClientServerPacket.ToServer.AccountDeleteRequest value, ProtoBuf.ProtoWriter writer)
{
  if (value.GetType() != typeof(Petito_Share.ClientServerPacket.ToServer.AccountDeleteRequest))
  { ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Petito_Share.ClientServerPacket.ToServer.AccountDeleteRequest), value.GetType());}
  long userKey = value.UserKey;
  if (userKey != 0L)
  { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer); ProtoBuf.ProtoWriter.WriteInt64(userKey, writer); }
  string userUuid = value.UserUUID;
  if (userUuid == null){}
  else
  { ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer); ProtoBuf.ProtoWriter.WriteString(userUuid, writer); }
  int serverKey = value.ServerKey;
  if (serverKey != 0)
  { ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer); ProtoBuf.ProtoWriter.WriteInt32(serverKey, writer); }
 }
/// <summary>
/// Merges fields 1 to 3 into value and skips every other field number.
/// </summary>
private static Petito_Share.ClientServerPacket.ToServer.
AccountDeleteRequest Read(Petito_Share.ClientServerPacket.ToServer.AccountDeleteRequest value,
ProtoBuf.ProtoReader reader)
{
  int field;
  while ((field = reader.ReadFieldHeader()) > 0)
  {
    if (field != 1)
    {}
    else
    {
      // Creation is deferred to the first field and registered with NoteObject, as in the other
      // readers.
      if (value == null) { Petito_Share.ClientServerPacket.ToServer.AccountDeleteRequest created =
                new Petito_Share.ClientServerPacket.ToServer.AccountDeleteRequest();
                ProtoBuf.ProtoReader.NoteObject(created, reader); value = created; }
      // A repeated field 1 replaces the earlier key.
      long userKey = reader.ReadInt64();
      value.UserKey = userKey;
      continue;
    }
    if (field != 2)
    {}
    else
    {
      if (value == null) { Petito_Share.ClientServerPacket.ToServer.AccountDeleteRequest created =
                new Petito_Share.ClientServerPacket.ToServer.AccountDeleteRequest();
                ProtoBuf.ProtoReader.NoteObject(created, reader); value = created; }
      // The null guard keeps an existing UserUUID if the read yields null.
      string userUuid = reader.ReadString();
      if (userUuid != null) { value.UserUUID = userUuid; }
      continue;
    }
    if (field != 3)
    {}
    else
    {
      if (value == null) { Petito_Share.ClientServerPacket.ToServer.AccountDeleteRequest created =
                new Petito_Share.ClientServerPacket.ToServer.AccountDeleteRequest();
                ProtoBuf.ProtoReader.NoteObject(created, reader); value = created; }
      int serverKey = reader.ReadInt32();
      value.ServerKey = serverKey;
      continue;
    }
    // Any other field still forces creation, then it is skipped so the next header can be read.
    if (value == null) { Petito_Share.ClientServerPacket.ToServer.AccountDeleteRequest created =
            new Petito_Share.ClientServerPacket.ToServer.AccountDeleteRequest();
            ProtoBuf.ProtoReader.NoteObject(created, reader); value = created; }
    reader.SkipField();
  }
  // An empty stream still returns a new AccountDeleteRequest, never null.
  if (value == null) { Petito_Share.ClientServerPacket.ToServer.
    AccountDeleteRequest created = new Petito_Share.ClientServerPacket.ToServer.AccountDeleteRequest();
    ProtoBuf.ProtoReader.NoteObject(created, reader); value = created; }
  return value;
}
/// <summary>
/// Writes the restore request: identifying fields 1 to 3, then one field 4 entry for each
/// ReStoreInfoList element.
/// </summary>
private static void Write(Petito_Share.ClientServerPacket.ToServer.UseriOSReStorePurchasedRequest value, ProtoBuf.ProtoWriter writer)
{
  if (value.GetType()
  != typeof(Petito_Share.ClientServerPacket.ToServer.UseriOSReStorePurchasedRequest))
  { ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Petito_Share.ClientServerPacket.ToServer.UseriOSReStorePurchasedRequest), value.GetType());
  }
  // The same zero-skipping rule as the other requests applies to UserKey and ServerKey.
  long userKey = value.UserKey;
  if (userKey != 0L)
  { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
     ProtoBuf.ProtoWriter.WriteInt64(userKey, writer); }
  string userUuid = value.UserUUID;
  if (userUuid == null){}
  else { ProtoBuf.ProtoWriter.
  WriteFieldHeader(2, ProtoBuf.WireType.String, writer); ProtoBuf.ProtoWriter.WriteString(userUuid, writer); }
  int serverKey = value.ServerKey;
  if (serverKey != 0)
  { ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
    ProtoBuf.ProtoWriter.WriteInt32(serverKey, writer); }
  // A null list writes nothing, and so does an empty one, because the loop runs zero times. The
  // two cases therefore look the same on the wire.
  List<Petito_Share.ClientServerPacket.ShareFormat.ReStoreInfo> reStoreInfoList = value.ReStoreInfoList;
  if (reStoreInfoList == null){}
  else
  {
    List<Petito_Share.ClientServerPacket.ShareFormat.ReStoreInfo> list = reStoreInfoList; foreach
     (Petito_Share.
      ClientServerPacket.ShareFormat.ReStoreInfo
        reStoreInfo in list)
    {
      // Each element is written as its own field 4 entry rather than as one packed block. Three
      // elements produce three separate headers of value 34 (field 4 shifted three bits plus type
      // 2), in list order.
      ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
      // Each element gets its own sub-item token, opened and closed within one iteration, and is
      // encoded by the ReStoreInfo overload of Write.
      ProtoBuf.SubItemToken
        token = ProtoBuf.ProtoWriter.StartSubItem(reStoreInfo, writer); Write(reStoreInfo, writer);
      ProtoBuf.ProtoWriter.EndSubItem(token, writer);
    }
  }
 }
}
