/*
 * Handles two library purchase commands: opening a story for keys, and buying a sub-story for
 * stars. Each handler builds a server request from the command's story or chapter info and the
 * user's current balance. It captures the command's callback so the reply is reported to that same
 * caller. On success the response handlers update the user's balance, unlocked voices,
 * illustrations, SD characters and story book, send an unlock command to the library UI, and call
 * back with true. Errors show a message dialog and call back with false and the result number.
 */
using System;
using System.Linq;
using OwlLibForUnity.EventUtil;
using UnityEngine;

using Petito_Share.ClientServerPacket.ToClient;
using Petito_Share.ClientServerPacket.ToServer;
using Petito_Share.ClientServerPacket.ShareFormat;
using static Petito_Share.Petito_Enum;

public class Bridge_LibraryData : CL_Component_Base
{
    /// <summary>
    /// Shared by both commands. The response lambdas reset it to their own captured callback just
    /// before the response handler reads it.
    /// </summary>
    Action<bool, int> action_return;

    public override void Handle_Regist(EventCommunicator communicator)
    {
        communicator.Regist<OpenStory>(Handle);
        communicator.Regist<BuySubStory>(Handle);
    }

    public override void Handle_Dispose(EventCommunicator communicator)
    {
        communicator.UnRegist<OpenStory>(Handle);
        communicator.UnRegist<BuySubStory>(Handle);
    }

    /// <summary>
    /// The request sends the chapter and story ids, the story type, the reward list from the local
    /// DB, the user's current key count, the key cost and the delay interval.
    /// </summary>
    public void Handle(OpenStory command)
    {
        action_return = command.action;
        
        StoryOpenRequest request = new StoryOpenRequest();
        request.ChapterId = command.storyInfo.chapter_id;
        request.StoryId = command.storyInfo.story_id;
        // Any story type other than main is sent as a sub-story.
        request.StoryType = command.storyInfo.story_type == DB.Story_Info.Story_Type.main ? StoryTypes.MAIN_STORY : StoryTypes.SUB_STORY;
        request.StoryRewardList = DB.Get_StoryRewards(command.storyInfo.chapter_id,command.storyInfo.story_id);
        request.Key = UserInfo.Consumer_Key;
        request.UseKey = command.storyInfo.cost;
        request.DelayInterval = command.storyInfo.delay_interval;

        Action<bool, int> openAction = command.action;
        // The callback is copied to a local and put back into action_return inside the lambda.
        // This way the reply reaches the caller of this command even if another command replaced
        // the field while the request was running.
        HttpManager.Instance.RunRequest_User<StoryOpenRequest, StoryOpenResponse>(request, (res, req) => { action_return = openAction; HandleResponse_OpenStory(res, req); });
        // These logs run after the request has been started, not after the reply has arrived.
        Debug.Log("devlog / request.ChapterId : " + request.ChapterId);
        Debug.Log("devlog / request.StoryId : " + request.StoryId);
        Debug.Log("devlog / request.StoryType : " + request.StoryType);
        Debug.Log("devlog / request.Key : " + request.Key);
        Debug.Log("devlog / request.UseKey : " + request.UseKey);
        Debug.Log("devlog / request.DelayInterval : " + request.DelayInterval);
        Debug.Log("devlog / request.StoryRewardList : " + request.StoryRewardList.Count);
    }

    public void Handle(BuySubStory command)
    {
        action_return = command.action;

        BuySubStoryRequest request = new BuySubStoryRequest();
        // The chapter id of the chapter info is what the server receives as the sub-story id to
        // open.
        request.OpenSubId = command.storyInfo.chapter_id;
        request.UseStar = command.storyInfo.cost;
        request.Star = UserInfo.Consumer_Star;

        Action<bool, int> buyAction = command.action;
        // The callback is captured in the same way as for OpenStory, so a BuySubStory reply always
        // reaches its own caller.
        HttpManager.Instance.RunRequest_User<BuySubStoryRequest, BuySubStoryResponse>(request, (res, req) => { action_return = buyAction; HandleResponse_BuySubStory(res, req); });

        Debug.Log("devlog / request.OpenSubId : " + request.OpenSubId);
        Debug.Log("devlog / request.UseStar : " + request.UseStar);
        Debug.Log("devlog / request.Star : " + request.Star);
    }


    void HandleResponse_OpenStory(StoryOpenResponse response, StoryOpenRequest request)
    {
        Debug.Log(string.Format("devlog / HandleResponse_OpenStory : result({0:D})", (StoryOpenResponse.Results)response.ResultNumber));

        switch (response.ResultNumber)
        {
            // A missing account shows the go-to-update-scene message with code 43 and reports
            // failure. The user's local data is not changed.
            case (int)TalraDor.ErrorNumbers.NOT_EXIST_ACCOUNT_FROM_UUID:
                {
                    DataBox.Message_Error_Goto_UpdateScene(43);
                    action_return(false, response.ResultNumber);
                }
                break;

            case (int)TalraDor.ErrorNumbers.OTHER_DEVICE_LOGGED_IN:
                {
                    // 이 경우는 다른 기기 로그인에 의해서 차단되었다는 의미
                    DataBox.Message_Error_Server_NotFoundAccount();
                    action_return(false, response.ResultNumber);
                }
                break;

            case (int)StoryOpenResponse.Results.SUCCESS:
                {
                    // 성공
                    UserInfo.Consumer_Key = response.Key;

                    // Finds every character script whose unlock chapter and story match the story
                    // the server opened. Each one is added to the user's voices and saved as a new
                    // voice.
                    var voices = DBManager.Instance.GET_data(string.Format("select * from Character_Scripts where unlock_chapter_id = {0} and unlock_story_id = {1}", response.OpenChapterId, response.OpenStoryId));
                    while (voices.Step())
                    {
                        Debug.Log("VOICE : " + voices.GetInteger("uid"));
                        UserInfo.User_Voices.Add(voices.GetInteger("uid"));
                        UserInfo.Save_New_Voice(voices.GetInteger("uid"));
                    }
                    // The query result is released only after the loop has read every row.
                    voices.Release();

                    // Only ILLUST and SD_CHARACTER rewards are handled. Illustrations are only
                    // enabled, while SD characters are also saved as new. Other reward types are
                    // ignored.
                    foreach (StoryReward rewardItem in response.StoryRewardList)
                    {
                        switch (rewardItem.StoryRewardType)
                        {
                            case StoryRewardTypes.ILLUST:
                                Debug.Log("ILLUST : " + rewardItem.OpenId);
                                UserInfo.User_Illusts.SetEnable(rewardItem.OpenId);
                                break;
                            case StoryRewardTypes.SD_CHARACTER:
                                Debug.Log("SD_CHARACTER : " + rewardItem.OpenId);
                                UserInfo.User_SDs.SetEnable(rewardItem.OpenId);
                                UserInfo.Save_New_Sd(rewardItem.OpenId);
                                break;
                        }
                    }

                    // For a main story, the single MAIN_STORY entry of the story book moves to the
                    // opened chapter and story.
                    if(response.StoryType == StoryTypes.MAIN_STORY)
                    {
                        UserInfo.User_StoryBook.Find(x => x.StoryType == StoryTypes.MAIN_STORY).Chapter = response.OpenChapterId;
                        UserInfo.User_StoryBook.Find(x => x.StoryType == StoryTypes.MAIN_STORY).OpenStoryId = response.OpenStoryId;
                    }
                    else
                    {
                        // For a sub-story, the story book entry with the opened chapter gets an
                        // open time of now plus the server's delay interval. For example, a 2-hour
                        // interval set at 10:00 gives 12:00.
                        UserInfo.User_StoryBook.Find(x => x.Chapter == response.OpenChapterId).story_opentime = System.DateTime.Now.Add(response.DelayInterval);
                    }

                    // The library UI is told which chapter and story to unlock before the caller's
                    // callback runs.
                    Library_Panel_UI.Unlock_Story command = new Library_Panel_UI.Unlock_Story(response.OpenChapterId, response.OpenStoryId);
                    ExecuteCommand_UI(command);

                    action_return(true, 0);
                }
                break;

            // Any other result number shows the generic server error message with that number and
            // reports failure.
            default:
                {
                    DataBox.Message_Error_Server(response.ResultNumber);

                    action_return(false, response.ResultNumber);
                }
                break;
        }
    }

    /// <summary>
    /// Has no separate case for other-device login, so that result gets the generic server error
    /// message from the default branch.
    /// </summary>
    void HandleResponse_BuySubStory(BuySubStoryResponse response, BuySubStoryRequest request)
    {
        Debug.Log(string.Format("devlog / HandleResponse_BuySubStory : result({0:D})", (BuySubStoryResponse.Results)response.ResultNumber));

        switch (response.ResultNumber)
        {
            case (int)TalraDor.ErrorNumbers.NOT_EXIST_ACCOUNT_FROM_UUID:
                {
                    DataBox.Message_Error_Goto_UpdateScene(43);
                    action_return(false, response.ResultNumber);
                }
                break;

            case (int)BuySubStoryResponse.Results.SUCCESS:
                {
                    // 성공
                    UserInfo.Consumer_Star = response.Star;

                    // The newly bought sub-story is added to the story book with OpenStoryId 0. It
                    // has no open time yet; OpenStory sets one later.
                    UserInfo.User_StoryBook.Add(new StoryBookWrap 
                    {
                        StoryType = StoryTypes.SUB_STORY,
                        Chapter = response.OpenSubId,
                        OpenStoryId = 0,
                    });

                    // On success the second callback argument is the bought sub-story id, not 0 as
                    // OpenStory reports.
                    action_return(true, response.OpenSubId);
                }
                break;

            default:
                {
                    DataBox.Message_Error_Server(response.ResultNumber);

                    action_return(false, response.ResultNumber);
                }
                break;
        }
    }

    /// <summary>
    /// Carries the caller's callback and the DB story info that Handle(OpenStory) reads to build
    /// the request.
    /// </summary>
    public class OpenStory : EventCommandObject<OpenStory>
    {
        public Action<bool, int> action;
        public DB.Story_Info storyInfo;

        public OpenStory(
            Action<bool, int> _action,
            DB.Story_Info storyInfo
        )
        {
            action = _action;
            this.storyInfo = storyInfo;
        }
    }

    /// <summary>
    /// Its storyInfo is chapter info, not story info. Its chapter_id and cost become the sub-story
    /// id and the star cost.
    /// </summary>
    public class BuySubStory : EventCommandObject<BuySubStory>
    {
        public Action<bool, int> action;
        public DB.Chapter_Info storyInfo;


        public BuySubStory(
            Action<bool, int> _action,
            DB.Chapter_Info storyInfo
        )
        {
            action = _action;
            this.storyInfo = storyInfo;
        }
    }
}
