/*
 * Gives a count for one consumable item type, sent by protobuf-net under tags 1 and 2.
 */
using ProtoBuf;

namespace Petito_Share.ClientServerPacket.ShareFormat
{
	/// <summary>
	/// auto gened class
	/// specific a kind of class to the indicated area
	/// </summary>
	[ProtoContract]
	public class ConsumableItem
	{
		[ProtoMember(1)]
		public Petito_Enum.ConsumableItemTypes ConsumableItemType { get; set; }	
		[ProtoMember(2)]
		public int Count { get; set; }	
	}
}
