/*
 * Holds serializable level settings: board size, the chance count, mission goals and a list of
 * per-cell tile and block entries. MissionData keeps the active missions as a flag set in
 * Missions. It keeps their target counts in Mission_Counts, which the get and set methods address
 * through a fixed index for each mission type. The two parts are independent, so a count may be
 * stored for a mission whose flag is off.
 */
namespace Puzzle_Data
{
    using System.Collections.Generic;
    using static Block;
    using static Common;
    using static Tile_Puzzle;
    using UnityEngine;

    // 레벨 데이터.

    [System.Serializable]
    public class Data_Level
    {
        /// <summary>
        /// column and row default to a 4 by 4 board, and Count_Chance starts at 30.
        /// </summary>
        public int column = 4;
        public int row = 4;
        public int Count_Chance = 30;
        public MissionData mission_data = new MissionData();
        public List<bool> Enable_BlockNormalType = new List<bool>();
        public List<BlockData> List_Block = new List<BlockData>();
    }

    [System.Serializable]
    public class MissionData
    {
        /// <summary>
        /// Flag set in which each bit of Mission_Type marks one active mission. Bits are combined
        /// with | and tested with &amp;.
        /// </summary>
        public Mission_Type Missions;

        // 키값은 Mission_Type의 일반블럭 + 특수블럭(기물) 수량을 나타낸다.
        // [0  ]~[7  ] : Mission_Type.Blocks_Normal_0    ~ Mission_Type.Blocks_Normal_7
        // [8  ]       : Mission_Type.Mission_Ice
        // [9  ]       : Mission_Type.Mission_Vine
        // [10 ]       : Mission_Type.Mission_Box
        // [11 ]       : Mission_Type.Mission_NoneBlock
        // [12 ]       : Mission_Type.Mission_Tile_Break
        // [13 ]       : Mission_Type.Mission_Item_Drop
        public List<int> Mission_Counts = new List<int>(new int[14]);

        // 미니언즈 체인지 :: 미션 하고 일단 무관한 데이터.
        // 스테이지 시작 시 설치한 위치를 담는 데이터.
        public List<BoardPosition> Clear_Items_Position = new List<BoardPosition>();


        // 클리어 미션에서 맵안에 설치될 개수.
        public int ExistCountInMap = 3;

        /// <summary>
        /// True only when every bit of type is set, so a combined type needs all of its missions
        /// active. For example, with Missions = Ice|Vine this returns true for Ice and false for
        /// Ice|Box.
        /// </summary>
        public bool Mission_Contains(Mission_Type type)
        {
            return (Missions & type) == type;
        }

        public void Mission_Set(bool IsSet, Mission_Type type)
        {
            if (IsSet)
            {
                // Setting is idempotent, and bits that are already on stay on.
                Missions = Missions | type;
            }
            else
            {
                // XOR runs only when all bits of type are present. Clearing a combined type with
                // some bits missing therefore leaves Missions unchanged instead of toggling the
                // missing bits on.
                if ((Missions & type) == type)
                {
                    Missions = Missions ^ type;
                }
            }
        }

        /// <summary>
        /// The switch matches exact single values, so a combined flag or an unlisted type returns
        /// 0. Mission_Counts must hold at least 14 entries, as its initializer provides. A shorter
        /// list, for example one loaded with fewer values, throws ArgumentOutOfRangeException for
        /// the higher indexes.
        /// </summary>
        public int Mission_Blocks_Get(Mission_Type type)
        {
            switch (type)
            {
                case Mission_Type.Blocks_Normal_0: return Mission_Counts[0];
                case Mission_Type.Blocks_Normal_1: return Mission_Counts[1];
                case Mission_Type.Blocks_Normal_2: return Mission_Counts[2];
                case Mission_Type.Blocks_Normal_3: return Mission_Counts[3];
                case Mission_Type.Blocks_Normal_4: return Mission_Counts[4];
                case Mission_Type.Blocks_Normal_5: return Mission_Counts[5];
                case Mission_Type.Blocks_Normal_6: return Mission_Counts[6];
                case Mission_Type.Blocks_Normal_7: return Mission_Counts[7];
                // Special
                case Mission_Type.Mission_Ice: return Mission_Counts[8];
                case Mission_Type.Mission_Vine: return Mission_Counts[9];
                case Mission_Type.Mission_Box: return Mission_Counts[10];
                // none 타입
                case Mission_Type.Mission_NoneBlock: return Mission_Counts[11];
                case Mission_Type.Mission_Tile_Break: return Mission_Counts[12];
                case Mission_Type.Mission_Item_Drop: return Mission_Counts[13];
            }
            return 0;
        }

        /// <summary>
        /// Uses the same index mapping as Mission_Blocks_Get. Unlisted or combined types are
        /// ignored, and the count is stored without any range check, so negative values are kept.
        /// </summary>
        public void Mission_Blocks_Set(Mission_Type type, int count)
        {
            switch (type)
            {
                case Mission_Type.Blocks_Normal_0:
                    Mission_Counts[0] = count;
                    break;
                case Mission_Type.Blocks_Normal_1:
                    Mission_Counts[1] = count;
                    break;
                case Mission_Type.Blocks_Normal_2:
                    Mission_Counts[2] = count;
                    break;
                case Mission_Type.Blocks_Normal_3:
                    Mission_Counts[3] = count;
                    break;
                case Mission_Type.Blocks_Normal_4:
                    Mission_Counts[4] = count;
                    break;
                case Mission_Type.Blocks_Normal_5:
                    Mission_Counts[5] = count;
                    break;
                case Mission_Type.Blocks_Normal_6:
                    Mission_Counts[6] = count;
                    break;
                case Mission_Type.Blocks_Normal_7:
                    Mission_Counts[7] = count;
                    break;
                // Special
                case Mission_Type.Mission_Ice:
                    Mission_Counts[8] = count;
                    break;
                case Mission_Type.Mission_Vine:
                    Mission_Counts[9] = count;
                    break;
                case Mission_Type.Mission_Box:
                    Mission_Counts[10] = count;
                    break;
                // none 타입
                case Mission_Type.Mission_NoneBlock:
                    Mission_Counts[11] = count;
                    break;
                case Mission_Type.Mission_Tile_Break:
                    Mission_Counts[12] = count;
                    break;
                case Mission_Type.Mission_Item_Drop:
                    Mission_Counts[13] = count;
                    break;
            }
        }
    }


    [System.Serializable]
    public class BlockData
    {
        public Tile_Kind Tile_kind = Tile_Kind.Normal;
        public Block_Kind Block_kind = Block_Kind.Normal;

        public int Tile_hp = 0;

        public int Block_hp = 99;
        public int Block_NormalType = 99;
        public int Block_SpecialType = 99;
    }
}
