/*
 * User-scoped request for beginning a game start. Like every IToServerPacketUser request here, it
 * puts UserKey, UserUUID and ServerKey at field numbers 1 to 3. It then adds the list of
 * consumable items to use, a heart value and a game-start count.
 */
using System;
using System.Collections.Generic;

using ShareLib.Network;

using Petito_Share.ClientServerPacket.ShareFormat;
using ProtoBuf;

namespace Petito_Share.ClientServerPacket.ToServer
{

    [ProtoContract]
    public class BeginGameStartRequest : IToServerPacketUser
    {
        public const string PAGE_NAME = "BeginGameStart.aspx";

        private List<ConsumableItem> useItemList;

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
        public List<ConsumableItem> UseItemList
        {
            get
            {
                // Returns the existing list or creates an empty one on first read. Code can
                // therefore call UseItemList.Add straight away, and an empty list stands in for
                // "no items".
                return useItemList ?? (useItemList = new List<ConsumableItem>());
            }
            set
            {
                useItemList = value;
            }
        }

        [ProtoMember(5)]
        public int Heart { get; set; }

        [ProtoMember(6)]
        public int GameStartCount { get; set; }
    }
}
