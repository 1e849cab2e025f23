/*
 * Packet data that reports its int packet_id.
 */
namespace ShareLib.Network
{
    public interface IPacketData
    {
        int packet_id { get; }
    }
}
