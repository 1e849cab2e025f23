/*
 * Registers a packet data type that has a parameterless constructor.
 */
namespace ShareLib.Network.Packet.DataSerializer
{
    public interface IPacketRegister
    {
        void Regist<PACKET_TYPE>() where PACKET_TYPE : IPacketData, new();
    }
}
