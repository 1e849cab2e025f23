/*
 * Returns a single ShopTimeLimit object with a result code. Unlike most responses here, it has no
 * account-not-found code.
 */
using ShareLib;
using ProtoBuf;

using Petito_Share.ClientServerPacket.ShareFormat;

namespace Petito_Share.ClientServerPacket.ToClient
{
	[ProtoContract]
    public class UserShopTimeLimitResponse     : IToClientPacketBase
    {
        public enum Results
        {
	        /* Success Series 	(0  to  10) */
			SUCCESS 									= 0,

	        /* Result Series 	(50 to 100) */
	        UNKOWN_FAILED 								= 50,

            /* Common Error Series	(100 to 1000) */
	        INVALID_INPUT_PARAMMETER 					= 1000,
            NOT_SUPPORT_SHARE_LOGIC_VERSION             = 100,
        }

        [ProtoMember(1)]
        public int ResultNumber { get; set; }
        
        [ProtoMember(2)]
        public ShopTimeLimit ShopTimeLimit 
        {
            get
            {
                // Builds a default ShopTimeLimit on first read, so the property never returns
                // null. Reading it on the sending side also leaves a non-null object in the field,
                // and that object is then serialized.
                return shopTimeLimit ?? (shopTimeLimit = new ShopTimeLimit());
            }
            set
            {
                shopTimeLimit = value;
            }
        }
        private ShopTimeLimit shopTimeLimit;
        
    }
}
