/*
 * A header carrying settable int logic and contents versions.
 */
namespace ShareLib.Network.Packet.Headers
{
    public interface IVersionHeader
    {
        int LogicVersion { get; set; }
        int ContentsVersion { get; set; }
    }
}
