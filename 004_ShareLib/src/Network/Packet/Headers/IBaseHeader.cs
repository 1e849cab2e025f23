/*
 * A header that reports its size and copies itself through Clone.
 */
using ShareLib.Network.Packet.Headers;

namespace ShareLib.Network.Packet.Headers
{
    public interface IBaseHeader<HEADER_TYPE>
    {
        int HeaderSize { get; }
        HEADER_TYPE Clone();
    }
}
