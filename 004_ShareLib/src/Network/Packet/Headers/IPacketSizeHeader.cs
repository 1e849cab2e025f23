/*
 * A header whose int packet size can be read and set.
 */
namespace ShareLib.Network.Packet.Headers
{
    public interface IPacketSizeHeader
    {
        int PacketSize { get; set; }
    }
}
