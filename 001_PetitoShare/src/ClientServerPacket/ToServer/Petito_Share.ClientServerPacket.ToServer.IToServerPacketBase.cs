/*
 * Requires server-bound packets to expose a read-only PageName string.
 */
namespace Petito_Share.ClientServerPacket.ToServer
{
	public interface IToServerPacketBase
	{
		string PageName { get; }	//For IToServerPacketBase	쿼리인터페이스, 로그인터페이스, 레코드인터페이스 사용
	}
}
