/*
 * Holds achievement state in static fields and turns it into per-quest counts and progress ratios
 * for the quest screens. Quest_CL fills Achievements and AchievementGroup from server responses
 * and calls both methods while building each quest row. Progress is the current count divided by
 * the target parsed from complete_value; StoryOpen is the exception, giving only 0 or 1.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using OwlLibForUnity;
using OwlLibForUnity.EventUtil;
using Petito_Share;
using static Petito_Share.Petito_Enum;
using Petito_Share.ClientServerPacket.ShareFormat;
using Petito_Share.ClientServerPacket.ToClient;
using Petito_Share.ClientServerPacket.ToServer;


public class QuestData
{
    /// <summary>
    /// Entries are found by AchievementAccumulateType; the methods below look up the
    /// STAGE_GAME_OVER and CONSUMABLE_ITEM_USE_TOTAL_CNT entries.
    /// </summary>
    public static List<AchievementAccumulate> AchievementAccumulates;
    public static LinearDataStorageWithEnable AchievementGroup;
    public static LinearDataStorageWithEnable Achievements;
    
    public static List<int> AchievementsNewList = new List<int>();

    public static void Increase_GameOverCount()
    {
        // Changes the found entry in place, so later GameFail counts and progress include the
        // increase.
        AchievementAccumulates.Find(x => x.AchievementAccumulateType == AchievementAccumulateTypes.STAGE_GAME_OVER).Count += 1;
    }
    
    public static int Get_CurrentCountByQuestType(Const.QuestType type)
    {
        switch (type)
        {
            case Const.QuestType.PuzzleClear:
                // One less than the max stage: with Puzzle_Max_Stage 11, ten stages count as
                // cleared.
                return UserInfo.Puzzle_Max_Stage-1;
            case Const.QuestType.MandAlbum:
                int _count = 0;
                // Counts the enabled ids from 1 to LimitMaxId - 1; id 0 is not counted.
                for (int i = 1; i < UserInfo.User_SDs.LimitMaxId; i++)
                {
                    if (UserInfo.User_SDs.IsEnable(i))
                    {
                        _count++;
                    }
                }

                return _count;
            case Const.QuestType.GameFail:
                return AchievementAccumulates.Find(x => x.AchievementAccumulateType == AchievementAccumulateTypes.STAGE_GAME_OVER).Count;
            case Const.QuestType.ItemUse:
                return AchievementAccumulates.Find(x => x.AchievementAccumulateType == AchievementAccumulateTypes.CONSUMABLE_ITEM_USE_TOTAL_CNT).Count;
            default:
                // StoryOpen and other types return 0 here; Quest_CL takes StoryOpen's value from
                // its progress instead.
                return 0;
        }
    }
    public static float Get_ProgressByQuestType(Const.QuestType type, string complete_value)
    {
        switch (type)
        {
            case Const.QuestType.PuzzleClear:
                // The ratio is not clamped: 30 cleared stages against a target of "20" give 1.5.
                return (UserInfo.Puzzle_Max_Stage-1) / float.Parse(complete_value);
            case Const.QuestType.StoryOpen:
                // complete_value is "chapter,story". With "3,2", unlocked chapter 4, or chapter 3
                // with story 2 or more, gives 1; chapter 3 with story 1 gives 0.
                string[] _value = complete_value.Split(',');
                if (UserInfo.User_Story_UnlockChapter > int.Parse(_value[0]) || (UserInfo.User_Story_UnlockChapter == int.Parse(_value[0]) &&
                    UserInfo.User_Story_UnlockStory >= int.Parse(_value[1])))
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            case Const.QuestType.MandAlbum:
                int _count = 0;
                for(int i=1; i< UserInfo.User_SDs.LimitMaxId; i++)
                {
                    if (UserInfo.User_SDs.IsEnable(i))
                    {
                        _count++;
                    }
                }

                return _count / float.Parse(complete_value);

            case Const.QuestType.ItemUse:
                return AchievementAccumulates.Find(x => x.AchievementAccumulateType == AchievementAccumulateTypes.CONSUMABLE_ITEM_USE_TOTAL_CNT).Count / float.Parse(complete_value);
            case Const.QuestType.GameFail:
                return AchievementAccumulates.Find(x => x.AchievementAccumulateType == AchievementAccumulateTypes.STAGE_GAME_OVER).Count / float.Parse(complete_value);
            default:
                return 0;
        }
    }
}
