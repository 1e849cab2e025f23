/*
 * Keyless request that sends one nickname, at field 1, to the NickNameCheck page.
 */
using ShareLib.Network;
using ProtoBuf;

namespace Petito_Share.ClientServerPacket.ToServer
{

    [ProtoContract]
    public class NickNameCheckRequest : IToServerPacketBase
    {
        public const string PAGE_NAME = "NickNameCheck.aspx";
        public string PageName
        {
            get
            {
                return PAGE_NAME;
            }
        }

        [ProtoMember(1)]
        public string NickName { get; set; }
    }
}
