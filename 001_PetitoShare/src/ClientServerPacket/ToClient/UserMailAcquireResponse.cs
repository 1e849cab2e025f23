/*
 * Reply to taking a mail's reward. It returns a MailIndex and the RewardItem, which lazily becomes
 * an empty object rather than null.
 */
using Petito_Share.ClientServerPacket.ShareFormat;

namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoBuf.ProtoContract]
    public class UserMailAcquireResponse : ToClient.IToClientPacketBase
    {
        private RewardItem rewardItem;

        [ProtoBuf.ProtoMember(1)]
        public int ResultNumber { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public int MailIndex { get; set; }
        [ProtoBuf.ProtoMember(3)]
        public RewardItem RewardItem
        {
            get { return this.rewardItem ?? (this.rewardItem = new RewardItem()); }
            set { this.rewardItem = value; }
        }


        public enum Results
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 50,

            NOT_EXIST_ACCOUNT_FROM_UUID = 101,

            INVALID_INPUT_PARAMMETER = 1000,
            NOT_SUPPORT_SHARE_LOGIC_VERSION = 100,

            /// <summary>
            /// Codes 600 to 603 are mail refusals; 603 separates a main-character mail that cannot
            /// be acquired from the general 601.
            /// </summary>
            MAIL_NOT_EXIST = 600,
            MAIL_ACQUIRE_INVALID = 601,
            MAIL_MAIN_CHARACTER_ACQUIRE_INVALID = 603,
        }
    }
}
