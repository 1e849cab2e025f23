/*
 * Settable one-byte encript type and key carried in a header.
 */
namespace ShareLib.Network.Packet.Headers
{
    public interface IEncriptHeader
    {
        byte EncriptType { get; set; }
        byte EntriptKey { get; set; }
    }
}
