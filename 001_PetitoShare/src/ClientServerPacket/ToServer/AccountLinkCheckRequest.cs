/*
 * Request sent before any user key exists to check an account link. It carries the link type, id
 * and token plus Apple link details under field numbers 1 to 4.
 */
using ShareLib.Network;

using Petito_Share.ClientServerPacket.ShareFormat;
using ProtoBuf;

namespace Petito_Share.ClientServerPacket.ToServer
{

    [ProtoContract]
    public class AccountLinkCheckRequest : IToServerPacketBase
    {
        public const string PAGE_NAME = "AccountLinkCheck.aspx";

        private AppleAccountLink appleAccountLink;

        public string PageName
        {
            get
            {
                return PAGE_NAME;
            }
        }

        [ProtoMember(1)]
        public Petito_Enum.AcccountLinkBenderType BenderType { get; set; }

        [ProtoMember(2)]
        public string BenderId { get; set; }

        [ProtoMember(3)]
        public string BenderToken { get; set; }

        [ProtoMember(4)]
        public AppleAccountLink AppleAccountLink
        {
            get
            {
                // The getter creates the AppleAccountLink on first access. Callers can set its
                // members directly without a null check, and a null assignment is replaced by a
                // new empty instance on the next read.
                return appleAccountLink ?? (appleAccountLink = new AppleAccountLink());
            }
            set
            {
                appleAccountLink = value;
            }
        }
    }
}
