/*
 * Static Write and Read pairs that turn shared packet objects and enum values into protobuf wire
 * fields and back. Each Write checks that the object is exactly the expected type, then emits
 * every property that differs from its default as a numbered field. Each Read loops over field
 * headers until the current message ends. It creates the target object the first time any field
 * arrives, registers it with the reader, and skips field numbers it does not know. The enum
 * helpers carry a bare enum as field 1, and GetKeyImpl maps a CLR type to the integer key kept in
 * knownTypes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class PetitoClientPacketDataSerializerResponse : TypeModel
{
	/// <summary>
	/// Reads a StoryReward, with field 1 as StoryRewardType and field 2 as OpenId. If an existing
	/// instance is passed in, its fields are overwritten in place, and fields absent from the
	/// stream keep their old values.
	/// </summary>
	private static Petito_Share.ClientServerPacket.ShareFormat.StoryReward Read(Petito_Share.ClientServerPacket.ShareFormat.StoryReward instance, ProtoReader reader)
	{
		int num;
		// ReadFieldHeader returns 0 once the current message or sub-item is exhausted, which ends
		// the loop; a later field with the same number simply overwrites the earlier value.
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				if (num == 2)
				{
					// The object is created lazily, on whichever field comes first, so every
					// branch repeats the same null check before touching instance.
					if (instance == null)
					{
						Petito_Share.ClientServerPacket.ShareFormat.StoryReward storyReward = new Petito_Share.ClientServerPacket.ShareFormat.StoryReward();
						// NoteObject tells the reader about the new object as soon as it exists,
						// before any of its fields are filled in.
						ProtoReader.NoteObject(storyReward, reader);
						instance = storyReward;
					}
					int openId = (int)reader.ReadInt32();
					instance.OpenId = openId;
				}
				else
				{
					if (instance == null)
					{
						Petito_Share.ClientServerPacket.ShareFormat.StoryReward storyReward2 = new Petito_Share.ClientServerPacket.ShareFormat.StoryReward();
						ProtoReader.NoteObject(storyReward2, reader);
						instance = storyReward2;
					}
					// Unknown field numbers are consumed rather than rejected, so the stream stays
					// aligned and messages carrying extra fields still load.
					reader.SkipField();
				}
			}
			else
			{
				if (instance == null)
				{
					Petito_Share.ClientServerPacket.ShareFormat.StoryReward storyReward3 = new Petito_Share.ClientServerPacket.ShareFormat.StoryReward();
					ProtoReader.NoteObject(storyReward3, reader);
					instance = storyReward3;
				}
				// The cast does not check the value, so an integer with no named member in
				// StoryRewardTypes is stored as is.
				Petito_Share.Petito_Enum.StoryRewardTypes storyRewardType = (Petito_Share.Petito_Enum.StoryRewardTypes)reader.ReadInt32();
				instance.StoryRewardType = storyRewardType;
			}
		}
		// A message with no fields at all still yields a non-null object holding default values,
		// never null.
		if (instance == null)
		{
			Petito_Share.ClientServerPacket.ShareFormat.StoryReward storyReward4 = new Petito_Share.ClientServerPacket.ShareFormat.StoryReward();
			ProtoReader.NoteObject(storyReward4, reader);
			instance = storyReward4;
		}
		return instance;
	}

	/// <summary>
	/// Writes a BitGroupListRow as field 1 (GroupRowIndex, a varint) and field 2 (RowList, one
	/// varint per element).
	/// </summary>
	private static void Write(Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow instance, ProtoWriter writer)
	{
		// A subclass is rejected outright, because only the fields declared on BitGroupListRow
		// itself would be written and the extra data would be silently lost.
		if (((object)instance).GetType() != typeof(Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow), ((object)instance).GetType());
		}
		short groupRowIndex = instance.GroupRowIndex;
		// A zero index writes nothing, and the reader then leaves the property at its default
		// zero, so the round trip still gives 0.
		if (groupRowIndex != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt16(groupRowIndex, writer);
		}
		List<long> rowList = instance.RowList;
		// A null list and an empty list both produce no bytes, so the reader cannot tell them
		// apart and leaves RowList as the constructor set it.
		if (rowList != null)
		{
			IList list = rowList;
			{
				IEnumerator enumerator = default(IEnumerator);
				try
				{
					enumerator = list.GetEnumerator();
					while (enumerator.MoveNext())
					{
						long num = (long)enumerator.Current;
						// Elements are written unpacked, each with its own header. For example,
						// {5, 300} becomes header, 5, header, then 300 as two varint bytes; list
						// order is kept.
						ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
						ProtoWriter.WriteInt64(num, writer);
					}
				}
				finally
				{
					// The non-generic enumerator is disposed only when it implements IDisposable,
					// and the finally block guarantees this even if a write throws mid-list.
					if (enumerator is IDisposable)
					{
						((IDisposable)enumerator).Dispose();
					}
				}
			}
		}
	}

	/// <summary>
	/// Reads a BitGroupListRow. Field 2 entries are appended to RowList rather than replacing it,
	/// so values from several field-2 runs, or from an instance passed in, accumulate.
	/// </summary>
	private static Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow Read(Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow instance, ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				if (num == 2)
				{
					if (instance == null)
					{
						Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow bitGroupListRow = new Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow();
						ProtoReader.NoteObject(bitGroupListRow, reader);
						instance = bitGroupListRow;
					}
					// The original reference is kept in rowList so that, after reading, the code
					// can tell whether a new list was created and needs assigning.
					List<long> list = instance.RowList;
					List<long> rowList = list;
					if (list == null)
					{
						// A new list is made only when the property is null; an existing list is
						// reused and appended to.
						list = new List<long>();
					}
					// Both encodings of a repeated field are accepted: separate varint fields when
					// the wire type is Variant, or one length-delimited packed block when it is
					// String.
					if (reader.WireType != WireType.String)
					{
						// TryReadFieldHeader consumes the next header only if it carries this same
						// field number, so a run of consecutive field-2 values is read here in one
						// go. The first different header is left for the outer loop.
						int fieldNumber = reader.FieldNumber;
						do
						{
							long num2 = (long)reader.ReadInt64();
							list.Add(num2);
						}
						while (reader.TryReadFieldHeader(fieldNumber));
					}
					else
					{
						// In the packed form, StartSubItem limits reading to the block's length,
						// and HasSubValue stays true until that length is used up. EndSubItem must
						// be paired with the same token to restore the outer limit.
						SubItemToken token = ProtoReader.StartSubItem(reader);
						while (ProtoReader.HasSubValue(WireType.Variant, reader))
						{
							long num2 = (long)reader.ReadInt64();
							list.Add(num2);
						}
						ProtoReader.EndSubItem(token, reader);
					}
					// If the list read into was already the property's own list, rowList becomes
					// null and no assignment is needed. If it was new, it is stored. For example,
					// with RowList null, reading 5 and 300 creates a list that is then assigned to
					// the property.
					rowList = ((rowList != list) ? list : null);
					if (rowList != null)
					{
						instance.RowList = rowList;
					}
				}
				else
				{
					if (instance == null)
					{
						Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow bitGroupListRow2 = new Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow();
						ProtoReader.NoteObject(bitGroupListRow2, reader);
						instance = bitGroupListRow2;
					}
					reader.SkipField();
				}
			}
			else
			{
				if (instance == null)
				{
					Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow bitGroupListRow3 = new Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow();
					ProtoReader.NoteObject(bitGroupListRow3, reader);
					instance = bitGroupListRow3;
				}
				// Field 1 is read as a 16-bit value to match the short property written by
				// WriteInt16.
				short groupRowIndex = reader.ReadInt16();
				instance.GroupRowIndex = groupRowIndex;
			}
		}
		if (instance == null)
		{
			Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow bitGroupListRow4 = new Petito_Share.ClientServerPacket.ShareFormat.BitGroupListRow();
			ProtoReader.NoteObject(bitGroupListRow4, reader);
			instance = bitGroupListRow4;
		}
		return instance;
	}

	/// <summary>
	/// A bare ConsumableItemTypes value is written as field 1 holding its integer value as a
	/// varint; the same layout is used by every enum helper below.
	/// </summary>
	private static void Write(Petito_Share.Petito_Enum.ConsumableItemTypes value, ProtoWriter writer)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32((int)value, writer);
	}

	/// <summary>
	/// Only the value of a field whose header has already been read is consumed here; the value
	/// parameter is ignored and any integer is cast without a range check.
	/// </summary>
	private static Petito_Share.Petito_Enum.ConsumableItemTypes Read(Petito_Share.Petito_Enum.ConsumableItemTypes value, ProtoReader reader)
	{
		return (Petito_Share.Petito_Enum.ConsumableItemTypes)reader.ReadInt32();
	}

	private static void Write(Petito_Share.Petito_Enum.InGameItemUseTypes value, ProtoWriter writer)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32((int)value, writer);
	}

	private static Petito_Share.Petito_Enum.InGameItemUseTypes Read(Petito_Share.Petito_Enum.InGameItemUseTypes value, ProtoReader reader)
	{
		return (Petito_Share.Petito_Enum.InGameItemUseTypes)reader.ReadInt32();
	}

	/// <summary>
	/// Writes a MailBox as fields 1 to 8. Each is omitted when it holds its default (0, null,
	/// TimeSpan.Zero or false), so a fresh MailBox encodes to zero bytes.
	/// </summary>
	private static void Write(Petito_Share.ClientServerPacket.ShareFormat.MailBox instance, ProtoWriter writer)
	{
		if (((object)instance).GetType() != typeof(Petito_Share.ClientServerPacket.ShareFormat.MailBox))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(Petito_Share.ClientServerPacket.ShareFormat.MailBox), ((object)instance).GetType());
		}
		long index = instance.Index;
		if (index != 0L)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt64(index, writer);
		}
		Petito_Share.Petito_Enum.RewardTypes rewardType = instance.RewardType;
		// The enum member with value 0 is treated as the default and not sent; the reader then
		// leaves RewardType at that same zero value.
		if (rewardType != 0)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt32((int)rewardType, writer);
		}
		int itemType = instance.ItemType;
		if (itemType != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			ProtoWriter.WriteInt32(itemType, writer);
		}
		int itemCount = instance.ItemCount;
		if (itemCount != 0)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
			ProtoWriter.WriteInt32(itemCount, writer);
		}
		// Only null is skipped, so an empty string is still sent as field 5 with length 0 and
		// arrives as an empty string rather than null.
		string senderName = instance.SenderName;
		if (senderName != null)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
			ProtoWriter.WriteString(senderName, writer);
		}
		string message = instance.Message;
		if (message != null)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
			ProtoWriter.WriteString(message, writer);
		}
		TimeSpan expireTime = instance.ExpireTime;
		// The wire type is String because BclHelpers writes a TimeSpan as a nested
		// length-delimited message, not as a single varint. Negative spans are written too; only
		// exactly zero is left out.
		if (!(expireTime == TimeSpan.Zero))
		{
			ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
			BclHelpers.WriteTimeSpan(expireTime, writer);
		}
		bool isExpire = instance.IsExpire;
		// Only true is sent, because false is the default the reader already leaves in place.
		if (isExpire)
		{
			ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(isExpire, writer);
		}
	}

	/// <summary>
	/// Reads a MailBox field by field, and in any order, using the same numbering as Write. The
	/// matching field-1 branch for Index sits in the final else.
	/// </summary>
	private static Petito_Share.ClientServerPacket.ShareFormat.MailBox Read(Petito_Share.ClientServerPacket.ShareFormat.MailBox instance, ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				if (num == 2)
				{
					if (instance == null)
					{
						Petito_Share.ClientServerPacket.ShareFormat.MailBox mailBox = new Petito_Share.ClientServerPacket.ShareFormat.MailBox();
						ProtoReader.NoteObject(mailBox, reader);
						instance = mailBox;
					}
					Petito_Share.Petito_Enum.RewardTypes rewardType = (Petito_Share.Petito_Enum.RewardTypes)reader.ReadInt32();
					instance.RewardType = rewardType;
				}
				else if (num == 3)
				{
					if (instance == null)
					{
						Petito_Share.ClientServerPacket.ShareFormat.MailBox mailBox2 = new Petito_Share.ClientServerPacket.ShareFormat.MailBox();
						ProtoReader.NoteObject(mailBox2, reader);
						instance = mailBox2;
					}
					int itemType = (int)reader.ReadInt32();
					instance.ItemType = itemType;
				}
				else if (num == 4)
				{
					if (instance == null)
					{
						Petito_Share.ClientServerPacket.ShareFormat.MailBox mailBox3 = new Petito_Share.ClientServerPacket.ShareFormat.MailBox();
						ProtoReader.NoteObject(mailBox3, reader);
						instance = mailBox3;
					}
					int itemCount = (int)reader.ReadInt32();
					instance.ItemCount = itemCount;
				}
				else if (num == 5)
				{
					if (instance == null)
					{
						Petito_Share.ClientServerPacket.ShareFormat.MailBox mailBox4 = new Petito_Share.ClientServerPacket.ShareFormat.MailBox();
						ProtoReader.NoteObject(mailBox4, reader);
						instance = mailBox4;
					}
					// The null check means a null result would leave the existing SenderName
					// untouched instead of clearing it.
					string text = reader.ReadString();
					if (text != null)
					{
						instance.SenderName = text;
					}
				}
				else if (num == 6)
				{
					if (instance == null)
					{
						Petito_Share.ClientServerPacket.ShareFormat.MailBox mailBox5 = new Petito_Share.ClientServerPacket.ShareFormat.MailBox();
						ProtoReader.NoteObject(mailBox5, reader);
						instance = mailBox5;
					}
					string text = reader.ReadString();
					if (text != null)
					{
						instance.Message = text;
					}
				}
				else if (num == 7)
				{
					if (instance == null)
					{
						Petito_Share.ClientServerPacket.ShareFormat.MailBox mailBox6 = new Petito_Share.ClientServerPacket.ShareFormat.MailBox();
						ProtoReader.NoteObject(mailBox6, reader);
						instance = mailBox6;
					}
					// ReadTimeSpan consumes the nested message produced by WriteTimeSpan, so
					// fields 7 and 8 must keep these wire types on both sides.
					TimeSpan timeSpan = BclHelpers.ReadTimeSpan(reader);
					instance.ExpireTime = timeSpan;
				}
				else if (num == 8)
				{
					if (instance == null)
					{
						Petito_Share.ClientServerPacket.ShareFormat.MailBox mailBox7 = new Petito_Share.ClientServerPacket.ShareFormat.MailBox();
						ProtoReader.NoteObject(mailBox7, reader);
						instance = mailBox7;
					}
					bool isExpire = reader.ReadBoolean();
					instance.IsExpire = isExpire;
				}
				else
				{
					if (instance == null)
					{
						Petito_Share.ClientServerPacket.ShareFormat.MailBox mailBox8 = new Petito_Share.ClientServerPacket.ShareFormat.MailBox();
						ProtoReader.NoteObject(mailBox8, reader);
						instance = mailBox8;
					}
					reader.SkipField();
				}
			}
			else
			{
				if (instance == null)
				{
					Petito_Share.ClientServerPacket.ShareFormat.MailBox mailBox9 = new Petito_Share.ClientServerPacket.ShareFormat.MailBox();
					ProtoReader.NoteObject(mailBox9, reader);
					instance = mailBox9;
				}
				// Index is a 64-bit varint; reading it as Int64 keeps values above the Int32 range
				// intact.
				long index = reader.ReadInt64();
				instance.Index = index;
			}
		}
		if (instance == null)
		{
			Petito_Share.ClientServerPacket.ShareFormat.MailBox mailBox10 = new Petito_Share.ClientServerPacket.ShareFormat.MailBox();
			ProtoReader.NoteObject(mailBox10, reader);
			instance = mailBox10;
		}
		return instance;
	}

	/// <summary>
	/// Writes an AchievementAccumulate as field 1 (type) and field 2 (Count). A negative Count is
	/// still written, and as a plain Int32 varint it is sign-extended to ten bytes.
	/// </summary>
	private static void Write(Petito_Share.ClientServerPacket.ShareFormat.AchievementAccumulate instance, ProtoWriter writer)
	{
		if (((object)instance).GetType() != typeof(Petito_Share.ClientServerPacket.ShareFormat.AchievementAccumulate))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(Petito_Share.ClientServerPacket.ShareFormat.AchievementAccumulate), ((object)instance).GetType());
		}
		Petito_Share.Petito_Enum.AchievementAccumulateTypes achievementAccumulateType = instance.AchievementAccumulateType;
		if (achievementAccumulateType != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt32((int)achievementAccumulateType, writer);
		}
		int count = instance.Count;
		if (count != 0)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt32(count, writer);
		}
	}

	/// <summary>
	/// Reads an AchievementAccumulate. Without field 2, Count keeps its current value, which is 0
	/// for a newly created object.
	/// </summary>
	private static Petito_Share.ClientServerPacket.ShareFormat.AchievementAccumulate Read(Petito_Share.ClientServerPacket.ShareFormat.AchievementAccumulate instance, ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				if (num == 2)
				{
					if (instance == null)
					{
						Petito_Share.ClientServerPacket.ShareFormat.AchievementAccumulate achievementAccumulate = new Petito_Share.ClientServerPacket.ShareFormat.AchievementAccumulate();
						ProtoReader.NoteObject(achievementAccumulate, reader);
						instance = achievementAccumulate;
					}
					int count = (int)reader.ReadInt32();
					instance.Count = count;
				}
				else
				{
					if (instance == null)
					{
						Petito_Share.ClientServerPacket.ShareFormat.AchievementAccumulate achievementAccumulate2 = new Petito_Share.ClientServerPacket.ShareFormat.AchievementAccumulate();
						ProtoReader.NoteObject(achievementAccumulate2, reader);
						instance = achievementAccumulate2;
					}
					reader.SkipField();
				}
			}
			else
			{
				if (instance == null)
				{
					Petito_Share.ClientServerPacket.ShareFormat.AchievementAccumulate achievementAccumulate3 = new Petito_Share.ClientServerPacket.ShareFormat.AchievementAccumulate();
					ProtoReader.NoteObject(achievementAccumulate3, reader);
					instance = achievementAccumulate3;
				}
				Petito_Share.Petito_Enum.AchievementAccumulateTypes achievementAccumulateType = (Petito_Share.Petito_Enum.AchievementAccumulateTypes)reader.ReadInt32();
				instance.AchievementAccumulateType = achievementAccumulateType;
			}
		}
		if (instance == null)
		{
			Petito_Share.ClientServerPacket.ShareFormat.AchievementAccumulate achievementAccumulate4 = new Petito_Share.ClientServerPacket.ShareFormat.AchievementAccumulate();
			ProtoReader.NoteObject(achievementAccumulate4, reader);
			instance = achievementAccumulate4;
		}
		return instance;
	}

	/// <summary>
	/// Writes a PartTimeItem as field 1 (type) and field 2 (RemainingTime). The time is a nested
	/// TimeSpan message and is omitted only when exactly zero.
	/// </summary>
	private static void Write(Petito_Share.ClientServerPacket.ShareFormat.PartTimeItem instance, ProtoWriter writer)
	{
		if (((object)instance).GetType() != typeof(Petito_Share.ClientServerPacket.ShareFormat.PartTimeItem))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(Petito_Share.ClientServerPacket.ShareFormat.PartTimeItem), ((object)instance).GetType());
		}
		Petito_Share.Petito_Enum.PartTimeItemTypes partTimeItemType = instance.PartTimeItemType;
		if (partTimeItemType != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt32((int)partTimeItemType, writer);
		}
		TimeSpan remainingTime = instance.RemainingTime;
		if (!(remainingTime == TimeSpan.Zero))
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			BclHelpers.WriteTimeSpan(remainingTime, writer);
		}
	}

	/// <summary>
	/// Reads a PartTimeItem. RemainingTime comes back as TimeSpan.Zero on a new object whenever
	/// field 2 was left out by the writer.
	/// </summary>
	private static Petito_Share.ClientServerPacket.ShareFormat.PartTimeItem Read(Petito_Share.ClientServerPacket.ShareFormat.PartTimeItem instance, ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				if (num == 2)
				{
					if (instance == null)
					{
						Petito_Share.ClientServerPacket.ShareFormat.PartTimeItem partTimeItem = new Petito_Share.ClientServerPacket.ShareFormat.PartTimeItem();
						ProtoReader.NoteObject(partTimeItem, reader);
						instance = partTimeItem;
					}
					TimeSpan timeSpan = BclHelpers.ReadTimeSpan(reader);
					instance.RemainingTime = timeSpan;
				}
				else
				{
					if (instance == null)
					{
						Petito_Share.ClientServerPacket.ShareFormat.PartTimeItem partTimeItem2 = new Petito_Share.ClientServerPacket.ShareFormat.PartTimeItem();
						ProtoReader.NoteObject(partTimeItem2, reader);
						instance = partTimeItem2;
					}
					reader.SkipField();
				}
			}
			else
			{
				if (instance == null)
				{
					Petito_Share.ClientServerPacket.ShareFormat.PartTimeItem partTimeItem3 = new Petito_Share.ClientServerPacket.ShareFormat.PartTimeItem();
					ProtoReader.NoteObject(partTimeItem3, reader);
					instance = partTimeItem3;
				}
				Petito_Share.Petito_Enum.PartTimeItemTypes partTimeItemType = (Petito_Share.Petito_Enum.PartTimeItemTypes)reader.ReadInt32();
				instance.PartTimeItemType = partTimeItemType;
			}
		}
		if (instance == null)
		{
			Petito_Share.ClientServerPacket.ShareFormat.PartTimeItem partTimeItem4 = new Petito_Share.ClientServerPacket.ShareFormat.PartTimeItem();
			ProtoReader.NoteObject(partTimeItem4, reader);
			instance = partTimeItem4;
		}
		return instance;
	}

	/// <summary>
	/// Writes a UnityReward with the same two-field layout as AchievementAccumulate: field 1 for
	/// the enum type and field 2 for Count, with zeros omitted.
	/// </summary>
	private static void Write(Petito_Share.ClientServerPacket.ShareFormat.UnityReward instance, ProtoWriter writer)
	{
		if (((object)instance).GetType() != typeof(Petito_Share.ClientServerPacket.ShareFormat.UnityReward))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(Petito_Share.ClientServerPacket.ShareFormat.UnityReward), ((object)instance).GetType());
		}
		Petito_Share.Petito_Enum.UnityRewardTypes unityRewardType = instance.UnityRewardType;
		if (unityRewardType != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt32((int)unityRewardType, writer);
		}
		int count = instance.Count;
		if (count != 0)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt32(count, writer);
		}
	}

	/// <summary>
	/// Reads a UnityReward, overwriting fields on a passed-in instance or lazily creating one on
	/// the first field, or at the end if there were none.
	/// </summary>
	private static Petito_Share.ClientServerPacket.ShareFormat.UnityReward Read(Petito_Share.ClientServerPacket.ShareFormat.UnityReward instance, ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				if (num == 2)
				{
					if (instance == null)
					{
						Petito_Share.ClientServerPacket.ShareFormat.UnityReward unityReward = new Petito_Share.ClientServerPacket.ShareFormat.UnityReward();
						ProtoReader.NoteObject(unityReward, reader);
						instance = unityReward;
					}
					int count = (int)reader.ReadInt32();
					instance.Count = count;
				}
				else
				{
					if (instance == null)
					{
						Petito_Share.ClientServerPacket.ShareFormat.UnityReward unityReward2 = new Petito_Share.ClientServerPacket.ShareFormat.UnityReward();
						ProtoReader.NoteObject(unityReward2, reader);
						instance = unityReward2;
					}
					reader.SkipField();
				}
			}
			else
			{
				if (instance == null)
				{
					Petito_Share.ClientServerPacket.ShareFormat.UnityReward unityReward3 = new Petito_Share.ClientServerPacket.ShareFormat.UnityReward();
					ProtoReader.NoteObject(unityReward3, reader);
					instance = unityReward3;
				}
				Petito_Share.Petito_Enum.UnityRewardTypes unityRewardType = (Petito_Share.Petito_Enum.UnityRewardTypes)reader.ReadInt32();
				instance.UnityRewardType = unityRewardType;
			}
		}
		if (instance == null)
		{
			Petito_Share.ClientServerPacket.ShareFormat.UnityReward unityReward4 = new Petito_Share.ClientServerPacket.ShareFormat.UnityReward();
			ProtoReader.NoteObject(unityReward4, reader);
			instance = unityReward4;
		}
		return instance;
	}

	/// <summary>
	/// Standalone RewardTypes helper: field 1 varint on write, and on read a raw integer cast back
	/// to the enum, with the field header already consumed by the caller.
	/// </summary>
	private static void Write(Petito_Share.Petito_Enum.RewardTypes value, ProtoWriter writer)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32((int)value, writer);
	}

	private static Petito_Share.Petito_Enum.RewardTypes Read(Petito_Share.Petito_Enum.RewardTypes value, ProtoReader reader)
	{
		return (Petito_Share.Petito_Enum.RewardTypes)reader.ReadInt32();
	}

	/// <summary>
	/// Same field-1 varint layout for StoryRewardTypes; the matching Read accepts integers outside
	/// the named members without error.
	/// </summary>
	private static void Write(Petito_Share.Petito_Enum.StoryRewardTypes value, ProtoWriter writer)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32((int)value, writer);
	}

	private static Petito_Share.Petito_Enum.StoryRewardTypes Read(Petito_Share.Petito_Enum.StoryRewardTypes value, ProtoReader reader)
	{
		return (Petito_Share.Petito_Enum.StoryRewardTypes)reader.ReadInt32();
	}

	/// <summary>
	/// Same field-1 varint layout for AchievementAccumulateTypes.
	/// </summary>
	private static void Write(Petito_Share.Petito_Enum.AchievementAccumulateTypes value, ProtoWriter writer)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32((int)value, writer);
	}

	private static Petito_Share.Petito_Enum.AchievementAccumulateTypes Read(Petito_Share.Petito_Enum.AchievementAccumulateTypes value, ProtoReader reader)
	{
		return (Petito_Share.Petito_Enum.AchievementAccumulateTypes)reader.ReadInt32();
	}

	/// <summary>
	/// Same field-1 varint layout for PartTimeItemTypes.
	/// </summary>
	private static void Write(Petito_Share.Petito_Enum.PartTimeItemTypes value, ProtoWriter writer)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32((int)value, writer);
	}

	private static Petito_Share.Petito_Enum.PartTimeItemTypes Read(Petito_Share.Petito_Enum.PartTimeItemTypes value, ProtoReader reader)
	{
		return (Petito_Share.Petito_Enum.PartTimeItemTypes)reader.ReadInt32();
	}

	/// <summary>
	/// Same field-1 varint layout for UnityRewardTypes.
	/// </summary>
	private static void Write(Petito_Share.Petito_Enum.UnityRewardTypes value, ProtoWriter writer)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32((int)value, writer);
	}

	private static Petito_Share.Petito_Enum.UnityRewardTypes Read(Petito_Share.Petito_Enum.UnityRewardTypes value, ProtoReader reader)
	{
		return (Petito_Share.Petito_Enum.UnityRewardTypes)reader.ReadInt32();
	}

	/// <summary>
	/// Looks up the type in the knownTypes dictionary and returns its integer key. A type that is
	/// not registered returns -1 instead of throwing, so callers must check for that value.
	/// </summary>
	protected override int GetKeyImpl(Type type)
	{
		int value;
		if (knownTypes.TryGetValue(type, out value))
		{
			return value;
		}
		return -1;
	}

	/// <summary>
	/// Returning false means DateTime values are serialized without their Kind, so a UTC or local
	/// marker does not survive the round trip.
	/// </summary>
	protected override bool SerializeDateTimeKind()
	{
		return false;
	}
}
