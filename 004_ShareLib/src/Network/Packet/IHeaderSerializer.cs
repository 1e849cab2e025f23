/*
 * Two header serializer contracts with the same stream write and read methods, where reading
 * either returns a header or fills one passed by ref. The fixed-size one limits HEADER_TYPE to
 * IFixedSizeHeader and also reports HeaderSize.
 */
using ShareLib.Network.Packet.Headers;

using System.IO;


namespace ShareLib.Network.Packet
{
    public interface IHeaderSerializer<HEADER_TYPE> where HEADER_TYPE : class
    {
        void Serialize(MemoryStream stream, HEADER_TYPE header);
        HEADER_TYPE Deserialize(MemoryStream stream);
        void Deserialize(MemoryStream stream, ref HEADER_TYPE header);
    }

    public interface IFixedSizeHeaderSerializer<HEADER_TYPE>
        where HEADER_TYPE : class, IFixedSizeHeader
    {
        /// <summary>
        /// HeaderSize sits on the serializer, so the size is known without a header instance.
        /// </summary>
        int HeaderSize { get; }

        void Serialize(MemoryStream stream, HEADER_TYPE header);
        HEADER_TYPE Deserialize(MemoryStream stream);
        void Deserialize(MemoryStream stream, ref HEADER_TYPE header);
    }
}
