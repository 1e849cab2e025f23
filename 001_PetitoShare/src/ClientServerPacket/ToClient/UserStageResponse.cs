/*
 * Reply holding the user's Stage number under tag 2 and a result code, where 0 means success and 1
 * marks a database failure.
 */
namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoBuf.ProtoContract]
    public class UserStageResponse : ToClient.IToClientPacketBase
    {
        [ProtoBuf.ProtoMember(1)]
        public int ResultNumber { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public int Stage { get; set; }

        public enum Results
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 50,

            INVALID_INPUT_PARAMMETER = 1000,
            NOT_SUPPORT_SHARE_LOGIC_VERSION = 100,

            SQL_UNKNOWN_FAILED = 1,
        }
    }
}
