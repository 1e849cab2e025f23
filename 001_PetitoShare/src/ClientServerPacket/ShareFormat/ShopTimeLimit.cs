/*
 * Pairs a shop Uid with a purchasable TimeSpan, sent by protobuf-net under tags 1 and 2.
 */
using System;
using ProtoBuf;

namespace Petito_Share.ClientServerPacket.ShareFormat
{
	/// <summary>
	/// auto gened class
	/// specific a kind of class to the indicated area
	/// </summary>
	[ProtoContract]
	public class ShopTimeLimit
	{
		[ProtoMember(1)]
		public int Uid { get; set; }	
		[ProtoMember(2)]
		public TimeSpan PurchasableTime { get; set; }	
	}
}
