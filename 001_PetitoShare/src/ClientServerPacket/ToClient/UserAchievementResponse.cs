/*
 * Sends a player's achievements as a list of BitGroupListRow entries and lets the receiver turn
 * them into a LinearDataStorageWithEnable through GetAchievementList. The list is created on first
 * read, so code that reads the property or adds rows through it never sees null.
 */
using System.Collections.Generic;
using ShareLib;
using ProtoBuf;

using Petito_Share.ClientServerPacket.ShareFormat;

namespace Petito_Share.ClientServerPacket.ToClient
{
	[ProtoContract]
    public class UserAchievementResponse           :   IToClientPacketBase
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
        public List<BitGroupListRow> AchievementList 
        { 
            get
            {
                return achievementList ?? (achievementList = new List<BitGroupListRow>());
            } 

            set 
            { 
                achievementList = value; 
            } 
        }
        private List<BitGroupListRow> achievementList;

        /// <summary>
        /// Passes the backing field rather than the property, so it hands on null when nothing has
        /// set or read AchievementList. The label and 60 are fixed arguments to
        /// ToLinearDataStorageWithEnable.
        /// </summary>
        public LinearDataStorageWithEnable GetAchievementList()
        {
            return BitGroupListRow.ToLinearDataStorageWithEnable("ACHIEVEMENT", achievementList, 60);
        }
    }
}
