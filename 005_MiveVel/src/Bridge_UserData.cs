/*
 * Turns event commands from the UI side into HTTP requests about the user, and writes the server's
 * answers into the static UserInfo and TimeItemInfo stores. Each nested command object carries the
 * caller's callback, plus a page number or a mail record where needed. Handle_Regist binds each
 * command type to a Handle overload. That overload stores the callback in a field, builds a
 * request and passes it to HttpManager with a response method. The response method switches on
 * ResultNumber: 0 updates the stores and calls back (true, 0), and any other code calls back
 * (false, code) and reports the error. Most commands share action_return, so a response reports to
 * whichever callback was stored last, and callers should keep only one such request outstanding at
 * a time.
 */
using OwlLibForUnity.EventUtil;
using Petito_Share;
using Petito_Share.ClientServerPacket.ShareFormat;
using Petito_Share.ClientServerPacket.ToClient;
using Petito_Share.ClientServerPacket.ToServer;
using static Petito_Share.Petito_Enum;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Component whose Handle overloads are only reached through the EventCommunicator bindings made in
/// Handle_Regist. The HandleAction_/HandleResponse_ methods run later, when HttpManager delivers
/// the matching response.
/// </summary>
public class Bridge_UserData : CL_Component_Base
{
    /// <summary>
    /// Requests a login; on success the callback runs only after the server key and user data are
    /// stored, so code in the callback can rely on both.
    /// </summary>
    public class GetUserData : EventCommandObject<GetUserData>
    {
        /// <summary>
        /// Called with (true, 0) on success or (false, server result number) on failure; the other
        /// Action&lt;bool, int&gt; commands in this class follow the same convention.
        /// </summary>
        public Action<bool, int> action;

        public GetUserData(Action<bool, int> _action)
        {
            action = _action;
        }
    }
    public class GetUserPuzzleStage : EventCommandObject<GetUserPuzzleStage>
    {
        public Action<bool, int> action;

        public GetUserPuzzleStage(Action<bool, int> _action)
        {
            action = _action;
        }
    }
    public class GetUserStoryBook : EventCommandObject<GetUserStoryBook>
    {
        public Action<bool, int> action;

        public GetUserStoryBook(Action<bool, int> _action)
        {
            action = _action;
        }
    }
    public class GetUserIllust : EventCommandObject<GetUserIllust>
    {
        public Action<bool, int> action;

        public GetUserIllust(Action<bool, int> _action)
        {
            action = _action;
        }
    }

    public class GetUserSDList : EventCommandObject<GetUserSDList>
    {
        public Action<bool, int> action;

        public GetUserSDList(Action<bool, int> _action)
        {
            action = _action;
        }
    }
    public class GetUserVoiceList : EventCommandObject<GetUserVoiceList>
    {
        public Action<bool, int> action;

        public GetUserVoiceList(Action<bool, int> _action)
        {
            action = _action;
        }
    }
    public class GetUserScore : EventCommandObject<GetUserScore>
    {
        public Action<bool, int> action;

        public GetUserScore(Action<bool, int> _action)
        {
            action = _action;
        }
    }

    public class GetUserCharacterList : EventCommandObject<GetUserCharacterList>
    {
        public Action<bool, int> action;

        public GetUserCharacterList(Action<bool, int> _action)
        {
            action = _action;
        }
    }

    /// <summary>
    /// Fetches one page of mail; the callback's list is the page on success and null on failure.
    /// </summary>
    public class GetUserMailBox : EventCommandObject<GetUserMailBox>
    {
        public Action<bool, int, List<MailBox>> action;
        /// <summary>
        /// Copied into the request's PageIndex unchanged.
        /// </summary>
        public int CurrentPageNo;

        public GetUserMailBox(Action<bool, int, List<MailBox>> _action, int _CurrentPageNo)
        {
            action = _action;
            CurrentPageNo = _CurrentPageNo;
        }
    }

    /// <summary>
    /// Callback arguments differ from the other commands: on success they are (true, LastIndex,
    /// Count), on failure (false, result number, 0).
    /// </summary>
    public class GetUserMailBoxCheck : EventCommandObject<GetUserMailBoxCheck>
    {
        public Action<bool, int, int> action;

        public GetUserMailBoxCheck(Action<bool, int, int> _action)
        {
            action = _action;
        }
    }

    /// <summary>
    /// The mail record is used twice: for the local heart checks and to build the reward sent to
    /// the server.
    /// </summary>
    public class GetUserMailAcquire : EventCommandObject<GetUserMailAcquire>
    {
        public Action<bool, int> action;
        public MailBox mail;

        public GetUserMailAcquire(Action<bool, int> _action, MailBox _mail)
        {
            action = _action;
            mail = _mail;
        }
    }

    /// <summary>
    /// Asks for a resync after an error code; errorNo picks which data is re-fetched, and
    /// ShowMessage picks between the message-showing and silent result handlers.
    /// </summary>
    public class SyncData : EventCommandObject<SyncData>
    {
        public int errorNo;
        public bool ShowMessage;
        /// <summary>
        /// Run only after a successful heart resync that shows messages; any other path ignores it.
        /// </summary>
        public Action syncAction;
        public SyncData(int _errorNo, Action _action, bool _ShowMessage = true)
        {
            errorNo = _errorNo;
            ShowMessage = _ShowMessage;
            syncAction = _action;
        }
    }

    public class GetUserShopRecord : EventCommandObject<GetUserShopRecord>
    {
        public Action<bool, int> action;

        public GetUserShopRecord(Action<bool, int> _action)
        {
            action = _action;
        }
    }

    public class GetTimeLimitPurchase : EventCommandObject<GetTimeLimitPurchase>
    {
        public Action<bool, int> action;

        public GetTimeLimitPurchase(Action<bool, int> _action)
        {
            action = _action;
        }
    }

    public class CheckDailyReward : EventCommandObject<CheckDailyReward>
    {
        public Action<bool, int> action;

        public CheckDailyReward(Action<bool, int> _action)
        {
            action = _action;
        }
    }

    public class CheckParttimeItem : EventCommandObject<CheckParttimeItem>
    {
        public Action<bool, int> action;

        public CheckParttimeItem(Action<bool, int> _action)
        {
            action = _action;
        }
    }

    /// <summary>
    /// Sends device details; the request is sent only after the advertising identifier callback has
    /// run.
    /// </summary>
    public class SendUserDeviceInfo : EventCommandObject<SendUserDeviceInfo>
    {
        public Action<bool, int> action;
        public SendUserDeviceInfo(Action<bool, int> _action)
        {
            action = _action;
        }
    }

    /// <summary>
    /// Shared by most commands and by both Sync_ methods, so each new request replaces the callback
    /// a pending response would call.
    /// </summary>
    private Action<bool, int> action_return;
    /// <summary>
    /// Used only by the mailbox-check flow, whose callback has three int-bearing arguments.
    /// </summary>
    private Action<bool, int, int> action_return_mail;
    /// <summary>
    /// Used only by CheckParttimeItem, so that check can be started from inside mail acquisition
    /// without replacing action_return.
    /// </summary>
    private Action<bool, int> action_return2;
    /// <summary>
    /// Used only by the paged mailbox flow.
    /// </summary>
    private Action<bool, int, List<MailBox>> action_return_mailbox;


    public Bridge_UserData() : base() { }

    /// <summary>
    /// Every command type bound here must be unbound in Handle_Dispose with the same handler, or
    /// the communicator would keep calling this component after disposal.
    /// </summary>
    public override void Handle_Regist(EventCommunicator communicator)
    {
        communicator.Regist<GetUserData>(Handle);
        communicator.Regist<GetUserIllust>(Handle);
        communicator.Regist<GetUserSDList>(Handle);
        communicator.Regist<GetUserVoiceList>(Handle);
        communicator.Regist<GetUserScore>(Handle);
        communicator.Regist<GetUserCharacterList>(Handle);
        communicator.Regist<GetUserMailBox>(Handle);
        communicator.Regist<GetUserStoryBook>(Handle);
        communicator.Regist<GetUserMailAcquire>(Handle);
        communicator.Regist<GetUserPuzzleStage>(Handle);
        communicator.Regist<GetUserMailBoxCheck>(Handle);
        communicator.Regist<GetUserShopRecord>(Handle);
        communicator.Regist<GetTimeLimitPurchase>(Handle);
        communicator.Regist<CheckDailyReward>(Handle);
        communicator.Regist<CheckParttimeItem>(Handle);
        communicator.Regist<SendUserDeviceInfo>(Handle);
        communicator.Regist<SyncData>(Handle);
    }

    public override void Handle_Dispose(EventCommunicator communicator)
    {
        communicator.UnRegist<GetUserData>(Handle);
        communicator.UnRegist<GetUserIllust>(Handle);
        communicator.UnRegist<GetUserSDList>(Handle);
        communicator.UnRegist<GetUserVoiceList>(Handle);
        communicator.UnRegist<GetUserScore>(Handle);
        communicator.UnRegist<GetUserCharacterList>(Handle);
        communicator.UnRegist<GetUserMailBox>(Handle);
        communicator.UnRegist<GetUserStoryBook>(Handle);
        communicator.UnRegist<GetUserMailAcquire>(Handle);
        communicator.UnRegist<GetUserPuzzleStage>(Handle);
        communicator.UnRegist<GetUserMailBoxCheck>(Handle);
        communicator.UnRegist<GetUserShopRecord>(Handle);
        communicator.UnRegist<GetTimeLimitPurchase>(Handle);
        communicator.UnRegist<CheckDailyReward>(Handle);
        communicator.UnRegist<CheckParttimeItem>(Handle);
        communicator.UnRegist<SendUserDeviceInfo>(Handle);
        communicator.UnRegist<SyncData>(Handle);
    }

    #region 프로세서
    /// <summary>
    /// The callback is stored before the request is sent because HandleResponse_AccountCheck reads
    /// it from the field rather than from the command.
    /// </summary>
    public void Handle(GetUserData command)
    {
        action_return = command.action;

        LoginRequest loginRequest = new LoginRequest();
        HttpManager.Instance.RunRequest_User<LoginRequest, LoginResponse>
            (loginRequest, HandleResponse_AccountCheck, null);
    }
    /// <summary>
    /// Only 0 counts as success; 305 gets its own message, and every other code goes to the shared
    /// error handler.
    /// </summary>
    void HandleResponse_AccountCheck(LoginResponse response, LoginRequest request)
    {
        Debug.Log("UserData_forServer.HandleResponse_Success_Account_Check() : " + response.ResultNumber);
        switch (response.ResultNumber)
        {
            case 0: //성공
                // The server key is stored before Set_UserData and the callback, so any request
                // the callback starts is issued after the key is set.
                HttpManager.Instance.GameRequester.SetServerKey(response.ServerKey);
                UserInfo.Set_UserData(response);
                action_return(true, 0);
                break;

            case 305: //점검중
                // The callback runs before the message box is shown, in both failure branches.
                action_return(false, response.ResultNumber);
                DataBox.Message_NoneTitle(DB.Get_DBText(41));
                break;
            default:
                action_return(false, response.ResultNumber);
                HttpManager.Instance.ErrorSupport.ExceptionProccess(response.ResultNumber);
                break;
        }
    }

    public void Handle(GetUserPuzzleStage command)
    {
        action_return = command.action;
        UserStageRequest userDetailRequest = new UserStageRequest();
        HttpManager.Instance.RunRequest_User<UserStageRequest, UserStageResponse>
            (userDetailRequest, HandleAction_UserPuzzleLevel, null);

    }
    /// <summary>
    /// The request's user key and UUID are logged only on success.
    /// </summary>
    void HandleAction_UserPuzzleLevel(UserStageResponse response, UserStageRequest request)
    {
        switch (response.ResultNumber)
        {
            case 0: //성공
                Debug.Log("UserStageResponse");
                Debug.Log(request.UserKey);
                Debug.Log(request.UserUUID);
                // The whole stage value from the response is handed to UserInfo with the flag set
                // to false.
                UserInfo.Set_PuzzleStage(response.Stage, false);
                action_return(true, 0);
                break;
            default:
                action_return(false, response.ResultNumber);
                HttpManager.Instance.ErrorSupport.ExceptionProccess(response.ResultNumber);
                break;
        }
    }

    public void Handle(GetUserStoryBook command)
    {
        action_return = command.action;
        UserStoryBookRequest request = new UserStoryBookRequest();
        HttpManager.Instance.RunRequest_User<UserStoryBookRequest, UserStoryBookResponse>
            (request, HandleAction_UserHeart, null);
    }


    /// <summary>
    /// Same name as the heart-sync handler below; the UserStoryBookResponse parameter type decides
    /// which overload Handle(GetUserStoryBook) passes to HttpManager.
    /// </summary>
    private void HandleAction_UserHeart(UserStoryBookResponse response, UserStoryBookRequest request)
    {
        int result = response.ResultNumber;

        switch (result)
        {
            case 0://성공
                // The list is cleared only on success, so a failed request leaves the previous
                // story book entries in place.
                UserInfo.User_StoryBook.Clear();
                foreach (var s in response.StoryBookList)
                {
                    UserInfo.User_StoryBook.Add(new StoryBookWrap()
                    {
                        StoryType = s.StoryType,
                        Chapter = s.Chapter,
                        OpenStoryId = s.OpenStoryId,
                        story_opentime = System.DateTime.Now.Add(s.OpenDelayTime),
                    });
                }
                action_return(true, 0);
                break;

            default:
                action_return(false, response.ResultNumber);
                HttpManager.Instance.ErrorSupport.ExceptionProccess(response.ResultNumber);
                break;
        }
    }

    public void Handle(GetUserIllust command)
    {
        action_return = command.action;
        UserIllustRequest userIllustRequest = new UserIllustRequest();
        HttpManager.Instance.RunRequest_User<UserIllustRequest, UserIllustResponse>
            (userIllustRequest, HandleAction_UserIllust, null);
    }

    private void HandleAction_UserIllust(UserIllustResponse response, UserIllustRequest request)
    {
        switch (response.ResultNumber)
        {
            case 0: //성공
                // Replaces the whole illustration set rather than merging into it.
                UserInfo.User_Illusts = response.GetIllustdList();
                action_return(true, 0);
                break;

            default://실패
                action_return(false, response.ResultNumber);
                HttpManager.Instance.ErrorSupport.ExceptionProccess(response.ResultNumber);
                break;
        }
    }

    public void Handle(GetUserSDList command)
    {
        action_return = command.action;
        UserSDRequest userSDRequest = new UserSDRequest();
        HttpManager.Instance.RunRequest_User<UserSDRequest, UserSDResponse>
            (userSDRequest, HandleAction_UserSDList, null);
    }

    private void HandleAction_UserSDList(UserSDResponse response, UserSDRequest request)
    {
        Debug.Log("UserData_forServer.HandleAction_UserSDList() : " + response.ResultNumber);

        // The listed codes have no handling of their own; they fall into default with every other
        // non-zero code.
        switch (response.ResultNumber)
        {
            case 100: //이름이 유효하지 않음. 이 경우에는 응답에 서버코드의 문제가 있을 수 있음.
            case 50: //서버의 장애(증설시만 해당됨.)
            case 101: //일치하지 않는 값이 있음(데이터베이스와 연결된 서버와 DART서버의 버전차이)
            case 1000: //미지의 실패
            default:
                action_return(false, response.ResultNumber);
                HttpManager.Instance.ErrorSupport.ExceptionProccess(response.ResultNumber);

                break;

            case 0: //성공
                // The server's set is taken first, then free SDs from the local database are
                // switched on, so free ones count as owned even if the server did not report them.
                UserInfo.User_SDs = response.GetSDList();
                // Ids run from 1 up to LimitMaxId minus 1; with LimitMaxId 10, ids 1 through 9 are
                // visited and 0 is never touched.
                for (int i = 1; i < UserInfo.User_SDs.LimitMaxId; i++)
                {

                    // Logs only the ids already enabled when the loop reaches them, before the
                    // free ones for that id are added.
                    if (UserInfo.User_SDs.IsEnable(i))
                    {
                        Debug.Log("SD : " + i);
                    }

                    if (DB.Get_SD_Free(i))
                        UserInfo.User_SDs.SetEnable(i);
                }

                // Drops "new" markers for SDs the user does not own; each stored id must be a
                // decimal integer string, since int.Parse throws FormatException otherwise.
                List<string> ids = UserInfo.Get_New_Sd();
                foreach (string id in ids)
                {
                    if (!UserInfo.User_SDs.IsEnable(int.Parse(id)))
                        UserInfo.Remove_New_Sd(id);
                }
                            
                action_return(true, 0);
                break;
        }
    }

    /// <summary>
    /// Computed entirely from the local Character_Scripts table and the story book already in
    /// UserInfo, with no server request, so the callback runs before this method returns.
    /// </summary>
    public void Handle(GetUserVoiceList command)
    {
        action_return = command.action;
        // Rebuilt from scratch on each call, so voices unlocked earlier but no longer matching are
        // dropped.
        UserInfo.User_Voices = new List<int>();

        SQLiteQuery query = DBManager.Instance.GET_data("select * from Character_Scripts");

        while (query.Step())
        {
            // Requires a MAIN_STORY entry in User_StoryBook, normally loaded by GetUserStoryBook
            // first; without one Find returns null and reading Chapter throws
            // NullReferenceException.
            StoryBookWrap checker = UserInfo.User_StoryBook.Find(x => x.StoryType == StoryTypes.MAIN_STORY);
            // Main-story progress unlocks every earlier chapter and the current chapter up to the
            // open story: at chapter 3 story 5, rows (2, 9) and (3, 5) unlock but (3, 6) does not.
            if (query.GetInteger("unlock_chapter_id") < checker.Chapter || (query.GetInteger("unlock_chapter_id") == checker.Chapter && query.GetInteger("unlock_story_id") <= checker.OpenStoryId))
            {
                Debug.Log("VOICE : " + query.GetInteger("uid"));
                UserInfo.User_Voices.Add(query.GetInteger("uid"));
            }

            // Sub-story progress unlocks a row only on an exact chapter and story match, not on
            // anything earlier.
            List<StoryBookWrap> checkers = UserInfo.User_StoryBook.FindAll(x => x.StoryType == StoryTypes.SUB_STORY);

            foreach (var check in checkers)
            {
                if (query.GetInteger("unlock_chapter_id") == check.Chapter && query.GetInteger("unlock_story_id") == check.OpenStoryId)
                {
                    Debug.Log("VOICE : " + query.GetInteger("uid"));
                    UserInfo.User_Voices.Add(query.GetInteger("uid"));
                }
            }

        }

        // Drops "new" voice markers whose id is not in the rebuilt list; ids are parsed with
        // int.Parse as in the SD flow.
        List<string> ids = UserInfo.Get_New_Voice();
        foreach (string id in ids)
        {
            if (!UserInfo.User_Voices.Contains(int.Parse(id)))
                UserInfo.Remove_New_Voice(id);
        }

        // The query is released after the marker cleanup and before the callback.
        query.Release();
        action_return(true, 0);
    }

    public void Handle(GetUserScore command)
    {
        action_return = command.action;
        UserStageScoreRequest userScoreRequest = new UserStageScoreRequest();
        HttpManager.Instance.RunRequest_User<UserStageScoreRequest, UserStageScoreResponse>
            (userScoreRequest, HandleAction_UserScore, null);
    }

    private void HandleAction_UserScore(UserStageScoreResponse res, UserStageScoreRequest req)
    {

        switch (res.ResultNumber)
        {
            case 0: //성공
                // The whole stage list from the response is handed to UserInfo in one call.
                UserInfo.SetStageScores(res.UserStageList);
                action_return(true, 0);
                break;

            default://실패
                action_return(false, res.ResultNumber);
                HttpManager.Instance.ErrorSupport.ExceptionProccess(res.ResultNumber);
                break;
        }
    }

    public void Handle(GetUserCharacterList command)
    {
        Debug.Log("GetUserCharacterList");
        action_return = command.action;
        UserCharacterRequest userCharacterRequest = new UserCharacterRequest();
        HttpManager.Instance.RunRequest_User<UserCharacterRequest, UserCharacterResponse>
            (userCharacterRequest, HandleAction_UserCharacterList, null);
    }
    private void HandleAction_UserCharacterList(UserCharacterResponse response, UserCharacterRequest request)
    {
        Debug.Log("HandleAction_UserCharacterList");

        switch (response.ResultNumber)
        {
            case 100: //이름이 유효하지 않음. 이 경우에는 응답에 서버코드의 문제가 있을 수 있음.
            case 50: //서버의 장애(증설시만 해당됨.)
            case 101: //일치하지 않는 값이 있음(데이터베이스와 연결된 서버와 DART서버의 버전차이)
            case 1000: //미지의 실패
            default:
                action_return(false, response.ResultNumber);
                HttpManager.Instance.ErrorSupport.ExceptionProccess(response.ResultNumber);
                break;

            case 0: //성공
                List<BitGroupListRow> rows = response.CharacterList;
                // The server's character set replaces the stored one, then id 1 is switched on
                // regardless of what the server sent.
                UserInfo.User_Characters = response.GetCharacterList();                
                UserInfo.User_Characters.SetEnable(1);//유치원생 무조건 오픈

                action_return(true, 0);
                break;
        }
    }

    public void Handle(GetUserMailBox command)
    {
        action_return_mailbox = command.action;
        UserMailBoxRequest userMailBoxRequest = new UserMailBoxRequest();
        // The page number goes to the server as given; no range check is done here.
        userMailBoxRequest.PageIndex = command.CurrentPageNo;
        HttpManager.Instance.RunRequest_User<UserMailBoxRequest, UserMailBoxResponse>
            (userMailBoxRequest, HandleAction_UserMailBox, null);
    }

    private void HandleAction_UserMailBox(UserMailBoxResponse response, UserMailBoxRequest request)
    {

        switch (response.ResultNumber)
        {
            case 100: //이름이 유효하지 않음. 이 경우에는 응답에 서버코드의 문제가 있을 수 있음.
            case 50: //서버의 장애(증설시만 해당됨.)
            case 101: //일치하지 않는 값이 있음(데이터베이스와 연결된 서버와 DART서버의 버전차이)
            case 1000: //미지의 실패
            default:
                // Failures pass null as the list, so callers must check the success flag before
                // using it.
                action_return_mailbox(false, response.ResultNumber, null);
                HttpManager.Instance.ErrorSupport.ExceptionProccess(response.ResultNumber);

                break;

            case 0: //성공
                Debug.Log("HandleAction_UserMailBox : " + response.MailBoxList.Count);
                // On success the response's list is passed straight to the callback and is not
                // stored in UserInfo.
                action_return_mailbox(true, 0, response.MailBoxList);
                break;
        }
    }

    public void Handle(GetUserMailBoxCheck command)
    {
        action_return_mail = command.action;
        UserMailBoxCheckRequest mailBoxRequest = new UserMailBoxCheckRequest();
        HttpManager.Instance.RunRequest_User<UserMailBoxCheckRequest, UserMailBoxCheckResponse>
            (mailBoxRequest, HandleAction_UserMailBoxCheck, null);
    }

    private void HandleAction_UserMailBoxCheck(UserMailBoxCheckResponse response, UserMailBoxCheckRequest request)
    {
        Debug.Log("HandleAction_UserMailBoxCheck : " + response.ResultNumber);

        switch (response.ResultNumber)
        {
            case 100: //이름이 유효하지 않음. 이 경우에는 응답에 서버코드의 문제가 있을 수 있음.
            case 50: //서버의 장애(증설시만 해당됨.)
            case 101: //일치하지 않는 값이 있음(데이터베이스와 연결된 서버와 DART서버의 버전차이)
            case 1000: //미지의 실패
            default:
                action_return_mail(false, response.ResultNumber, 0);
                // Unlike most flows here, errors are shown with Message_Error_Server instead of
                // going through ErrorSupport.
                DataBox.Message_Error_Server(response.ResultNumber);
                break;

            case 0: //성공
                action_return_mail(true, response.LastIndex, response.Count);
                break;
        }
    }

    /// <summary>
    /// The callback is stored before the local checks, and each early return below shows a message
    /// without calling it, so a blocked claim never reaches the caller's callback.
    /// </summary>
    public void Handle(GetUserMailAcquire command)
    {
        action_return = command.action;

        // An unlimited-heart reward is refused while unlimited hearts are still active or when the
        // user already holds 5 or more hearts.
        if (command.mail.RewardType == RewardTypes.NO_LIMIT_HEART)
        {
            if (TimeItemInfo.Limitless_Heart_Expire_Timer > DateTime.Now)
            {
                DataBox.Message_NoneTitle(DB.Get_DBText(235));
                return;
            }

            if (UserInfo.Consumer_Heart >= 5)
            {
                DataBox.Message_NoneTitle(DB.Get_DBText(178));
                return;
            }
        }
        else if (command.mail.RewardType == RewardTypes.HEART)
        {
            if (TimeItemInfo.Limitless_Heart_Expire_Timer > DateTime.Now)
            {
                DataBox.Message_NoneTitle(DB.Get_DBText(221));
                return;
            }
            else if (command.mail.ItemCount + UserInfo.Consumer_Heart > 30)
            {
                DataBox.Message_NoneTitle(DB.Get_DBText(162));
                return;
            }
        }
        UserMailAcquireRequest mailDetailRequest = new UserMailAcquireRequest();
        // The server gets the mail index cast to int and a reward rebuilt from the mail's reward
        // type, item type and count.
        mailDetailRequest.MailIndex = (int)command.mail.Index;
        mailDetailRequest.RewardItem = new RewardItem(command.mail.RewardType, command.mail.ItemType, command.mail.ItemCount);

        Debug.Log("GetUserMailAcquire :" + command.mail.RewardType + ", " + command.mail.ItemType + ", " + command.mail.ItemCount);
        HttpManager.Instance.RunRequest_User<UserMailAcquireRequest, UserMailAcquireResponse>
            (mailDetailRequest, HandleAction_UserMailAcquire, null);
    }

    private void HandleAction_UserMailAcquire(UserMailAcquireResponse response, UserMailAcquireRequest request)
    {
        // The result number is logged after a cast to the response's Results enum, formatted with
        // D as its number.
        Debug.Log(string.Format("dev / HandleAction_UserMailAcquire : result({0:D})", (UserMailAcquireResponse.Results)response.ResultNumber));

        // Cases are matched by value, not by order, so the HEART_LIMIT_OVER_INVALID case below is
        // still reached although default is listed first.
        switch (response.ResultNumber)
        {
            case 100: //이름이 유효하지 않음. 이 경우에는 응답에 서버코드의 문제가 있을 수 있음.
            case 50: //서버의 장애(증설시만 해당됨.)
            case 101: //일치하지 않는 값이 있음(데이터베이스와 연결된 서버와 DART서버의 버전차이)
            case 1000: //미지의 실패
            default:
                DataBox.Message_Error_Server(response.ResultNumber);
                action_return(false, response.ResultNumber);
                break;
            case 0:
                // An unlimited-heart reward is not added as an item; instead the part-time item
                // state is re-fetched, and that check's callback hides the loading screen and
                // refreshes the heart display.
                switch (response.RewardItem.RewardType)
                {
                    case RewardTypes.NO_LIMIT_HEART:
                        System.Action<bool, int> checkAction = (_success, _result) =>
                        {
                            if (_success)
                            {
                                LoadSceneManager.Instance.Loading_Off();
                                UserState_UI.RefreshHeart cmd = new UserState_UI.RefreshHeart();
                                ExecuteCommand_UI(cmd);
                            }
                        };
                        // This uses action_return2, so action_return still holds the mail caller's
                        // callback when it is called a few lines down.
                        Bridge_UserData.CheckParttimeItem cmdCheckParttimeItem = new Bridge_UserData.CheckParttimeItem(checkAction);
                        ExecuteCommand_CL(cmdCheckParttimeItem);
                        break;

                    default:
                        UserInfo.Add_User_Item(response.RewardItem);
                        break;
                }
                // The mail count drops by one and the caller is told of success right away,
                // without waiting for the part-time check to answer.
                UserInfo.MailCount--;
                action_return(true, 0);
                break;
            case (int)TalraDor.ErrorNumbers.HEART_LIMIT_OVER_INVALID:
                // Shows the same text as the local over-30 check in Handle(GetUserMailAcquire).
                DataBox.Message_NoneTitle(DB.Get_DBText(162), null);
                action_return(false, response.ResultNumber);
                break;
        }
    }

    /// <summary>
    /// The error number and callback are kept in fields because the result handlers only receive
    /// (success, result number) and read them from there.
    /// </summary>
    public void Handle(SyncData command)
    {
        ErrorNo = command.errorNo;
        SyncCallBack = command.syncAction;
        // Inventory is re-fetched for the resource and user-key errors, hearts for the heart
        // error; any other code sends no request.
        switch (command.errorNo)
        {
            case (int)ErrorHandle.Type.InvalidResource:
            case (int)ErrorHandle.Type.InvalidUserKey:
                if (command.ShowMessage)
                    Sync_UserItemInventory(HandleAction_SyncData_ShowMessage);
                else
                    Sync_UserItemInventory(HandleAction_SyncData_Silence);
                break;
            case (int)ErrorHandle.Type.HeartChage:
                if (command.ShowMessage)
                    Sync_UserHeart(HandleAction_SyncData_ShowMessage);
                else
                    Sync_UserHeart(HandleAction_SyncData_Silence);
                break;
            default:
                break;
        }

        // The loading screen is turned on after the request is sent; both result handlers turn it
        // off again when the response arrives.
        LoadSceneManager.Instance.Loading_On();
    }

    /// <summary>
    /// Not null-checked before use; a heart resync with ShowMessage set needs a non-null action.
    /// </summary>
    public Action SyncCallBack;
    private int ErrorNo;
    /// <summary>
    /// On success after a heart error the stored callback runs; after an inventory error the retry
    /// message is shown with the original error number; on failure it is shown with the new result
    /// number.
    /// </summary>
    private void HandleAction_SyncData_ShowMessage(bool IsSuccess, int resultNo)
    {

        if (IsSuccess)
        {
            if (ErrorNo == (int)ErrorHandle.Type.HeartChage)
            {
                SyncCallBack();
            }
            else
            {
                DataBox.Message_ReTry(ErrorNo);
            }
        }
        else
        {
            DataBox.Message_ReTry(resultNo);
        }

        LoadSceneManager.Instance.Loading_Off();
    }

    /// <summary>
    /// Stays silent on success and never runs SyncCallBack; only a failed resync shows the retry
    /// message.
    /// </summary>
    private void HandleAction_SyncData_Silence(bool IsSuccess, int resultNo)
    {
        if (!IsSuccess)
        {
            DataBox.Message_ReTry(resultNo);
        }

        LoadSceneManager.Instance.Loading_Off();
    }

    /// <summary>
    /// Public, so it can also be called directly; like any request here, it replaces whatever
    /// callback is stored in action_return.
    /// </summary>
    public void Sync_UserItemInventory(Action<bool, int> action)
    {
        Debug.Log("Sync_UserItemInventory");
        action_return = action;
        UserItemInventoryRequest userItemInventoryRequest = new UserItemInventoryRequest();
        HttpManager.Instance.RunRequest_User<UserItemInventoryRequest, UserItemInventoryResponse>
            (userItemInventoryRequest, HandleAction_UserItemInventory, null);
    }
    private void HandleAction_UserItemInventory(UserItemInventoryResponse response, UserItemInventoryRequest request)
    {
        Debug.Log("UserItemInventoryResponse ResultNumber : " + response.ResultNumber);
        switch (response.ResultNumber)
        {
            case 0: //성공
                // Inventory and heart count are both replaced from this one response.
                UserInfo.User_ItemInventory = response.ItemInventory;
                UserInfo.Consumer_Heart = response.Heart;
                // The in-game item display is refreshed only when the active scene's name equals
                // the description of the puzzle scene value.
                if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals(((LoadSceneManager.Scene.Scene_Puzzle).GetDescription())))
                {
                    PuzzleManager_CL.Instance.Set_InGameItem();
                }
                // ResultNumber is 0 in this branch, so the callback receives the same (true, 0) as
                // the other flows.
                action_return(true, response.ResultNumber);
                break;
            default:
                action_return(false, response.ResultNumber);
                HttpManager.Instance.ErrorSupport.ExceptionProccess(response.ResultNumber);
                break;
        }
    }

    public void Sync_UserHeart(Action<bool, int> action)
    {
        action_return = action;
        UserHeartRequest userHeartRequest = new UserHeartRequest();
        HttpManager.Instance.RunRequest_User<UserHeartRequest, UserHeartResponse>
            (userHeartRequest, HandleAction_UserHeart, null);
    }

    private void HandleAction_UserHeart(UserHeartResponse response, UserHeartRequest request)
    {
        Debug.Log("HandleAction_UserHeart : " + response.ResultNumber);

        switch (response.ResultNumber)
        {
            case 0://성공
                UserInfo.Consumer_Heart = response.Heart;
                // Regeneration time is taken relative to the local clock: 90 seconds received at
                // 10:00:00 sets the timer to 10:01:30.
                TimeItemInfo.User_Heart_Generate_Timer = DateTime.Now.Add(TimeSpan.FromSeconds(response.NextHeartRegenSecond));
                action_return(true, response.ResultNumber);
                break;
            default://실패
                action_return(false, response.ResultNumber);
                HttpManager.Instance.ErrorSupport.ExceptionProccess(response.ResultNumber);
                break;
        }
    }

    /// <summary>
    /// Private like the other Handle overloads below; registration still works because the
    /// delegates are created inside this class.
    /// </summary>
    private void Handle(GetUserShopRecord command)
    {
        action_return = command.action;
        UserShopRecordRequest request = new UserShopRecordRequest();
        HttpManager.Instance.RunRequest_User<UserShopRecordRequest, UserShopRecordResponse>
            (request, HandleAction_GetUserShopRecord, null);
    }

    /// <summary>
    /// Does not use the shared callback field; the anonymous handler captures this command and
    /// reports to its own action, so it is not affected by other pending requests.
    /// </summary>
    private void Handle(GetTimeLimitPurchase command)
    {
        UserShopTimeLimitRequest request = new UserShopTimeLimitRequest();
        HttpManager.Instance.RunRequest_User<UserShopTimeLimitRequest, UserShopTimeLimitResponse>
            (request, delegate (UserShopTimeLimitResponse res, UserShopTimeLimitRequest req)
            {
                Debug.Log("HandleAction_GetTimeLimitPurchase: " + res.ResultNumber);
                switch (res.ResultNumber)
                {
                    case 0:
                        Debug.Log("res.ShopTimeLimit.Uid " + res.ShopTimeLimit.Uid);
                        Debug.Log("res.ShopTimeLimit.PurchasableTime " + res.ShopTimeLimit.PurchasableTime);
                        // The purchase window ends at local now plus the server's remaining time,
                        // and the product uid is stored alongside it.
                        TimeItemInfo.TimeLimit_Purchase_Timer = System.DateTime.Now.Add(res.ShopTimeLimit.PurchasableTime);
                        TimeItemInfo.TimeLimit_Purchase_Id = res.ShopTimeLimit.Uid;
                        command.action(true, 0);
                        break;
                    default:
                        DataBox.Message_Error_Server(res.ResultNumber);
                        command.action(false, res.ResultNumber);
                        break;
                }
            }, null);
    }

    private void Handle(CheckDailyReward command)
    {
        action_return = command.action;
        UserDailyRewardCheckRequest request = new UserDailyRewardCheckRequest();
        HttpManager.Instance.RunRequest_User<UserDailyRewardCheckRequest, UserDailyRewardCheckResponse>
            (request, HandleAction_CheckDailyReward, null);
    }

    private void Handle(CheckParttimeItem command)
    {
        Debug.Log("CheckParttimeItem");
        // Kept apart from action_return so this check can run while another request's callback is
        // pending.
        action_return2 = command.action;
        UserPartTimeItemRequest request = new UserPartTimeItemRequest();
        HttpManager.Instance.RunRequest_User<UserPartTimeItemRequest, UserPartTimeItemResponse>
            (request, HandleAction_CheckParttimeItem, null);
    }

    private void Handle(SendUserDeviceInfo command)
    {

        action_return = command.action;
        // The device type is always sent as IOS; the advertising id and language are filled in
        // later, inside the identifier callback.
        var request = new UserDeviceMiscRegeditRequest()
        {
            DeviceType = DeviceTypes.IOS,
        };

        Application.RequestAdvertisingIdentifierAsync(
            (string id, bool enabled, string error) =>
            {
                // Any error text from the identifier lookup replaces the id with the literal
                // "NONE".
                if (string.IsNullOrEmpty(error))
                    request.Adid = id;
                else
                    request.Adid = "NONE";

                request.LanguageNumber = (int)UserInfo.User_Language;
                // The request is sent from inside the identifier callback, so nothing goes to the
                // server until that callback runs.
                HttpManager.Instance.RunRequest_User<UserDeviceMiscRegeditRequest, UserDeviceMiscRegeditResponse>(request, HandleAction_SendUserDeviceInfo, null);
            });
    }

    private void HandleAction_SendUserDeviceInfo(UserDeviceMiscRegeditResponse response, UserDeviceMiscRegeditRequest request)
    {
        Debug.Log("HandleAction_SendUserDeviceInfo: " + response.ResultNumber);

        switch (response.ResultNumber)
        {
            case 0:
                action_return(true, 0);
                break;
            default:
                DataBox.Message_Error_Server(response.ResultNumber);
                action_return(false, response.ResultNumber);
                break;
        }
    }

    private void HandleAction_GetUserShopRecord(UserShopRecordResponse response, UserShopRecordRequest request)
    {
        Debug.Log("HandleAction_GetUserShopRecord: " + response.ResultNumber);

        switch (response.ResultNumber)
        {
            case 0:
                // Rebuilt on each success: product uids come from the local shop table's
                // RECORD_PRODUCT rows and are kept only if positive and enabled in the server's
                // set.
                UserInfo.User_ShopRecord = new List<int>();
                SQLiteQuery query = DBManager.Instance.GET_data("select shop_product_uid from shop_inappproducts where product_type =\'RECORD_PRODUCT\'");
                while (query.Step())
                {
                    int uid = query.GetInteger("shop_product_uid");
                    if (uid > 0 && response.GetShopRerocdList().IsEnable(uid))
                    {
                        Debug.Log("UserShopRecordResponse " + uid);
                        UserInfo.User_ShopRecord.Add(uid);
                    }
                }
                // The query is released before the callback runs.
                query.Release();
                action_return(true, 0);
                break;
            default:
                DataBox.Message_Error_Server(response.ResultNumber);
                action_return(false, response.ResultNumber);
                break;
        }
    }

    private void HandleAction_CheckDailyReward(UserDailyRewardCheckResponse response, UserDailyRewardCheckRequest request)
    {
        Debug.Log("HandleAction_CheckDailyReward: " + response.ResultNumber);

        switch (response.ResultNumber)
        {
            case 0:
                Debug.Log(response.NextRewardTime);
                // The next daily reward time is local now plus the server's remaining wait, so a
                // 3-hour wait received at 09:00 becomes 12:00.
                TimeItemInfo.DailyReward_Available_Timer = System.DateTime.Now.Add(response.NextRewardTime);
                action_return(true, 0);
                break;
            default:
                DataBox.Message_Error_Server(response.ResultNumber);
                action_return(false, response.ResultNumber);
                break;
        }
    }

    private void HandleAction_CheckParttimeItem(UserPartTimeItemResponse response, UserPartTimeItemRequest request)
    {
        Debug.Log("HandleAction_CheckParttimeItem: " + response.ResultNumber);

        switch (response.ResultNumber)
        {
            case 0:
                // Only NO_LIMIT_HEART items are handled; other part-time item types are skipped,
                // and if several arrive the last one's expiry time is kept.
                foreach (var item in response.PartTimeItemList)
                {
                    switch (item.PartTimeItemType)
                    {
                        case PartTimeItemTypes.NO_LIMIT_HEART:
                            // 무제한 하트시간 
                            // 무제한 하트 상태에서 아이템 찾기 누르면, 하트숫자 모자라다고 게임에 못들어감. 이거 방어용.

                            if (item.RemainingTime.TotalSeconds > 0 && UserInfo.Consumer_Heart < 5)
                            {
                                UserInfo.Consumer_Heart = 5;
                            }
                            // The expiry is set even when RemainingTime is zero or negative, which
                            // puts it at or before now, so the check in Handle(GetUserMailAcquire)
                            // treats unlimited hearts as inactive.
                            TimeItemInfo.Limitless_Heart_Expire_Timer = DateTime.Now.Add(item.RemainingTime);
                            Debug.Log("NO LIMIT HEART : " + item.RemainingTime);
                            break;
                    }
                }
                // Reports through action_return2 so a pending action_return callback is left in
                // place.
                action_return2(true, 0);
                break;
            default:
                DataBox.Message_Error_Server(response.ResultNumber);
                action_return2(false, response.ResultNumber);
                break;
        }
    }

    #endregion 프로세서
}
