/*
 * Describes one mailbox entry for protobuf-net: an Int64 index, a reward type with item type and
 * count, sender and message text, and expiry data. The expiry is a TimeSpan plus an IsExpire flag,
 * and the two are set separately.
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
	public class MailBox
	{
		[ProtoMember(1)]
		public Int64 Index { get; set; }	
		[ProtoMember(2)]
		public Petito_Enum.RewardTypes RewardType { get; set; }	
		[ProtoMember(3)]
		public int ItemType { get; set; }	
		[ProtoMember(4)]
		public int ItemCount { get; set; }	
		[ProtoMember(5)]
		public string SenderName { get; set; }	
		[ProtoMember(6)]
		public string Message { get; set; }	
		[ProtoMember(7)]
		public TimeSpan ExpireTime { get; set; }	
		[ProtoMember(8)]
		public bool IsExpire { get; set; }	
	}
}
