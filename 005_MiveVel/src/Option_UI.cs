/*
 * Options popup. Registration sets up the canvas, hides the coupon entry unless the coupon_enable
 * setting is "y", shows the leaderboard and achievement entries only for linked platform accounts,
 * and then shows the window. Each entry calls OnClick_OptionItem with its own GameObject, and the
 * entry's name, with "Item_" removed, picks the action. The actions open another prefab from
 * Resources, open a URL read from settings, show game-service screens or return to the title.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

using Facebook.Unity;
using OwlLibForUnity.EventUtil;

public class Option_UI : UI_Component_PopUp
{
    public override void Handle_Regist(EventCommunicator communicator)
    {
        Canvas canvas = GetComponent<Canvas>();
        if(canvas != null)
        {
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
            canvas.worldCamera = Camera.main;
            canvas.sortingLayerName = "UI_2";
        }

        string enable = DB.Get_DBSetting(Const.GameSetting_Key.coupon_enable.GetDescription());
        // The comparison is exact and case-sensitive, so "Y" also hides the coupon entry.
        Panel_root.Find("Panel_Contents/Item_coupon").gameObject.SetActive(enable.Equals("y"));
        Control_Platform_Buttons();
        Show_Window();
    }

    public override void Handle_Dispose(EventCommunicator communicator)
    {
    }

    public void Control_Platform_Buttons()
    {
        // Only the Google Play and Apple Game Center link types count; any other link type hides
        // the two game-service entries.
        bool IsPlatformUser = false;
        // 플랫폼 체크
        IsPlatformUser = UserInfo.User_BenderType == (int)Petito_Share.Petito_Enum.AcccountLinkBenderType.GOOGLE_PLAY ||    // Google
                         UserInfo.User_BenderType == (int)Petito_Share.Petito_Enum.AcccountLinkBenderType.APPLE_GAME_CENTER;      // Apple

        Panel_root.Find("Panel_Contents/Item_leaderboard").gameObject.SetActive(IsPlatformUser);
        Panel_root.Find("Panel_Contents/Item_archivements").gameObject.SetActive(IsPlatformUser);

        // The restoring entry is hidden for every user.
        Panel_root.Find("Panel_Contents/Item_restoring").gameObject.SetActive(false);
    }

    public void OnClick_OptionItem(GameObject selectd)
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);

        // Entry names must match a case once "Item_" is stripped, so Item_help becomes help. A
        // name with no matching case only plays the click sound.
        switch (selectd.name.Replace("Item_", string.Empty))
        {
            case "notice":
                // When this DB flag is off, the entry shows a message with DB text 138 and a
                // callback that does nothing.
                if(DB.ShowNaverPlug)
                    GLink.sharedInstance().executeHome();
                else
                    DataBox.Message_NoneTitle(DB.Get_DBText(138), () => { });
                break;
            case "help":
                SmallFeature_Extensions.InstantiateFromResources(Const.Prefabs.Help);
                break;
            case "setting":
                Debug.Log("OnClick_OptionItem : setting click !");
                SmallFeature_Extensions.InstantiateFromResources(Const.Prefabs.Setting);
                break;
            case "staff":
                SmallFeature_Extensions.InstantiateFromResources(Const.Prefabs.StaffRoll);
                break;
            case "offerwall":
                Debug.Log("OnClick_OptionItem : offerwall click !");
                GameObject.Find("TapjoyUnity").GetComponent<TapJoyHandler>().ShowOfferwall();
                break;
            case "coupon":
                // The coupon URL is read directly from the "url_coupon" setting.
                Application.OpenURL(DB.Get_DBSetting("url_coupon"));
                break;
            case "account":
                Debug.Log("OnClick_OptionItem : account click !");
                SmallFeature_Extensions.InstantiateFromResources(Const.Prefabs.Login);
                break;
            case "leaderboard":
                Debug.Log("OnClick_OptionItem : leaderboard click !");
                Firebase_Manager.Instance.GameServices_Show_LeaderBoardUI();
                break;
            case "archivements":
                Debug.Log("OnClick_OptionItem : archivements click !");
                Firebase_Manager.Instance.GameServices_Show_AchievementsUI();
                break;
            case "gototitle":
                LoadSceneManager.Instance.LoadScene_Immediately_toTitle();
                break;
            case "moregame":
                // Only Android and iOS have a store setting here; any other device code does
                // nothing.
                switch (DataBox.Get_DeviceCode())
                {
                    // Android
                    case Petito_Share.Petito_Enum.DeviceTypes.ANDROID:
                        {
                            Application.OpenURL(DB.Get_DBSetting("moregame_aos"));
                        }
                        break;
                    // iOS
                    case Petito_Share.Petito_Enum.DeviceTypes.IOS:
                        {
                            Application.OpenURL(DB.Get_DBSetting("moregame_ios"));
                        }
                        break;
                }


                break;
            case "cs":
                // The contact-page setting is a format string that takes, in order, User_SVKey,
                // the nickname, the app version and the OS. Each is URL-escaped and nulls become
                // empty, so a nickname "A B" goes in as "A%20B".
                string url = String.Format(DB.Get_DBSetting(Const.GameSetting_Key.Contact_page_new.GetDescription()), Uri.EscapeDataString(UserInfo.User_SVKey ?? string.Empty), Uri.EscapeDataString(UserInfo.User_Nickname ?? string.Empty), Uri.EscapeDataString(Application.version ?? string.Empty), Uri.EscapeDataString(SystemInfo.operatingSystem ?? string.Empty));
                Application.OpenURL(url);
                break;
            case "prologue":
                SmallFeature_Extensions.InstantiateFromResources(Const.Prefabs.Opening);
                break;

            case "twitter":
                // The address comes from the Twitter setting key, so changing it needs no code
                // change.
                string addr = DB.Get_DBSetting(Const.GameSetting_Key.Twitter.GetDescription());
                Application.OpenURL(addr);
                break;
        }
    }
}
