/*
 * A header that reports its size as an int.
 */
namespace ShareLib.Network.Packet.Headers
{
    public interface IFixedSizeHeader
    {
        int HeaderSize { get; }
    }
}
