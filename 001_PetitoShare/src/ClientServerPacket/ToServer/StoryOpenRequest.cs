/*
 * User-scoped request that opens a story. After the identity fields 1 to 3, it carries the story
 * type, chapter and story ids, two key counts, the list of story rewards and a TimeSpan delay
 * interval at fields 4 to 10.
 */
using System;
using System.Collections.Generic;
using ShareLib.Network;
using Petito_Share.ClientServerPacket.ShareFormat;
using ProtoBuf;
using static Petito_Share.Petito_Enum;

namespace Petito_Share.ClientServerPacket.ToServer
{

    [ProtoContract]
    public class StoryOpenRequest : IToServerPacketUser
    {
        /// <summary>
        /// The page name is StoryBookOpen.aspx rather than one built from the class name. PageName
        /// returns exactly this constant.
        /// </summary>
        public const string PAGE_NAME = "StoryBookOpen.aspx";

        private List<StoryReward> storyRewardList;

        public string PageName
        {
            get
            {
                return PAGE_NAME;
            }
        }

        [ProtoMember(1)]
        public Int64 UserKey { get; set; }

        [ProtoMember(2)]
        public string UserUUID { get; set; }

        [ProtoMember(3)]
        public int ServerKey { get; set; }

        [ProtoMember(4)]
        public StoryTypes StoryType { get; set; }

        [ProtoMember(5)]
        public int ChapterId { get; set; }

        [ProtoMember(6)]
        public int StoryId { get; set; }

        [ProtoMember(7)]
        public int Key { get; set; }

        [ProtoMember(8)]
        public int UseKey { get; set; }

        [ProtoMember(9)]
        public List<StoryReward> StoryRewardList
        {
            get
            {
                // Creates an empty reward list on first read. Rewards can be added without first
                // assigning a list, and an empty list is what a caller sees when there are none.
                return storyRewardList ?? (storyRewardList = new List<StoryReward>());
            }
            set
            {
                storyRewardList = value;
            }
        }

        [ProtoMember(10)]
        public TimeSpan DelayInterval { get; set; }
    }
}
