/*
 * Turns an encript header and a request packet into a string, and a base64String back into a
 * response packet plus the header read from it.
 */
using ShareLib.Network.Packet.Headers;

namespace ShareLib.Network.Http
{
    public interface IHttpSerializer<HEADER_TYPE> where HEADER_TYPE : IEncriptHeader
    {
        string Serializer<REQUEST_PACKET>(HEADER_TYPE header, REQUEST_PACKET packet);
        RESPONSE_PACKET Deserializer<RESPONSE_PACKET>(string base64String, out HEADER_TYPE header);
    }
}
