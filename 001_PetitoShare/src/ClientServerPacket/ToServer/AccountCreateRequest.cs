/*
 * Account-creation request that carries no user key. It holds a nickname, the link type with its
 * id and token, Apple link details, the agreed terms version and a language code. protobuf-net
 * serializes these under field numbers 1 to 7, and those numbers, not the property order, identify
 * each value on the wire.
 */
using ShareLib.Network;

using Petito_Share.ClientServerPacket.ShareFormat;
using ProtoBuf;
using static Petito_Share.Petito_Enum;

namespace Petito_Share.ClientServerPacket.ToServer
{

    [ProtoContract]
    public class AccountCreateRequest : IToServerPacketBase
    {
        public const string PAGE_NAME = "AccountCreate.aspx";

        private AppleAccountLink appleAccountLink;

        public string PageName
        {
            get
            {
                return PAGE_NAME;
            }
        }

        [ProtoMember(1)]
        public string NickName { get; set; }

        [ProtoMember(2)]
        public AcccountLinkBenderType BenderType { get; set; }

        [ProtoMember(3)]
        public string BenderId { get; set; }

        [ProtoMember(4)]
        public string BenderToken { get; set; }

        [ProtoMember(5)]
        public AppleAccountLink AppleAccountLink
        {
            get
            {
                // Creates an empty AppleAccountLink on first read, so the getter never returns
                // null, even after null has been assigned.
                return appleAccountLink ?? (appleAccountLink = new AppleAccountLink());
            }
            set
            {
                appleAccountLink = value;
            }
        }

        [ProtoMember(6)]
        public int AgreeTermVersion { get; set; }

        [ProtoMember(7)]
        public int LanguageCode { get; set; }
    }
}
