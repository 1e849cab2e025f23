/*
 * Offers platform, Facebook and guest sign-in, and its behavior depends on the active scene.
 * Outside SCENES.MAIN, a platform token leads to the account-creation prefab, a Facebook login
 * hands off to UpdateManager_CL.Regist_Bender, and guest clears the identity first. In MAIN, the
 * button colors hold the link state: the button for the current UserInfo.User_BenderType is white
 * and the rest are gray. A gray click links through Register_Bender and a white click unlinks
 * through Unregister_Bender. Firebase_Manager.Instance carries the pending type, token and id from
 * the token callbacks into the requests, and each link change also updates UserInfo and refreshes
 * Option_UI.
 */
using UnityEngine;
using OwlLibForUnity.EventUtil;
using ShareLib.Network.Http;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using Facebook.Unity;
using Petito_Share.ClientServerPacket.ToServer;
using Petito_Share.ClientServerPacket.ToClient;
using System.Collections.Generic;
using UnityEngine.Events;
using OwlLibForUnity;
using static Petito_Share.Petito_Enum;

public class UI_Component_Login : UI_Component_PopUp
{
    /// <summary>
    /// Found in Handle_Regist; a missing instance is only logged.
    /// </summary>
    private UpdateManager_CL Updatemanager;
    /// <summary>
    /// In the MAIN scene these colors are the only record of the link state the click handlers
    /// read; exact Color.gray or Color.white is expected.
    /// </summary>
    public Image Button_Flatform;
    public Image Button_Facebook;
    public Image Button_Guest;
    /// <summary>
    /// Hidden on every registration and shown again only in the MAIN scene.
    /// </summary>
    public GameObject Button_Close;

    /// <summary>
    /// Sets up the canvas like the account popup, then in MAIN paints the buttons from the stored
    /// link type before the window is shown.
    /// </summary>
    public override void Handle_Regist(EventCommunicator communicator)
    {
        if (Button_Close.activeSelf)
        { 
            Button_Close.SetActive(false);
        }

        Canvas canvas = GetComponent<Canvas>();
        if (canvas != null)
        {
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
            canvas.worldCamera = Camera.main;
            canvas.sortingLayerName = "UI_2";
        }

        Updatemanager = FindObjectOfType<UpdateManager_CL>();
        if (Updatemanager == null)
        {
            Debug.Log("Login info is null");
        }

        // Everything starts gray, and at most one button turns white below; a type not named in
        // the switch leaves all three gray.
        if (SceneManager.GetActiveScene().buildIndex == (int)SCENES.MAIN)
        {
            Button_Flatform.color = Color.gray;
            Button_Facebook.color = Color.gray;
            Button_Guest.color = Color.gray;

            // NONE and SYDEREX_LOGIN_TICKET share the guest button, and GOOGLE_PLAY and
            // APPLE_GAME_CENTER share the platform button.
            switch ((AcccountLinkBenderType)UserInfo.User_BenderType)
            {
                case AcccountLinkBenderType.NONE:
                case AcccountLinkBenderType.SYDEREX_LOGIN_TICKET:
                    {
                        Button_Guest.color = Color.white;
                        break;
                    }
                case AcccountLinkBenderType.FACEBOOK:
                    {
                        Button_Facebook.color = Color.white;
                        break;
                    }
                case AcccountLinkBenderType.GOOGLE_PLAY:
                case AcccountLinkBenderType.APPLE_GAME_CENTER:
                    {
                        Button_Flatform.color = Color.white;
                        break;
                    }
            }

            Button_Close.SetActive(true);
        }

        Show_Window();
    }

    public override void Handle_Dispose(EventCommunicator communicator)
    {
    }

    /// <summary>
    /// Both branches end in FB.LogInWithReadPermissions with AuthCallback. When the SDK is not
    /// initialized, the login is deferred to InitCallback after FB.Init completes.
    /// </summary>
    private void Regist_Facebook()
    {
        if (!FB.IsInitialized)
        {
            // Initialize the Facebook SDK
            Debug.Log("Initialize the Facebook SDK");
            FB.Init(InitCallback, OnHideUnity);
        }
        else
        {
            Debug.Log("Already initialized, signal an app activation App Event");
            FB.ActivateApp();

            // The same permission list appears in InitCallback, so changing one means changing
            // both.
            var perms = new List<string>() { "public_profile", "email", "user_friends" };
            FB.LogInWithReadPermissions(perms, AuthCallback);
        }
    }

    /// <summary>
    /// Sends whatever identity Firebase_Manager holds, so it is called only after a token or
    /// Facebook callback has filled it. Only a success handler is passed.
    /// </summary>
    private void Register_Bender()
    {
        LinkBenderRegistRequest Request = new LinkBenderRegistRequest();
        Request.BenderType = Firebase_Manager.Instance.BenderType;
        Request.BenderToken = Firebase_Manager.Instance.IdToken;
        Request.BenderId = Firebase_Manager.Instance.UserId;

        Debug.Log("request.BenderType : " + Request.BenderType);

        HttpManager.Instance.RunRequest_User<LinkBenderRegistRequest, LinkBenderRegistResponse>(Request, HandleResponse_LinkBenderRegist);
    }

    /// <summary>
    /// On SUCCESS the new type is taken from Firebase_Manager, not from the response. It is stored
    /// in UserInfo, the guest button is grayed and the button for that type turns white.
    /// </summary>
    private void HandleResponse_LinkBenderRegist(LinkBenderRegistResponse response, LinkBenderRegistRequest request)
    {
        Debug.Log("UserData_forServer.HandleResponse_Success_Account_Check() : " + response.ResultNumber.ToString());

        switch (response.ResultNumber)
        {
            case (int)LinkBenderRegistResponse.Results.SUCCESS:
                {
                    DataBox.Message_NoneTitle(DB.Get_DBText(229));

                    int BenderType = (int)Firebase_Manager.Instance.BenderType;

                    UserInfo.Set_BenderType(BenderType);
                    Button_Guest.color = Color.gray;

                    switch ((AcccountLinkBenderType)BenderType)
                    {
                        case AcccountLinkBenderType.NONE:
                        case AcccountLinkBenderType.SYDEREX_LOGIN_TICKET:
                            {
                                break;
                            }
                        case AcccountLinkBenderType.FACEBOOK:
                            {
                                Button_Facebook.color = Color.white;
                                break;
                            }
                        case AcccountLinkBenderType.GOOGLE_PLAY:
                        case AcccountLinkBenderType.APPLE_GAME_CENTER:
                            {
                                Button_Flatform.color = Color.white;
                                break;
                            }
                    }

                    // Found by object name, so a missing "Canvas_Option" throws after the state
                    // has already been updated.
                    GameObject.Find("Canvas_Option").GetComponent<Option_UI>().Control_Platform_Buttons();
                }
                break;
            // The dialog's confirm action calls Regist_Bender, which logs in with the account
            // already linked to this identity; cancel does nothing.
            case (int)TalraDor.ErrorNumbers.ALREADY_EXIST_ACCOUNT_LINK:
                {
                    DataBox.Message_NoneTitle(DB.Get_DBText(290), Regist_Bender, () => { });
                }
                break;
            case (int)LinkBenderRegistResponse.Results.DUPLICATED_ACCOUNT_LINK:
                {
                    DataBox.Message_NoneTitle(DB.Get_DBText(33));
                }
                break;
            case (int)TalraDor.ErrorNumbers.ALREADY_REGISTED_ACCOUNT_LINK_BENDER_TYPE:
                {
                    DataBox.Message_NoneTitle(DB.Get_DBText(104));
                }
                break;
            case (int)LinkBenderRegistResponse.Results.UNKOWN_FAILED:
                {
                    DataBox.Message_NoneTitle(DB.Get_DBText(38));
                }
                break;
            // These three raw codes show the Results enum name cast from the number, followed by
            // text 20.
            case 10100:
            case 10101:
            case 10102:
                {
                    DataBox.Message_NoneTitle(string.Format("{0}\n{1}", (LinkBenderRegistResponse.Results)response.ResultNumber, DB.Get_DBText(20)));
                }
                break;
            default:
                {
                    HttpManager.Instance.ErrorSupport.ExceptionProccess(response.ResultNumber);
                }
                break;
        }
    }

    /// <summary>
    /// Sends nothing when the stored type's numeric value is below FACEBOOK; otherwise it asks the
    /// server to remove the stored link type.
    /// </summary>
    private void Unregister_Bender()
    {
        if (UserInfo.User_BenderType < (int)AcccountLinkBenderType.FACEBOOK)
        {
            return;
        }
        

        LinkBenderUnRegistRequest Request = new LinkBenderUnRegistRequest();

        Request.BenderType = (AcccountLinkBenderType)UserInfo.User_BenderType;

        Debug.Log("request.BenderType : " + Request.BenderType);

        HttpManager.Instance.RunRequest_User<LinkBenderUnRegistRequest, LinkBenderUnRegistResponse>(Request, HandleResponse_LinkBenderUnRegist);
    }

    /// <summary>
    /// On SUCCESS the button of the removed type is grayed, guest turns white and the stored type
    /// becomes NONE.
    /// </summary>
    private void HandleResponse_LinkBenderUnRegist(LinkBenderUnRegistResponse response, LinkBenderUnRegistRequest request)
    {
        Debug.Log("UserData_forServer.HandleResponse_Success_Account_Check() : " + response.ResultNumber.ToString());

        switch (response.ResultNumber)
        {
            case (int)LinkBenderUnRegistResponse.Results.SUCCESS:
                {
                    DataBox.Message_NoneTitle(DB.Get_DBText(230));

                    // Reads the old type, so this switch has to stay ahead of Set_BenderType
                    // below, or no button would be grayed.
                    switch ((AcccountLinkBenderType)UserInfo.User_BenderType)
                    {
                        case AcccountLinkBenderType.NONE:
                        case AcccountLinkBenderType.SYDEREX_LOGIN_TICKET:
                            {
                                break;
                            }
                        case AcccountLinkBenderType.FACEBOOK:
                            {
                                Button_Facebook.color = Color.gray;
                                break;
                            }
                        case AcccountLinkBenderType.GOOGLE_PLAY:
                        case AcccountLinkBenderType.APPLE_GAME_CENTER:
                            {
                                Button_Flatform.color = Color.gray;
                                break;
                            }
                    }
                    Button_Guest.color = Color.white;
                    
                    // Resetting to NONE puts later clicks back into the link direction.
                    UserInfo.Set_BenderType((int)AcccountLinkBenderType.NONE);

                    GameObject.Find("Canvas_Option").GetComponent<Option_UI>().Control_Platform_Buttons();
                }
                break;
            case (int)LinkBenderUnRegistResponse.Results.UNKOWN_FAILED:
                {
                    DataBox.Message_NoneTitle(DB.Get_DBText(104));
                }
                break;
            case (int)LinkBenderUnRegistResponse.Results.NOT_EXIST_ACCOUNT_LINK:
                {
                    DataBox.Message_NoneTitle(DB.Get_DBText(33));
                }
                break;
            case (int)TalraDor.ErrorNumbers.UNKOWN_EXCEPTION:
                {
                    DataBox.Message_NoneTitle(DB.Get_DBText(38));
                }
                break;
            case 10100:
            case 10101:
            case 10102:
                {
                    DataBox.Message_NoneTitle(string.Format("{0}\n{1}", (LinkBenderUnRegistResponse.Results)response.ResultNumber, DB.Get_DBText(20)));
                }
                break;
            default:
                {
                    HttpManager.Instance.ErrorSupport.ExceptionProccess(response.ResultNumber);
                }
                break;
        }
    }

    /// <summary>
    /// In MAIN a gray button fetches a token and links, and a white one unlinks; any other color
    /// does nothing. Outside MAIN it always fetches a token for sign-in.
    /// </summary>
    public void OnClick_Platform()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);

        Debug.Log("OnClick_Platform");
        if (SceneManager.GetActiveScene().buildIndex == (int)SCENES.MAIN)
        {
            if (Button_Flatform.color == Color.gray)
            {
                Firebase_Manager.Instance.Get_AuthToken(Result_Getaccount_Token);
            }
            else if (Button_Flatform.color == Color.white)
            {
                Unregister_Bender();
            }
        }
        else
        {
            Firebase_Manager.Instance.Get_AuthToken(Result_Getaccount_Token);
        }
    }

    /// <summary>
    /// Same color rule as the platform button, but linking goes through the Facebook SDK instead of
    /// a token fetch.
    /// </summary>
    public void OnClick_Facebook()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);

        Debug.Log("OnClick_Facebook");
        if (SceneManager.GetActiveScene().buildIndex == (int)SCENES.MAIN)
        {
            if (Button_Facebook.color == Color.gray)
            {
                Regist_Facebook();
            }
            else if (Button_Facebook.color == Color.white)
            {
                Unregister_Bender();
            }
        }
        else
        {
            Regist_Facebook();
        }
    }

    /// <summary>
    /// Guest does nothing in MAIN, not even the click sound.
    /// </summary>
    public void OnClick_Guest()
    {
        if (SceneManager.GetActiveScene().buildIndex == (int)SCENES.MAIN)
        {
            return;
        }

        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);

        Debug.Log("OnClick_Guest");
        // Clears the identity, so the account-creation request later carries empty id and token
        // with type NONE.
        Firebase_Manager.Instance.BenderType = AcccountLinkBenderType.NONE;
        Firebase_Manager.Instance.IdToken = string.Empty;
        Firebase_Manager.Instance.UserId = string.Empty;
        Call_Nickname();
    }

    /// <summary>
    /// Callback for Get_AuthToken, also reused by the certify-failed dialogs. On success the type
    /// is set to APPLE_GAME_CENTER whichever platform button led here.
    /// </summary>
    private void Result_Getaccount_Token(bool result, string val)
    {
        if (result)
        {
            Firebase_Manager.Instance.IdToken = val;
            // The id comes from Unity's Social.localUser rather than from the token callback.
            Firebase_Manager.Instance.UserId = Social.localUser.id;
            Firebase_Manager.Instance.BenderType = AcccountLinkBenderType.APPLE_GAME_CENTER;

            if (SceneManager.GetActiveScene().buildIndex == (int)SCENES.MAIN)
            {
                Register_Bender();
            }
            else
            {
                Call_Nickname();
            }
        }
        else
        {
            // On failure all three identity fields are cleared before text 220 is shown.
            Firebase_Manager.Instance.BenderType = AcccountLinkBenderType.NONE;
            Firebase_Manager.Instance.IdToken = string.Empty;
            Firebase_Manager.Instance.UserId = string.Empty;

            DataBox.Message_NoneTitle(DB.Get_DBText(220));
        }
    }

    /// <summary>
    /// Creates the Const.Prefabs.CreateAccount prefab from Resources; that popup reads the identity
    /// left in Firebase_Manager.
    /// </summary>
    private void Call_Nickname()
    {
        Const.Prefabs.CreateAccount.InstantiateFromResources();
    }

    /// <summary>
    /// Runs after FB.Init. A failed init is only logged, so no login or message follows.
    /// </summary>
    private void InitCallback()
    {
        Debug.Log("InitCallback " + FB.IsInitialized);
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
            var perms = new List<string>() { "public_profile", "email", "user_friends" };
            FB.LogInWithReadPermissions(perms, AuthCallback);
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    /// <summary>
    /// Success is judged by FB.IsLoggedIn, and then the token string and user id come from the
    /// result's access token.
    /// </summary>
    private void AuthCallback(ILoginResult result)
    {
        Debug.Log("AuthCallback UI_Component_Login " + FB.IsLoggedIn);
        if (FB.IsLoggedIn)
        {
            Firebase_Manager.Instance.BenderType = AcccountLinkBenderType.FACEBOOK;
            var aToken = result.AccessToken;
            Firebase_Manager.Instance.IdToken = aToken.TokenString;
            Firebase_Manager.Instance.UserId = aToken.UserId;
            
            if (SceneManager.GetActiveScene().buildIndex == (int)SCENES.MAIN)
            {
                Register_Bender();
            }
            else
            {
                // Looked up by object name; outside MAIN the login continues in UpdateManager_CL.
                UpdateManager_CL up_manager = GameObject.Find("Canvas_UpdateManager").GetComponent<UpdateManager_CL>();
                up_manager.Regist_Bender();
            }
        }
        else
        {
            // Only the type is reset here; IdToken and UserId keep their earlier values.
            Firebase_Manager.Instance.BenderType = AcccountLinkBenderType.NONE;

            DataBox.Message_NoneTitle(DB.Get_DBText(220));
        }
    }

    /// <summary>
    /// Passed to FB.Init: game time stops while the SDK hides the game and resumes at scale 1 when
    /// it is shown again.
    /// </summary>
    private static void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// Logs in with an existing linked account instead of linking; reached from the
    /// ALREADY_EXIST_ACCOUNT_LINK dialog.
    /// </summary>
    private void Regist_Bender()
    {
        Debug.Log("### WithLinkBender UserId: " + Firebase_Manager.Instance.UserId);

        LoginAccountWithLinkBenderRequest request = new LoginAccountWithLinkBenderRequest();
        request.BenderType = Firebase_Manager.Instance.BenderType;
        request.BenderToken = Firebase_Manager.Instance.IdToken;
        request.BenderId = Firebase_Manager.Instance.UserId;

        Debug.Log("### WithLinkBender request.BenderType : " + request.BenderType);
        Debug.Log("### request.BenderId : " + request.BenderId);

        HttpManager.Instance.RunRequest_Normal<LoginAccountWithLinkBenderRequest, LoginAccountWithLinkBenderResponse>(request, HandleAction_Login_WithBender, HandleAction_Error);
    }

    /// <summary>
    /// Result 0 adopts the linked account. UNKOWN_FAILED offers a retry, ACCOUNT_CERTIFY_FAILED
    /// offers re-authentication, and other numbers go to ErrorSupport.
    /// </summary>
    private void HandleAction_Login_WithBender(LoginAccountWithLinkBenderResponse response, LoginAccountWithLinkBenderRequest request)
    {
        Debug.Log("### HandleAction_Login_WithBender : " + response.ResultNumber.ToString());

        switch (response.ResultNumber)
        {
            case 0:
                {
                    long UserKey = response.UserKey;
                    string UUID = response.UUID;
                    ulong ServiceSerial = response.ServiceSerial;
                    // The stored type comes from the request; the same value is read again from
                    // Firebase_Manager below.
                    UserInfo.Set_UserAccount(UserKey, UUID, ServiceSerial.ToString(), (int)request.BenderType);

                    // Shows message 291 through the DataBox helper that leads to the update scene;
                    // the button and Option_UI updates still run after this call.
                    DataBox.Message_Error_Goto_UpdateScene(291);

                    int BenderType = (int)Firebase_Manager.Instance.BenderType;

                    UserInfo.Set_BenderType(BenderType);
                    // Guest is grayed and the button of the adopted type turns white; the other
                    // platform button keeps its color.
                    Button_Guest.color = Color.gray;

                    switch ((AcccountLinkBenderType)BenderType)
                    {
                        case AcccountLinkBenderType.NONE:
                        case AcccountLinkBenderType.SYDEREX_LOGIN_TICKET:
                            {
                                break;
                            }
                        case AcccountLinkBenderType.FACEBOOK:
                            {
                                Button_Facebook.color = Color.white;
                                break;
                            }
                        case AcccountLinkBenderType.GOOGLE_PLAY:
                        case AcccountLinkBenderType.APPLE_GAME_CENTER:
                            {
                                Button_Flatform.color = Color.white;
                                break;
                            }
                    }

                    GameObject.Find("Canvas_Option").GetComponent<Option_UI>().Control_Platform_Buttons();
                }
                break;
            case (int)LoginAccountWithLinkBenderResponse.Results.UNKOWN_FAILED:
                {
                    DataBox.Message_ReTry(response.ResultNumber);
                }
                break;
            default:
                {
                    // The dialog's confirm action fetches a new token; in MAIN,
                    // Result_Getaccount_Token then calls Register_Bender, not this login.
                    if (response.ResultNumber == (int)LoginAccountWithLinkBenderResponse.Results.ACCOUNT_CERTIFY_FAILED)
                    {
                        DataBox.Message_NoneTitle(DB.Get_DBText(42), () =>
                        {
                            Firebase_Manager.Instance.Get_AuthToken(Result_Getaccount_Token);
                        });
                    }
                    else
                    {
                        HttpManager.Instance.ErrorSupport.ExceptionProccess(response.ResultNumber);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Error path for the login-with-link request only; the other requests use RunRequest_User
    /// without it.
    /// </summary>
    private void HandleAction_Error(HttpRequesterBase.ResponseState result, string message)
    {
        Debug.Log((string.Format("HandleAction_Error : result({0:D}), message({1})", result, message)));

        // The transport state is compared as a number with the ACCOUNT_CERTIFY_FAILED result
        // value. On a match the re-authentication dialog appears; otherwise the number goes to
        // Message_Error_Server.
        if ((int)result == (int)LoginAccountWithLinkBenderResponse.Results.ACCOUNT_CERTIFY_FAILED)
        {
            DataBox.Message_NoneTitle(DB.Get_DBText(42), () =>
            {
                Firebase_Manager.Instance.Get_AuthToken(Result_Getaccount_Token);
            });
        }
        else
        {
            DataBox.Message_Error_Server((int)result);
        }
    }
}
