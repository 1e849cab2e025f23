/*
 * Requests the daily reward from the server and reports the outcome through a callback supplied by
 * the caller. A GetDailyReward command stores its callback in action_reward, and Handle sends the
 * request. HandleResponse_GetDailyReward later invokes that stored callback once per response. It
 * passes true and the reward item on success, or false and null after showing an error message,
 * and on success it also sets the local time of the next reward.
 */
using System;
using OwlLibForUnity.EventUtil;
using UnityEngine.SceneManagement;
using Petito_Share.ClientServerPacket.ToClient;
using Petito_Share.ClientServerPacket.ToServer;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using Petito_Share.ClientServerPacket.ShareFormat;
using UnityEngine;

public class DailyReward_CL : CL_Component_Base {
    /// <summary>
    /// Only one callback is held, so a second command sent before the first response replaces it
    /// and the earlier caller gets no answer.
    /// </summary>
    private Action<bool, RewardItem> action_reward;

    public class GetDailyReward : EventCommandObject<GetDailyReward> {
        public Action<bool, RewardItem> action;
        public GetDailyReward(Action<bool, RewardItem> action) {
            this.action = action;
        }
    }

    public override void Handle_Regist(EventCommunicator communicator) {
        communicator.Regist<GetDailyReward>(Handle);
    }
    public override void Handle_Dispose(EventCommunicator communicator) {
        communicator.UnRegist<GetDailyReward>(Handle);
    }

    private void Handle(GetDailyReward command) {
        Debug.Log("Handle");
        action_reward = command.action;
        UserDailyRewardRequest q = new UserDailyRewardRequest();
        q.LanguageNumber = UserInfo.Get_User_LocalizingServerCode();
        HttpManager.Instance.RunRequest_User<UserDailyRewardRequest, UserDailyRewardResponse>(q, HandleResponse_GetDailyReward);
    }

    private void HandleResponse_GetDailyReward(UserDailyRewardResponse response, UserDailyRewardRequest request) {
        // The "D" format on an enum writes its numeric value, so the log shows the result number
        // rather than its name.
        Debug.Log(string.Format("dev / HandleResponse_GetDailyReward : result({0:D})", (UserDailyRewardResponse.Results)response.ResultNumber));
        switch (response.ResultNumber) {
            case (int)UserDailyRewardResponse.Results.SUCCESS:
                action_reward(true, response.RewardItem);
                // Converts the server's relative wait into a local clock time: a NextRewardTime of
                // 5 hours received at 10:00 gives 15:00.
                TimeItemInfo.DailyReward_Available_Timer = DateTime.Now.Add(response.NextRewardTime);
                break;
            case (int)UserDailyRewardResponse.Results.NOT_SUPPORT_SHARE_LOGIC_VERSION:
                DataBox.Message_Error_Goto_UpdateScene((int)ErrorCodeBook.Note.T000002_YourVersionIsOutOfdate_UpdateGame);
                action_reward(false, null);
                break;
            case (int)UserDailyRewardResponse.Results.NOT_EXIST_ACCOUNT_FROM_UUID:
                DataBox.Message_Error_Server_NotFoundAccount();
                action_reward(false, null);
                break;
            default:
                DataBox.Message_Error_Server(response.ResultNumber);
                action_reward(false, null);
                break;
        }
    }
}
