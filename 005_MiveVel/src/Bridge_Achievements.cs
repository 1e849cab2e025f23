/*
 * Turns achievement commands from the event bus into server calls and hands each reply back to the
 * caller's callback. Each Get or Send handler saves the callback carried by its command in a field
 * and starts an HTTP request; the matching response handler reads that field later. A success
 * reply calls back with true, zero and the returned list. Every other result calls back with
 * false, the result number and null, and then goes to the shared error handler. A separate refresh
 * command needs no server call: it scans the quests of the unlocked chapter and adds finished, not
 * yet enabled achievements to the new-achievement list.
 */
using System;
using Petito_Share;
using OwlLibForUnity.EventUtil;
using Petito_Share.ClientServerPacket.ToServer;
using Petito_Share.ClientServerPacket.ToClient;

public class Bridge_Achievements : CL_Component_Base
{
    /// <summary>
    /// Each callback field holds the callback from the latest command of its kind. The response
    /// handler reads the field when the reply arrives, not when the request was sent, so a second
    /// command of the same kind sent before the first reply replaces the callback that reply will
    /// reach.
    /// </summary>
    public Action<bool, int, LinearDataStorageWithEnable> action_return_group;
    public Action<bool, int, LinearDataStorageWithEnable> action_return_single;

    /// <summary>
    /// These two fields receive the replies to reward-claim requests for a single achievement and
    /// for an achievement group.
    /// </summary>
    public Action<bool, int, LinearDataStorageWithEnable> action_return_user_single;
    public Action<bool, int, LinearDataStorageWithEnable> action_return_user_group;

    /// <summary>
    /// The accumulate callback carries no list, because the success handler stores the accumulated
    /// data in QuestData before calling back.
    /// </summary>
    public Action<bool, int> action_return_accumulate;

    /// <summary>
    /// Unregisters the same six command types that Handle_Regist registers, so the two lists must
    /// change together or a handler stays attached.
    /// </summary>
    override public void Handle_Dispose(EventCommunicator communicator)
    {
        communicator.UnRegist<Refresh_AchievementNew>(Handle);
        communicator.UnRegist<Get_Achievement>(Handle);
        communicator.UnRegist<Get_AchievementGroup>(Handle);
        communicator.UnRegist<Get_AchievementAccumulate>(Handle);
        communicator.UnRegist<Send_UserAchievementRewardRequest>(Handle);
        communicator.UnRegist<Send_UserAchievementGroupRewardRequest>(Handle);
    }

    override public void Handle_Regist(EventCommunicator communicator)
    {
        // Each Regist call binds the Handle overload whose parameter type matches the command
        // type.
        communicator.Regist<Refresh_AchievementNew>(Handle);
        communicator.Regist<Get_Achievement>(Handle);
        communicator.Regist<Get_AchievementGroup>(Handle);
        communicator.Regist<Get_AchievementAccumulate>(Handle);
        communicator.Regist<Send_UserAchievementRewardRequest>(Handle);
        communicator.Regist<Send_UserAchievementGroupRewardRequest>(Handle);
    }

    /// <summary>
    /// Works only from local quest data and never calls the server, so nothing is reported back to
    /// a caller. Its only output is the entries it adds to QuestData.AchievementsNewList.
    /// </summary>
    void Handle(Refresh_AchievementNew command)
    {
        UnityEngine.Debug.Log("Refresh_AchievementNew");
        // Only quests of the chapter the user has unlocked are scanned.
        int chapter = UserInfo.User_Story_UnlockChapter;
        // One QuestItem is reused for every quest, so its info, progress and current values are
        // overwritten on each pass.
        Quest_CL.QuestItem info = new Quest_CL.QuestItem();
        foreach (var item in DB.Get_QuestAllItems(chapter))
        {
            info.info = item;
            UnityEngine.Debug.Log("Refresh_AchievementNew ID :" + item.uid);
            // An achievement is skipped only when its id is valid and it is already enabled. Ids
            // that fail IsValidId are still checked.
            if (QuestData.Achievements.IsValidId(item.uid))
            {
                if (QuestData.Achievements.IsEnable(item.uid))
                {
                    continue;
                }
            }

            info.progress_value = QuestData.Get_ProgressByQuestType(item.type, item.complete_value);

            // For StoryOpen quests the current count comes from truncating the progress ratio, so
            // a progress of 0.99 gives 0 and a progress of 1.0 gives 1.
            if(item.type == Const.QuestType.StoryOpen)
            {
                info.current_value = (int)info.progress_value;
            }
            else
            {
                info.current_value = QuestData.Get_CurrentCountByQuestType(item.type);
            }

            // Only finished quests are added, meaning a progress of at least 1. A progress of 0.5
            // adds nothing, and the Contains check keeps an id from being added twice when the
            // refresh runs again.
            if (info.progress_value >= 1f)
            {
                if (QuestData.AchievementsNewList.Contains(item.uid))
                {
                    continue;
                }

                QuestData.AchievementsNewList.Add(item.uid);
            }
        }
    }

    void Handle(Get_AchievementGroup command)
    {
        action_return_group = command.action;

        UserAchievementGroupRequest request = new UserAchievementGroupRequest();
        // The reply is routed to HandleResponse_UserAchievementGroup, which reports through
        // action_return_group.
        HttpManager.Instance.RunRequest_User<UserAchievementGroupRequest, UserAchievementGroupResponse>(request, HandleResponse_UserAchievementGroup);
    }

    void HandleResponse_UserAchievementGroup(UserAchievementGroupResponse response, UserAchievementGroupRequest request)
    {
        const string TAG = "Bridge_Achievements.HandleResponse_UserAchievementGroup() : ";
        UnityEngine.Debug.Log(TAG + response.ResultNumber);
        // The account-not-found and other-device cases end up on the same failure path as any
        // result number not listed here. Only SUCCESS returns early.
        switch (response.ResultNumber)
        {
            case (int)UserAchievementGroupResponse.Results.NOT_EXIST_ACCOUNT_FROM_UUID:
            case (int)TalraDor.ErrorNumbers.OTHER_DEVICE_LOGGED_IN:
                break;
            case (int)UserAchievementGroupResponse.Results.SUCCESS:
                {
                    // On success the error number passed to the callback is 0 and the third
                    // argument is the group list from the reply.
                    action_return_group(
                    true,
                    0,
                    response.GetAchievementGroupList());
                }
                return;
        }

        // On failure the callback runs first, with false, the server's result number and a null
        // list. The shared error handling runs only after it.
        action_return_group(
                       false,
                       response.ResultNumber,
                       null);

        HttpManager.Instance.ErrorSupport.ExceptionProccess(response.ResultNumber);
    }

    public void Handle(Get_Achievement command)
    {
        action_return_single = command.action;

        UserAchievementRequest request = new UserAchievementRequest();
        // The reply is routed to HandleResponse_UserAchievement, which reports through
        // action_return_single.
        HttpManager.Instance.RunRequest_User<UserAchievementRequest, UserAchievementResponse>(request, HandleResponse_UserAchievement);
    }

    void HandleResponse_UserAchievement(UserAchievementResponse response, UserAchievementRequest request)
    {
        const string TAG = "Bridge_Achievements.HandleResponse_UserAchievement() : ";
        UnityEngine.Debug.Log(TAG + response.ResultNumber);
        // Uses the same result rules as the group reply: only SUCCESS returns early, and every
        // other number, including the two listed cases, reaches the failure callback and the error
        // handler.
        switch (response.ResultNumber)
        {
            case (int)UserAchievementResponse.Results.NOT_EXIST_ACCOUNT_FROM_UUID:
            case (int)TalraDor.ErrorNumbers.OTHER_DEVICE_LOGGED_IN:
                break;
            case (int)UserAchievementResponse.Results.SUCCESS:
                {
                    action_return_single(
                    true,
                    0,
                    response.GetAchievementList());
                }
                return;
        }

        action_return_single(
                       false,
                       response.ResultNumber,
                       null);

        HttpManager.Instance.ErrorSupport.ExceptionProccess(response.ResultNumber);
    }


    void Handle(Send_UserAchievementRewardRequest command)
    {
        action_return_user_single = command.action;
        // The claim request sends the achievement id and the chosen reward item from the command,
        // plus the user's localizing server code.
        UserAchievementAcquireRequest request = new UserAchievementAcquireRequest();
        request.AchievementId = command.uid;
        request.RewardItem = command.item;
        request.LanguageNumber = UserInfo.Get_User_LocalizingServerCode();

        HttpManager.Instance.RunRequest_User<UserAchievementAcquireRequest, UserAchievementAcquireResponse>(request, HandleResponse_UserAchievementAcquire);
    }

    void HandleResponse_UserAchievementAcquire(UserAchievementAcquireResponse response, UserAchievementAcquireRequest request)
    {
        const string TAG = "Bridge_Achievements.HandleResponse_UserAchievementAcquire() : ";
        UnityEngine.Debug.Log(TAG + response.ResultNumber);
        // A successful claim calls back with the achievement list from the reply. Any other result
        // sends false and the result number to the callback and then goes to the error handler.
        switch (response.ResultNumber)
        {
            case (int)UserAchievementAcquireResponse.Results.NOT_EXIST_ACCOUNT_FROM_UUID:
            case (int)TalraDor.ErrorNumbers.OTHER_DEVICE_LOGGED_IN:
                break;
            case (int)UserAchievementAcquireResponse.Results.SUCCESS:
                {
                    action_return_user_single(
                    true,
                    0,
                    response.GetAchievementList());
                }
                return;
        }

        action_return_user_single(
                       false,
                       response.ResultNumber,
                       null);

        HttpManager.Instance.ErrorSupport.ExceptionProccess(response.ResultNumber);
    }

    void Handle(Send_UserAchievementGroupRewardRequest command)
    {
        action_return_user_group = command.action;
        // Logs the stored callback before the request goes out, so it can be matched against the
        // callback logged when the reply arrives.
        UnityEngine.Debug.Log("Send_UserAchievementGroupRewardRequest : " + action_return_user_group);
        UserAchievementGroupAcquireRequest request = new UserAchievementGroupAcquireRequest();
        // The command's uid is sent as the achievement group id, not a single achievement id.
        request.AchievementGroupId = command.uid;
        request.RewardItem = command.item;
        request.LanguageNumber = UserInfo.Get_User_LocalizingServerCode();
        HttpManager.Instance.RunRequest_User<UserAchievementGroupAcquireRequest, UserAchievementGroupAcquireResponse>(request, HandleResponse_UserAchievementGroupAcquire);
    }

    void HandleResponse_UserAchievementGroupAcquire(UserAchievementGroupAcquireResponse response, UserAchievementGroupAcquireRequest request)
    {
        const string TAG = "Bridge_Achievements.HandleResponse_UserAchievementGroupAcquire() : ";
        UnityEngine.Debug.Log(TAG + response.ResultNumber);
        // A successful group claim logs the callback, the reply and its group list, then calls
        // back with that list. Any other result takes the failure path.
        switch (response.ResultNumber)
        {
            case (int)UserAchievementGroupAcquireResponse.Results.NOT_EXIST_ACCOUNT_FROM_UUID:
            case (int)TalraDor.ErrorNumbers.OTHER_DEVICE_LOGGED_IN:
                break;
            case (int)UserAchievementGroupAcquireResponse.Results.SUCCESS:
                {
                    UnityEngine.Debug.Log("Send_UserAchievementGroupRewardRequest : " + action_return_user_group);
                    UnityEngine.Debug.Log("Send_UserAchievementGroupRewardRequest : " + response);
                    UnityEngine.Debug.Log("Send_UserAchievementGroupRewardRequest : " + response.GetAchievementGroupList());
                    action_return_user_group(
                    true,
                    0,
                    response.GetAchievementGroupList());
                }
                return;
        }

        action_return_user_group(
                       false,
                       response.ResultNumber,
                       null);

        HttpManager.Instance.ErrorSupport.ExceptionProccess(response.ResultNumber);
    }

    public void Handle(Get_AchievementAccumulate command)
    {
        // The reply is routed to HandleResponse_UserAchievementAccumulate, which reports through
        // action_return_accumulate.
        action_return_accumulate = command.action;

        UserAchievementAccumulateRequest request = new UserAchievementAccumulateRequest();
        HttpManager.Instance.RunRequest_User<UserAchievementAccumulateRequest, UserAchievementAccumulateResponse>(request, HandleResponse_UserAchievementAccumulate);
    }

    void HandleResponse_UserAchievementAccumulate(UserAchievementAccumulateResponse response, UserAchievementAccumulateRequest request)
    {
        const string TAG = "Bridge_Achievements.HandleResponse_UserAchievementAccumulate() : ";
        UnityEngine.Debug.Log(TAG + response.ResultNumber);
        switch (response.ResultNumber)
        {
            case (int)UserAchievementAccumulateResponse.Results.NOT_EXIST_ACCOUNT_FROM_UUID:
            case (int)TalraDor.ErrorNumbers.OTHER_DEVICE_LOGGED_IN:
                break;
            case (int)UserAchievementAccumulateResponse.Results.SUCCESS:
                {
                    // The accumulated list is stored before the callback runs, so code called by
                    // the callback already sees the new data in QuestData.
                    QuestData.AchievementAccumulates = response.AchievementAccumulateList;

                    action_return_accumulate(
                    true,
                    0);
                }
                return;
        }

        // On failure QuestData.AchievementAccumulates keeps its earlier value. Only the result
        // number reaches the caller.
        action_return_accumulate(
                       false,
                       response.ResultNumber);

        HttpManager.Instance.ErrorSupport.ExceptionProccess(response.ResultNumber);
    }

    /// <summary>
    /// Carries no data. Sending it only triggers the local scan in the matching Handle overload.
    /// </summary>
    public class Refresh_AchievementNew : EventCommandObject<Refresh_AchievementNew>
    {
        public Refresh_AchievementNew()
        {
        }
    }

    /// <summary>
    /// Command classes carry the caller's callback and, for reward claims, an id and a reward item.
    /// The handler copies these into its fields and into the request.
    /// </summary>
    public class Get_AchievementGroup : EventCommandObject<Get_AchievementGroup>
    {
        public Action<bool, int, LinearDataStorageWithEnable> action;

        public Get_AchievementGroup(
            Action<bool, int, LinearDataStorageWithEnable> _action
        )
        {
            action = _action;
        }
    }

    public class Get_Achievement : EventCommandObject<Get_Achievement>
    {
        public Action<bool, int, LinearDataStorageWithEnable> action;

        public Get_Achievement(
            Action<bool, int, LinearDataStorageWithEnable> _action
        )
        {
            action = _action;
        }
    }

    public class Send_UserAchievementRewardRequest : EventCommandObject<Send_UserAchievementRewardRequest>
    {
        public Action<bool, int, LinearDataStorageWithEnable> action;
        /// <summary>
        /// For a single-achievement claim, uid is sent as AchievementId and item is sent as the
        /// RewardItem.
        /// </summary>
        public int uid;
        public Petito_Share.ClientServerPacket.ShareFormat.RewardItem item;

        public Send_UserAchievementRewardRequest(
            Action<bool, int, LinearDataStorageWithEnable> _action,
            int _uid,
            Petito_Share.ClientServerPacket.ShareFormat.RewardItem _item
        )
        {
            action = _action;
            uid = _uid;
            item = _item;
        }
    }

    public class Send_UserAchievementGroupRewardRequest : EventCommandObject<Send_UserAchievementGroupRewardRequest>
    {
        public Action<bool, int, LinearDataStorageWithEnable> action;
        /// <summary>
        /// For a group claim, uid is sent as AchievementGroupId and item is sent as the RewardItem.
        /// </summary>
        public int uid;
        public Petito_Share.ClientServerPacket.ShareFormat.RewardItem item;

        public Send_UserAchievementGroupRewardRequest(
            Action<bool, int, LinearDataStorageWithEnable> _action,
            int _uid,
            Petito_Share.ClientServerPacket.ShareFormat.RewardItem _item
        )
        {
            action = _action;
            uid = _uid;
            item = _item;
        }
    }

    public class Get_AchievementAccumulate : EventCommandObject<Get_AchievementAccumulate>
    {
        public Action<bool, int> action;

        public Get_AchievementAccumulate(
            Action<bool, int> _action
        )
        {
            action = _action;
        }
    }
}
