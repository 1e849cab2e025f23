/*
 * Describes a shop product bought with real money. Tags 1 to 5 hold the uid, product and price
 * types, granted rewards and a star count, laid out as in ShopStar. Tags 6 to 8 hold the market,
 * order id and receipt token.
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
	public class ShopRealMoney : IShop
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
			// Creates the list on first read, so an absent field reads as empty, never null.
			get { return acquireRewardList ?? ( acquireRewardList = new List<RewardItem>() ); }
			set { acquireRewardList = value; }
		}
		[ProtoMember(5)]
		public int Star { get; set; }
		[ProtoMember(6)]
		public Petito_Enum.MarketTypes MarketType { get; set; }	
		[ProtoMember(7)]
		public string OrderId { get; set; }	
		[ProtoMember(8)]
		public string ReceiptToken { get; set; }	
	}
}
