/*
 * Describes a shop product bought with stars, laid out like ShopRealMoney for tags 1 to 5 but with
 * UseStar at tag 6 instead of market data.
 */
using System.Collections.Generic;
using ProtoBuf;
using Petito_Share.Interface;

namespace Petito_Share.ClientServerPacket.ShareFormat
{
	/// <summary>
	/// auto gened class
	/// specific a kind of class to the indicated area
	/// </summary>
	[ProtoContract]
	public class ShopStar : IShop
	{
		[ProtoMember(1)]
		public int Uid { get; set; }	
		[ProtoMember(2)]
		public Petito_Enum.ShopProductTypes ShopProductType { get; set; }	
		[ProtoMember(3)]
		public Petito_Enum.ShopPriceTypes ShopPriceType { get; set; }
		private List<RewardItem> acquireRewardList;
		[ProtoMember(4)]
		public List<RewardItem> AcquireRewardList 
		{ 
			// Creates the list on first read, so a message without rewards yields an empty list
			// rather than null.
			get { return acquireRewardList ?? ( acquireRewardList = new List<RewardItem>() ); }
			set { acquireRewardList = value; }
		}
		[ProtoMember(5)]
		public int Star { get; set; }	
		[ProtoMember(6)]
		public int UseStar { get; set; }	
	}
}
