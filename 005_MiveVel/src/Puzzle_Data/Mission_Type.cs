/*
 * Mission kinds as flags, one bit each, so a level's missions can be held in one int and tested
 * with a mask. The fourteen values run from 1 << 0 to 1 << 13.
 */
namespace Puzzle_Data
{
    using System.ComponentModel;

    // 미션 종류. 비트 위치 = MissionData.Mission_Counts 의 번호.
    // Description 은 StaticID 이름이자 미션 UI 오브젝트 이름.
    [System.Flags]
    public enum Mission_Type
    {
        /// <summary>
        /// Bits 0 to 7 are the eight normal-colour missions, e.g. Blocks_Normal_3 is 8.
        /// </summary>
        [Description("Blocks_Normal_0")] Blocks_Normal_0 = 1 << 0,
        [Description("Blocks_Normal_1")] Blocks_Normal_1 = 1 << 1,
        [Description("Blocks_Normal_2")] Blocks_Normal_2 = 1 << 2,
        [Description("Blocks_Normal_3")] Blocks_Normal_3 = 1 << 3,
        [Description("Blocks_Normal_4")] Blocks_Normal_4 = 1 << 4,
        [Description("Blocks_Normal_5")] Blocks_Normal_5 = 1 << 5,
        [Description("Blocks_Normal_6")] Blocks_Normal_6 = 1 << 6,
        [Description("Blocks_Normal_7")] Blocks_Normal_7 = 1 << 7,
        /// <summary>
        /// Obstacle and tile missions follow from bit 8; e.g. Mission_Box is 1 &lt;&lt; 10 = 1024.
        /// </summary>
        [Description("Mission_Ice")] Mission_Ice = 1 << 8,
        [Description("Mission_Vine")] Mission_Vine = 1 << 9,
        [Description("Mission_Box")] Mission_Box = 1 << 10,
        [Description("Mission_NoneBlock")] Mission_NoneBlock = 1 << 11,
        [Description("Mission_Tile_Break")] Mission_Tile_Break = 1 << 12,
        /// <summary>
        /// The highest bit, 8192; all fourteen missions together make 16383.
        /// </summary>
        [Description("Mission_Item_Drop")] Mission_Item_Drop = 1 << 13,
    }
}
