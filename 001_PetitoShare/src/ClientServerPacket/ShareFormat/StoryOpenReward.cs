/*
 * Names a story reward by its StoryRewardTypes value and an int Id, sent by protobuf-net under
 * tags 1 and 2.
 */
using ProtoBuf;

namespace Petito_Share.ClientServerPacket.ShareFormat
{
	/// <summary>
	/// auto gened class
	/// specific a kind of class to the indicated area
	/// </summary>
	[ProtoContract]
	public class StoryOpenReward
	{
		[ProtoMember(1)]
		public Petito_Enum.StoryRewardTypes StoryRewardTType { get; set; }	
		[ProtoMember(2)]
		public int Id { get; set; }	
	}
}
