/*
 * Creates a T from a connection, a data serializer, a header already read and the packet stream.
 */
using ShareLib.Network.Packet;
using ShareLib.Network.Packet.Headers;

using System.IO;

namespace ShareLib.Network
{
    public interface IPacketTaskFactory<CONNECTION_TYPE, HEADER_TYPE, T>
        where HEADER_TYPE : class, IFixedSizeHeader
    {
        T Create(CONNECTION_TYPE connection, IDataSerializer dataSerializer, HEADER_TYPE header, MemoryStream stream);
    }
}
