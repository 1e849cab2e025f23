/*
 * Reports a stage replay to the page in PAGE_NAME, with the user and server identity, the stage,
 * whether it was cleared, and the score.
 */
using ProtoBuf;

namespace Petito_Share.ClientServerPacket.ToServer
{
    [ProtoContract]
    public class GameEndReGameRequest : IToServerPacketUser
    {
        public const string PAGE_NAME = "GameEndReGame.aspx";

        public string PageName { get { return PAGE_NAME; } }
        [ProtoMember(1)]
        public long UserKey { get; set; } = 0;
        [ProtoMember(2)]
        public string UserUUID { get; set; }
        [ProtoMember(3)]
        public int ServerKey { get; set; } = 0;
        /// <summary>
        /// The wire identifies each field by its number, not its name, so renumbering breaks older
        /// peers.
        /// </summary>
        [ProtoMember(4)]
        public int Stage { get; set; } = 0;
        [ProtoMember(5)]
        public bool Clear { get; set; } = false;
        [ProtoMember(6)]
        public int ClearScore { get; set; } = 0;
    }
}
