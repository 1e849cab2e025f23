/*
 * Reply to buying a character that returns CharacterId, Star and UnlockStar as separate ints.
 * Results covers chapter, story, star, voice and sub-story checks in 652 to 657, plus
 * INVALID_HAVE_STAR 2004.
 */
namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoBuf.ProtoContract]
    public class BuyCharacterResponse : ToClient.IToClientPacketBase
    {
        [ProtoBuf.ProtoMember(1)]
        public int ResultNumber { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public int CharacterId { get; set; }
        [ProtoBuf.ProtoMember(3)]
        public int Star { get; set; }
        [ProtoBuf.ProtoMember(4)]
        public int UnlockStar { get; set; }


        public enum Results
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 50,

            NOT_EXIST_ACCOUNT_FROM_UUID = 101,

            INVALID_INPUT_PARAMMETER = 1000,
            NOT_SUPPORT_SHARE_LOGIC_VERSION = 100,


            /// <summary>
            /// Code 553 continues the 550 to 552 existing-unlock codes of StoryOpenResponse.
            /// </summary>
            EXIST_CHARACTER = 553,

            CHARACTER_BUY_CHPATER_INVALID = 652,
            CHARACTER_BUY_STORY_INVALID = 653,
            CHARACTER_BUY_STAR_INVALID = 654,
            CHARACTER_BUY_VOICE_UPDATE_FAILED = 655,
            CHARACTER_BUT_SUB_STORY_INVALID = 656,
            CHARACTER_BUT_SUB_STORY_FAILED = 657,

            INVALID_HAVE_STAR = 2004,
        }
    }
}
