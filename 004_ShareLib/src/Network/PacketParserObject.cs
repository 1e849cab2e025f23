/*
 * Binds one handler to one concrete packet data type, so the dispatcher can store mixed types
 * behind IPacketParserObject. Both Parse overloads deserialize a DATA_TYPE body, wrap it with its
 * header in a PacketWrapper, and call the handler before returning.
 */
using ShareLib.Network.Packet;
using ShareLib.Network.Packet.Headers;
using System.IO;

namespace ShareLib.Network
{
    public sealed class PacketParserObject<HEADER_TYPE, DATA_TYPE> : IPacketParserObject<HEADER_TYPE>
        where HEADER_TYPE : class, IFixedSizeHeader, IPacketIdHeader, IEncriptHeader, IPacketSizeHeader
    {
        private readonly PacketHandler<HEADER_TYPE, DATA_TYPE> m_Handler;

        public PacketParserObject(PacketHandler<HEADER_TYPE, DATA_TYPE> handler)
        {
            this.m_Handler = handler;
        }

        public void Parse(PacketSerializer<HEADER_TYPE> serializer, MemoryStream stream)
        {
            HEADER_TYPE header;
            DATA_TYPE data;

            // Header and data come from the stream in one call, for callers that have not read the
            // header yet.
            serializer.Deserialize<DATA_TYPE>(stream, out header, out data);

            PacketWrapper<HEADER_TYPE, DATA_TYPE> packet = new PacketWrapper<HEADER_TYPE, DATA_TYPE>(header, data);

            this.m_Handler(packet);
        }

        public void Parse(ShareLib.Network.Packet.IDataSerializer dataSerializer, HEADER_TYPE header, MemoryStream stream)
        {
            PacketWrapper<HEADER_TYPE, DATA_TYPE> packet = new PacketWrapper<HEADER_TYPE, DATA_TYPE>(header, dataSerializer.Deserialize<DATA_TYPE>(stream));

            this.m_Handler(packet);
        }
    }
}
