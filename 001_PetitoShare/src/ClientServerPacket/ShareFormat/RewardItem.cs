/*
 * Describes one reward as a reward type, an int item type and a count, and ShopRealMoney and
 * ShopStar hold lists of these. The empty constructor serves protobuf-net, and the other fills all
 * three fields.
 */
using ProtoBuf;

namespace Petito_Share.ClientServerPacket.ShareFormat
{
	/// <summary>
	/// auto gened class
	/// specific a kind of class to the indicated area
	/// </summary>
	[ProtoContract]
	public class RewardItem
	{
		[ProtoMember(1)]
		public Petito_Enum.RewardTypes RewardType { get; set; }	
		[ProtoMember(2)]
		public int ItemType { get; set; }	
		[ProtoMember(3)]
		public int ItemCount { get; set; }

		public RewardItem(){ //For Protobuf
		}
		
		public RewardItem(Petito_Enum.RewardTypes rewardType, int itemType, int itemCount)
		{
		    RewardType = rewardType;
		    ItemType = itemType;
		    ItemCount = itemCount;
		}
	}
}
