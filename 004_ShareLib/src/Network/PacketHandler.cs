/*
 * Callback delegate receiving a PacketWrapper that pairs a header type with a data type, under the
 * same header constraints as IPacketWrapper.
 */
using ShareLib.Network.Packet;
using ShareLib.Network.Packet.Headers;

namespace ShareLib.Network
{
    public delegate void PacketHandler<HEADER_TYPE, DATA_TYPE>(PacketWrapper<HEADER_TYPE, DATA_TYPE> packet)
        where HEADER_TYPE : class, IFixedSizeHeader, IPacketIdHeader, IEncriptHeader, IPacketSizeHeader;
}
