/*
 * Writes and reads a header followed by an encrypted data field, with no size value patched into
 * the header. The header's encryption type and key pick the cipher from the store. Data is
 * encrypted inside the stream's own buffer after serialization, and on reading it is decrypted in
 * place before the data serializer sees it.
 */
using System.IO;
using ShareLib.Network.Packet.Headers;
using ShareLib.Encript.StaticSizeEncripter;

namespace ShareLib.Network.Packet
{
    public sealed class PakcetSerializerWithNoPacketSize<HEADER_TYPE> where HEADER_TYPE : class, IEncriptHeader
    {
        readonly private IHeaderSerializer<HEADER_TYPE>             headerSerializer;
        readonly private IDataSerializer                            dataSerialzier;
        readonly private StaticSizeEncripterStore<byte>             encripterStore;
        //
        //
        public PakcetSerializerWithNoPacketSize(IHeaderSerializer<HEADER_TYPE> headerSerializer, IDataSerializer dataSerializer, 
            StaticSizeEncripterStore<byte> encripterStore)
        {
            this.headerSerializer = headerSerializer;
            dataSerialzier = dataSerializer;
            this.encripterStore = encripterStore;
        }
        //
        public void Serialize<DATA_TYPE>(MemoryStream stream, HEADER_TYPE header, ref DATA_TYPE data)
        {
            // The header stays unencrypted so that the reader learns the encryption type and key
            // before it decrypts.
            headerSerializer.Serialize(stream, header);
            int beginDataField = (int)stream.Position;
            dataSerialzier.Serialize(stream, ref data);
            byte[] buffer = stream.GetBuffer();
            // Offsets into GetBuffer equal stream positions only when the stream's buffer starts
            // at index 0, as for a MemoryStream created empty or with a capacity.
            encripterStore.Encript(header.EncriptType, buffer, beginDataField, (int)(stream.Position - beginDataField), header.EntriptKey);
        }
        //
        public void Deserialize<DATA_TYPE>(MemoryStream stream, out HEADER_TYPE header, out DATA_TYPE data)
        {
            header = headerSerializer.Deserialize(stream);
            int calculatedOffset = (int)stream.Position;
            byte[] buffer = stream.GetBuffer();
            // Everything from the end of the header to the end of the stream is treated as data,
            // so the stream must hold exactly one frame from its current start.
            encripterStore.Decript(header.EncriptType, buffer, calculatedOffset, (int)(stream.Length - calculatedOffset), header.EntriptKey);
            data = dataSerialzier.Deserialize<DATA_TYPE>(stream);
        }
        public void Deserialize<DATA_TYPE>(byte[] buffer, int offset, int length, out HEADER_TYPE header, out DATA_TYPE data)
        {
            // a copy of the frame from its start, so the key bytes count as in Serialize and the caller's buffer stays as it is
            using (MemoryStream stream = new MemoryStream(length))
            {
                stream.Write(buffer, offset, length);
                stream.Position = 0;
                Deserialize(stream, out header, out data);
            }
        }
    }
}
