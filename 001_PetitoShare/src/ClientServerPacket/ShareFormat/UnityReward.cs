/*
 * Pairs a UnityRewardTypes value with a count. The empty constructor lets protobuf-net create
 * instances, and the two-argument one fills both fields for code that builds rewards directly.
 */
using ProtoBuf;

namespace Petito_Share.ClientServerPacket.ShareFormat
{
	/// <summary>
	/// auto gened class
	/// specific a kind of class to the indicated area
	/// </summary>
	[ProtoContract]
	public class UnityReward
	{
		[ProtoMember(1)]
		public Petito_Enum.UnityRewardTypes UnityRewardType { get; set; }	
		[ProtoMember(2)]
		public int Count { get; set; }	
		public UnityReward(){ //For Protobuf
		}

		public UnityReward(Petito_Enum.UnityRewardTypes unityRewardType, int count)
		{
			UnityRewardType = unityRewardType;
			Count = count;
		}
	}
}
