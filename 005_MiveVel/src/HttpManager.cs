/*
 * Singleton that sends game-server requests through a PetitoHttpGameRequester and turns the
 * replies into callbacks. Initialize builds the requester and a DeltaTimer, and Update feeds the
 * timer's delta to the requester each frame. Each RunRequest_* call starts a coroutine that shows
 * the loading screen, waits while busy is set, then sends. The busy, connecting and complete
 * fields are shared by every coroutine: busy holds back new requests while one is outstanding, and
 * connecting and complete drive the retry loop of user requests.
 */
using Facebook.Unity;
using OwlLibForUnity.EventUtil;
using ShareLib.Network.Http;
using ShareLib.Network.Packet;
using ShareLib.Network.Packet.DataSerializer;
using ShareLib.Network.Packet.Headers;
using ShareLib.TimeUtil;
using TalraDor;
using Petito_Share;
using Petito_Share.ClientServerPacket.ToClient;
using Petito_Share.ClientServerPacket.ToServer;
using Petito_Share.ClientSupport;
using static Petito_Share.Petito_Enum;
using ProtoBuf.Meta;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HttpManager : MonoBehaviour
{
    static HttpManager instance;

    public static HttpManager Instance { get { return instance; } }

    public HttpManager_ErrorSupport ErrorSupport;
    public WebImageDownLoader WebDownloader;

    public PetitoHttpGameRequester GameRequester;

    private bool busy = false;
    private bool connecting = false;
    private bool complete = false;

    private Coroutine requesting;

    private System.Object actionObject;

    private DeltaTimer Timer;

    void Awake()
    {
        // The first instance becomes the persistent singleton with its own
        // HttpManager_ErrorSupport; any later copy destroys its whole GameObject.
        if (instance == null)
        {
            Debug.Log("HttpManager : New instance");
            instance = this;
            instance.ErrorSupport = gameObject.AddComponent<HttpManager_ErrorSupport>();
            DontDestroyOnLoad(gameObject);
            HttpsCertificateSupport.IsUseCustomCertificateValidationCallback = true;
        }
        else
        {
            Debug.Log("DESTROY HTTPMANAGER");
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Must run before any request or SetUserSessionInfo, because GameRequester and Timer stay null
    /// until here.
    /// </summary>
    public void Initialize(int contents_version_code)
    {
        gameObject.AddComponent<Bridge_UserData>();
        gameObject.AddComponent<Bridge_PuzzleData>();
        gameObject.AddComponent<Bridge_LibraryData>();
        gameObject.AddComponent<Bridge_Achievements>();

        
        WebDownloader = gameObject.AddComponent<WebImageDownLoader>();

        // Request용 패킷 시리얼라이저 작성
        PakcetSerializerWithNoPacketSize<FixedSizeHttpBinaryHeader> toServerPacketSerializer = new PakcetSerializerWithNoPacketSize<FixedSizeHttpBinaryHeader>(
            new FixedSizeHttpBinaryHeaderSerializer(),
            new ProtoBufSerializerWithTypeModel(new PetitoClientPacketDataSerializerRequest()),
            PetitoPacketEncripterStore.CreateToServerEncripterStore());

        // Response용 패킷 시리얼라이저 작성
        PakcetSerializerWithNoPacketSize<FixedSizeHttpBinaryHeader> toClientPacketSerializer = new PakcetSerializerWithNoPacketSize<FixedSizeHttpBinaryHeader>(
            new FixedSizeHttpBinaryHeaderSerializer(),
            new ProtoBufSerializerWithTypeModel(new PetitoClientPacketDataSerializerResponse()),
            PetitoPacketEncripterStore.CreateToClientEncripterStore());

        GameRequester = PetitoHttpGameRequesterCreator.Create(DataBox.url_Server_Game, Unhandled_ErrorCallBack,
            new ProtoBufSerializerWithTypeModel(new PetitoClientPacketDataSerializerRequest()),
            new ProtoBufSerializerWithTypeModel(new PetitoClientPacketDataSerializerResponse()),contents_version_code);
        GameRequester.DefaultReTryCount = 4;
        GameRequester.DefaultTimeout = TimeSpan.FromSeconds(10.0);

        Timer = new DeltaTimer();
    }

    void Update()
    {
        // Timer is created in the same Initialize call as GameRequester, so before Initialize this
        // frame loop does nothing.
        if (GameRequester != null)
        {
            // The requester is advanced only from here; Start_Request resets the timer before each
            // send.
            GameRequester.Update(Timer.GetDeltaTime());
        }
    }

    public void SetUserSessionInfo(long UserKey, string UserUUID)
    {
        GameRequester.SetUserAccessInfo(UserKey, UserUUID);
    }

    /// <summary>
    /// 유저 정보가 필요한 요청
    /// </summary>
    public void RunRequest_User<REQUEST_PACKET, RESPONSE_PACKET>(REQUEST_PACKET packet, Action<RESPONSE_PACKET, REQUEST_PACKET> actionResponse, Action<HttpRequesterBase.ResponseState, string> actionError = null)
        where REQUEST_PACKET : IToServerPacketUser
        where RESPONSE_PACKET : IToClientPacketBase
    {
        StartCoroutine(co_WaitRequestUser(packet, actionResponse, actionError));
    }

    /// <summary>
    /// The loading screen is shown at once, even while waiting for busy to clear. The loop then
    /// sends and yields each frame until connecting drops. A response, or an error passed to
    /// actionError, sets complete and ends the loop. Without actionError, HandleAction_Error takes
    /// the error: for RequestCanceled or UnknownError, dismissing its message clears connecting
    /// with complete still false, so the same packet is sent again. Other results only show a
    /// server error and leave the flags as they are.
    /// </summary>
    IEnumerator co_WaitRequestUser<REQUEST_PACKET, RESPONSE_PACKET>(REQUEST_PACKET packet, Action<RESPONSE_PACKET, REQUEST_PACKET> actionResponse, Action<HttpRequesterBase.ResponseState, string> actionError)
        where REQUEST_PACKET : IToServerPacketUser
        where RESPONSE_PACKET : IToClientPacketBase
    {

        LoadSceneManager.Instance.Loading_On();

        while (busy == true)
        {
            Debug.Log("WAIT");
            yield return null;
        }

        do
        {
            // The first lambda argument is the response packet, whatever its name. The lambda
            // hides the loading screen, passes both packets on, then releases busy and ends the
            // retry loop.
            Action<RESPONSE_PACKET, REQUEST_PACKET> action = (req, res) =>
            {
                LoadSceneManager.Instance.Loading_Off();

                actionResponse(req, res);
                busy = false;

                connecting = false;
                complete = true;
            };
            actionObject = action;
            Action<HttpRequesterBase.ResponseState, string> error =
                actionError == null
                ? HandleAction_Error
                : (Action<HttpRequesterBase.ResponseState, string>)((r, m) =>
                {
                    LoadSceneManager.Instance.Loading_Off();
                    busy = false;
                    connecting = false;
                    complete = true;
                    actionError(r, m);
                });

            Start_Request();
            GameRequester.RequestUser(packet, (Action<RESPONSE_PACKET, REQUEST_PACKET>)actionObject, error, true);

            // The flags are set after the send call returns; a request started meanwhile sees busy
            // and waits at the top.
            busy = true;

            connecting = true;
            complete = false;

            while (connecting == true)
            {
                Debug.Log("CONNECTING");
                yield return null;
            }
        }
        while (complete == false);
    }

    /// <summary>
    /// 일반 요청 (유저 정보 필요 없음)
    /// </summary>
    public void RunRequest_Normal<REQUEST_PACKET, RESPONSE_PACKET>(REQUEST_PACKET packet, Action<RESPONSE_PACKET, REQUEST_PACKET> actionResponse, Action<HttpRequesterBase.ResponseState, string> actionError)
        where REQUEST_PACKET : IToServerPacketBase
        where RESPONSE_PACKET : IToClientPacketBase
    {
        StartCoroutine(co_WaitRequestNormal(packet, actionResponse, actionError));
    }

    /// <summary>
    /// Waits on busy like the user variant but sends once, with no retry loop. Both paths release
    /// busy. The loading screen is hidden by the response path, or by HandleAction_Error when
    /// actionError is null; otherwise hiding it is left to actionError.
    /// </summary>
    IEnumerator co_WaitRequestNormal<REQUEST_PACKET, RESPONSE_PACKET>(REQUEST_PACKET packet, Action<RESPONSE_PACKET, REQUEST_PACKET> actionResponse, Action<HttpRequesterBase.ResponseState, string> actionError)
         where REQUEST_PACKET : IToServerPacketBase
        where RESPONSE_PACKET : IToClientPacketBase
    {
        LoadSceneManager.Instance.Loading_On();

        while (busy == true)
        {
            Debug.Log("WAIT");
            yield return null;
        }

        {
            Action<RESPONSE_PACKET, REQUEST_PACKET> action = (req, res) =>
            {
                LoadSceneManager.Instance.Loading_Off();

                actionResponse(req, res);
                busy = false;
            };

            actionObject = action;
            Action<HttpRequesterBase.ResponseState, string> error = (r, m) =>
            {
                busy = false;
                if (actionError == null) HandleAction_Error(r, m); else actionError(r, m);
            };

            Start_Request();
            GameRequester.RequestNormal(packet, (Action<RESPONSE_PACKET, REQUEST_PACKET>)actionObject, error, true);

            busy = true;
        }
    }

    /// <summary>
    /// Hides the loading screen and logs the result, where {0:D} prints the enum as its number.
    /// RequestCanceled and UnknownError show DB text 275, whose confirm callback clears connecting
    /// and complete so that co_WaitRequestUser sends again. Every other result is passed as its int
    /// value to DataBox.Message_Error_Server.
    /// </summary>
    void HandleAction_Error(HttpRequesterBase.ResponseState result, string message)
    {
        LoadSceneManager.Instance.Loading_Off();

        Debug.Log(string.Format("HandleAction_Error : result({0:D}), message({1})", result, message));

        if (result == HttpRequesterBase.ResponseState.RequestCanceled || result == HttpRequesterBase.ResponseState.UnknownError)
        {
            DataBox.Message_NoneTitle(DB.Get_DBText(275), () =>
            {
                connecting = false;
                complete = false;
            });
        }
        else
        {
            DataBox.Message_Error_Server((int)result);
        }
    }

    /// <summary>
    /// Without an exception, the text after the first colon is shown as a broken link. For
    /// "Timeout: host" the parts are "Timeout" and " host", so the popup reads "Broken link :
    /// host"; with more colons only the second segment appears. The message is logged as an error
    /// in both branches, with the exception's message added when there is one.
    /// </summary>
    void Unhandled_ErrorCallBack(string message, Exception exception)
    {
        Debug.Log("HttpManager : Unhandled error exception! More detail see the next.");
        if (exception == null)
        {
            string[] parts = message.Split(':');
            if (parts.Length > 1 && parts[1] != null)
            {
                DataBox.Message_NoneTitle(string.Format("Broken link : {0}", parts[1].Trim()));
            }
            Debug.LogError(message);
        }
        else
        {
            Debug.LogError(string.Format("{0}\n{1}", message, exception.Message));
        }
    }

    void Start_Request()
    {
        Timer.Reset();
    }

    void OnDestroy()
    {

    }
}
