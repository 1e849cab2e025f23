/*
 * Reply to EndGameStart holding only a result code. Its one specific failure is 411, beside the
 * shared codes and 101.
 */
namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoBuf.ProtoContract]
    public class EndGameStartResponse : ToClient.IToClientPacketBase
    {
        [ProtoBuf.ProtoMember(1)]
        public int ResultNumber { get; set; }


        public enum Results
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 50,

            INVALID_INPUT_PARAMMETER = 1000,
            NOT_SUPPORT_SHARE_LOGIC_VERSION = 100,

            NOT_EXIST_ACCOUNT_FROM_UUID = 101,

            NOT_EXIST_END_GAME_START_INVALID = 411,
        }
    }
}
