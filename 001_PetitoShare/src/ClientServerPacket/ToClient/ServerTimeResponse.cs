/*
 * Reply carrying the server's clock: a UTC DateTime and a timezone adjustment, beside a result
 * code.
 */
using System;

namespace Petito_Share.ClientServerPacket.ToClient
{
    [ProtoBuf.ProtoContract]
    public class ServerTimeResponse : ToClient.IToClientPacketBase
    {
        [ProtoBuf.ProtoMember(1)]
        public int ResultNumber { get; set; }
        /// <summary>
        /// The adjustment is a TimeSpan, so it travels as a duration with its own unit rather than
        /// as a bare count.
        /// </summary>
        [ProtoBuf.ProtoMember(2)]
        public TimeSpan TimezoneAdjustInMins { get; set; }
        [ProtoBuf.ProtoMember(3)]
        public DateTime ServerUtcDatetime { get; set; }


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
