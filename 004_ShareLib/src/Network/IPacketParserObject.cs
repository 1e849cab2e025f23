/*
 * Parses from a stream either through a PacketSerializer or with a data serializer and a header
 * already read; HEADER_TYPE is a class giving fixed size, packet id, encript fields and packet
 * size.
 */
using ShareLib.Network.Packet;
using ShareLib.Network.Packet.Headers;

using System.IO;

namespace ShareLib.Network
{
    public interface IPacketParserObject<HEADER_TYPE>
        where HEADER_TYPE : class, IFixedSizeHeader, IPacketIdHeader, IEncriptHeader, IPacketSizeHeader
    {
        void Parse(PacketSerializer<HEADER_TYPE> serializer, MemoryStream stream);
        void Parse(IDataSerializer dataSerializer, HEADER_TYPE header, MemoryStream stream);
    }
}
