/*
 * Answers a daily-reward claim with a result code, a NextRewardTime duration and the RewardItem
 * granted. It has the same tags 1 and 2 as UserDailyRewardCheckResponse and adds the reward at tag
 * 3 and code 2003.
 */
using System;
using ShareLib;
using ProtoBuf;

using static Petito_Share.Petito_Enum;

using Petito_Share.ClientServerPacket.ShareFormat;

namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoContract]
    public class UserDailyRewardResponse    : IToClientPacketBase
    {
        public enum Results
        {
	        /* Success Series 	(0  to  10) */
			SUCCESS 									= 0,

	        /* Result Series 	(50 to 100) */
	        UNKOWN_FAILED 								= 50,

            /* Common Error Series	(100 to 1000) */
			NOT_EXIST_ACCOUNT_FROM_UUID					= 101,
	        INVALID_INPUT_PARAMMETER 					= 1000,
            NOT_SUPPORT_SHARE_LOGIC_VERSION             = 100,

            /* Game Main Common Error Series	(2000 to 3000) */
            DAILY_REWARD_TIME_INVALID                   = 2003,
        }

        [ProtoMember(1)]
        public int ResultNumber { get; set; }

        [ProtoMember(2)]
        public TimeSpan NextRewardTime { get; set; }

        /// <summary>
        /// This member is not lazily created, so it stays null unless the sender sets it or tag 3
        /// is present in the received data.
        /// </summary>
        [ProtoMember(3)]
        public RewardItem RewardItem { get; set; }
    }
}
