/*
 * Connects the game to the Tapjoy offerwall. Initialize subscribes the connection and placement
 * handlers once and keeps the object across scene loads; a successful connect sets the user id,
 * then creates and requests the placement named in game settings. ShowOfferwall shows content only
 * when it is ready, after checking the Android phone-state permission. When that permission is
 * denied, it runs a request, a can-ask-again check and messages, with a loading spinner shown
 * while it waits.
 */
using TapjoyUnity;
using UnityEngine;

public class TapJoyHandler : MonoBehaviour
{
    TJPlacement placement;
    bool initialized = false;

    /// <summary>
    /// The flag stops repeated calls from subscribing the static events twice, which would run
    /// every handler twice per event.
    /// </summary>
    public void Initialize()
    {
        if (initialized)
            return;

        Tapjoy.OnConnectSuccess += HandleConnectSuccess;
        Tapjoy.OnConnectFailure += HandleConnectFailure;
        TJPlacement.OnRequestSuccess += HandlePlacementRequestSuccess;
        TJPlacement.OnRequestFailure += HandlePlacementRequestFailure;
        TJPlacement.OnContentReady += HandlePlacementContentReady;
        TJPlacement.OnContentShow += HandlePlacementContentShow;
        TJPlacement.OnContentDismiss += HandlePlacementContentDismiss;

        Debug.Log("======= Initialized tapJoyHandler =======");
        DontDestroyOnLoad(gameObject);

        initialized = true;
    }

    // ================================================
    // TapJoy Connection Handlers
    // ================================================
    public void HandleConnectSuccess()
    {
        Debug.Log("HandleConnectSuccess");
        Debug.Log("Tapjoy.SetUserID " + UserInfo.User_KEY);
        Tapjoy.SetUserID(UserInfo.User_KEY.ToString());

        // The placement name comes from the DB setting keyed by the tapjoy_offerwall entry's
        // description.
        var p = DB.Get_DBSetting(Const.GameSetting_Key.tapjoy_offerwall.GetDescription());
        // This stored placement is the one that ShowOfferwall and the permission callbacks show.
        placement = TJPlacement.CreatePlacement(p);

        placement.RequestContent();
    }

    public void HandleConnectFailure()
    {
        Debug.Log("HandleConnectFailure");
    }

    // ================================================
    // TapJoy Placement Handlers
    // ================================================
    public void HandlePlacementRequestSuccess( TJPlacement placement )
    {
        Debug.Log("HandlePlacementRequestSuccess : " + placement.GetName());
    }

    public void HandlePlacementRequestFailure( TJPlacement placement, string error )
    {
        Debug.Log("HandlePlacementRequestFailure : " + placement.GetName() + " / " + error);
    }

    public void HandlePlacementContentReady( TJPlacement placement )
    {
        Debug.Log("HandlePlacementContentReady : " + placement.GetName());
    }

    public void HandlePlacementContentShow( TJPlacement placement )
    {
        Debug.Log("HandlePlacementContentShow : " + placement.GetName());
    }

    public void HandlePlacementContentDismiss( TJPlacement placement )
    {
        // The parameter shadows the field, so the re-request goes to the placement that was
        // dismissed.
        Debug.Log("HandlePlacementContentDismiss : " + placement.GetName());

        // re-request content for the dismissed placement
        if (!placement.IsContentReady())
            placement.RequestContent();
    }

    public void ShowOfferwall()
	{
        Debug.Log("placement : " + placement);
        // Without a placement or ready content the call does nothing, and no message reaches the
        // user.
        if (placement != null && placement.IsContentReady())
        {
            AndroidNative_Manager.Instance.Check_Permission("android.permission.READ_PHONE_STATE", (bool ask, AndroidNative_Manager.PERMISSION_RESULT type) =>
            {
                if (type == AndroidNative_Manager.PERMISSION_RESULT.Success)
                {
                    LoadSceneManager.Instance.Loading_Spinner_Off();
                    placement.ShowContent();
                }
                else
                {
                    // If the permission is missing, a message is shown first. Only after it closes
                    // is the spinner turned on and the system request made, answered in
                    // RequestResult.
                    DataBox.Message_NoneTitle(DB.Get_DBText(283), () =>
                    {
                        LoadSceneManager.Instance.Loading_Spinner_On();
                        AndroidNative_Manager.Instance.Request_Permission("android.permission.READ_PHONE_STATE", RequestResult);
                    });
                }
            });            
        }
    }
		
    void RequestResult(AndroidNative_Manager.PERMISSION_RESULT result)
    {
        Debug.Log("TapJoyHandler RequestResult " + result);
        switch (result)
        {
            case AndroidNative_Manager.PERMISSION_RESULT.Success:
                LoadSceneManager.Instance.Loading_Spinner_Off();
                placement.ShowContent();
                break;
            case AndroidNative_Manager.PERMISSION_RESULT.Denied:
                // After a denial the manager is asked whether the prompt may be shown again, and
                // RequestAgain handles the answer.
                AndroidNative_Manager.Instance.Request_CanAskAgain(RequestAgain);
                break;
            case AndroidNative_Manager.PERMISSION_RESULT.DontAskAgain:
                LoadSceneManager.Instance.Loading_Spinner_Off();
                DataBox.Message_NoneTitle(DB.Get_DBText(285));
                break;
        }
    }

    void RequestAgain(AndroidNative_Manager.PERMISSION_RESULT result)
    {
        Debug.Log("TapJoyHandler RequestAgain " + result);
        // The spinner is turned off for every result, but only Denied and DontAskAgain produce a
        // message; any other result ends silently.
        LoadSceneManager.Instance.Loading_Spinner_Off();
        switch (result)
        {
            case AndroidNative_Manager.PERMISSION_RESULT.Denied:
                DataBox.Message_NoneTitle(DB.Get_DBText(284));
                break;
            case AndroidNative_Manager.PERMISSION_RESULT.DontAskAgain:
                DataBox.Message_NoneTitle(DB.Get_DBText(285));
                break;
        }
    }
}
