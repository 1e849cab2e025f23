/*
 * Reply to a game end carrying Heart, Key, Star, Stage, the RewardStar and RewardItem, ClearScore
 * and shop time limits. RewardItem and ShopTimeLimit create an empty object on first read, so a
 * reply decoded without them still yields a usable instance.
 */
using Petito_Share.ClientServerPacket.ShareFormat;

namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoBuf.ProtoContract]
    public class GameEndResponse
        : ToClient.IToClientPacketBase
    {
        private ShopTimeLimit shopTimeLimit;
        private RewardItem rewardItem;

        [ProtoBuf.ProtoMember(1)]
        public int ResultNumber { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public int Heart { get; set; }
        [ProtoBuf.ProtoMember(3)]
        public int Key { get; set; }
        [ProtoBuf.ProtoMember(4)]
        public int Stage { get; set; }
        /// <summary>
        /// RewardStar and Star are separate members under tags 5 and 6, and neither is derived from
        /// the other in this type.
        /// </summary>
        [ProtoBuf.ProtoMember(5)]
        public int RewardStar { get; set; }
        [ProtoBuf.ProtoMember(6)]
        public int Star { get; set; }
        [ProtoBuf.ProtoMember(7)]
        public RewardItem RewardItem
        {
            get { return this.rewardItem ?? (this.rewardItem = new RewardItem()); }
            set { this.rewardItem = value; }
        }
        /// <summary>
        /// Shares the ShopTimeLimit shape that LoginResponse sends under tag 14, here under tag 8.
        /// </summary>
        [ProtoBuf.ProtoMember(8)]
        public ShopTimeLimit ShopTimeLimit
        {
            get { return this.shopTimeLimit ?? (this.shopTimeLimit = new ShopTimeLimit()); }
            set { this.shopTimeLimit = value; }
        }
        [ProtoBuf.ProtoMember(9)]
        public int ClearScore { get; set; }

        public enum Results
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 50,

            INVALID_INPUT_PARAMMETER = 1000,
            NOT_SUPPORT_SHARE_LOGIC_VERSION = 100,

            /// <summary>
            /// Codes 400 to 403 reuse the start refusal values, while 409, 410 and 413 are specific
            /// to game end.
            /// </summary>
            GAME_START_HEART_LACK = 400,
            GAME_START_ITEM_LACK = 401,
            GAME_START_STAGE_INVALID = 402,
            GAME_START_STAGE_ALREADY_CLEAR = 403,

            GAME_END_UPDATE_FAILED = 409,
            GAME_NOT_START_INVALID = 410,

            GAME_END_BUY_LIMIT_UPDATE_FAILED = 413,
        }
    }
}
