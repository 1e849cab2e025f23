/*
 * Pairs a receipt token with its IapId for protobuf-net. The empty constructor serves
 * deserialization, and the other stores both strings as given, nulls included.
 */
using ProtoBuf;

namespace Petito_Share.ClientServerPacket.ShareFormat
{
	/// <summary>
	/// auto gened class
	/// specific a kind of class to the indicated area
	/// </summary>
	[ProtoContract]
	public class ReStoreInfo
	{
		[ProtoMember(1)]
		public string ReceiptToken { get; set; }	
		[ProtoMember(2)]
		public string IapId { get; set; }
		
		public ReStoreInfo(){ //For Protobuf
		}
		
		public ReStoreInfo(string receiptToken, string iapId)
		{
		    ReceiptToken = receiptToken;
		    IapId = iapId;
		}
	}
}
