/*
 * Asks the page in PAGE_NAME for a user's stage scores; only the three identity fields travel,
 * since PageName has no ProtoMember and is not serialized.
 */
using ProtoBuf;

namespace Petito_Share.ClientServerPacket.ToServer
{
    [ProtoContract]
    public class UserStageScoreRequest : IToServerPacketUser
    {
        public const string PAGE_NAME = "UserStageScore.aspx";

        public string PageName { get { return PAGE_NAME; } }
        [ProtoMember(1)]
        public long UserKey { get; set; } = 0;
        [ProtoMember(2)]
        public string UserUUID { get; set; }
        [ProtoMember(3)]
        public int ServerKey { get; set; } = 0;
    }
}
