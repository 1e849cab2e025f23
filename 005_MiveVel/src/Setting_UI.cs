/*
 * Drives the settings popup. Handle_Regist fills each control from UserInfo, SoundManager, DB and
 * DataBox before attaching the change listeners, then puts the canvas on the main camera and opens
 * the window. The volume sliders push changes to SoundManager at once, and SoundManager.Save_Info
 * is called when the popup closes. The hint slider maps 0..1 to a hint timer of 5 to 30 stored in
 * UserInfo. The push toggle schedules or clears the local heart and daily notifications and
 * subscribes or unsubscribes Firebase topics, while nickname change and account deletion send
 * HttpManager requests whose result codes pick the message shown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

using static Utils;

using static Const;
using OwlLibForUnity;
using OwlLibForUnity.EventUtil;

using Firebase;
using Firebase.Messaging;

using Petito_Share.ClientServerPacket;

using Petito_Share.ClientServerPacket.ToClient;
using Petito_Share.ClientServerPacket.ToServer;

using Petito_Share.ClientServerPacket.ShareFormat;


public class Setting_UI : UI_Component_PopUp
{
    public InputField      Input_UserNickname;
    public Button          Button_ChangeNickname;
    public Custom_BitmapNumber        Text_nickCost;

    public Slider          Slider_BGM;
    public Slider          Slider_SE;
    public Slider          Slider_VC;
    public Slider          Slider_Help;
    public Toggle          Toggle_Push;
    public Text            Text_AccountType;
    public Text            Text_ClientVersion;
    public Text            Text_ContentsVersion;
    public Text            Text_CustomerNumber;
    public Text            Text_HintValue;
    public GameObject      Button_GameQuit;

    public override void Handle_Dispose(EventCommunicator communicator)
    {
    }

    public override void Handle_Regist(EventCommunicator communicator)
    {
        Input_UserNickname.text = UserInfo.User_Nickname;
        Button_ChangeNickname.onClick.AddListener(() => OnClick_ChangeNickname());

        Text_nickCost.Set_Number(DB.Get_DBSetting(Const.GameSetting_Key.Change_nickname_cost.GetDescription()));
        Slider_BGM.value = SoundManager.instance.Get_BG_Volume();
        Slider_SE.value = SoundManager.instance.Get_SE_Volume();
        Slider_VC.value = SoundManager.instance.Get_VC_Volume();
        // This is the inverse of the mapping in OnValueChanged_Hint: a Hint_Timer of 15 gives (15
        // - 5) / 25 = 0.4.
        Slider_Help.value = (UserInfo.Hint_Timer - 5f) / 25f;

        // The label is computed from the slider with the same rounding as OnValueChanged_Hint, so
        // it shows the value the slider would store.
        float hintValue = 5f + Mathf.Round(25f * Slider_Help.value);
        Text_HintValue.text = string.Format(DB.Get_DBText(201), hintValue);

        Toggle_Push.isOn = UserInfo.Is_UsingPush;
        // Listeners are attached only after the initial values are assigned, so filling the
        // controls does not change volumes, touch push subscriptions or write Hint_Timer.
        Slider_BGM.onValueChanged.AddListener((float value) => OnValueChanged_BGM(value));
        Slider_SE.onValueChanged.AddListener((float value) => OnValueChanged_SE(value));
        Slider_VC.onValueChanged.AddListener((float value) => OnValueChanged_VC(value));
        Toggle_Push.onValueChanged.AddListener((bool isOn) => OnValueChanged_Push(isOn));
        Slider_Help.onValueChanged.AddListener((float value) => OnValueChanged_Hint(value));

        int authType = UserInfo.User_BenderType;

        // Maps the account type to its display text; an unrecognised value leaves Text_AccountType
        // with the text it already had.
        switch (authType)
        {
            case (int)Petito_Share.Petito_Enum.AccountTypes.Phone:
                Text_AccountType.text = DB.Get_DBText(83);
                break;
            case (int)Petito_Share.Petito_Enum.AccountTypes.Email:
                Text_AccountType.text = DB.Get_DBText(84);
                break;
            case (int)Petito_Share.Petito_Enum.AccountTypes.Apple:
                Text_AccountType.text = DB.Get_DBText(85);
                break;
            case (int)Petito_Share.Petito_Enum.AccountTypes.Google:
                Text_AccountType.text = DB.Get_DBText(86);
                break;
            case (int)Petito_Share.Petito_Enum.AccountTypes.Guest:
                Text_AccountType.text = DB.Get_DBText(87);
                break;
            default:
                break;
        }

        Text_ClientVersion.text = DataBox.Version_Get_Client();
        Text_ContentsVersion.text = DataBox.Current_ContentsVersion;
        Text_CustomerNumber.text = UserInfo.User_SVKey;

        // The quit button is hidden whenever DataBox reports an iOS device.
        if (DataBox.Get_DeviceCode() == Petito_Share.Petito_Enum.DeviceTypes.IOS)
        {
            Button_GameQuit.SetActive(false);
        }

        var canvas = GetComponent<Canvas>();
        if (canvas != null)
        {
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
            canvas.worldCamera = Camera.main;
            canvas.sortingLayerName = "UI_2";
        }

        Show_Window();
    }

    /// <summary>
    /// The checks run in order: enough cash for the cost, then the length limit, then the word
    /// filter, then a silent return for an empty or unchanged name. The request is sent only when
    /// all of them pass. Both DB settings go through int.Parse, which throws if either value is not
    /// an integer.
    /// </summary>
    public void OnClick_ChangeNickname()
    {
        string cost = DB.Get_DBSetting(Const.GameSetting_Key.Change_nickname_cost.GetDescription());
        int minimumCash = int.Parse(cost);
        int word_lengthLimit = int.Parse(DB.Get_DBSetting(Const.GameSetting_Key.Nickname_limit_length.GetDescription()));

        // Only this rejection plays the fail sound; the later ones come after the click sound and
        // show a message without it.
        if (!UserInfo.Check_Cash_Enough(int.Parse(cost)))
        {
            DataBox.Message_NoneTitle(DB.Get_DBText(46));
            SoundManager.instance.Effect_Play(SoundManager.SE_.Fail);
            return;
        }

        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);

        if (Input_UserNickname.text.Length > word_lengthLimit)
        {
            DataBox.Message_NoneTitle(DB.Get_DBText(37));
            return;
        }
        else if (DBManager.Instance.GET_NicknameFilter(Input_UserNickname.text))
        {
            // A true result from GET_NicknameFilter counts as a rejected name and shows the same
            // message as the length check.
            DataBox.Message_NoneTitle(DB.Get_DBText(37));
            return;
        }
        else
        {
            // This is reached only after the cash, length and filter checks, so an empty or
            // unchanged name sends nothing but still plays the click sound.
            if (string.IsNullOrEmpty(Input_UserNickname.text) || Input_UserNickname.text == UserInfo.User_Nickname)
                return;

            UserNickNameChangeRequest request = new UserNickNameChangeRequest();
            // NickName carries the current name and ChangeNickName the new one; UseStar is the
            // cost and Star the client's current balance.
            request.NickName = UserInfo.User_Nickname;
            request.ChangeNickName = Input_UserNickname.text;
            request.UseStar = int.Parse(cost);
            request.Star = UserInfo.Consumer_Star;

            HttpManager.Instance.RunRequest_User<UserNickNameChangeRequest, UserNickNameChangeResponse>(request, (res, req) =>
            {
                switch ((UserNickNameChangeResponse.Results)res.ResultNumber)
                {
                    case UserNickNameChangeResponse.Results.SUCCESS:
                        {
                            {
                                DataBox.Message_NoneTitle(DB.Get_DBText(185));
                            }
                            
                            // The star balance and name are taken from the response rather than
                            // having the cost subtracted locally.
                            UserInfo.Consumer_Star = res.Star;
                            UserInfo.User_Nickname = res.ChangedNickName;
                        }
                        break;

                    // These three failure codes share the invalid-name message used by the local
                    // checks.
                    case UserNickNameChangeResponse.Results.UNKOWN_FAILED:
                    case UserNickNameChangeResponse.Results.INVALID_INPUT_PARAMMETER:
                    case UserNickNameChangeResponse.Results.INVALID_NICK_NAME:
                        {
                            DataBox.Message_NoneTitle(DB.Get_DBText(37));
                        }
                        break;

                    case UserNickNameChangeResponse.Results.EXIST_NICK_NAME:
                        {
                            DataBox.Message_NoneTitle(DB.Get_DBText(39));
                        }
                        break;

                    // Any other result code is handed to HttpManager's ErrorSupport.
                    default:
                        HttpManager.Instance.ErrorSupport.ExceptionProccess((int)res.ResultNumber);
                        break;
                }
            });
        }
    }

    /// <summary>
    /// The parameter is ignored and the slider is read directly, which is the same number when the
    /// call comes from the listener.
    /// </summary>
    public void OnValueChanged_BGM(float value)
    {
        SoundManager.instance.VolumeChange_BGM(Slider_BGM.value);
    }

    public void OnValueChanged_SE(float value)
    {
        SoundManager.instance.VolumeChange_SE(Slider_SE.value);
    }

    public void OnValueChanged_VC(float value)
    {
        SoundManager.instance.VolumeChange_VC(Slider_VC.value);
    }

    /// <summary>
    /// The preference is saved first, then Firebase topic paths are chosen by the server language
    /// code; for any other language the topic strings stay null.
    /// </summary>
    public void OnValueChanged_Push(bool isOn)
    {
        UserInfo.Setting_UsingPush(isOn);

        string notice_localized = null;
        string notice_android = null;
        string notice_ios = null;

        switch (UserInfo.Get_User_LocalizingServerCode())
        {
            case (int)Petito_Share.Petito_Enum.LanguageCodeTypes.KOREAN:
                notice_localized = "/topics/GeneralNotice_KR";
                notice_android = "/topics/AndroidNotice_KR";
                notice_ios = "/topics/iOSNotice_KR";
                break;
            case (int)Petito_Share.Petito_Enum.LanguageCodeTypes.ENGLISH:
                notice_localized = "/topics/GeneralNotice_EN";
                notice_android = "/topics/AndroidNotice_EN";
                notice_ios = "/topics/iOSNotice_EN";
                break;
            case (int)Petito_Share.Petito_Enum.LanguageCodeTypes.JAPANESE:
                notice_localized = "/topics/GeneralNotice_JP";
                notice_android = "/topics/AndroidNotice_JP";
                notice_ios = "/topics/iOSNotice_JP";
                break;
        }

        if (isOn)
        {
            // Schedules only when below the default maximum. The delay is the time left on the
            // heart timer plus 30 minutes for each further missing heart: with a maximum of 5 and
            // 2 hearts, that is the timer's seconds plus 30*60*2 = 3600.
            if (UserInfo.Consumer_Heart < Default_Heart_MaxCount)
            {
                int seconds_toMax_healt = (int)(TimeItemInfo.User_Heart_Generate_Timer - DateTime.Now).TotalSeconds;
                seconds_toMax_healt += 30 * 60 * (Default_Heart_MaxCount - UserInfo.Consumer_Heart - 1); // 남은 자리만큼 곱하기 되야함.
                Debug.Log("seconds to max heart : " + seconds_toMax_healt);
                Notification.SetNotification_Heart(seconds_toMax_healt); // 로컬 수치가 부정확할 수 있음.
            }

            int seconds_toDaily = (int)(TimeItemInfo.DailyReward_Available_Timer - DateTime.Now).TotalSeconds;
            Debug.Log("seconds to daily reward : " + seconds_toDaily);

            // A daily-reward time already reached gives zero or negative seconds, and then no
            // daily notification is scheduled.
            if (seconds_toDaily > 0)
                Notification.SetNotification_Daily(seconds_toDaily);
            // Remote Notifications 등록
            FirebaseMessaging.Subscribe(notice_localized);
            FirebaseMessaging.Subscribe(notice_android);
        }
        else
        {
            // Turning push off clears both local notifications whether or not they were scheduled,
            // and unsubscribes the same two topics that enabling subscribes.
            Notification.ClearNotification_Heart();
            Notification.ClearNotification_Daily();

            FirebaseMessaging.Unsubscribe(notice_localized);
            FirebaseMessaging.Unsubscribe(notice_android);
        }
    }

    public void OnValueChanged_Hint(float value)
    {
        // Maps 0..1 to 5..30 in whole steps: 0.43 gives 5 + round(10.75) = 16.
        float hintValue = 5f + Mathf.Round(25f * value);
        Text_HintValue.text = string.Format(DB.Get_DBText(201), hintValue);

        UserInfo.Hint_Timer = hintValue;
    }

    public void OnClick_GotoTitle()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
        LoadSceneManager.Instance.LoadScene_Immediately_toTitle();
    }

    public void OnClick_GameQuit()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);

        // Application.Quit runs only from the callback of DataBox's quit dialog.
        DataBox.Message_Ask_GameQuit(() =>
        {
            Application.Quit();
        });
    }

    public void OnClick_Contact()
    {
    }

    public void OnClick_DeleteAccount()
    {
        // Shows the deletion prompt with two callbacks: the first sends the delete request and the
        // second does nothing.
        DataBox.Message_NoneTitle(DB.Get_DBText(224), () => Delete_Account_Packet(), () => { });
    }

    private void Delete_Account_Packet()
    {
        // No fields are set on the request before it is sent.
        AccountDeleteRequest request = new AccountDeleteRequest();
        HttpManager.Instance.RunRequest_User<AccountDeleteRequest, AccountDeleteResponse>(request, HandleResponse_AccountDelete);
    }

    private void HandleResponse_AccountDelete(AccountDeleteResponse response, AccountDeleteRequest request)
    {
        string log = "UserData_forServer.HandleResponse_Success_Account_Check() : " + response.ResultNumber;

        Debug.Log(log);

        // Each result code shows its own DB text, and only SUCCESS changes local state.
        switch ((AccountDeleteResponse.Results)response.ResultNumber)
        {
            case AccountDeleteResponse.Results.SUCCESS:
                {
                    // 계정 삭제 완료.
                    DataBox.Message_NoneTitle(DB.Get_DBText(228), () =>
                    {
                        // Inside the success message's callback, both singletons are reset, all
                        // PlayerPrefs are wiped and the saved puzzle file is deleted if present,
                        // and only then does the app quit, so no local data of the deleted account
                        // is left for the next launch.
                        UserInfo.Reset_instance();
                        DataBox.Reset_instance();
                        PlayerPrefs.DeleteAll();

                        string path = Const.SavePuzzlePath();
                        if (System.IO.File.Exists(path))
                        {
                            _BinaryFormatter.DeleteFile(path);
                        }

                        Application.Quit();
                    });
                }
                break;

            case AccountDeleteResponse.Results.ACCOUNT_STATE_DELETE:
                {
                    // 계정 정보가 없음(?)
                    DataBox.Message_NoneTitle(DB.Get_DBText(227));
                }
                break;

            case AccountDeleteResponse.Results.ACCOUNT_STATE_BLOCK:
                {
                    // 계정 상태가 삭제가 불가능한 상태
                    DataBox.Message_NoneTitle(DB.Get_DBText(226));
                }
                break;

            case AccountDeleteResponse.Results.INVALID_INPUT_PARAMMETER:
                {
                    // Fail_NotEnoughData
                    DataBox.Message_NoneTitle(DB.Get_DBText(104));
                }
                break;

            case AccountDeleteResponse.Results.FAILED_DELETE_ACCOUNT:
                {
                    // 권한 문제
                    DataBox.Message_NoneTitle(DB.Get_DBText(225));
                }
                break;

            default:
                {
                    // Any other result code is handed to HttpManager's ErrorSupport.
                    HttpManager.Instance.ErrorSupport.ExceptionProccess((int)response.ResultNumber);
                }
                break;
        }
    }

    public void OnClick_Terms()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
        // The terms prefab is created from Resources before LobbyManager_CL.Set_Terms is executed.
        SmallFeature_Extensions.InstantiateFromResources(Prefabs.Terms);
        this.ExecuteCommand_CL(new LobbyManager_CL.Set_Terms());
    }

    public override void OnClick_Close()
    {
        base.OnClick_Close();
        // Volumes changed through the sliders are saved here, after the base close has run.
        SoundManager.instance.Save_Info();
    }
}
