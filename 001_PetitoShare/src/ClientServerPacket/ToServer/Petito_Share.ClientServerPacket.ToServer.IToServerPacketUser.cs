/*
 * Adds settable UserKey, UserUUID and ServerKey to server-bound packets.
 */
namespace Petito_Share.ClientServerPacket.ToServer
{
	public interface IToServerPacketUser : IToServerPacketBase
	{
		long UserKey
		{
			get;
			set;
		}
		string UserUUID
		{
			get;
			set;
		}
		int ServerKey
		{
			get;
			set;
		}

	}

}
