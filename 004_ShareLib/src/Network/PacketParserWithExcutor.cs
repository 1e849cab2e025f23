/*
 * Dispatches incoming packets to callback handlers keyed by packet id. Regist binds a handler to a
 * data type's id by wrapping it in a PacketParserObject. Parse looks the id up and lets that
 * object deserialize the body and invoke the handler synchronously on the calling thread,
 * returning false when nothing is registered. Unlike the task builder, the table stays mutable, so
 * handlers can be replaced or removed at any time.
 */
using ShareLib.Network.Packet;
using ShareLib.Network.Packet.Headers;
using System.Collections.Generic;
using System.IO;

namespace ShareLib.Network
{
    public sealed class PacketParserWithExcutor<HEADER_TYPE>
        where HEADER_TYPE : class, IFixedSizeHeader, IPacketIdHeader, IEncriptHeader, IPacketSizeHeader
    {
        private Dictionary<int, IPacketParserObject<HEADER_TYPE>> m_PacketParserTable;

        public PacketParserWithExcutor()
        {
            this.m_PacketParserTable = new Dictionary<int, IPacketParserObject<HEADER_TYPE>>();
        }

        #region [Regist / Unregist]
        public void Regist<DATA_TYPE>(PacketHandler<HEADER_TYPE, DATA_TYPE> handle)
            where DATA_TYPE : IPacketData, new()
        {
            DATA_TYPE data = new DATA_TYPE();
            this.Regist<DATA_TYPE>(data.packet_id, handle);
        }

        private void Regist<DATA_TYPE>(int packetId, PacketHandler<HEADER_TYPE, DATA_TYPE> handle)
            where DATA_TYPE : IPacketData
        {
            // Registering an id again replaces the earlier handler instead of throwing.
            if (m_PacketParserTable.ContainsKey(packetId))
            {
                m_PacketParserTable.Remove(packetId);
            }

            PacketParserObject<HEADER_TYPE, DATA_TYPE> parser = new PacketParserObject<HEADER_TYPE, DATA_TYPE>(handle);
            this.m_PacketParserTable.Add(packetId, parser);
        }

        public bool UnRegist<DATA_TYPE>()
            where DATA_TYPE : IPacketData, new()
        {
            DATA_TYPE data = new DATA_TYPE();
            return this.UnRegist<DATA_TYPE>(data.packet_id);
        }

        private bool UnRegist<DATA>(int packetId)
            where DATA : IPacketData
        {
            if (this.m_PacketParserTable.ContainsKey(packetId))
            {
                return m_PacketParserTable.Remove(packetId);
            }
            return false;
        }

        public void UnRegistAll()
        {
            this.m_PacketParserTable.Clear();
        }
        #endregion

        #region [Parse]
        /// <summary>
        /// Here the caller supplies the id, and the parser object deserializes both header and data
        /// from the stream itself; the other overload takes a header that was already read.
        /// </summary>
        public bool Parse(PacketSerializer<HEADER_TYPE> serializer, int packetId, MemoryStream stream)
        {
            IPacketParserObject<HEADER_TYPE> parser;
            // When no parser is registered, the stream is not touched and false is returned.
            if (this.m_PacketParserTable.TryGetValue(packetId, out parser))
            {
                parser.Parse(serializer, stream);
                return true;
            }
            else
                return false;
        }

        public bool Parse(IDataSerializer dataSerializer, HEADER_TYPE header, MemoryStream stream)
        {
            IPacketParserObject<HEADER_TYPE> parser;
            if (this.m_PacketParserTable.TryGetValue(header.PacketID, out parser))
            {
                parser.Parse(dataSerializer, header, stream);
                return true;
            }
            else
                return false;
        }
        #endregion
    }
}
