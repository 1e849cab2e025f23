/*
 * Requires client-bound packets to expose a settable int ResultNumber result code.
 */
namespace Petito_Share.ClientServerPacket.ToClient
{
    public interface IToClientPacketBase
    {
		int ResultNumber { get; set; }
    }
}
