/*
 * Collects per-packet-id task factories during setup, then freezes them into a lookup used while
 * receiving. Regist reads the id from a fresh PACKET_DATA instance and stores a factory that wraps
 * the processor and the creator delegate. Make hands the whole table to a
 * PacketParserWithTaskCreator exactly once. At receive time CreateTask looks up the header's
 * PacketID and lets the matching factory deserialize the body and build a task, or returns null
 * for ids nobody registered.
 */
using ShareLib.Network.Packet;
using ShareLib.Network.Packet.Headers;
using System;
using System.Collections.Generic;
using System.IO;

namespace ShareLib.Network
{
    public class PacketParserWithTaskBuilder<CONNECTION_TYPE, HEADER_TYPE, ITASK_BASE>
        where HEADER_TYPE : class, IFixedSizeHeader, IPacketIdHeader, IEncriptHeader, IPacketSizeHeader
        where ITASK_BASE : class
    {
        /// <summary>
        /// Keyed by packet id; Make sets it to null, which marks the builder as spent.
        /// </summary>
        private Dictionary<int, IPacketTaskFactory<CONNECTION_TYPE, HEADER_TYPE, ITASK_BASE>> taskFactoryTable;

        public PacketParserWithTaskBuilder()
        {
            this.taskFactoryTable = new Dictionary<int, IPacketTaskFactory<CONNECTION_TYPE, HEADER_TYPE, ITASK_BASE>>();
        }

        public void Regist<TASK_PROCESSOR, PACKET_TYPE, PACKET_DATA>(TASK_PROCESSOR taskLogic, Func<CONNECTION_TYPE, TASK_PROCESSOR, PACKET_TYPE, ITASK_BASE> taskCreator)
            where PACKET_TYPE : PacketWrapper<HEADER_TYPE, PACKET_DATA>, new()
            where PACKET_DATA : IPacketData, new()
        {
            // The instance is created only to learn its packet_id, so every PACKET_DATA type must
            // report its id after its parameterless constructor runs.
            PACKET_DATA data = new PACKET_DATA();
            int packetId = data.packet_id;

            PacketTaskFactory<CONNECTION_TYPE, TASK_PROCESSOR, ITASK_BASE, PACKET_TYPE, HEADER_TYPE, PACKET_DATA>
                taskFactory = new PacketTaskFactory<CONNECTION_TYPE, TASK_PROCESSOR, ITASK_BASE, PACKET_TYPE, HEADER_TYPE, PACKET_DATA>(taskLogic, taskCreator);

            // Duplicate ids are rejected rather than replaced, so two data types sharing an id
            // fail during setup instead of one shadowing the other.
            if (this.taskFactoryTable.ContainsKey(packetId))
                throw new InvalidOperationException(string.Format("PacketParserWithTaskBuilder.Regist, already regist same packet id : {0}, packet data : {1}", packetId, typeof(PACKET_DATA).Name));
            this.taskFactoryTable.Add(packetId, taskFactory);
        }

        public PacketParserWithTaskCreator<CONNECTION_TYPE, HEADER_TYPE, ITASK_BASE> Make()
        {
            // The field is swapped out before returning, so a second Make finds null and throws,
            // and only the returned creator keeps the table.
            var temp = this.taskFactoryTable;
            this.taskFactoryTable = null;
            if (null == temp)
                throw new InvalidOperationException("PacketParserWithTaskBuilder.Make, already make PacketParserWithTaskCreator");

            return new PacketParserWithTaskCreator<CONNECTION_TYPE, HEADER_TYPE, ITASK_BASE>(temp);
        }

    }

    public class PacketParserWithTaskCreator<CONNECTION_TYPE, HEADER_TYPE, ITASK_BASE>
        where HEADER_TYPE : class, IFixedSizeHeader, IPacketIdHeader, IEncriptHeader, IPacketSizeHeader
        where ITASK_BASE : class
    {
        private readonly Dictionary<int, IPacketTaskFactory<CONNECTION_TYPE, HEADER_TYPE, ITASK_BASE>> taskFactoryTable;

        internal PacketParserWithTaskCreator(Dictionary<int, IPacketTaskFactory<CONNECTION_TYPE, HEADER_TYPE, ITASK_BASE>> taskFactoryTable)
        {
            if (null == taskFactoryTable)
                throw new ArgumentException("PacketParserWithTaskCreator.PacketParserWithTaskCreator, taskFactoryTable is null");

            this.taskFactoryTable = taskFactoryTable;
        }

        public ITASK_BASE CreateTask(CONNECTION_TYPE connection, IDataSerializer dataSerializer, HEADER_TYPE header, MemoryStream stream)
        {
            IPacketTaskFactory<CONNECTION_TYPE, HEADER_TYPE, ITASK_BASE> taskFactory;
            // An unknown id yields null instead of throwing, so callers must check the result; the
            // stream is left unread in that case.
            if (false == this.taskFactoryTable.TryGetValue(header.PacketID, out taskFactory))
                return null;

            return taskFactory.Create(connection, dataSerializer, header, stream);
        }

        public ITASK_BASE CreateTask(CONNECTION_TYPE connection, PacketSerializer<HEADER_TYPE> deserializer, MemoryStream stream)
        {
            IPacketTaskFactory<CONNECTION_TYPE, HEADER_TYPE, ITASK_BASE> taskFactory;

            // The header is deserialized before the lookup, so it is already consumed even for an
            // unknown id. The factory continues reading from wherever header deserialization left
            // the stream.
            HEADER_TYPE header = deserializer.HeaderSerializer.Deserialize(stream);

            if (false == this.taskFactoryTable.TryGetValue(header.PacketID, out taskFactory))
                return null;

            return taskFactory.Create(connection, deserializer.DataSerializer, header, stream);
        }

        public bool IsExist(int packetId)
        {
            if (this.taskFactoryTable.ContainsKey(packetId))
                return true;
            else
                return false;
        }
    }
}
