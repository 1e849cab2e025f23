/*
 * User-scoped request reporting a finished stage. After the identity fields 1 to 3, it carries the
 * stage number, a clear flag, bonus stars, remaining turns, a nested RewardItem, remaining blocks
 * and a clear score at fields 4 to 10.
 */
using System;
using ShareLib.Network;
using Petito_Share.ClientServerPacket.ShareFormat;
using ProtoBuf;

namespace Petito_Share.ClientServerPacket.ToServer
{

    [ProtoContract]
    public class GameEndRequest : IToServerPacketUser
    {
        public const string PAGE_NAME = "GameEnd.aspx";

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
        public int Stage { get; set; }

        [ProtoMember(5)]
        public bool Clear { get; set; }

        [ProtoMember(6)]
        public int ClearBonusStar { get; set; }

        [ProtoMember(7)]
        public int TheRestTurnCount { get; set; }

        [ProtoMember(8)]
        public RewardItem RewardItem
        {
            get
            {
                // Creates an empty RewardItem on first read, so the property is never null when
                // read.
                return rewardItem ?? (rewardItem = new RewardItem());
            }
            set
            {
                rewardItem = value;
            }
        }
        
        /// <summary>
        /// Field numbers 9 and 10 come after the nested RewardItem at 8. On the wire each value is
        /// found by its number, not by where it is declared.
        /// </summary>
        [ProtoMember(9)]
        public int TheRestBlockCount { get; set; }

        [ProtoMember(10)]
        public int ClearScore { get; set; }
    }
}
