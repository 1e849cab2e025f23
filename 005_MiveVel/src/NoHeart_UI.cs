/*
 * Popup offered when the player lacks hearts. It can open the heart shop, or play a rewarded Unity
 * Ads video for one heart. Each frame, Update compares now with Reward_Heart_Available_Timer; it
 * shows a countdown and keeps the ad button disabled until that time passes. A finished video
 * sends an UserUnityRewardItemUpdateRequest. A successful reply stores the new ad limits and
 * next-available time, adds a heart, shows a toast and closes the popup.
 */
using DG.Tweening;
using OwlLibForUnity.EventUtil;
using Petito_Share.ClientServerPacket.ShareFormat;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class NoHeart_UI : UI_Component_PopUp
{
    public Button Btn_Ad;
    public GameObject Obj_Time;
    public Text Time;

    /// <summary>
    /// Set on the first tap and not cleared anywhere in this class, so one popup instance starts at
    /// most one ad.
    /// </summary>
    private bool adClicked = false;
    /// <summary>
    /// Stops a second server request if the ad result callback reports Finished again.
    /// </summary>
    private bool rewardRequested = false;

    private const string rewarded_video_id = "rewardedVideo";

    public override void Handle_Regist(EventCommunicator communicator)
    {
        Debug.Log($"Reward_Heart_Available_Timer : {TimeItemInfo.Reward_Heart_Available_Timer}");
        Canvas canvas = GetComponent<Canvas>();
        if (canvas != null)
        {
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
            canvas.worldCamera = Camera.main;
            canvas.sortingLayerName = "UI_2";
        }

        Show_Window();
    }

    public override void Handle_Dispose(EventCommunicator communicator)
    {
    }

    private void Update()
    {
        // Negative once the timer has passed. For 90 seconds left it shows Minutes 1 and Seconds
        // 30, and only those two components are formatted.
        var time = System.TimeSpan.FromSeconds((TimeItemInfo.Reward_Heart_Available_Timer - System.DateTime.Now).TotalSeconds);
        Obj_Time.SetActive(time.TotalSeconds > 0);
        Btn_Ad.interactable = time.TotalSeconds <= 0;
        Time.text = string.Format(DB.Get_DBText(90), time.Minutes, time.Seconds);
    }

    public void OnClick_Shop()
    {
        // The heart tab is set on Shop_UI before the shop prefab is created.
        Shop_UI.Current_Shop = Const.ShopType.Heart;
        SmallFeature_Extensions.InstantiateFromResources(Const.Prefabs.Shop);
    }
    
    public void OnClick_Reward()
    {
        Debug.Log($"NoHeart_UI adClicked : {rewardRequested}");
        if(adClicked)
        {
            return;
        }

        adClicked = true;

        var showOptions = new ShowOptions();
        // Unity Ads reports the outcome through GetReward.
        showOptions.resultCallback = GetReward;
        Advertisement.Show(rewarded_video_id, showOptions);
    }

    public void GetReward(ShowResult result)
    {
        Debug.Log($"NoHeart_UI rewardRequested : {rewardRequested}");
        // Only a Finished result earns the heart. Any other result shows DB text 180 and closes
        // the popup when the message is dismissed.
        if (result == ShowResult.Finished)
        {
            if(rewardRequested)
            {
                return;
            }

            rewardRequested = true;
            //UserUnityRewardItemUpdateRequest
            var request = new Petito_Share.ClientServerPacket.ToServer.UserUnityRewardItemUpdateRequest() ;
            var unityreward = new UnityReward();
            request.ItemType = 0;
            // Asks the server for exactly one heart.
            unityreward.UnityRewardType = Petito_Share.Petito_Enum.UnityRewardTypes.HEART;
            unityreward.Count = 1;
            request.UnityReward = unityreward;

            HttpManager.Instance.RunRequest_User<Petito_Share.ClientServerPacket.ToServer.UserUnityRewardItemUpdateRequest, Petito_Share.ClientServerPacket.ToClient.UserUnityRewardItemUpdateResponse>(
                request, (res, req) =>
                {
                    // 0 is success, 100 sends the player to the update scene with message 43, 101
                    // reports a missing account, and any other code shows a generic server error.
                    switch (res.ResultNumber)
                    {
                        case 0:
                            UserInfo.UnityAD = res.UnityRewardLimitList;
                            // The next ad becomes available at now plus the server's
                            // HeartAcquireTime, which Update then counts down.
                            TimeItemInfo.Reward_Heart_Available_Timer = System.DateTime.Now.Add(res.HeartAcquireTime);
                            Debug.Log($"Reward_Heart_Available_Timer res.HeartAcquireTime : {res.HeartAcquireTime}");
                            UserInfo.Consumer_Heart++;
                            DataBox.Message_Toast(string.Format(DB.Get_DBText(237), DB.Get_DBText(149)));
                            OnClick_Close();
                            break;
                        case 100:
                            DataBox.Message_Error_Goto_UpdateScene(43);
                            break;
                        case 101:
                            DataBox.Message_Error_Server_NotFoundAccount();
                            break;

                        default:
                            DataBox.Message_Error_Server(res.ResultNumber);
                            break;
                    }
                },
                null);
        }
        else
        {
            DataBox.Message_NoneTitle(DB.Get_DBText(180), ()=> OnClick_Close());
        }
    }
}
