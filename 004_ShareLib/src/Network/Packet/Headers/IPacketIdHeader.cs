/*
 * A header exposing a read-only int packet id.
 */
namespace ShareLib.Network.Packet.Headers
{
    public interface IPacketIdHeader
    {
        int PacketID { get; }
    }
}
