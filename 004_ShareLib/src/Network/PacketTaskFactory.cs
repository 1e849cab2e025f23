/*
 * Turns a received packet into a task object. Create builds a new PACKET_TYPE, fills it from the
 * already parsed header and the body in the stream, and hands it with the connection to the
 * creator delegate.
 */
using System;
using System.IO;

using ShareLib.Network.Packet;
using ShareLib.Network.Packet.Headers;


namespace ShareLib.Network
{
    public class PacketTaskFactory<CONNECTION_TYPE, TASK_PROCESSOR, ITASK_BASE, PACKET_TYPE, HEADER_TYPE, PACKET_DATA>
        : IPacketTaskFactory<CONNECTION_TYPE, HEADER_TYPE, ITASK_BASE>
        where PACKET_TYPE : PacketWrapper<HEADER_TYPE, PACKET_DATA>, new()
        where HEADER_TYPE : class, IFixedSizeHeader, IPacketIdHeader, IEncriptHeader, IPacketSizeHeader
        where PACKET_DATA : new()
    {
        /// <summary>
        /// The same processor instance is passed to every task this factory creates.
        /// </summary>
        TASK_PROCESSOR taskLogic;
        Func<CONNECTION_TYPE, TASK_PROCESSOR, PACKET_TYPE, ITASK_BASE> taskCreator;

        public PacketTaskFactory(TASK_PROCESSOR taskLogic, Func<CONNECTION_TYPE, TASK_PROCESSOR, PACKET_TYPE, ITASK_BASE> taskCreator)
        {
            this.taskLogic = taskLogic;
            this.taskCreator = taskCreator;
        }

        public ITASK_BASE Create(CONNECTION_TYPE connection, IDataSerializer dataSerializer, HEADER_TYPE header, MemoryStream stream)
        {
            // A fresh packet per call means tasks never share packet state.
            var packet = new PACKET_TYPE();

            packet.Deserialize(dataSerializer, header, stream);

            return taskCreator(connection, taskLogic, packet);
        }
    }
}
