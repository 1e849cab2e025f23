/*
 * Reply to changing the chosen main character. It carries both AfterCharacterId and
 * BeforeCharacterId, so the receiver can see the change without keeping its own prior state.
 */
namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoBuf.ProtoContract]
    public class UserChoiceMainCharacterUpdateResponse : ToClient.IToClientPacketBase
    {
        [ProtoBuf.ProtoMember(1)]
        public int ResultNumber { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public int AfterCharacterId { get; set; }
        [ProtoBuf.ProtoMember(3)]
        public int BeforeCharacterId { get; set; }


        public enum Results
        {
            SUCCESS = 0,
            UNKOWN_FAILED = 50,

            NOT_EXIST_ACCOUNT_FROM_UUID = 101,

            INVALID_INPUT_PARAMMETER = 1000,
            NOT_SUPPORT_SHARE_LOGIC_VERSION = 100,

            /// <summary>
            /// Codes 650 and 651 cover a character that does not exist and one already chosen.
            /// </summary>
            NOT_EXIST_CHARACTER = 650,
            ALREADY_CHOICE_CHARACTER = 651,
        }
    }
}
