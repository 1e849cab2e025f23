/*
 * Carries the values a client submits to link an Apple account under protobuf tags 1 to 4: a
 * public key URL, a Base64 signature and salt, and a ulong timestamp.
 */
using ProtoBuf;

namespace Petito_Share.ClientServerPacket.ShareFormat
{
	/// <summary>
	/// auto gened class
	/// specific a kind of class to the indicated area
	/// </summary>
	[ProtoContract]
	public class AppleAccountLink
	{
		[ProtoMember(1)]
		public string PublicKeyUrl { get; set; }	
		[ProtoMember(2)]
		public string SignatureOnBase64 { get; set; }	
		[ProtoMember(3)]
		public string SaltOnBase64 { get; set; }	
		[ProtoMember(4)]
		public ulong Timestamp { get; set; }	
	}
}
