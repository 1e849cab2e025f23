/*
 * Drives the lobby screen. Registration stores the static instance, starts the main BGM and
 * adjusts the iPhone reposition transforms. It then asks for daily reward, mailbox and achievement
 * updates, refreshes the new-mail, new-quest and new-character badges, and picks the day or night
 * background from local time. The remaining public methods are button handlers: each plays a click
 * sound, then opens a popup prefab from Resources or loads another scene. The puzzle and Mand
 * buttons check a condition first.
 */
using OwlLibForUnity.EventUtil;
using Petito_Share.ClientServerPacket.ShareFormat;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class LobbyManager_UI : UI_Component_Base
{
    #region [1P] Member Fields
    /// <summary>
    /// Overwritten on every Handle_Regist, so it points at the most recently registered lobby.
    /// </summary>
    public static LobbyManager_UI Instance;

    /// <summary>
    /// Both arrays go to SmallFeature_Extensions.iPhone_X_Display together during registration.
    /// </summary>
    public RectTransform[] iPhone_M_RepositionTransforms_top;
    public RectTransform[] iPhone_M_RepositionTransforms_bottom;

    public GameObject Image_iconNewMail;
    public GameObject Image_iconNewQuest;
    public GameObject Image_iconNewCharacter;

    public GameObject Image_Background_Day, Image_Background_Night;
    #endregion

    #region [1P] Implementation

    public override void Handle_Regist(EventCommunicator communicator)
    {
        Instance = this;
        SoundManager.instance.BG_Play(SoundManager.BGM.Main, true);
        SmallFeature_Extensions.iPhone_X_Display(iPhone_M_RepositionTransforms_top, iPhone_M_RepositionTransforms_bottom);
        
        // The callback only logs, so the daily reward command changes nothing on this screen by
        // itself.
        var daily_reward = new LobbyManager_CL.Daily_Reward_Enable(Return_Daily_Reward_On);
        ExecuteCommand_CL(daily_reward);

        // The mailbox check reports back through HandleAction_CheckNewMail, which sets the mail
        // badge and MailCount.
        ExecuteCommand_CL(new Bridge_UserData.GetUserMailBoxCheck(HandleAction_CheckNewMail));
        CheckNewQuest();
        NewCharacter();

        Set_BG();
    }

    public override void Handle_Dispose(EventCommunicator communicator)
    {
    }

    #endregion

    /// <summary>
    /// Issues the achievement refresh command first, then NewQuest reads
    /// QuestData.AchievementsNewList as it stands right after that call.
    /// </summary>
    void CheckNewQuest()
    {
        Bridge_Achievements.Refresh_AchievementNew refresh_new = new Bridge_Achievements.Refresh_AchievementNew();
        ExecuteCommand_CL(refresh_new);
        NewQuest();
    }

    public void NewQuest()
    {
        Debug.Log($"NewQuest {QuestData.AchievementsNewList.Count}");
        // The badge is visible only while the new-achievement list is non-empty.
        Image_iconNewQuest.SetActive(QuestData.AchievementsNewList.Count > 0);
    }

    public void NewCharacter()
    {
        // Both lists are fetched every time, even when the SD list alone already decides the
        // result.
        var New_Sd =UserInfo.Get_New_Sd().Count > 0;
        bool New_voice = false;
        List<string> new_voices = UserInfo.Get_New_Voice();
        New_voice = new_voices.Count > 0;
        // Equivalent to New_Sd || New_voice: the badge shows when either list has entries.
        Image_iconNewCharacter.SetActive(New_Sd ? true: New_voice);
    }

    /// <summary>
    /// When New is true, bumps MailCount and the stored mail index by one. For example, a stored
    /// index of 4 becomes 5. The badge always ends up matching New, so passing false only hides it.
    /// </summary>
    public void NewMail(bool New)
    {
        if (New)
        {
            UserInfo.MailCount++;

            var key = "user_new_mail_index";
            // PlayerPrefs.GetInt returns 0 when the key has never been written.
            var mail_index = PlayerPrefs.GetInt(key);
            PlayerPrefs.SetInt(key, mail_index + 1);
        }

        if (Image_iconNewMail != null)
        {
            Image_iconNewMail.SetActive(New);
        }
    }

    /// <summary>
    /// On success, compares the locally stored mail index with the server's index, and MailCount is
    /// replaced by the server count. On failure, nothing changes.
    /// </summary>
    public void HandleAction_CheckNewMail(bool IsSuccess, int index, int count)
    {
        if (IsSuccess)
        {

            var key = "user_new_mail_index";
            var old_id = PlayerPrefs.GetInt(key);

            if (Image_iconNewMail != null)
            {
                // Shown only when the stored index is behind. For example, stored 3 and server 5
                // shows it, while stored 5 and server 5 hides it.
                Image_iconNewMail.SetActive(old_id < index);
            }

            UserInfo.MailCount = count;
        }
    }

    private void Set_BG()
    {
        // Local hours 6 through 17 count as day, so 17:59 is day and 18:00 is night.
        Image_Background_Day.SetActive(DateTime.Now.Hour >= 6 && DateTime.Now.Hour < 18);
        // Reads the day image's activeSelf just set above, so exactly one of the two backgrounds
        // is active.
        Image_Background_Night.SetActive(!Image_Background_Day.activeSelf);
    }

    void Return_Daily_Reward_On()
    {
        Debug.Log("LobbyManager_UI.Return_Daily_Reward_On !!!!!");
    }

    #region [2P] Interface Impletation : UI_Component_Public
    public override void OnClick_Close()
    {
    }    

    public void OnClick_Char()
    {
        Debug.Log("OnClick_Char");
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);        
    }

    public void OnClick_Mail()
    {
        Debug.Log("OnClick_Mail");
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);

        SmallFeature_Extensions.InstantiateFromResources(Const.Prefabs.Mail);
    }

    public void OnClick_Option()
    {
        Debug.Log("OnClick_Option");
        // Here the click sound is passed as its description string, while OnClick_Char,
        // OnClick_Mail and OnClick_Quest pass the enum value itself.
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click.GetDescription());

        SmallFeature_Extensions.InstantiateFromResources(Const.Prefabs.Option);
    }

    public void OnClick_Shop()
    {
        Debug.Log("OnClick_Shop");
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click.GetDescription());
        // The shop type is set before the shop prefab is instantiated, so it is already in place
        // when the new shop starts.
        Shop_UI.Set_ShopType(Const.ShopType.Star);
        SmallFeature_Extensions.InstantiateFromResources(Const.Prefabs.Shop);
    }

    public void OnClick_Quest()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
        SmallFeature_Extensions.InstantiateFromResources(Const.Prefabs.Quest);
    }

    public void OnClick_DailyReward()
    {
        Debug.Log("OnClick_DailyReward");
        // Hides the daily reward icon through a Menues_UI command before the popup opens.
        ExecuteCommand_UI(new Menues_UI.SetActiveDailyRewardIcon(false));
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click.GetDescription());

        SmallFeature_Extensions.InstantiateFromResources(Const.Prefabs.DailyReward);
    }

    public void OnClick_Puzzle()
    {
        Debug.Log("OnClick_Puzzle");
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click.GetDescription());

        // The puzzle-level check is only logged. The heart check below is what decides whether
        // ReadyPuzzle opens.
        Debug.Log(UserInfo.IsValid_PuzzleLevel());

        if(UserInfo.Check_Heart_Enough() == false)
        {
            return;
        }

        SmallFeature_Extensions.InstantiateFromResources(Const.Prefabs.ReadyPuzzle);


    }

    public void OnClick_Library()
    {
        Debug.Log("OnClick_Library");
        // Stops any playing voice before leaving for the library scene.
        SoundManager.instance.Stop_Voice();
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click.GetDescription());

        LoadSceneManager.Instance.LoadScene(LoadSceneManager.Scene.Scene_Library);
    }

    public void OnClick_Mand()
    {
        Debug.Log("OnClick_Mand");
        // When DB.Is_iOS_Review is set and IapManager still has entries in restoring, a message is
        // shown and the lobby stays open. Otherwise the Mand scene loads.
        if(DB.Is_iOS_Review)
        {
            Debug.Log($"$$$ OnClick_Mand restoring.Count{IapManager.Instance.restoring.Count}");
            if(IapManager.Instance.restoring.Count != 0)
            {
                DataBox.Message_NoneTitle(DB.Get_DBText(276));
                return;
            }
        }

        SoundManager.instance.Stop_Voice();
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click.GetDescription());
        LoadSceneManager.Instance.LoadScene(LoadSceneManager.Scene.Scene_Mand);
    }

    public void OnClick_SalePackage() {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click.GetDescription());
        SmallFeature_Extensions.InstantiateFromResources(Const.Prefabs.SalePackage);
    }
    #endregion
}
