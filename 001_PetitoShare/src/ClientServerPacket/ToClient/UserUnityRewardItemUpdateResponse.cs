/*
 * Answers an update of unity reward items with the same fields and tags as
 * UserUnityRewardResponse: a result code, the UnityReward list at tag 2 and HeartAcquireTime at
 * tag 3. The list is lazily created, so reading it never yields null, and because the tags match,
 * both classes read each other's data field for field.
 */
using System;
using System.Collections.Generic;
using ShareLib;
using ProtoBuf;

using Petito_Share.ClientServerPacket.ShareFormat;

namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoContract]
    public class UserUnityRewardItemUpdateResponse    : IToClientPacketBase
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

            /// <summary>
            /// These two codes are the only members that set this enum apart from the one in
            /// UserUnityRewardResponse.
            /// </summary>
            INVALID_AD_REWARD                           = 1050,
            INVALID_HEART_ACUIRE_TIME                   = 1051,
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

        [ProtoMember(3)]
        public TimeSpan HeartAcquireTime { get; set; }
    }
}
