/*
 * Frames one packet as a fixed-size header followed by serialized data. The header's PacketSize is
 * set from the bytes the data actually took. Header and data writers are injected, and Serialize
 * leaves the stream at the end of the frame so frames can be written back to back.
 */
using System.IO;
using ShareLib.Network.Packet.Headers;

namespace ShareLib.Network.Packet
{
    public sealed class PacketSerializer<HEADER_TYPE> where HEADER_TYPE : class, IFixedSizeHeader,IPacketSizeHeader,IEncriptHeader
    {
        readonly private IFixedSizeHeaderSerializer<HEADER_TYPE>             headerSerializer;
        readonly private IDataSerializer                                     dataSerialzier;
        //
        //
        public PacketSerializer(IFixedSizeHeaderSerializer<HEADER_TYPE> headerSerializer, IDataSerializer dataSerializer)
        {
            this.headerSerializer = headerSerializer;
            dataSerialzier = dataSerializer;
        }
        //
        public void Serialize<DATA_TYPE>(MemoryStream stream, HEADER_TYPE header, ref DATA_TYPE data)
        {
            long currentStreamPosition = stream.Position;
            // Header space is skipped first because PacketSize is only known once the data has
            // been written.
            stream.Position += headerSerializer.HeaderSize;
            dataSerialzier.Serialize(stream, ref data);
            // PacketSize counts header plus data: starting at 0 with HeaderSize 10 and 25 data
            // bytes gives 35, and the stream then ends at 35.
            header.PacketSize = (int)(stream.Position - currentStreamPosition);
            stream.Position = currentStreamPosition;
            headerSerializer.Serialize(stream, header);
            stream.Position = currentStreamPosition + header.PacketSize;
        }
        //
        public void Deserialize<DATA_TYPE>(MemoryStream stream, out HEADER_TYPE header, out DATA_TYPE data)
        {
            // Reads the header, then the data directly after it. PacketSize is not used here to
            // limit the data read.
            header = headerSerializer.Deserialize(stream);
            data = dataSerialzier.Deserialize<DATA_TYPE>(stream);
        }
        public int HeaderSize
        {
            get { return headerSerializer.HeaderSize; }
        }
        public IFixedSizeHeaderSerializer<HEADER_TYPE> HeaderSerializer
        {
            get { return headerSerializer; }
        }
        public IDataSerializer DataSerializer
        {
            get { return dataSerialzier; }
        }
        //
        //
    }
}
