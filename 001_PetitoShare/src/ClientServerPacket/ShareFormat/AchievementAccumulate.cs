/*
 * Pairs an achievement accumulation type with a count for protobuf-net. Tags 1 and 2 fix the wire
 * layout, so renumbering them breaks existing messages.
 */
using ProtoBuf;

namespace Petito_Share.ClientServerPacket.ShareFormat
{
	/// <summary>
	/// auto gened class
	/// specific a kind of class to the indicated area
	/// </summary>
	[ProtoContract]
	public class AchievementAccumulate
	{
		[ProtoMember(1)]
		public Petito_Enum.AchievementAccumulateTypes AchievementAccumulateType { get; set; }	
		[ProtoMember(2)]
		public int Count { get; set; }	
	}
}
