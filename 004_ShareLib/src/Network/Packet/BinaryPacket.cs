/*
 * Binds the packet wrapper to PacketBinaryHeader; the parameterless form starts from a new header
 * and a new default data object.
 */
using ShareLib.Network.Packet.Headers;

namespace ShareLib.Network.Packet
{
	public class BinaryPacket<DATA_TYPE> : PacketWrapper<PacketBinaryHeader,DATA_TYPE> where DATA_TYPE : new()
	{
		public BinaryPacket() : base(new PacketBinaryHeader(),new DATA_TYPE() )
		{
		}

		public BinaryPacket(PacketBinaryHeader header, DATA_TYPE data) : base(header, data)
		{ 
		}
	}
}
