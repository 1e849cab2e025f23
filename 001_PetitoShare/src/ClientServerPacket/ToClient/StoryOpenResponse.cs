/*
 * Reply to opening a story. It returns Key, the StoryType, a reward list, the opened chapter and
 * story ids, and a DelayInterval. Results spans story refusals (500 to 504), existing unlocks (550
 * to 552), a key check (2000) and 1 for a database failure.
 */
using System;
using System.Collections.Generic;
using Petito_Share.ClientServerPacket.ShareFormat;
using static Petito_Share.Petito_Enum;

namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoBuf.ProtoContract]
    public class StoryOpenResponse : ToClient.IToClientPacketBase
    {
        private List<StoryReward> storyRewardList;

        [ProtoBuf.ProtoMember(1)]
        public int ResultNumber { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public int Key { get; set; }
        [ProtoBuf.ProtoMember(3)]
        public StoryTypes StoryType { get; set; }
        [ProtoBuf.ProtoMember(4)]
        public List<StoryReward> StoryRewardList
        {
            // Creates an empty reward list on first read, so an opening without rewards never
            // hands out null.
            get { return this.storyRewardList ?? (this.storyRewardList = new List<StoryReward>()); }
            set { this.storyRewardList = value; }
        }
        [ProtoBuf.ProtoMember(5)]
        public int OpenChapterId { get; set; }
        [ProtoBuf.ProtoMember(6)]
        public int OpenStoryId { get; set; }
        /// <summary>
        /// Travels as a TimeSpan; code 501 is the refusal tied to a sub-story open delay.
        /// </summary>
        [ProtoBuf.ProtoMember(7)]
        public TimeSpan DelayInterval { get; set; }


        public enum Results
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 50,

            NOT_SUPPORT_CONTENT_VERSION = 102,

            INVALID_INPUT_PARAMMETER = 1000,
            NOT_SUPPORT_SHARE_LOGIC_VERSION = 100,


            STORY_OPEN_INVALID = 500,
            SUB_STORY_OPEN_DELAY_TIME_INVALID = 501,
            SUB_STORY_NOT_EXIST = 502,
            STORY_OPEN_REAWRD_EXIST = 503,
            STORY_NOT_NOT_EXIST = 504,

            /// <summary>
            /// Codes 550 to 552 form one range with EXIST_CHARACTER 553 in BuyCharacterResponse.
            /// </summary>
            EXIST_ILLUST = 550,
            EXIST_VOICE = 551,
            EXIST_SD = 552,

            INVALID_HAVE_KEY = 2000,

            SQL_UNKNOWN_FAILED = 1,
        }
    }
}
