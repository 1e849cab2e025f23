/*
 * Gives the remaining TimeSpan for one part-time item type. The empty constructor lets
 * protobuf-net create instances before filling tags 1 and 2, and the other constructor sets both
 * fields directly.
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
	public class PartTimeItem
	{
		[ProtoMember(1)]
		public Petito_Enum.PartTimeItemTypes PartTimeItemType { get; set; }	
		[ProtoMember(2)]
		public TimeSpan RemainingTime { get; set; }	
		public PartTimeItem(){ //For Protobuf
		}

		public PartTimeItem(Petito_Enum.PartTimeItemTypes partTimeItemType, TimeSpan remainingTime)
		{
			PartTimeItemType = partTimeItemType;
			RemainingTime = remainingTime;
		}
	}
}
