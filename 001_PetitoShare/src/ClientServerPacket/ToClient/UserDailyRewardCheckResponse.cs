/*
 * Answers a daily-reward check with only a result code and a TimeSpan named NextRewardTime, and
 * carries no reward item, unlike UserDailyRewardResponse.
 */
using System;
using ShareLib;
using ProtoBuf;

namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoContract]
    public class UserDailyRewardCheckResponse    : IToClientPacketBase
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
        }

        [ProtoMember(1)]
        public int ResultNumber { get; set; }

        /// <summary>
        /// A TimeSpan holds a length of time rather than a calendar date.
        /// </summary>
        [ProtoMember(2)]
        public TimeSpan NextRewardTime { get; set; }
    }
}
