/*
 * Reply with the user's story book list and a result code; the list getter creates an empty list
 * on first read.
 */
using System.Collections.Generic;
using Petito_Share.ClientServerPacket.ShareFormat;

namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoBuf.ProtoContract]
    public class UserStoryBookResponse : ToClient.IToClientPacketBase
    {
        private List<StoryBook> storyBookList;

        [ProtoBuf.ProtoMember(1)]
        public int ResultNumber { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public List<StoryBook> StoryBookList
        {
            // Needed because protobuf omits empty lists, so a user with no story books would
            // otherwise decode to null.
            get { return this.storyBookList ?? (this.storyBookList = new List<StoryBook>()); }
            set { this.storyBookList = value; }
        }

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
