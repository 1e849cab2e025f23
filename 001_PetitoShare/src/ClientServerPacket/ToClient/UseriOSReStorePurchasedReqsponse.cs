/*
 * Returns only a result code for restoring iOS purchases, with 1100 reporting a shop item that
 * does not exist. No restored items travel in this response.
 */
using ShareLib;
using ProtoBuf;

namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoContract]
    public class UseriOSReStorePurchasedReqsponse      : IToClientPacketBase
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

            NOT_EXIST_SHOP_ITEM                         = 1100,
        }

        [ProtoMember(1)]
        public int ResultNumber { get; set; }
    }
}
