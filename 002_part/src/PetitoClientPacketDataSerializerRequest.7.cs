/*
 * Converts shop and reward request objects to and from the protobuf wire format through
 * hand-written Write/Read pairs on a TypeModel, one pair per type. Each Write emits its fields in
 * ascending tag order and skips default values (zero, NONE, null). Each Read loops over field
 * headers and creates the target object the first time any field arrives, including unknown ones,
 * and records it with NoteObject. Nested RewardItem entries are wrapped in StartSubItem/EndSubItem
 * around the RewardItem overloads. The enum helpers write or read a single varint, and GetKeyImpl
 * maps a Type to its key through knownTypes.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using Petito_Share.ClientServerPacket.ShareFormat;
using static Petito_Share.Petito_Enum;

public sealed partial class PetitoClientPacketDataSerializerRequest : TypeModel
{
	/// <summary>
	/// Writes ShopStar as tags 1–6. Defaults are omitted, so an object with Uid 0, both enums NONE,
	/// a null list and zero stars produces no bytes at all, and reading that back gives a plain new
	/// ShopStar.
	/// </summary>
	private static void Write(ShopStar obj, ProtoWriter writer)
	{
		// The type must match exactly. A subclass instance throws here, because only ShopStar's
		// own fields would be written and any subtype data would be dropped.
		if ((object)((object)obj).GetType() != typeof(ShopStar))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(ShopStar), ((object)obj).GetType());
		}
		int num = obj.Uid;
		checked
		{
			SubItemToken val;
			if (num != 0)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
				ProtoWriter.WriteInt32(num, writer);
			}
			ShopProductTypes num2 = obj.ShopProductType;
			if (num2 != ShopProductTypes.NONE)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
				ProtoWriter.WriteInt32((int)num2, writer);
			}
			ShopPriceTypes num3 = obj.ShopPriceType;
			if (num3 != ShopPriceTypes.NONE)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
				ProtoWriter.WriteInt32((int)num3, writer);
			}
			// A null list and an empty list both write nothing, so after a round trip the reader
			// cannot tell them apart.
			List<RewardItem> acquireRewardList = obj.AcquireRewardList;
			if (acquireRewardList != null)
			{
				List<RewardItem> list = acquireRewardList;
				using (List<RewardItem>.Enumerator enumerator = list.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						RewardItem val2 = enumerator.Current;
						// Each element becomes its own tag-4 length-delimited record, written as
						// repeated rather than packed. Three rewards therefore produce three tag-4
						// headers.
						ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
						// StartSubItem reserves the length prefix and EndSubItem fills it in. The
						// token has to be handed back to EndSubItem after the element's fields are
						// written, or the length would be wrong.
						val = ProtoWriter.StartSubItem((object)(val2), writer);
						Write(val2, writer);
						ProtoWriter.EndSubItem(val, writer);
					}
				}
			}
			int star = obj.Star;
			if (star != 0)
			{
				ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
				ProtoWriter.WriteInt32(star, writer);
			}
			int useStar = obj.UseStar;
			if (useStar != 0)
			{
				ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
				ProtoWriter.WriteInt32(useStar, writer);
			}
		}
	}

	/// <summary>
	/// Merges into obj if one is passed and otherwise builds a new instance. For a scalar tag that
	/// appears twice, the last value wins because each occurrence simply assigns the property
	/// again.
	/// </summary>
	private static ShopStar Read(ShopStar obj, ProtoReader reader)
	{
		int field;
		checked
		{
			// ReadFieldHeader returns 0 at the end of the message or sub-item, which ends the
			// loop.
			while ((field = reader.ReadFieldHeader()) > 0)
			{
				if (field != 1)
				{
					if (field != 2)
					{
						if (field != 3)
						{
							if (field != 4)
							{
								if (field != 5)
								{
									if (field != 6)
									{
										// An unknown tag still creates the object, so a message
										// holding only unknown fields yields an instance.
										// SkipField then consumes the payload according to its
										// wire type.
										if (obj == null)
										{
											ShopStar obj6 = new ShopStar();
											ProtoReader.NoteObject((object)obj6, reader);
											obj = obj6;
										}
										reader.SkipField();
									}
									else
									{
										if (obj == null)
										{
											ShopStar obj5 = new ShopStar();
											ProtoReader.NoteObject((object)obj5, (ProtoReader)reader);
											obj = obj5;
										}
										int use = reader.ReadInt32();
										obj.UseStar = use;
									}
								}
								else
								{
									if (obj == null)
									{
										ShopStar obj4 = new ShopStar();
										ProtoReader.NoteObject((object)obj4, (ProtoReader)reader);
										obj = obj4;
									}
									int val2 = reader.ReadInt32();
									obj.Star = val2;
								}
							}
							else
							{
								if (obj == null)
								{
									ShopStar obj3 = new ShopStar();
									ProtoReader.NoteObject((object)obj3, (ProtoReader)reader);
									obj = obj3;
								}
								// An existing list is appended to and a new one is assigned back
								// only when it was created here. Example: with a null list and two
								// tag-4 records, a new list of 2 is assigned. With an existing
								// list of 1, that same list grows to 3 and no assignment is
								// needed.
								List<RewardItem> list = obj.AcquireRewardList;
								List<RewardItem> list2 = list;
								if (list == null)
								{
									list = new List<RewardItem>();
								}
								List<RewardItem> list3 = list;
								// The tag is captured so that TryReadFieldHeader keeps consuming
								// only consecutive tag-4 headers. A tag-4 record that appears
								// later, after other fields, comes back to this branch and appends
								// to the same list.
								int fieldNumber = reader.FieldNumber;
								do
								{
									List<RewardItem> list4 = list3;
									SubItemToken val = ProtoReader.StartSubItem((ProtoReader)reader);
									// Passing null makes the RewardItem reader build a fresh
									// element for each record.
									RewardItem rewardItem = Read((RewardItem)(null), reader);
									ProtoReader.EndSubItem(val, reader);
									list4.Add(rewardItem);
								}
								while (reader.TryReadFieldHeader(fieldNumber));
								// list2 becomes null when the list read into is the one already on
								// obj, which skips the redundant setter call.
								list2 = ((object)list2 == (object)list3) ? null : list3;
								if (list2 != null)
								{
									obj.AcquireRewardList = list2;
								}
							}
						}
						else
						{
							if (obj == null)
							{
								ShopStar obj7 = new ShopStar();
								ProtoReader.NoteObject((object)obj7, (ProtoReader)reader);
								obj = obj7;
							}
							// The cast does no range check, so an unknown numeric value is stored
							// in the enum as it is.
							ShopPriceTypes shopPriceType = (ShopPriceTypes)reader.ReadInt32();
							obj.ShopPriceType = shopPriceType;
						}
					}
					else
					{
						if (obj == null)
						{
							ShopStar obj8 = new ShopStar();
							ProtoReader.NoteObject((object)obj8, (ProtoReader)reader);
							obj = obj8;
						}
						ShopProductTypes shopProductType = (ShopProductTypes)reader.ReadInt32();
						obj.ShopProductType = shopProductType;
					}
				}
				else
				{
					if (obj == null)
					{
						ShopStar obj2 = new ShopStar();
						ProtoReader.NoteObject((object)obj2, (ProtoReader)reader);
						obj = obj2;
					}
					int num = reader.ReadInt32();
					obj.Uid = num;
				}
			}
		}
		// Empty input reads no headers at all, so this still returns a new default instance rather
		// than null.
		if (obj == null)
		{
			ShopStar obj9 = new ShopStar();
			ProtoReader.NoteObject((object)obj9, reader);
			obj = obj9;
		}
		return obj;
	}

	/// <summary>
	/// Shares tags 1–5 with ShopStar, but tag 6 here is MarketType instead of UseStar. Tags 7 and 8
	/// carry the order id and receipt token.
	/// </summary>
	private static void Write(ShopRealMoney obj, ProtoWriter writer)
	{
		if ((object)((object)obj).GetType() != typeof(ShopRealMoney))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(ShopRealMoney), ((object)obj).GetType());
		}
		int num = obj.Uid;
		checked
		{
			SubItemToken val;
			if (num != 0)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
				ProtoWriter.WriteInt32(num, writer);
			}
			// Enums are written as Int32 varints, so a negative enum value would take ten bytes on
			// the wire.
			ShopProductTypes num2 = obj.ShopProductType;
			if (num2 != ShopProductTypes.NONE)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
				ProtoWriter.WriteInt32((int)num2, writer);
			}
			ShopPriceTypes num3 = obj.ShopPriceType;
			if (num3 != ShopPriceTypes.NONE)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
				ProtoWriter.WriteInt32((int)num3, writer);
			}
			List<RewardItem> acquireRewardList = obj.AcquireRewardList;
			if (acquireRewardList != null)
			{
				List<RewardItem> list = acquireRewardList;
				using (List<RewardItem>.Enumerator enumerator = list.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						RewardItem val2 = enumerator.Current;
						ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
						val = ProtoWriter.StartSubItem((object)(val2), writer);
						Write(val2, writer);
						ProtoWriter.EndSubItem(val, writer);
					}
				}
			}
			int star = obj.Star;
			if (star != 0)
			{
				ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
				ProtoWriter.WriteInt32(star, writer);
			}
			MarketTypes marketType = obj.MarketType;
			if (marketType != default(MarketTypes))
			{
				ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
				ProtoWriter.WriteInt32((int)marketType, writer);
			}
			// A null string is omitted, while an empty string is written as a zero-length field.
			// The reader can therefore tell null from empty.
			string orderId = obj.OrderId;
			if (orderId != null)
			{
				ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
				ProtoWriter.WriteString(orderId, writer);
			}
			string receiptToken = obj.ReceiptToken;
			if (receiptToken != null)
			{
				ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
				ProtoWriter.WriteString(receiptToken, writer);
			}
		}
	}

	private static ShopRealMoney Read(ShopRealMoney obj, ProtoReader reader)
	{
		int field;
		checked
		{
			while ((field = reader.ReadFieldHeader()) > 0)
			{
				if (field != 1)
				{
					if (field != 2)
					{
						if (field != 3)
						{
							if (field != 4)
							{
								if (field != 5)
								{
									if (field != 6)
									{
										if (field != 7)
										{
											// Any tag above 8, or any other unmatched tag, falls
											// through to SkipField after the object has been
											// created.
											if (field != 8)
											{
												if (obj == null)
												{
													ShopRealMoney obj8 = new ShopRealMoney();
													ProtoReader.NoteObject((object)obj8, (ProtoReader)reader);
													obj = obj8;
												}
												reader.SkipField();
											}
											else
											{
												if (obj == null)
												{
													ShopRealMoney obj7 = new ShopRealMoney();
													ProtoReader.NoteObject((object)obj7, (ProtoReader)reader);
													obj = obj7;
												}
												// A null result leaves any ReceiptToken already on a
												// merged obj unchanged.
												string receiptToken = reader.ReadString();
												if (receiptToken != null)
												{
													obj.ReceiptToken = receiptToken;
												}
											}
										}
										else
										{
											if (obj == null)
											{
												ShopRealMoney obj6 = new ShopRealMoney();
												ProtoReader.NoteObject((object)obj6, (ProtoReader)reader);
												obj = obj6;
											}
											string orderId = reader.ReadString();
											if (orderId != null)
											{
												obj.OrderId = orderId;
											}
										}
									}
									else
									{
										if (obj == null)
										{
											ShopRealMoney obj5 = new ShopRealMoney();
											ProtoReader.NoteObject((object)obj5, (ProtoReader)reader);
											obj = obj5;
										}
										// Tag 6 is decoded as MarketType here. Bytes written by
										// the ShopStar writer would land their UseStar in this
										// field if read as ShopRealMoney.
										MarketTypes marketType = (MarketTypes)reader.ReadInt32();
										obj.MarketType = marketType;
									}
								}
								else
								{
									if (obj == null)
									{
										ShopRealMoney obj4 = new ShopRealMoney();
										ProtoReader.NoteObject((object)obj4, (ProtoReader)reader);
										obj = obj4;
									}
									int val2 = reader.ReadInt32();
									obj.Star = val2;
								}
							}
							else
							{
								if (obj == null)
								{
									ShopRealMoney obj3 = new ShopRealMoney();
									ProtoReader.NoteObject((object)obj3, (ProtoReader)reader);
									obj = obj3;
								}
								List<RewardItem> list = obj.AcquireRewardList;
								List<RewardItem> list2 = list;
								if (list == null)
								{
									list = new List<RewardItem>();
								}
								List<RewardItem> list3 = list;
								int fieldNumber = reader.FieldNumber;
								do
								{
									List<RewardItem> list4 = list3;
									SubItemToken val = ProtoReader.StartSubItem((ProtoReader)reader);
									RewardItem rewardItem = Read((RewardItem)(null), reader);
									ProtoReader.EndSubItem(val, reader);
									list4.Add(rewardItem);
								}
								while (reader.TryReadFieldHeader(fieldNumber));
								list2 = ((object)list2 == (object)list3) ? null : list3;
								if (list2 != null)
								{
									obj.AcquireRewardList = list2;
								}
							}
						}
						else
						{
							if (obj == null)
							{
								ShopRealMoney obj9 = new ShopRealMoney();
								ProtoReader.NoteObject((object)obj9, (ProtoReader)reader);
								obj = obj9;
							}
							ShopPriceTypes shopPriceType = (ShopPriceTypes)reader.ReadInt32();
							obj.ShopPriceType = shopPriceType;
						}
					}
					else
					{
						if (obj == null)
						{
							ShopRealMoney obj10 = new ShopRealMoney();
							ProtoReader.NoteObject((object)obj10, (ProtoReader)reader);
							obj = obj10;
						}
						ShopProductTypes shopProductType = (ShopProductTypes)reader.ReadInt32();
						obj.ShopProductType = shopProductType;
					}
				}
				else
				{
					if (obj == null)
					{
						ShopRealMoney obj2 = new ShopRealMoney();
						ProtoReader.NoteObject((object)obj2, (ProtoReader)reader);
						obj = obj2;
					}
					int num = reader.ReadInt32();
					obj.Uid = num;
				}
			}
		}
		if (obj == null)
		{
			ShopRealMoney obj11 = new ShopRealMoney();
			ProtoReader.NoteObject((object)obj11, reader);
			obj = obj11;
		}
		return obj;
	}

	/// <summary>
	/// Two varint fields: the reward type as tag 1, skipped when it is NONE, and the
	/// count as tag 2, skipped when it is 0.
	/// </summary>
	private static void Write(UnityReward obj, ProtoWriter writer)
	{
		if ((object)((object)obj).GetType() != typeof(UnityReward))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(UnityReward), ((object)obj).GetType());
		}
		UnityRewardTypes unityRewardType = obj.UnityRewardType;
		if (unityRewardType != UnityRewardTypes.NONE)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt32((int)unityRewardType, writer);
		}
		int count = obj.Count;
		if (count != 0)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt32(count, writer);
		}
	}

	/// <summary>
	/// Same lazy-create read loop as the shop types, over tags 1 and 2 only.
	/// </summary>
	private static UnityReward Read(UnityReward obj, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			if (field != 1)
			{
				if (field != 2)
				{
					if (obj == null)
					{
						UnityReward obj3 = new UnityReward();
						ProtoReader.NoteObject((object)obj3, reader);
						obj = obj3;
					}
					reader.SkipField();
				}
				else
				{
					if (obj == null)
					{
						UnityReward obj4 = new UnityReward();
						ProtoReader.NoteObject((object)obj4, reader);
						obj = obj4;
					}
					int count = reader.ReadInt32();
					obj.Count = count;
				}
			}
			else
			{
				if (obj == null)
				{
					UnityReward obj2 = new UnityReward();
					ProtoReader.NoteObject((object)obj2, (ProtoReader)reader);
					obj = obj2;
				}
				UnityRewardTypes unityRewardType = (UnityRewardTypes)reader.ReadInt32();
				obj.UnityRewardType = unityRewardType;
			}
		}
		// With no fields present, Count stays at whatever a new UnityReward holds.
		if (obj == null)
		{
			UnityReward obj5 = new UnityReward();
			ProtoReader.NoteObject((object)obj5, reader);
			obj = obj5;
		}
		return obj;
	}

	/// <summary>
	/// Both fields are strings: the receipt token is tag 1 and IapId is tag 2. The receipt token
	/// uses a different tag here than in ShopRealMoney, where it is tag 8.
	/// </summary>
	private static void Write(ReStoreInfo obj, ProtoWriter writer)
	{
		if ((object)((object)obj).GetType() != typeof(ReStoreInfo))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(ReStoreInfo), ((object)obj).GetType());
		}
		string receiptToken = obj.ReceiptToken;
		if (receiptToken != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			ProtoWriter.WriteString(receiptToken, writer);
		}
		string iapId = obj.IapId;
		if (iapId != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			ProtoWriter.WriteString(iapId, writer);
		}
	}

	/// <summary>
	/// A null string from the reader is never assigned, so a merged obj keeps its previous value
	/// for that field.
	/// </summary>
	private static ReStoreInfo Read(ReStoreInfo obj, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			if (field != 1)
			{
				if (field != 2)
				{
					if (obj == null)
					{
						ReStoreInfo obj3 = new ReStoreInfo();
						ProtoReader.NoteObject((object)obj3, reader);
						obj = obj3;
					}
					reader.SkipField();
				}
				else
				{
					if (obj == null)
					{
						ReStoreInfo obj4 = new ReStoreInfo();
						ProtoReader.NoteObject((object)obj4, (ProtoReader)reader);
						obj = obj4;
					}
					string iapId = reader.ReadString();
					if (iapId != null)
					{
						obj.IapId = iapId;
					}
				}
			}
			else
			{
				if (obj == null)
				{
					ReStoreInfo obj2 = new ReStoreInfo();
					ProtoReader.NoteObject((object)obj2, (ProtoReader)reader);
					obj = obj2;
				}
				string receiptToken = reader.ReadString();
				if (receiptToken != null)
				{
					obj.ReceiptToken = receiptToken;
				}
			}
		}
		if (obj == null)
		{
			ReStoreInfo obj5 = new ReStoreInfo();
			ProtoReader.NoteObject((object)obj5, reader);
			obj = obj5;
		}
		return obj;
	}

	/// <summary>
	/// Unlike enum members inside messages, these helpers always write tag 1, even when the value
	/// is 0 or NONE. A single RewardTypes value thus produces one header and one varint.
	/// </summary>
	private static void Write(RewardTypes obj, ProtoWriter writer)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32((int)obj, writer);
	}

	/// <summary>
	/// Reads only the varint value and ignores obj, so the caller must already have consumed the
	/// field header. This makes it asymmetric with Write, which writes its own header.
	/// </summary>
	private static RewardTypes Read(RewardTypes obj, ProtoReader reader)
	{
		return (RewardTypes)reader.ReadInt32();
	}

	private static void Write(StoryRewardTypes obj, ProtoWriter writer)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32((int)obj, writer);
	}

	private static StoryRewardTypes Read(StoryRewardTypes obj, ProtoReader reader)
	{
		return (StoryRewardTypes)reader.ReadInt32();
	}

	/// <summary>
	/// Same single-field encoding that ShopStar and ShopRealMoney use internally for tag 2.
	/// </summary>
	private static void Write(ShopProductTypes obj, ProtoWriter writer)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32((int)obj, writer);
	}

	private static ShopProductTypes Read(ShopProductTypes obj, ProtoReader reader)
	{
		return (ShopProductTypes)reader.ReadInt32();
	}

	private static void Write(ShopPriceTypes obj, ProtoWriter writer)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32((int)obj, writer);
	}

	private static ShopPriceTypes Read(ShopPriceTypes obj, ProtoReader reader)
	{
		return (ShopPriceTypes)reader.ReadInt32();
	}

	/// <summary>
	/// The value is written through an Int32 cast, the same encoding ShopRealMoney uses for its tag
	/// 6.
	/// </summary>
	private static void Write(MarketTypes obj, ProtoWriter writer)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32((int)obj, writer);
	}

	private static MarketTypes Read(MarketTypes obj, ProtoReader reader)
	{
		return (MarketTypes)reader.ReadInt32();
	}

	private static void Write(UnityRewardTypes obj, ProtoWriter writer)
	{
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32((int)obj, writer);
	}

	private static UnityRewardTypes Read(UnityRewardTypes obj, ProtoReader reader)
	{
		return (UnityRewardTypes)reader.ReadInt32();
	}

	/// <summary>
	/// Returns the key registered for the type in knownTypes, or -1 when the type is not in the
	/// map.
	/// </summary>
	protected override int GetKeyImpl(Type type)
	{
		int value = default(int);
		if (knownTypes.TryGetValue(type, out value))
		{
			return value;
		}
		return -1;
	}

	/// <summary>
	/// Returning false tells protobuf-net not to include DateTime.Kind when it serializes DateTime
	/// values.
	/// </summary>
	protected override bool SerializeDateTimeKind()
	{
		return false;
	}
}
