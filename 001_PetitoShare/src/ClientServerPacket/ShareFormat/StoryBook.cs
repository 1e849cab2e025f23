/*
 * Holds one story's type, chapter, opened story id and open delay TimeSpan as plain protobuf-net
 * fields with no checks.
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
	public class StoryBook
	{
		[ProtoMember(1)]
		public Petito_Enum.StoryTypes StoryType { get; set; }	
		[ProtoMember(2)]
		public int Chapter { get; set; }	
		[ProtoMember(3)]
		public int OpenStoryId { get; set; }	
		[ProtoMember(4)]
		public TimeSpan OpenDelayTime { get; set; }	
	}
}
