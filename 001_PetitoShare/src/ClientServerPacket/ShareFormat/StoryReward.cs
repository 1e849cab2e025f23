/*
 * Names a story reward by type and OpenId, using the same tags and field types as StoryOpenReward.
 */
using ProtoBuf;

namespace Petito_Share.ClientServerPacket.ShareFormat
{
	/// <summary>
	/// auto gened class
	/// specific a kind of class to the indicated area
	/// </summary>
	[ProtoContract]
	public class StoryReward
	{
		[ProtoMember(1)]
		public Petito_Enum.StoryRewardTypes StoryRewardType { get; set; }	
		[ProtoMember(2)]
		public int OpenId { get; set; }	
	}
}
