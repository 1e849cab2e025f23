/*
 * Returns a list of PartTimeItem entries and a result code, with code 650 when a character does
 * not exist. The list is created lazily on first read. Protobuf writes nothing for an empty
 * repeated field, so the receiver cannot tell an empty list from a missing one.
 */
using System.Collections.Generic;
using ShareLib;
using ProtoBuf;

using Petito_Share.ClientServerPacket.ShareFormat;

namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoContract]
    public class UserPartTimeItemResponse   : IToClientPacketBase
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

            NOT_EXIST_CHARACTER                         = 650,
        }

        [ProtoMember(1)]
        public int ResultNumber { get; set; }

        [ProtoMember(2)]
        public List<PartTimeItem> PartTimeItemList 
        { 
            get
            {
                return partTimeItemList ?? (partTimeItemList = new List<PartTimeItem>());
            } 

            set 
            { 
                partTimeItemList = value; 
            } 
        }
        private List<PartTimeItem> partTimeItemList;

    }
}
