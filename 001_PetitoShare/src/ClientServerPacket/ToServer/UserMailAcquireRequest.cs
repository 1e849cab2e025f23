/*
 * User-scoped request to acquire one mail. After the identity fields 1 to 3, it names the mail by
 * MailIndex at field 4 and carries a nested RewardItem at field 5.
 */
using System;

using ShareLib.Network;

using ProtoBuf;
using Petito_Share.ClientServerPacket.ShareFormat;

namespace Petito_Share.ClientServerPacket.ToServer
{

    [ProtoContract]
    public class UserMailAcquireRequest : IToServerPacketUser
    {
        public const string PAGE_NAME = "UserMailAcquire.aspx";

        private RewardItem rewardItem;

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

        [ProtoMember(4)]
        public int MailIndex { get; set; }

        [ProtoMember(5)]
        public RewardItem RewardItem
        {
            get
            {
                // Creates an empty RewardItem on first read, so the property never yields null.
                return rewardItem ?? (rewardItem = new RewardItem());
            }
            set
            {
                rewardItem = value;
            }
        }
    }
}
