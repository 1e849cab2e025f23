/*
 * A packet exposing its id, encript type and key, serialized through a PacketSerializer and
 * deserialized either the same way or from a data serializer plus a header already read.
 * HEADER_TYPE carries fixed size, packet id, encript fields and packet size.
 */
using ShareLib.Network.Packet.Headers;
using System.IO;

namespace ShareLib.Network.Packet
{
    public interface IPacketWrapper<HEADER_TYPE>
        where HEADER_TYPE : class, IFixedSizeHeader, IPacketIdHeader, IEncriptHeader, IPacketSizeHeader
    {
        int PacketID { get; }
        byte EncriptType { get; }
        byte EncriptKey { get; }

        void Serialize(PacketSerializer<HEADER_TYPE> serializer, MemoryStream stream);
        void Deserialize(PacketSerializer<HEADER_TYPE> serializer, MemoryStream stream);
        void Deserialize(IDataSerializer serializer, HEADER_TYPE header, MemoryStream stream);
    }
}
