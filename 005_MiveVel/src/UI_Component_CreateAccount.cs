/*
 * Runs the nickname step of account creation as a popup. Input_End checks the typed nickname
 * against a length limit and a local filter, then asks the server about it; only a SUCCESS reply
 * shows the Check marker. OnClick_Confirm sends the account-create request built from the identity
 * left in Firebase_Manager and the user's language and terms values. On result 0 it stores the
 * account in UserInfo, hands control to UpdateManager_CL, closes itself and removes any login
 * popup. Start must run before Input_End, because the length limit is read there.
 */
using Petito_Share.ClientServerPacket.ToClient;
using Petito_Share.ClientServerPacket.ToServer;
using UnityEngine;
using OwlLibForUnity;
using UnityEngine.UI;
using OwlLibForUnity.EventUtil;
using ShareLib.Network.Http;
using UnityEngine.SceneManagement;

public class UI_Component_CreateAccount : UI_Component_PopUp
{
    /// <summary>
    /// Nickname field; its text is read both for the server check and for the create request.
    /// </summary>
    public InputField InputValue;
    /// <summary>
    /// Marker shown only after the server accepts the current nickname; Init_Input hides it again.
    /// </summary>
    public GameObject Check;
    public GameObject BtnClose;
    /// <summary>
    /// Maximum nickname length, read in Start; while it is still 0, any non-empty text counts as
    /// too long.
    /// </summary>
    private int LimitCount;
    /// <summary>
    /// Found in Handle_Regist; a missing instance is only logged.
    /// </summary>
    private UpdateManager_CL Updatemanager;

    public override void Handle_Regist(EventCommunicator communicator)
    {
        // Makes the popup render through the main camera on sorting layer "UI_2"; without a Canvas
        // on this object the setup is skipped.
        Canvas canvas = GetComponent<Canvas>();
        if (canvas != null)
        {
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
            canvas.worldCamera = Camera.main;
            canvas.sortingLayerName = "UI_2";
        }

        Debug.Log("Scene name : " + SceneManager.GetActiveScene().name);

        Show_Window();
        Updatemanager = FindObjectOfType<UpdateManager_CL>();
        if (Updatemanager == null)
        {
            Debug.Log("Login info is null");
        }
    }

    public override void Handle_Dispose(EventCommunicator communicator)
    {
    }

    public override void Start()
    {
        Debug.Log("UI_Component_CreateAccount : Start");
        // int.Parse throws if the stored setting is not integer text, so Init_Input and base.Start
        // would not run.
        LimitCount = int.Parse(DB.Get_DBSetting(Const.GameSetting_Key.Nickname_limit_length.GetDescription()));

        Init_Input();

        base.Start();
    }
    public override void OnClick_Close()
    {
    }

    /// <summary>
    /// Closes through DataBox's popup stack when it holds entries; otherwise destroys this object
    /// directly.
    /// </summary>
    public void OnClose()
    {
        if (DataBox.PopUp_Count() != 0)
        {
            DataBox.PopUp_Close(false);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void Invisible_Close()
    {
        BtnClose.SetActive(false);
    }

    /// <summary>
    /// Hides the marker; called on each rejection and after account creation so a stale approval
    /// never stays visible.
    /// </summary>
    private void Init_Input()
    {
        Check.SetActive(false);
    }

    public void OnClick_Confirm()
    {
        Debug.Log("### BenderId : " + Firebase_Manager.Instance.UserId);
        Debug.Log("### LanguageCode : " + UserInfo.Get_User_LocalizingServerCode());
        Debug.Log("### Nickname : " + InputValue.text);

        // For a guest start, Login's OnClick_Guest left the id and token empty and the type NONE,
        // so those values go out here.
        AccountCreateRequest AccountCreateRequest = new AccountCreateRequest();
        AccountCreateRequest.BenderId = Firebase_Manager.Instance.UserId;
        AccountCreateRequest.BenderToken =Firebase_Manager.Instance.IdToken;
        AccountCreateRequest.NickName = InputValue.text;
        AccountCreateRequest.BenderType = Firebase_Manager.Instance.BenderType;
        AccountCreateRequest.LanguageCode = UserInfo.Get_User_LocalizingServerCode();
        AccountCreateRequest.AgreeTermVersion = UserInfo.Get_User_AgreeTermsVersion();
        
        // A server reply goes to HandleAction_Account_Create; a transport failure goes to
        // HandleAction_Error.
        HttpManager.Instance.RunRequest_Normal<AccountCreateRequest, AccountCreateResponse>(AccountCreateRequest, HandleAction_Account_Create, HandleAction_Error);
    }

    /// <summary>
    /// Example: with LimitCount 8, "abcdefghij" (length 10) hides the marker, shows text 37 and
    /// sends nothing.
    /// </summary>
    public void Input_End()
    {
        Debug.Log("InputValue.text.Length : " + InputValue.text.Length + " / " + LimitCount);

        // Empty text returns early and leaves the marker as it was.
        if (string.IsNullOrEmpty(InputValue.text))
        {
            return;
        }

        if (InputValue.text.Length > LimitCount)
        {
            Init_Input();
            DataBox.Message_NoneTitle(DB.Get_DBText(37));
            return;
        }

        // A nickname caught by the local filter is rejected without a server call and gets the
        // same text as the length check.
        if (DBManager.Instance.GET_NicknameFilter(InputValue.text))
        {
            Init_Input();
            DataBox.Message_NoneTitle(DB.Get_DBText(37));
        } else
        {
            NickNameCheckRequest nickNameCheckRequest = new NickNameCheckRequest();
            nickNameCheckRequest.NickName = InputValue.text;

            HttpManager.Instance.RunRequest_Normal<NickNameCheckRequest, NickNameCheckResponse>(nickNameCheckRequest, HandleAction_CheckNickname, HandleAction_Error);
        }
    }

    /// <summary>
    /// Maps the create result to an outcome; only result 0 completes the account.
    /// </summary>
    private void HandleAction_Account_Create(AccountCreateResponse response, AccountCreateRequest request)
    {
        Debug.Log("HandleAction_Account_Create : " + response.ResultNumber.ToString());

        switch (response.ResultNumber)
        {
            case 0:
                {
                    Init_Input();

                    long UserKey = response.UserKey;
                    string UUID = response.UUID;
                    ulong ServiceSerial = response.ServiceSerial;
                    // The serial is stored as its decimal string, and the type comes from the
                    // response, not from Firebase_Manager.
                    UserInfo.Set_UserAccount(UserKey, UUID, ServiceSerial.ToString(), (int)response.BenderType);

                    // Looked up by object name, so a missing "Canvas_UpdateManager" throws here,
                    // before OnClose runs.
                    UpdateManager_CL up_manager = GameObject.Find("Canvas_UpdateManager").GetComponent<UpdateManager_CL>();
                    up_manager.Proc_UserCertification(true);
                    OnClose();

                    // Removes the login popup that opened this one, if it still exists.
                    UI_Component_Login login = FindObjectOfType<UI_Component_Login>();
                    if (login != null)
                    {
                        Destroy(login.gameObject);
                    }
                }
                break;
            // The listed result numbers show fixed DB texts or a retry prompt; 851 and 852 share
            // text 37.
            case 302:
                {
                    DataBox.Message_NoneTitle(DB.Get_DBText(38));
                }
                break;
            case 309:
                {
                    DataBox.Message_ReTry(response.ResultNumber);
                }
                break;
            case 850:
                {
                    DataBox.Message_NoneTitle(DB.Get_DBText(39));
                }
                break;
            case 851:
                {
                    DataBox.Message_NoneTitle(DB.Get_DBText(37));
                }
                break;
            case 852:
                {
                    DataBox.Message_NoneTitle(DB.Get_DBText(37));
                }
                break;
            // Any unlisted result number is passed to ErrorSupport.
            default:
                {
                    HttpManager.Instance.ErrorSupport.ExceptionProccess(response.ResultNumber);
                }
                break;
        }
    }

    private void HandleAction_CheckNickname(NickNameCheckResponse response, NickNameCheckRequest request)
    {
        // The raw number is cast to the response's Results enum; values outside the listed members
        // fall to the default branch.
        switch ((NickNameCheckResponse.Results)response.ResultNumber)
        {
            case NickNameCheckResponse.Results.EXIST_NICK_NAME:
                {
                    DataBox.Message_NoneTitle(DB.Get_DBText(39));
                }
                break;
            case NickNameCheckResponse.Results.FILTER_NICK_NAME:
            case NickNameCheckResponse.Results.INVALID_NICK_NAME:
                {
                    DataBox.Message_NoneTitle(DB.Get_DBText(37));
                }
                break;
            // Only here does the marker appear.
            case NickNameCheckResponse.Results.SUCCESS:
                {
                    Check.SetActive(true);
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
    /// Logs the transport state as a number and passes it to the server-error message.
    /// </summary>
    private void HandleAction_Error(HttpRequesterBase.ResponseState result, string message)
    {
        Debug.Log((string.Format("HandleAction_Error : result({0:D}), message({1})", result, message)));

        DataBox.Message_Error_Server((int)result);
    }
}
