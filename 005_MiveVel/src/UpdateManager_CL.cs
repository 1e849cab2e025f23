using DG.Tweening;
using Facebook.Unity;
using OwlLibForUnity;
using ShareLib.Network.Http;
using Petito_Share.ClientServerPacket.ToClient;
using Petito_Share.ClientServerPacket.ToServer;
using static Petito_Share.Petito_Enum;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using static UI_Global;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;
using MiveVel.Observer;
using ServerToClient = Petito_Share.ClientServerPacket.ToClient;
using ToClient = Petito_Share.ClientServerPacket.ToClient;
using ToServer = Petito_Share.ClientServerPacket.ToServer;

public class UpdateManager_CL : CL_Component_Base
{
    private Launching_STATE Launching_State = Launching_STATE.DATABASE_LOAD_LOCAL;
    private bool State_updating = false;

    public Subject<string> Update_State_info;
    public Subject<string> Update_FileName;
    public Subject<string> Update_Count;
    public Subject<float> Update_State_Value;
    public static string url_Local { get { return Application.persistentDataPath; } }

    public GameObject Fade_UpdatePanel;
    private void Awake()
    {
        DataBox.Initialize_DataBox();
    }
    public override void Handle_Dispose(OwlLibForUnity.EventUtil.EventCommunicator communicator)
    {
        Update_State_info = null;
        Update_FileName = null;
        Update_Count = null;
        Update_State_Value = null;
    }

    public override void Handle_Regist(OwlLibForUnity.EventUtil.EventCommunicator communicator)
    {
        SoundManager.instance.BG_Play(SoundManager.BGM.Main, true);
        if (DataBox.DEV_DATA.Enable_TestMode)
            Debug.unityLogger.logEnabled = true;
        else
            Debug.unityLogger.logEnabled = false;

        ObserverManager.instance.Initialize();
        DOTween.Init(false, true, LogBehaviour.Default);

        Update_State_info = new Subject<string>("Waiting.", StaticID.UPDATE_STATE);
        Update_FileName = new Subject<string>(string.Empty, StaticID.UPDATE_FILENAME);
        Update_Count = new Subject<string>(string.Empty, StaticID.UPDATE_COUNT);
        Update_State_Value = new Subject<float>(0f, StaticID.UPDATE_STATE_VALUE);

        StringPrint_Component.Initialize_Font();

        Launching_State_Update(Launching_STATE.DATABASE_LOAD_LOCAL);
    }

    private void Launching_State_Update(Launching_STATE state)
    {
        Launching_State = state;
        App_Launching_Gate();
    }

    private void App_Launching_Gate()
    {
        switch (Launching_State)
        {
            case Launching_STATE.DATABASE_LOAD_LOCAL:
                Debug.Log("Launching_STATE.DATABASE_LOAD_LOCAL");
                Update_State_info.Set_value("DATABASE_LOAD_LOCAL");

                DBManager.Instance.Load_DB_Local(DB_Initialize_Local);
                break;

            case Launching_STATE.SERVER_CHECK:
                Debug.Log("Launching_STATE.SERVER_CHECK");
                Update_State_info.Set_value("SERVER_CHECK");

                DataBox._VersionChecker.Set_VersionUrl(DataBox.url_Server_Resources, DataBox.Get_DeviceCode().ToString(), "version.cfg");
                DataBox.VersionCheck_Server(Handledelegate_Result);
                break;

            case Launching_STATE.CLIENT_CHECK:
                Debug.Log("Launching_STATE.CLIENT_CHECK");
                Update_State_info.Set_value("CLIENT_CHECK");

                DataBox.VersionCheck_Client(Handledelegate_Result);
                break;

            case Launching_STATE.LOCALIZING_CHECK:
                UpdateProgress_UI.UI_Update_Text UI_comd = new UpdateProgress_UI.UI_Update_Text();
                this.ExecuteCommand_UI(UI_comd);
                Debug.Log("Launching_STATE.LOCALIZING_CHECK");
                Update_State_info.Set_value("LOCALIZING_CHECK");
                string LocalData_KEY = DataBox.LoadLocal_Prefs<string>(Const.User_Key.Localizing_CodeKey.GetDescription());
                string LocalData_Version = DataBox.LoadLocal_Prefs<string>(Const.User_Key.Localizing_VersionKey.GetDescription());

                DataBox.VersionCheck_Localizing(LocalData_KEY, LocalData_Version, Handledelegate_Result);

                break;

            case Launching_STATE.CONTENTS_CHECK:
                Debug.Log("Launching_STATE.CONTENTS_CHECK");
                Update_State_info.Set_value("CONTENTS_CHECK");

                DataBox.Current_ContentsVersionCode = DataBox.LoadLocal_Prefs<int>(Const.Version_Key.Contents.GetDescription());
                DataBox.VersionCheck_Contents(Handledelegate_Result);

                break;

            case Launching_STATE.ASSETS_UPDATE:
                Debug.Log("Launching_STATE.ASSETS_UPDATE");
                Update_State_info.Set_value("ASSETS_UPDATE");


                DataBox.VersionCheck_AssetsPath(Handledelegate_Result);

                break;

            case Launching_STATE.DATABASE_LOAD:
                Debug.Log("Launching_STATE.DATABASE_LOAD");
                Update_State_info.Set_value("DATABASE_LOAD");

                DB.Initialize(DB_Initialize);

                break;

            case Launching_STATE.HTTP_INITIALIZE:
                Debug.Log("Launching_STATE.HTTP_INITIALIZE");
                Update_State_info.Set_value("HTTP_INITIALIZE");

                Debug.Log("DataBox.Contents_VersionCode : " + DataBox.Current_ContentsVersionCode.ToString());
                HttpManager.Instance.Initialize(DataBox.Current_ContentsVersionCode);

                Launching_State_Update(Launching_STATE.TITLE_ON);
                break;

            case Launching_STATE.TITLE_ON:
                Update_State_info.Set_value("We're done!");

                Title_UI.Title_Intro UI_Intro = new Title_UI.Title_Intro();
                this.ExecuteCommand_UI(UI_Intro);

                Fade_UpdatePanel.SetActive(false);
                Title_On_Complete();
                break;

            case Launching_STATE.FIREBASE:
                Firebase_Manager.Instance.Initilzie_FCM((success, token) =>
                {
                    if (success)
                    {
                        Debug.Log("------- FCM init success ------");
                        Debug.Log("FCM token : " + token);
                    }
                    else
                    {
                        Debug.Log("------- FCM init failed ------");
                    }
                });
                Launching_State_Update(Launching_STATE.POLICIES_VERSION);
                break;

            case Launching_STATE.POLICIES_VERSION:
                LoadSceneManager.Instance.Loading_Spinner_Off();
                Debug.Log("Launching_STATE.POLICIES_VERSION");
                UserInfo.UserInfo_Initialize();
                Update_State_info.Set_value("POLICIES_VERSION");

                int version = UserInfo.Get_User_AgreeTermsVersion();
                Check_Policies_version = version.ToString();

                if (string.IsNullOrEmpty(Check_Policies_version))
                    Check_Policies_version = "0";

                Debug.Log("Policies version : " + Check_Policies_version);
                DataBox.VersionCheck_Policies(Check_Policies_version, Handledelegate_Result);
                break;

            case Launching_STATE.USER_CERTIFICATION:
                Debug.Log("Launching_STATE.USER_CERTIFICATION");
                Update_State_info.Set_value("USER_CERTIFICATION");

                if (!DataBox.IsExist_Key(Const.User_Key.UUID.GetDescription()))
                {
                    Firebase_Manager.Instance.Get_AuthToken(Result_Getaccount_Token);
                }
                else
                {

                    UserInfo.Load_User_IdentifyInfomation();

                    switch (UserInfo.User_BenderType)
                    {
                        case (int)AcccountLinkBenderType.GOOGLE_PLAY:
                        case (int)AcccountLinkBenderType.APPLE_GAME_CENTER:
                            Firebase_Manager.Instance.Login((success) =>
                            {
                                if (success)
                                {
                                    Proc_UserCertification(true);
                                    Firebase_Manager.Instance.BenderType = UserInfo.User_BenderType == (int)AcccountLinkBenderType.GOOGLE_PLAY ? AcccountLinkBenderType.GOOGLE_PLAY : AcccountLinkBenderType.APPLE_GAME_CENTER;

                                }
                                else
                                {
                                    Firebase_Manager.Instance.BenderType = AcccountLinkBenderType.NONE;
                                    SmallFeature_Extensions.InstantiateFromResources(Const.Prefabs.Login);

                                }
                            });
                            break;
                        default:
                            Proc_UserCertification(true);
                            break;
                    }
                }
                break;

            case Launching_STATE.USER_DATA_LOAD:
                LoadSceneManager.Instance.Loading_Spinner_On();
                Debug.Log("Launching_STATE.USER_DATA_LOAD");
                Debug.Log(UserInfo.User_KEY);
                Debug.Log(UserInfo.User_UUID);
                Update_State_info.Set_value("USER_DATA_LOAD");


                HttpManager.Instance.SetUserSessionInfo(UserInfo.User_KEY, UserInfo.User_UUID);
                //user load
                this.ExecuteCommand_CL(new Bridge_UserData.GetUserData(Handledelegate_UserData));
                break;

            case Launching_STATE.USER_SHOP_RECORD:
                Debug.Log("Launching_STATE.USER_SHOP_RECORD");
                this.ExecuteCommand_CL(new Bridge_UserData.GetUserShopRecord((bool success, int result) =>
                {
                    if (success)
                    {
                        Launching_State_Update(Launching_STATE.USER_QUEST_DATA);
                    }
                }));
                break;

            case Launching_STATE.USER_QUEST_DATA:
                Debug.Log("Launching_STATE.USER_QUEST_DATA");
                this.ExecuteCommand_CL(new Bridge_Achievements.Get_AchievementAccumulate((bool success, int result) =>
                {
                    if (success)
                    {
                        Launching_State_Update(Launching_STATE.USER_QUEST_DETAIL);
                    }
                }));
                break;
            case Launching_STATE.USER_QUEST_DETAIL:
                Debug.Log("Launching_STATE.USER_QUEST_DETAIL");
                this.ExecuteCommand_CL(new Bridge_Achievements.Get_Achievement((bool success, int result, Petito_Share.LinearDataStorageWithEnable data) =>
                {
                    if (success)
                    {
                        QuestData.Achievements = data;
                        Launching_State_Update(Launching_STATE.USER_CHARACTER_LOAD);
                    }
                }));
                break;
            case Launching_STATE.USER_CHARACTER_LOAD:
                Debug.Log("Launching_STATE.USER_CHARACTER_LOAD");
                this.ExecuteCommand_CL(new Bridge_UserData.GetUserCharacterList((bool success, int result) =>
                {
                    if (success)
                    {
                        Launching_State_Update(Launching_STATE.USER_SD_LOAD);
                    }
                }));
                break;
            case Launching_STATE.USER_SD_LOAD:
                Debug.Log("Launching_STATE.USER_SD_LOAD");
                this.ExecuteCommand_CL(new Bridge_UserData.GetUserSDList((bool success, int result) =>
                {
                    if (success)
                    {
                        Launching_State_Update(Launching_STATE.USER_VOICE_LOAD);
                    }
                }));
                break;
            case Launching_STATE.USER_VOICE_LOAD:
                Debug.Log("Launching_STATE.USER_VOICE_LOAD");
                this.ExecuteCommand_CL(new Bridge_UserData.GetUserVoiceList((bool success, int result) =>
                {
                    if (success)
                    {
                        Launching_State_Update(Launching_STATE.USER_ILLUST_LOAD);
                    }
                }));
                break;
            case Launching_STATE.USER_ILLUST_LOAD:
                Debug.Log("Launching_STATE.USER_ILLUST_LOAD");
                this.ExecuteCommand_CL(new Bridge_UserData.GetUserIllust((bool success, int result) =>
                {
                    if (success)
                    {
                        Launching_State_Update(Launching_STATE.USER_SCORE_LOAD);
                    }
                }));
                break;
            case Launching_STATE.USER_SCORE_LOAD:
                Debug.Log("Launching_STATE.USER_SCORE_LOAD");
                this.ExecuteCommand_CL(new Bridge_UserData.GetUserScore((bool success, int result) =>
                {
                    if (success)
                    {
                        Launching_State_Update(Launching_STATE.TIME_LIMIT_PURCHASE);
                    }
                }));
                break;
            case Launching_STATE.TIME_LIMIT_PURCHASE:
                Debug.Log("Launching_STATE.TIME_LIMIT_PURCHASE");
                this.ExecuteCommand_CL(new Bridge_UserData.GetTimeLimitPurchase((bool success, int result) =>
                {
                    if (success)
                    {
                        Launching_State_Update(Launching_STATE.RESTORE_PURCHASE);
                    }
                }));
                break;
            //복구
            case Launching_STATE.RESTORE_PURCHASE:
                Debug.Log("Launching_STATE.RESTORE_PURCHASE");

                IapManager.Instance.Consume(() =>
                {
                    Launching_State_Update(Launching_STATE.USER_AD_COUNT);
                });

                break;

            case Launching_STATE.USER_AD_COUNT:
                Debug.Log("Launching_STATE.USER_AD_COUNT");
                UserUnityRewardRequest request = new UserUnityRewardRequest();
                HttpManager.Instance.RunRequest_User<UserUnityRewardRequest, UserUnityRewardResponse>(request, (ToClient.UserUnityRewardResponse res, UserUnityRewardRequest req) =>
                {
                    switch (res.ResultNumber)
                    {
                        case 0:
                            UserInfo.UnityAD = res.UnityRewardLimitList;
                            TimeItemInfo.Reward_Heart_Available_Timer = DateTime.Now.Add(res.HeartAcquireTime);
                            string gameId = string.Empty;
                            #if UNITY_ANDROID
                                gameId = "YOUR_ANDROID_GAME_ID";
                            #elif UNITY_EDITOR || UNITY_IOS
                                gameId = "YOUR_IOS_GAME_ID";
                            #endif
                            Advertisement.Initialize(gameId);
                            Launching_State_Update(Launching_STATE.CHECK_DAILYREWARD);
                            break;
                        case 100:
                            DataBox.Message_Error_Goto_UpdateScene(43);
                            break;
                        default:
                            DataBox.Message_Error_Server(res.ResultNumber);
                            break;
                    }
                }, null);
                break;
            case Launching_STATE.CHECK_DAILYREWARD:
                Debug.Log("Launching_STATE.CHECK_DAILYREWARD");
                this.ExecuteCommand_CL(new Bridge_UserData.CheckDailyReward((bool success, int result) =>
                {
                    if(success)
                    {
                        Launching_State_Update(Launching_STATE.CHECK_PARTTIME_ITEM);
                    }
                }));
                break;
            case Launching_STATE.CHECK_PARTTIME_ITEM:
                Debug.Log("Launching_STATE.CHECK_PARTTIME_ITEM");
                this.ExecuteCommand_CL(new Bridge_UserData.CheckParttimeItem((bool success, int result) =>
                {
                    if(success)
                    {
                        Launching_State_Update(Launching_STATE.SAVE_USER_DEVICE_DATA);
                    }
                }));
                break;
            case Launching_STATE.SAVE_USER_DEVICE_DATA:
                Debug.Log("Launching_STATE.SAVE_USER_DEVICE_DATA");
                this.ExecuteCommand_CL(new Bridge_UserData.SendUserDeviceInfo((bool success, int result) =>
                {
                    if(success)
                    {
                        Launching_State_Update(Launching_STATE.PUZZLE_PROGRESS);
                    }
                }));
                break;

            case Launching_STATE.PUZZLE_PROGRESS:
                Debug.Log("Launching_STATE.PUZZLE_PROGRESS");
                Update_State_info.Set_value("PUZZLE_PROGRESS");

                this.ExecuteCommand_CL(new Bridge_UserData.GetUserPuzzleStage(Handledelegate_PuzzleProgress));
                break;

            case Launching_STATE.ASSET_PRELOAD:
                Debug.Log("Launching_STATE.ASSET_PRELOAD");
                AssetBundle_Manager.instance.PreLoad_SD((success) =>
                {
                    if (success)
                        Launching_State_Update(Launching_STATE.FINISH_LAUNCHING);
                });
                break;

            case Launching_STATE.FINISH_LAUNCHING:
                Debug.Log("$$$ FINISH_LAUNCHING restoring.Count : " + IapManager.Instance.restoring.Count);
                Debug.Log("$$$ FINISH_LAUNCHING DB.Is_iOS_Review : " + DB.Is_iOS_Review);
                if (IapManager.Instance.restoring.Count != 0 && DB.Is_iOS_Review)
                {
                    DataBox.Message_NoneTitle(DB.Get_DBText(276));
                }

                LoadSceneManager.Instance.Loading_Spinner_Off();
                Debug.Log("Launching_STATE.FINISH_LAUNCHING");
                Update_State_info.Set_value("Finaly!");

                Title_UI.Title_Enable_StartButton UI_Enable = new Title_UI.Title_Enable_StartButton();
                this.ExecuteCommand_UI(UI_Enable);
                break;

        }
    }

    void InitCallback()
    {
        Debug.Log("InitCallback " + FB.IsInitialized);
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
            List<string> list;
           
            list = new List<string>
            {
                "public_profile",
                "email",
                "user_friends",
            };
            
            FB.LogInWithReadPermissions(list, AuthCallback);
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");

        }
    }

    private void AuthCallback(ILoginResult result)
    {
        Debug.Log("AuthCallback UpdateManager_CL" + FB.IsLoggedIn);
        if (FB.IsLoggedIn)
        {
            Firebase_Manager.Instance.BenderType = AcccountLinkBenderType.FACEBOOK;

            #pragma warning disable CS0618
            AccessToken aToken = result.AccessToken;
            Firebase_Manager.Instance.IdToken = aToken.TokenString;
            Firebase_Manager.Instance.UserId = aToken.UserId;
            Regist_Bender();
        }
        else
        {
            Firebase_Manager.Instance.BenderType = AcccountLinkBenderType.NONE;
            SmallFeature_Extensions.InstantiateFromResources(Const.Prefabs.Login);
        }
    }

     static void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            // Pause the game - we will need to hide
            Time.timeScale = 0;
        }
        else
        {
            // Resume the game - we're getting focus again
            Time.timeScale = 1;
        }
    }

    void Result_Getaccount_Token(bool result, string val)
    {

        Debug.Log("Result_Getaccount_Token : " + result);
        if (result)
        {
            Firebase_Manager.Instance.IdToken = val;
            Firebase_Manager.Instance.UserId = Social.localUser.id;
            Firebase_Manager.Instance.BenderType = AcccountLinkBenderType.GOOGLE_PLAY;

            Regist_Bender();
        }
        else
        {
            Firebase_Manager.Instance.IdToken = string.Empty;
            Firebase_Manager.Instance.UserId = string.Empty;
            Firebase_Manager.Instance.BenderType = AcccountLinkBenderType.NONE;
            SmallFeature_Extensions.InstantiateFromResources(Const.Prefabs.Login);
        }

    }

    public void Regist_Bender()
    {
        Debug.Log("### WithLinkBender UserId: " + Firebase_Manager.Instance.UserId);


        ToServer.LoginAccountWithLinkBenderRequest request = new ToServer.LoginAccountWithLinkBenderRequest();
        request.BenderType = Firebase_Manager.Instance.BenderType;
        request.BenderToken = Firebase_Manager.Instance.IdToken;
        request.BenderId = Firebase_Manager.Instance.UserId;

        Debug.Log("### WithLinkBender request.BenderType : " + request.BenderType);
        Debug.Log("### request.BenderId : " + request.BenderId);

        HttpManager.Instance.RunRequest_Normal<ToServer.LoginAccountWithLinkBenderRequest, ToClient.LoginAccountWithLinkBenderResponse>(request, HandleAction_Login_WithBender, HandleAction_Error);
    }

    private void HandleAction_Login_WithBender(ToClient.LoginAccountWithLinkBenderResponse response, ToServer.LoginAccountWithLinkBenderRequest request)
    {
        Debug.Log("### HandleAction_Login_WithBender : " + response.ResultNumber);
        switch (response.ResultNumber)
        {
            case 0:
                Debug.Log("### response.UserKey : " + response.UserKey);
                Debug.Log("### response.UUID : " + response.UUID);
                Debug.Log("### response.ServiceSerial : " + response.ServiceSerial);

                Debug.Log("### request.BenderType : " + request.BenderType);
                Debug.Log("### Firebase_Manager.Instance.BenderType : " + Firebase_Manager.Instance.BenderType);
                UserInfo.Set_UserAccount(response.UserKey, response.UUID, response.ServiceSerial.ToString(), (int)request.BenderType);

                UI_Component_Login log_In = FindObjectOfType<UI_Component_Login>();
                if (log_In != null)
                    Destroy(log_In.gameObject);

                Proc_UserCertification(true);
                break;
            case 301:
                //유저가 없으면 생성화면으로 보내라는 공통사항
                SmallFeature_Extensions.InstantiateFromResources(Const.Prefabs.CreateAccount);
                GameObject.Find("Canvas_CreateAccount").GetComponent<UI_Component_CreateAccount>().Invisible_Close();
                break;
            case 308:
                DataBox.Message_ReTry(response.ResultNumber);
                break;
            default:
                if (response.ResultNumber == 10104)
                {
                    DataBox.Message_NoneTitle(DB.Get_DBText(42), ()=>
                    {
                        Firebase_Manager.Instance.Get_AuthToken(Result_Getaccount_Token);
                    });
                }
                else
                {
                    HttpManager.Instance.ErrorSupport.ExceptionProccess(response.ResultNumber);
                }
                break;
        }
    }
    private void HandleAction_Error(HttpRequesterBase.ResponseState result, string message)
    {
        Debug.Log(string.Format("HandleAction_Error : result({0:D}), message({1})", result, message));
        if ((int)result == 10104)
        {
            DataBox.Message_NoneTitle(DB.Get_DBText(42), () => {
                Firebase_Manager.Instance.Get_AuthToken(Result_Getaccount_Token);
            });
        }
        else
        {
            DataBox.Message_Error_Server((int)result);
        }
    }

    #region Update
    private void Handledelegate_Result(VersionChecker.Version_State state, string arg_Result)
    {
        Debug.Log(arg_Result);
        string Market_Url = string.Empty;
        if (arg_Result != null)
        {
            if (arg_Result.Contains(";"))
            {
                string[] stringResult = arg_Result.Split(';');
                Market_Url = stringResult[1];
                arg_Result = stringResult[0];
            }
            else
            {
                Market_Url = arg_Result;
            }
        }
        else
        {
            Debug.Log("arg_Result is null");
        }

        switch (state)
        {
            #region Falg. Server
            case VersionChecker.Version_State.VersionUrl_Null:
            case VersionChecker.Version_State.Network_Unstable:
            case VersionChecker.Version_State.WWW_Error:
                Debug.Log(arg_Result);
                UI_MessageBox_NoTitle UI_comd = new UI_MessageBox_NoTitle(StringIncluded.Strings[6], () =>
                {
                    Launching_State_Update(Launching_State);
                });

                DataBox.CL_handler.Get_UI_communicator().ExecuteCommand(UI_comd);
                break;

            case VersionChecker.Version_State.Server_Fail:
                LoadSceneManager.Instance.Loading_Spinner_Off();
                LoadSceneManager.Instance.Server_Notice(Market_Url);

                break;

            case VersionChecker.Version_State.Server_Success:
                Launching_State_Update(Launching_STATE.CLIENT_CHECK);
                break;

            //Note. Client
            case VersionChecker.Version_State.Client_Version_Fail:
                Debug.Log("_value : " + Market_Url);


                LoadSceneManager.Instance.Loading_Spinner_Off();
                UI_MessageBox UI_MB = new UI_MessageBox(string.Empty, StringIncluded.Strings[3], () =>
                {
                    Application.OpenURL(Market_Url);
                });

                DataBox.CL_handler.Get_UI_communicator().ExecuteCommand(UI_MB);
                break;

            case VersionChecker.Version_State.Client_Version_Success:

                Debug.Log("##### DB.Is_iOS_Review : " + DB.Is_iOS_Review);
                if (DB.Is_iOS_Review)
                {
                    DataBox.Choice_Server(true);
                    DataBox._VersionChecker.Set_VersionUrl(DataBox.url_Server_Resources, DataBox.Get_DeviceCode().ToString(), "version.cfg");
                    PlayerPrefs.SetString(Const.User_Key.Language.GetDescription(), "Korean");
                    Launching_State_Update(Launching_STATE.LOCALIZING_CHECK);
                }
                else
                {
                    if (PlayerPrefs.HasKey(Const.User_Key.Language.GetDescription()))
                    {
                        Launching_State_Update(Launching_STATE.LOCALIZING_CHECK);
                    }
                    else
                    {
                        GameObject Prefab_Language = SmallFeature_Extensions.InstantiateFromResources(Const.Prefabs.Canvas_Language);
                            Prefab_Language.GetComponent<UI_Component_Language>().Next = ()=> {
                            Launching_State_Update(Launching_STATE.LOCALIZING_CHECK); };
                    }
                }

                break;

            //Note. Localizing_code    
            case VersionChecker.Version_State.Localizing_code_Fail:
                if (string.IsNullOrEmpty(Localizing_system_code))
                    Localizing_system_code = DataBox.LoadLocal_Prefs<string>(Const.User_Key.Localizing_CodeKey.GetDescription());
                DataBox.language_code = Localizing_system_code;

                DataBox.url_Server_Localizing = SmallFeature_Extensions.Path_Combine(DataBox.url_Server_Resources, Localizing_system_code);
                Debug.Log("DataBox.url_Server_Localizing : " + DataBox.url_Server_Localizing);
                Launching_State_Update(Launching_STATE.CONTENTS_CHECK);
                break;

            case VersionChecker.Version_State.Localizing_code_Success:
                string[] cfg = arg_Result.Split(',');
                Localizing_system_code = cfg[0];
                DataBox.language_code = Localizing_system_code;
                Debug.Log("DataBox.language_code " + DataBox.language_code);
                DataBox.url_Server_Localizing = SmallFeature_Extensions.Path_Combine(DataBox.url_Server_Resources, arg_Result.Split(',')[0]);
                Debug.Log("DataBox.url_Server_Localizing : " + DataBox.url_Server_Localizing);
                Launching_State_Update(Launching_STATE.CONTENTS_CHECK);
                break;


            //Note. Contents
            case VersionChecker.Version_State.Contents_Fail:
                Launching_State_Update(Launching_STATE.ASSETS_UPDATE);
                break;

            case VersionChecker.Version_State.Contents_Success:

                Launching_State_Update(Launching_STATE.ASSETS_UPDATE);
                break;

            //Note. Asset_path
            case VersionChecker.Version_State.Contents_Path_Fail:
                Exceptional_Error();
                break;

            case VersionChecker.Version_State.Contents_Path_Success:
                url_Server_ResourcesPatch = DataBox.url_Server_Resources + "/" + DataBox.Get_DeviceCode() + "/" + arg_Result + "/" + PlayerPrefs.GetString(Const.User_Key.Language.GetDescription());
                string push_current_language = PlayerPrefs.GetString(Const.User_Key.Language.GetDescription());

                Debug.Log("## url_Server_ResourcesPatch : " + url_Server_ResourcesPatch);

                AssetBundle_Downloader.Instance.Set_Paths(Application.persistentDataPath + "/" + push_current_language, url_Server_ResourcesPatch, "UpdateList.cfg");
                AssetBundle_Downloader.Instance.Set_ProgressReceiver(Progress_CurrentAssetBundle, Progress_AllCountAssetBundle, Progress_currentFileName);
                AssetBundle_Downloader.Instance.Set_TimeOut_Value(DataBox.DEV_DATA.SERVER_WAIT_LIMIT);
                AssetBundle_Downloader.Instance.Set_StateObserver(UpdateState_Observer);
                AssetBundle_Downloader.Instance.Start_Update();
                break;

            #region Falg. Policies_version
            case VersionChecker.Version_State.Policies_Success:
                Launching_State_Update(Launching_STATE.USER_CERTIFICATION);
                break;

            case VersionChecker.Version_State.Policies_Fail:
                Check_Policies_version = arg_Result;
                SmallFeature_Extensions.InstantiateFromResources<GameObject>(Const.Prefabs.Terms);
                StartCoroutine(NextFrame_TermsSetting());
                break;

            case VersionChecker.Version_State.Policies_Text_Success:
                this.ExecuteCommand_UI(new Terms_UI.Terms_Set(true, Check_Policies_version, arg_Result, (version) =>
                {
                    Debug.Log("Policies version : " + version);
                    DataBox.SaveLocal_Prefs<string>(Const.Version_Key.Policies.GetDescription(), version);
                    Launching_State_Update(Launching_STATE.USER_CERTIFICATION);
                }));

                break;

            case VersionChecker.Version_State.Policies_Text_Fail:
                Exceptional_Error();
                break;
            #endregion
            default:
                UI_MessageBox UI_comd_ = new UI_MessageBox(DB.Get_DBText(1), DB.Get_DBText(6), () =>
                {
                    GameExit();
                });

                DataBox.CL_handler.Get_UI_communicator().ExecuteCommand(UI_comd_);
                break;
            #endregion
        }
    }

    private void Message_NetworkUnstable()
    {
        UI_MessageBox_NoTitle UI_comd = new UI_MessageBox_NoTitle(DB.Get_DBText(22), Retry_DownLoad, Cancel_DownLoad);
        DataBox.CL_handler.Get_UI_communicator().ExecuteCommand(UI_comd);
    }

    private void Message_FileError()
    {
        UI_MessageBox_NoTitle UI_comd = new UI_MessageBox_NoTitle(DB.Get_DBText(25), Retry_DownLoad, Cancel_DownLoad);
        DataBox.CL_handler.Get_UI_communicator().ExecuteCommand(UI_comd);
    }

    private void Message_XmlError()
    {
        UI_MessageBox_NoTitle UI_comd = new UI_MessageBox_NoTitle(DB.Get_DBText(26), Retry_DownLoad, Cancel_DownLoad);
        DataBox.CL_handler.Get_UI_communicator().ExecuteCommand(UI_comd);
    }

    private void Progress_CurrentAssetBundle(float val)
    {
        Update_State_Value.Set_value(val);
    }

    private void Progress_AllCountAssetBundle(int all, int count)
    {
        float percent = count / (float)all;
        Debug.Log("Language_Progress_AllCountAssetBundle : all(" + all + ") / count(" + count +") : " + percent);
        Update_Count.Set_value(string.Format("{0}/{1}", count, all));
    }

    private void Progress_currentFileName(string filename)
    {
        Update_FileName.Set_value(filename);
    }

    private void Language_UpdateState_Observer(AssetBundle_Downloader.UPDATE_STATE CurrentState, string message = "")
    {
        if(!string.IsNullOrEmpty(message))
            Debug.Log(message);

        switch (CurrentState)
        {
            case AssetBundle_Downloader.UPDATE_STATE.Init_UpdateList:
                Progress_CurrentAssetBundle(0f);
                Progress_AllCountAssetBundle(1, 0);
                Progress_currentFileName("Connect server for localizing.");
                break;

            case AssetBundle_Downloader.UPDATE_STATE.Updating:
                break;

            case AssetBundle_Downloader.UPDATE_STATE.Updating_Complete:
                DataBox.SaveLocal_Prefs<string>(Const.User_Key.Localizing_CodeKey.GetDescription(), Localizing_system_code);
                DataBox.SaveLocal_Prefs<string>(Const.User_Key.Localizing_VersionKey.GetDescription(), Localizing_code_version);
                DataBox.SaveLocal_Prefs<string>(Const.User_Key.Localizing_ID.GetDescription(), Localizing_server_code);
                Launching_State_Update(Launching_STATE.CONTENTS_CHECK);
                break;

            case AssetBundle_Downloader.UPDATE_STATE.Server_Connect_Fail:
                Debug.Log("Language_UpdateState_Observer : " + message);
                Message_NetworkUnstable();
                break;

            case AssetBundle_Downloader.UPDATE_STATE.Network_unstable:
                Message_NetworkUnstable();
                break;

            case AssetBundle_Downloader.UPDATE_STATE.File_Exception:
                Message_FileError();
                break;

            case AssetBundle_Downloader.UPDATE_STATE.XmlException:
                Message_XmlError();
                break;
        }
    }

    private void UpdateState_Observer(AssetBundle_Downloader.UPDATE_STATE CurrentState, string message = "")
    {
        if (!string.IsNullOrEmpty(message))
            Debug.Log(message);

        switch (CurrentState)
        {
            case AssetBundle_Downloader.UPDATE_STATE.Init_UpdateList:
                Progress_CurrentAssetBundle(0f);
                Progress_AllCountAssetBundle(1, 0);
                Progress_currentFileName("Connect server for update.");
                break;

            case AssetBundle_Downloader.UPDATE_STATE.Updating:
                break;

            case AssetBundle_Downloader.UPDATE_STATE.Updating_Complete:
                Debug.Log("UpdateState_Observer : Updating_Complete : " + DataBox.Current_ContentsVersion);
                Launching_State_Update(Launching_STATE.DATABASE_LOAD);
                break;

            case AssetBundle_Downloader.UPDATE_STATE.Server_Connect_Fail:
                Debug.Log("Language_UpdateState_Observer : " + message);
                Message_NetworkUnstable();
                break;

            case AssetBundle_Downloader.UPDATE_STATE.Network_unstable:
                Message_NetworkUnstable();
                break;

            case AssetBundle_Downloader.UPDATE_STATE.File_Exception:
                Message_FileError();
                break;

            case AssetBundle_Downloader.UPDATE_STATE.XmlException:
                Message_XmlError();
                break;
        }
    }

    public void Retry_DownLoad()
    {
        if (!AssetBundle_Downloader.Instance.Refresh_Update())
        {
            UI_MessageBox_NoTitle UI_comd = new UI_MessageBox_NoTitle(DB.Get_DBText(23));
            DataBox.CL_handler.Get_UI_communicator().ExecuteCommand(UI_comd);
        }
    }

    public void Cancel_DownLoad()
    {
        UI_MessageBox_NoTitle UI_comd = new UI_MessageBox_NoTitle(DB.Get_DBText(24), () =>
        {
            GameExit();
        });
        DataBox.CL_handler.Get_UI_communicator().ExecuteCommand(UI_comd);
    }

    private void DB_Initialize_Local(bool IsSuccess, string msg)
    {
        if (IsSuccess)
        {
            Launching_State_Update(Launching_STATE.SERVER_CHECK);
        }
        else
        {
            Exceptional_Error();
        }
    }

    private void DB_Initialize(bool IsSuccess)
    {
        Debug.Log("DB_Initialize : " + IsSuccess);
        if (IsSuccess)
        {
            DataBox.Current_ContentsVersionCode = DB.Get_Version_int(Const.Version_Key.Contents.GetDescription());
            DataBox.Current_ContentsVersion = DB.Get_Version_string(Const.Version_Key.Contents.GetDescription());
            DataBox.SaveLocal_Prefs<int>(Const.Version_Key.Contents.GetDescription(), DataBox.Current_ContentsVersionCode);
            Launching_State_Update(Launching_STATE.HTTP_INITIALIZE);
        }
        else
        {
            Exceptional_Error();
        }
    }

    #region -  Localizing
    #endregion
    private void Title_On_Complete()
    {
        Debug.Log("Title_On_Complete");
        Fade_UpdatePanel.GetComponent<RectTransform>().localScale = Vector3.zero;
        Launching_State_Update(Launching_STATE.FIREBASE);
    }
    #endregion



    #region Policies
    IEnumerator NextFrame_TermsSetting()
    {
        yield return new WaitForEndOfFrame();
        DataBox.VersionCheck_GetPolicies(SmallFeature_Extensions.Path_Combine(DataBox.url_Server_Localizing, "terms.cfg"), Handledelegate_Result);
    }
    #endregion

    #region User_Certification
    private void User_Certification()
    {
    }

    public void Proc_UserCertification(bool IsSuccess)
    {
        if (!IsSuccess)
        {
            Exceptional_Error();
            return;
        }

        Debug.Log("Launching_STATE.Proc_UserCertification");
        Launching_State_Update(Launching_STATE.USER_DATA_LOAD);
    }
    #endregion

    #region UserData
    private void Handledelegate_UserData(bool IsSuccess, int result)
    {
        if (IsSuccess)
        {
            IapManager.Instance.IAPManager_Init();
            Launching_State_Update(Launching_STATE.USER_SHOP_RECORD);
        }
    }
    #endregion

    #region Puzzle_Progress
    private void Handledelegate_PuzzleProgress(bool IsSuccess, int result)
    {
        if (IsSuccess)
        {
            Launching_State_Update(Launching_STATE.ASSET_PRELOAD);            
        }
        Debug.Log("UpdateManager.Handledelegate_PuzzleProgress() : " + UserInfo.Puzzle_Max_Stage);
    }
    #endregion

    private void Exceptional_Error()
    {
        UI_MessageBox_NoTitle UI_comd = new UI_MessageBox_NoTitle(DB.Get_DBText(19), () =>
        {
            GameExit();
        });
        DataBox.CL_handler.Get_UI_communicator().ExecuteCommand(UI_comd);
    }

    public void GameExit()
    {
        Application.Quit();
    }

    private enum Launching_STATE
    {
        DATABASE_LOAD_LOCAL,

        SERVER_CHECK,
        CLIENT_CHECK,
        LOCALIZING_CHECK,
        CONTENTS_CHECK,
        ASSETS_UPDATE,

        DATABASE_LOAD,
        HTTP_INITIALIZE,

        TITLE_ON,
        FIREBASE,
        POLICIES_VERSION,
        USER_CERTIFICATION,

        SAVE_USER_DEVICE_DATA,
        USER_DATA_LOAD,
        USER_SHOP_RECORD,
        USER_QUEST_DATA,
        USER_QUEST_DETAIL,
        USER_CHARACTER_LOAD,
        USER_ILLUST_LOAD,
        USER_SD_LOAD,
        USER_VOICE_LOAD,
        USER_SCORE_LOAD,
        TIME_LIMIT_PURCHASE,
        RESTORE_PURCHASE,
        USER_AD_COUNT,
        CHECK_DAILYREWARD,
        CHECK_PARTTIME_ITEM,
        PUZZLE_PROGRESS,
        ASSET_PRELOAD,
        FINISH_LAUNCHING
    }

    [HideInInspector]
    public static string url_Server_ResourcesPatch = string.Empty;

    #region Localizing
    private string Localizing_system_code = string.Empty;
    private string Localizing_code_version = string.Empty;
    private string Localizing_server_code = string.Empty;
    #endregion
    #region Policies
    public static string Check_Policies_version = string.Empty;
    private static Action<bool, string> um;
    #endregion
}
