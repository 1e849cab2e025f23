/*
 * Tracks a level's mission counters. The constructor takes the level's mission data, recomputes
 * the tile-break target when no saved puzzle is being resumed, and builds one Subject per active
 * mission flag. Removal calls decrement a counter in that shared mission data and push the new
 * value to its Subject; the level counts as cleared once no counter is above zero.
 */
using System.Collections.Generic;
using MiveVel.Observer;
using MiveVel;
using Puzzle_Data;
using UnityEngine;

public class MissionManager
{
    /// <summary>
    /// 미션 종류를 갯수만큼 Dictionary에 담는다.
    /// </summary>
    public Dictionary<Mission_Type, Subject<int>> missions;
    public MissionData mission_data;
    int mission_denineLimit = 0;

    public MissionManager(ref Data_Level level)
    {
        mission_data = level.mission_data;
        mission_denineLimit = int.Parse(DB.Get_DBSetting(Const.GameSetting_Key.Mission_denine_limit_count.GetDescription()));

        if (mission_data.Missions == Mission_Type.Mission_Tile_Break)
        {
            Debug.Log("Save 111 box Mission_Counts : " + mission_data.Mission_Counts[12]);
        }

        // Only on a fresh start: the tile-break target becomes the number of blocks with decrease
        // tiles, and if there are none that mission is switched off.
        if (!UserInfo.SavePuzzle && mission_data.Mission_Contains(Mission_Type.Mission_Tile_Break))
        {
            var count = level.List_Block.FindAll(x => x.Tile_kind == Tile_Puzzle.Tile_Kind.Decrease).Count;

            if (count > 0)
                mission_data.Mission_Blocks_Set(Mission_Type.Mission_Tile_Break, count);
            else
                mission_data.Mission_Set(false,Mission_Type.Mission_Tile_Break);
        }

        missions = new Dictionary<Mission_Type, Subject<int>>();
        var t = string.Empty;

        // Mission types are bit flags, with bit i giving flag 1<<i; e.g. i=3 gives 8. Each
        // contained flag gets a Subject seeded with its current count and a StaticID parsed from
        // the flag's description, which must name a StaticID member or Enum.Parse throws.
        for (int i = 0; i < Common.Mission_Type_MaxCount; i++)
        {
            if (mission_data.Mission_Contains((Mission_Type)(1 << i)))
            {
                t = ((Mission_Type)(1 << i)).GetDescription();
                Mission_Set((Mission_Type)(1 << i), mission_data.Mission_Blocks_Get((Mission_Type)(1 << i)),
                    (StaticID)System.Enum.Parse(typeof(StaticID), t));

                Debug.Log("MissionManager.Mission_Set : " + t);
            }
        }
    }

    void Mission_Set(Mission_Type key, int val, StaticID id)
    {
        missions.Add(key, new Subject<int>(val, id));
    }

    // 아이템이 획득 가능한지 여부 체크
    public bool IsCreateMissionItem(int ExistsItemCount)
    {
        Debug.LogFormat("IsCreateMissionItem mission_data.ExistCountInMap : {0} / ExistsItemCount : {1}", mission_data.ExistCountInMap, ExistsItemCount);

        // Only with an item-drop mission: false once the items present reach the map cap or the
        // remaining item-drop target; e.g. cap 3, target 2 and two items present gives false.
        if (missions.ContainsKey(Mission_Type.Mission_Item_Drop))
        {
            if (ExistsItemCount >= mission_data.ExistCountInMap)
                return false;

            if (ExistsItemCount >= mission_data.Mission_Blocks_Get(Mission_Type.Mission_Item_Drop))
                return false;

            return true;
        }
        return false;
    }

    public void Mission_Check(Mission_Type type)
    {
        if (missions.ContainsKey(type))
        {
            var count = mission_data.Mission_Blocks_Get(type);

            // Counters stop at zero, so extra removals after a mission is met change nothing and
            // send no update.
            if (count <= 0)
                return;
            count--;
            mission_data.Mission_Blocks_Set(type, count);
            missions[type].Set_value(count);
        }
    }

    public void Mission_BlockRemove(int type)
    {
        // Block type n maps to flag 1<<n, e.g. type 2 checks flag 4; types with no mission are
        // ignored.
        Mission_Check((Mission_Type)(1 << type));
    }

    public void Mission_TileClear()
    {
        if (!missions.ContainsKey(Mission_Type.Mission_Tile_Break))
            return;
        Mission_Check(Mission_Type.Mission_Tile_Break);
    }

    public bool Mission_Clear_Check()
    {
        // Cleared when no entry is positive, which includes an empty list.
        if (mission_data.Mission_Counts.FindIndex(x => (x > 0)) >= 0)
            return false;
        return true;
    }

    //미션에 필요한 블럭 : 0개  이렇게 되면 해당 값을 0으로 초기화 해서 클리어 되도록 하는 로직
    public void Force_Mission_Clear()
    {
        for (int i = 0; i < mission_data.Mission_Counts.Count; i++)
        {
            mission_data.Mission_Counts[i] = 0;
        }
    }
}
