/*
 * Keyless server-time request whose only field is an integer RandomValue at field 1.
 */
using ShareLib.Network;
using ProtoBuf;

namespace Petito_Share.ClientServerPacket.ToServer
{

    [ProtoContract]
    public class ServerTimeRequest : IToServerPacketBase
    {
        public const string PAGE_NAME = "ServerTime.aspx";
        public string PageName
        {
            get
            {
                return PAGE_NAME;
            }
        }

        [ProtoMember(1)]
        public int RandomValue { get; set; }
    }
}
