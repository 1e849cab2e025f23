/*
 * Turns a header and packet into a Base64 string and back, leaving the binary layout to the
 * wrapped PakcetSerializerWithNoPacketSize so the result can travel as HTTP text.
 */
using ShareLib.Network.Packet;
using ShareLib.Network.Packet.Headers;
using System;
using System.IO;

namespace ShareLib.Network.Http
{
    public class HttpBasicSerializer : IHttpSerializer<FixedSizeHttpBinaryHeader>
    {
        public HttpBasicSerializer(PakcetSerializerWithNoPacketSize<FixedSizeHttpBinaryHeader> serializer)
        {
            this.serializer = serializer;
        }

        public string Serializer<REQUEST_PACKET>(FixedSizeHttpBinaryHeader header, REQUEST_PACKET packet)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                serializer.Serialize(stream, header, ref packet);
                // GetBuffer returns the whole backing array, which can be longer than the data, so
                // only bytes up to Position are encoded. For example, 37 bytes written into a
                // 256-byte buffer yield the Base64 of 37 bytes.
                var buffer = stream.GetBuffer();
                var requestString = Convert.ToBase64String(buffer, 0, (int)stream.Position);
                

                return requestString;
            }
        }
        public RESPONSE_PACKET Deserializer<RESPONSE_PACKET>(string base64String, out FixedSizeHttpBinaryHeader header)
        {
            var buffer = Convert.FromBase64String(base64String);
            var stream = new MemoryStream(buffer, 0, buffer.Length, false, true);

            serializer.Deserialize(stream, out header, out RESPONSE_PACKET packet);
            return packet;
        }

        private readonly PakcetSerializerWithNoPacketSize<FixedSizeHttpBinaryHeader> serializer;
    }
}
