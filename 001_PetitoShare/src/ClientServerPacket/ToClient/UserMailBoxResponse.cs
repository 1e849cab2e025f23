/*
 * Reply with the user's mail as MailBox entries under tag 2 and a result code. An empty or absent
 * list reads back as an empty list.
 */
using System.Collections.Generic;
using Petito_Share.ClientServerPacket.ShareFormat;

namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoBuf.ProtoContract]
    public class UserMailBoxResponse : ToClient.IToClientPacketBase
    {
        private List<MailBox> mailBoxList;

        [ProtoBuf.ProtoMember(1)]
        public int ResultNumber { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public List<MailBox> MailBoxList
        {
            // The fallback matters because protobuf does not write an empty repeated field.
            get { return this.mailBoxList ?? (this.mailBoxList = new List<MailBox>()); }
            set { this.mailBoxList = value; }
        }


        public enum Results
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 50,

            NOT_EXIST_ACCOUNT_FROM_UUID = 101,

            INVALID_INPUT_PARAMMETER = 1000,
            NOT_SUPPORT_SHARE_LOGIC_VERSION = 100,
        }
    }
}
