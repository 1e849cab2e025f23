/*
 * User-scoped request for the user's character data. It sends only the identity fields UserKey,
 * UserUUID and ServerKey at 1 to 3.
 */
using System;

using ShareLib.Network;
using ProtoBuf;

namespace Petito_Share.ClientServerPacket.ToServer
{

    [ProtoContract]
    public class UserCharacterRequest : IToServerPacketUser
    {
        public const string PAGE_NAME = "UserCharacter.aspx";
        public string PageName
        {
            get
            {
                return PAGE_NAME;
            }
        }

        [ProtoMember(1)]
        public Int64 UserKey { get; set; }

        [ProtoMember(2)]
        public string UserUUID { get; set; }

        [ProtoMember(3)]
        public int ServerKey { get; set; }
    }
}
