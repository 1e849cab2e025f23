/*
 * Reply with the user's Heart and NextHeartRegenSecond, beside a result code that may be 1 for a
 * database failure.
 */
namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoBuf.ProtoContract]
    public class UserHeartResponse : ToClient.IToClientPacketBase
    {
        [ProtoBuf.ProtoMember(1)]
        public int ResultNumber { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public int Heart { get; set; }
        /// <summary>
        /// Same name and int type as LoginResponse's member, though here it sits at tag 3 instead
        /// of 13.
        /// </summary>
        [ProtoBuf.ProtoMember(3)]
        public int NextHeartRegenSecond { get; set; }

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
