/*
 * Serves quest and achievement data to the UI through event commands. On registration it loads the
 * quest groups from the local DB and chains three server fetches: achievements, then achievement
 * groups, then accumulates, each started by the previous success. The first failure marks the
 * component failed. A group-count request that arrives before the chain ends is kept and answered
 * when it ends, with 0 on failure. Group-info requests build rows from QuestData, and reward
 * requests send a claim, store the returned state and rebuild the rows for the chapter last
 * opened.
 */
using System;
using System.Collections.Generic;

using OwlLibForUnity;
using OwlLibForUnity.EventUtil;
using Petito_Share;
using static Petito_Share.Petito_Enum;
using Petito_Share.ClientServerPacket.ShareFormat;
using Petito_Share.ClientServerPacket.ToServer;
using Petito_Share.ClientServerPacket.ToClient;
using UnityEngine;

public class Quest_CL : CL_Component_Base
{
    /// <summary>
    /// IsReady is set once the whole fetch chain succeeds; IsFailed is set when any step fails.
    /// </summary>
    bool IsReady;
    bool IsFailed;

    List<DB.QuestGruop> group_info;

    /// <summary>
    /// Holds a single pending group-count callback; a second request before the chain ends replaces
    /// the first.
    /// </summary>
    Action<int> action_group_count;
    Action<bool> action_result;
    /// <summary>
    /// Callback of the latest reward command, called by Reset_AchievementsList when the server
    /// answers.
    /// </summary>
    Action<QuestGruop?,List<QuestItem>> action_data;

    /// <summary>
    /// Group row for the UI: current_value counts completed items, and progress_value is their
    /// share, or 1 once the group itself is complete.
    /// </summary>
    public struct QuestGruop
    {
        public DB.QuestGruop info;
        public int current_value;
        public float progress_value;
        public bool IsComplete;
    }
    /// <summary>
    /// current_value is the raw count from QuestData, or 0 or 1 for StoryOpen.
    /// </summary>
    public struct QuestItem
    {
        public DB.QuestItem info;
        public int current_value;
        public float progress_value;
        public bool IsComplete;
    }

    public class Get_QuestGroupCount : EventCommandObject<Get_QuestGroupCount>
    {
        public Action<int> action;

        public Get_QuestGroupCount(Action<int> _action)
        {
            action = _action;
        }
    }
    public class Get_QuestGroupInfo : EventCommandObject<Get_QuestGroupInfo>
    {
        public int chapter_id;
        public Action<QuestGruop?,List<QuestItem>> action;

        public Get_QuestGroupInfo(int _chapter_id, Action<QuestGruop?, List<QuestItem>> _action)
        {
            chapter_id = _chapter_id;
            action = _action;
        }
    }
    public class Recieve_AchievementReward : EventCommandObject<Recieve_AchievementReward>
    {
        public Action<QuestGruop?, List<QuestItem>> action;
        public DB.QuestItem item;
        public int chapter_id;
        public bool IsChapter;

        /// <summary>
        /// Item claim: IsChapter stays false, so the handler claims this item's reward.
        /// </summary>
        public Recieve_AchievementReward(Action<QuestGruop?, List<QuestItem>> _action,DB.QuestItem _item)
        {
            action = _action;
            item = _item;
        }
        /// <summary>
        /// Group claim: IsChapter makes the handler claim the group reward of chapter_id.
        /// </summary>
        public Recieve_AchievementReward(Action<QuestGruop?, List<QuestItem>> _action, int _chapter_id)
        {
            action = _action;
            chapter_id = _chapter_id;
            IsChapter = true;
        }
    }

    public override void Handle_Dispose(EventCommunicator communicator)
    {
        // Must undo each registration made in Handle_Regist.
        communicator.UnRegist<Get_QuestGroupInfo>(Handle);
        communicator.UnRegist<Get_QuestGroupCount>(Handle);
        communicator.UnRegist<Recieve_AchievementReward>(Handle);
    }

    public override void Handle_Regist(EventCommunicator communicator)
    {
        communicator.Regist<Get_QuestGroupInfo>(Handle);
        communicator.Regist<Get_QuestGroupCount>(Handle);
        communicator.Regist<Recieve_AchievementReward>(Handle);
        group_info = DB.Get_QuestGroups();
        // Starts the chain; each success handler below starts the next request.
        ExecuteCommand_CL(new Bridge_Achievements.Get_Achievement(HandleAction_GetAchievement));
    }

    void HandleAction_GetAchievement(bool IsSuccess, int result, LinearDataStorageWithEnable data)
    {
        if (!IsSuccess)
        {
            IsFailed = true;
            if (action_group_count != null)
                action_group_count.Invoke(0);
            return;
        }
        QuestData.Achievements = data;
        ExecuteCommand_CL(new Bridge_Achievements.Get_AchievementGroup(HandleAction_GetAchievementGroup));
    }
    void HandleAction_GetAchievementGroup(bool IsSuccess, int result, LinearDataStorageWithEnable data)
    {
        if (!IsSuccess)
        {
            IsFailed = true;
            if (action_group_count != null)
                action_group_count.Invoke(0);
            return;
        }
        QuestData.AchievementGroup = data;
        ExecuteCommand_CL(new Bridge_Achievements.Get_AchievementAccumulate(HandleAction_AchievementAccumulate));
    }
    void HandleAction_AchievementAccumulate(bool IsSuccess, int result)
    {
        if (!IsSuccess)
        {
            IsFailed = true;
            if (action_group_count != null)
                action_group_count.Invoke(0);
            return;
        }
        // Answers a request that arrived before the chain finished, then clears it so it is
        // answered only once.
        IsReady = true;
        if (action_group_count != null)
        {
            Debug.Log("HandleAction_GetAchievementGroup : No way, ");
            action_group_count.Invoke(group_info.Count);
            action_group_count = null;
        }
    }
    /// <summary>
    /// Answers at once when ready or failed; otherwise stores the callback for
    /// HandleAction_AchievementAccumulate.
    /// </summary>
    void Handle(Get_QuestGroupCount command)
    {
        if (IsReady)
        {
            Debug.Log("HandleAction_GetAchievementGroup : Possible ");
            command.action.Invoke(group_info.Count);
        }
        else if (IsFailed)
        {
            command.action.Invoke(0);
        }
        else
        {
            Debug.Log("HandleAction_GetAchievementGroup : Normal way, ");
            action_group_count = command.action;
        }
    }
    int current_group_uid;
    int current_group_chapter_id;
    void Handle(Get_QuestGroupInfo command)
    {
        // Remembered so that reward responses rebuild the same chapter.
        current_group_chapter_id = command.chapter_id;
        QuestGruop _group = new QuestGruop();
        List<QuestItem> _items = new List<QuestItem>();
        Set_AchievementsList(current_group_chapter_id, ref _group, ref _items);
        command.action.Invoke(_group, _items);
    }
    void Set_AchievementsList(int chapter_id, ref QuestGruop group, ref List<QuestItem> questItems)
    {
        Debug.Log("Quest_CL.Set_AchievementsList : " + chapter_id);
        group.info = group_info.Find(x => x.chapter_id == chapter_id);
        group.current_value = 0;
        // The group is complete only when its chapter id is valid and enabled in AchievementGroup;
        // a complete group is reported to the game service every time it is built.
        group.IsComplete = QuestData.AchievementGroup.IsValidId(chapter_id) && QuestData.AchievementGroup.IsEnable(chapter_id);
        if (group.IsComplete) Firebase_Manager.Instance.GameServices_CompleteAchievements(group.info.game_service_id);
        // One struct is reused for every item; each Add copies its current values, so the rows do
        // not share state.
        QuestItem _item = new QuestItem();
        foreach (var item in DB.Get_QuestItems(chapter_id))
        {
            _item.info = item;
            if (QuestData.Achievements.IsValidId(item.uid) && QuestData.Achievements.IsEnable(item.uid))
            {
                _item.IsComplete = true;
                group.current_value += 1;
            }
            else
            {
                _item.IsComplete = false;
            }
            _item.progress_value = QuestData.Get_ProgressByQuestType((Const.QuestType)item.type,item.complete_value);
            if (item.type == Const.QuestType.StoryOpen)
            {
                // StoryOpen has no count, so its progress of 0 or 1 becomes the value.
                _item.current_value = (int)_item.progress_value;
            }
            else
            {
                _item.current_value = QuestData.Get_CurrentCountByQuestType((Const.QuestType)item.type);
            }
            questItems.Add(_item);
        }
        // With 3 of 4 items complete and the group itself not complete, progress is 0.75.
        group.progress_value = group.IsComplete ? 1f : (float)group.current_value / questItems.Count;
    }
    void Set_MandCount(bool IsSuccess, int result)
    {
        if (!IsSuccess)
        {
            return;
        }
    }

    void Handle(Recieve_AchievementReward command)
    {
        action_data = command.action;
        if (command.IsChapter)
        {
            // The claim sends the group's first reward entry; the reply goes to
            // HandleAction_Recieve_AchievementGroup.
            ExecuteCommand_CL(new Bridge_Achievements.Send_UserAchievementGroupRewardRequest(
                HandleAction_Recieve_AchievementGroup, command.chapter_id,
                group_info.Find(x => x.chapter_id == command.chapter_id).reward_item[0]));
        }
        else
        {
            // The claim sends the item's first reward entry; the reply goes to
            // HandleAction_Recieve_AchievementReward.
            ExecuteCommand_CL(new Bridge_Achievements.Send_UserAchievementRewardRequest(
                HandleAction_Recieve_AchievementReward, command.item.uid, command.item.reward_item[0]));
        }
    }

    void HandleAction_Recieve_AchievementGroupReward(bool IsSuccess, int result, LinearDataStorageWithEnable data)
    {
        if (!IsSuccess)
        {
            return;
        }
        QuestData.AchievementGroup = data;
        Reset_AchievementsList();
    }
    void HandleAction_Recieve_AchievementGroup(bool IsSuccess, int result, LinearDataStorageWithEnable data)
    {
        if (!IsSuccess)
        {
            return;
        }
        // The returned group state replaces QuestData.AchievementGroup before the rows are
        // rebuilt.
        QuestData.AchievementGroup = data;
        Reset_AchievementsList();
    }
    void HandleAction_Recieve_AchievementReward(bool IsSuccess, int result, LinearDataStorageWithEnable data)
    {
        if (!IsSuccess)
        {
            return;
        }
        // The returned item state replaces QuestData.Achievements before the rows are rebuilt.
        QuestData.Achievements = data;
        Reset_AchievementsList();
    }
    /// <summary>
    /// Needs current_group_chapter_id from an earlier Get_QuestGroupInfo and action_data from the
    /// reward command that led here.
    /// </summary>
    void Reset_AchievementsList()
    {
        QuestGruop _group = new QuestGruop();
        List<QuestItem> _items = new List<QuestItem>();
        Set_AchievementsList(current_group_chapter_id, ref _group, ref _items);
        action_data.Invoke(_group, _items);
    }
}
