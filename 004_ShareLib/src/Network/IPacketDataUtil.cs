/*
 * Fills a type table from a packet data type by instantiating it to read its packet_id.
 * Dictionary.Add throws when that id is already present.
 */
using System;
using System.Collections.Generic;

namespace ShareLib.Network
{
    public class IPacketDataUtil
    {
        public static void RegistPacketType<PACKET>(ref Dictionary<int, Type> table)
            where PACKET : IPacketData, new()
        {
            PACKET packetType = new PACKET();
            table.Add(packetType.packet_id, typeof(PACKET));
        }

        public static void RegistPacketType<PACKET>(ref List<Type> typeList)
            where PACKET : IPacketData, new()
        {
            PACKET packetType = new PACKET();
            // The List indexer only overwrites an existing slot, so typeList must already hold
            // more than packet_id entries.
            typeList[packetType.packet_id] = typeof(PACKET);
        }
    }
}
