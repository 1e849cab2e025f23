/*
 * Returns a result code, a list of UnityReward entries and a HeartAcquireTime duration. The list
 * property creates an empty list on first read, so it never returns null.
 * UserUnityRewardItemUpdateResponse uses the same tags and types and adds only codes 1050 and
 * 1051.
 */
using System;
using System.Collections.Generic;
using ShareLib;
using ProtoBuf;

using Petito_Share.ClientServerPacket.ShareFormat;

namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoContract]
    public class UserUnityRewardResponse     : IToClientPacketBase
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

        [ProtoMember(2)]
        public List<UnityReward> UnityRewardLimitList 
        { 
            get
            {
                return unityRewardLimitList ?? (unityRewardLimitList = new List<UnityReward>());
            } 

            set 
            { 
                unityRewardLimitList = value; 
            } 
        }
        private List<UnityReward> unityRewardLimitList;

        /// <summary>
        /// A TimeSpan carries a duration, not a date.
        /// </summary>
        [ProtoMember(3)]
        public TimeSpan HeartAcquireTime { get; set; }
    }
}
