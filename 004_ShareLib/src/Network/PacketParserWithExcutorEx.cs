/*
 * Routes incoming packets to handlers by packet id. Registration stores one parser object per id,
 * taking the id from a freshly constructed DATA_TYPE. Parsing looks the id up, lets that object
 * build the typed PACKET_TYPE from the stream and passes it to the registered handler. The table
 * is a plain dictionary filled by Regist and read by Parse. A packet whose id has no entry is
 * reported by a false return, and its bytes are left unread.
 */
using ShareLib.Network.Packet;
using ShareLib.Network.Packet.Headers;
using System.Collections.Generic;
using System.IO;

namespace ShareLib.Network
{
    public sealed class PacketParserWithExcutorEx<HEADER_TYPE>
        where HEADER_TYPE : class, IFixedSizeHeader, IPacketIdHeader, IEncriptHeader, IPacketSizeHeader
    {
        /// <summary>
        /// Keyed by packet id; each id maps to exactly one parser object.
        /// </summary>
        Dictionary<int, IPacketParserObject<HEADER_TYPE>> m_PacketParserTable;

        public PacketParserWithExcutorEx()
        {
            m_PacketParserTable = new Dictionary<int, IPacketParserObject<HEADER_TYPE>>();
        }

        /// <summary>
        /// 콜백 핸들러에 구멍이 뚫린 코드 - 실수하기 쉬운 정적 타입 바인딩을 범례로 생각되는 데이터를 통해 뚫어놓음.
        /// 똑같이 카피해서 붙여넣아주기만 하면 되므로 오류가 없음.
        /// </summary>
        public void Regist<PACKET_TYPE, DATA_TYPE>(PacketParserObjectEx<PACKET_TYPE, HEADER_TYPE, DATA_TYPE>.PacketHandler handle)
            where PACKET_TYPE : PacketWrapper<HEADER_TYPE, DATA_TYPE>, new()
            where DATA_TYPE : IPacketData, new()
        {
            // A throwaway instance is created only to read its packet_id, so the id must be
            // available from a default-constructed instance.
            DATA_TYPE temp = new DATA_TYPE();
            Regist<PACKET_TYPE, DATA_TYPE>(temp.packet_id, handle);
        }

        private void Regist<PACKET_TYPE, DATA_TYPE>(int packetId, PacketParserObjectEx<PACKET_TYPE, HEADER_TYPE, DATA_TYPE>.PacketHandler handle)
            where PACKET_TYPE : PacketWrapper<HEADER_TYPE, DATA_TYPE>, new()
            where DATA_TYPE : IPacketData
        {
            // Registering an id again replaces the earlier handler instead of throwing.
            if (m_PacketParserTable.ContainsKey(packetId))
            {
                m_PacketParserTable.Remove(packetId);
            }
            var ppo = new PacketParserObjectEx<PACKET_TYPE, HEADER_TYPE, DATA_TYPE>(handle);
            m_PacketParserTable.Add(packetId, ppo);
        }

        public bool UnRegist<DATA_TYPE>() where DATA_TYPE : IPacketData, new()
        {
            DATA_TYPE temp = new DATA_TYPE();
            return UnRegist<DATA_TYPE>(temp.packet_id);
        }

        private bool UnRegist<DATA>(int packetId) where DATA : IPacketData
        {
            // Returns false when the id was never registered.
            if (m_PacketParserTable.ContainsKey(packetId))
            {
                return m_PacketParserTable.Remove(packetId);
            }
            else
                return false;
        }

        public void UnRegistAll()
        {
            m_PacketParserTable.Clear();
        }

        /// <summary>
        /// Here the caller supplies the id, and the chosen packet reads itself from the stream
        /// through PacketSerializer; returns true once the handler has run.
        /// </summary>
        public bool Parse(PacketSerializer<HEADER_TYPE> serializer, int packetId, MemoryStream stream)
        {
            IPacketParserObject<HEADER_TYPE> obj;
            if (m_PacketParserTable.TryGetValue(packetId, out obj))
            {
                obj.Parse(serializer, stream);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Here the header has already been read, so its PacketID picks the handler and only the
        /// body remains in the stream.
        /// </summary>
        public bool Parse(IDataSerializer dataSerializer, HEADER_TYPE header, MemoryStream stream)
        {
            IPacketParserObject<HEADER_TYPE> obj;
            if (m_PacketParserTable.TryGetValue(header.PacketID, out obj))
            {
                obj.Parse(dataSerializer, header, stream);
                return true;
            }
            else
                return false;
        }
    }

    public sealed class PacketParserObjectEx<PACKET_TYPE, HEADER_TYPE, DATA_TYPE>
        : IPacketParserObject<HEADER_TYPE>
        where PACKET_TYPE : PacketWrapper<HEADER_TYPE, DATA_TYPE>, new()
        where HEADER_TYPE : class, IFixedSizeHeader, IPacketIdHeader, IEncriptHeader, IPacketSizeHeader
    {
        /// <summary>
        /// Handlers receive the fully built packet and run synchronously inside Parse, so an
        /// exception from a handler propagates to the Parse caller.
        /// </summary>
        public delegate void PacketHandler(PACKET_TYPE packet);

        readonly PacketHandler m_Handler;

        public PacketParserObjectEx(PacketHandler handler)
        {
            m_Handler = handler;
        }

        // 패킷 캐스팅은 pakcet에 대한 order identify에 대한 내용만 빼면 바이트 레퍼 안에 있다.
        public void Parse(PacketSerializer<HEADER_TYPE> serializer, MemoryStream stream)
        {
            // A new packet is built for every message, so handlers may keep it without it being
            // overwritten later.
            PACKET_TYPE packet = new PACKET_TYPE();

            packet.Deserialize(serializer, stream);

            m_Handler(packet);
        }

        public void Parse(IDataSerializer dataSerializer, HEADER_TYPE header, MemoryStream stream)
        {
            PACKET_TYPE packet = new PACKET_TYPE();

            packet.Deserialize(dataSerializer, header, stream);

            m_Handler(packet);
        }
    }















    // 이쪽이 클래스로 만들어서 처리하려던 부분인데 아마 쓰일일이 없을 것 같으니..
    public sealed class PacketParserObjectEx2<PACKET_TYPE, HEADER_TYPE, DATA_TYPE>
        : IPacketParserObject<HEADER_TYPE>
        where HEADER_TYPE : class, IFixedSizeHeader, IPacketIdHeader, IEncriptHeader, IPacketSizeHeader
    {
        /// <summary>
        /// Builds the packet from an already decoded header and body, for packet types that are not
        /// constructed through new().
        /// </summary>
        public delegate PACKET_TYPE PacketCreator(HEADER_TYPE header, DATA_TYPE data);
        public delegate void PacketHandler(PACKET_TYPE packet);

        readonly PacketCreator m_PacketCreator;
        readonly PacketHandler m_Handler;

        public PacketParserObjectEx2(PacketCreator packetCreator, PacketHandler handler)
        {
            m_PacketCreator = packetCreator;
            m_Handler = handler;
        }

        // 패킷 캐스팅은 pakcet에 대한 order identify에 대한 내용만 빼면 바이트 레퍼 안에 있다.
        public void Parse(PacketSerializer<HEADER_TYPE> serializer, MemoryStream stream)
        {
            // Order matters: the header is read first so the stream is positioned at the body when
            // the data serializer runs.
            var header = serializer.HeaderSerializer.Deserialize(stream);
            var data = serializer.DataSerializer.Deserialize<DATA_TYPE>(stream);

            PACKET_TYPE packet = m_PacketCreator(header, data);
            m_Handler(packet);
        }

        public void Parse(IDataSerializer dataSerializer, HEADER_TYPE header, MemoryStream stream)
        {
            PACKET_TYPE packet = m_PacketCreator(header, dataSerializer.Deserialize<DATA_TYPE>(stream));
            m_Handler(packet);
        } 
    }
}
