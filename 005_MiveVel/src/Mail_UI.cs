/*
 * Mailbox popup with page toggles. Registration sets up the canvas, subscribes to
 * Reset_CurrentPage, builds one toggle per page and shows the window. Selecting a toggle stores
 * its page number and requests that page, and the server callback fills a pool of Mail_Item rows
 * cloned from Item_origin. Mail_Item raises Reset_CurrentPage after a claim, which fetches the
 * same page again. The highest mail index seen is kept in PlayerPrefs and clears the lobby's
 * new-mail mark.
 */
using Petito_Share.ClientServerPacket.ShareFormat;
using System.Collections.Generic;
using System.Linq;
using System;

using UnityEngine;
using UnityEngine.UI;

using OwlLibForUnity.EventUtil;

public class Mail_UI : UI_Component_PopUp
{
    /// <summary>
    /// One-based page number sent to the server; it stays 0 until a toggle is selected.
    /// </summary>
    int CurrentPageNo;
    public int PagesMaxCount;

    public Transform Item_parent;
    public Transform Item_origin;

    public GameObject Panel_NoMails;
    public ToggleGroup Panel_navigation;
    public Transform Item_navigation;

    public class Reset_CurrentPage : EventCommandObject<Reset_CurrentPage> { }
    public override void Handle_Regist(EventCommunicator communicator)
    {
        Canvas canvas = GetComponent<Canvas>();
        if(canvas != null)
        {
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
            canvas.worldCamera = Camera.main;
            canvas.sortingLayerName = "UI_2";
        }

        communicator.Regist<Reset_CurrentPage>(Handle);
        Initailize_Navigation();
        Show_Window();
    }


    public override void Handle_Dispose(EventCommunicator communicator)
    {
        communicator.UnRegist<Reset_CurrentPage>(Handle);
    }

    public void Initailize_Navigation()
    {
        string count = DB.Get_DBSetting(Const.GameSetting_Key.Mail_max_pages_count.GetDescription());
        // Falls back to 5 pages when the setting is missing or is not a number.
        if (!int.TryParse(count, out PagesMaxCount))
        {
            PagesMaxCount = 5;
        }

        Item_navigation.GetComponent<Toggle>().onValueChanged.AddListener(OnClick_NavigationItem);

        // The template toggle counts as the first page, so only PagesMaxCount-1 clones are made:
        // with 5 pages, 4 clones, 5 toggles in all.
        for(int i=0; i < PagesMaxCount-1; ++i)
        {
            Toggle temp = Item_navigation.Instantiate_To<Toggle>(Panel_navigation.transform);
            temp.onValueChanged.AddListener(OnClick_NavigationItem);
        }

        // With switch-off disallowed, one page is always selected. Turning the template on fires
        // OnClick_NavigationItem and loads page 1.
        Panel_navigation.allowSwitchOff = false;
        Item_navigation.GetComponent<Toggle>().isOn = true;
    }

    public void OnClick_NavigationItem(bool IsSelect)
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
        // A page switch fires once for the toggle turning off and once for the one turning on.
        // Both play the sound, but only the one turning on loads a page.
        if (!IsSelect)
            return;

        // The page number is the toggle's position under the panel plus one, so the third toggle
        // (index 2) requests page 3.
        CurrentPageNo = Panel_navigation.ActiveToggles().FirstOrDefault().transform.GetSiblingIndex() + 1;
        LoadSceneManager.Instance.Loading_On();
        Reset_MailPage();
    }

    void Handle(Reset_CurrentPage command)
    {
        Reset_MailPage();
    }

    public void Reset_MailPage()
    {
        LoadSceneManager.Instance.Loading_Spinner_On();
        DataBox.Excute_ExternalEventCommand_CL<Bridge_UserData.GetUserMailBox>(new Bridge_UserData.GetUserMailBox(HandleAction_MailBox, CurrentPageNo));
    }

    private void HandleAction_MailBox(bool IsSuccess, int result, List<MailBox> mails)
    {
        LoadSceneManager.Instance.Loading_Spinner_Off();
        LoadSceneManager.Instance.Loading_Off();

        // A failed fetch closes the popup instead of showing an empty list.
        if (!IsSuccess)
        {
            OnClick_Close();
            return;
        }

        if (mails.Count <= 0)
        {
            Show_noMails(true);
            return;
        }

        Show_noMails(false);
        Debug.Log("mails.Count " + mails.Count);
        // Moving the template to the front makes it the row for the first mail, which is why it is
        // activated and filled like the clones.
        Item_origin.SetAsFirstSibling();

        // Rows are only ever added, never removed. A page of 10 mails followed by a page of 3
        // keeps 10 rows and hides the last 7.
        for (; Item_parent.childCount < mails.Count;)
        {
            Item_origin.Instantiate_To<Mail_Item>(Item_parent);
            Item_origin.gameObject.SetActive(true);
        }

        for (int i = 0; i < Item_parent.childCount; ++i)
        {
            Mail_Item mailItem = Item_parent.GetChild(i).GetComponent<Mail_Item>();
            mailItem.gameObject.SetActive(i < mails.Count);
            Debug.Log(mailItem.gameObject.name + " / " + mailItem.gameObject.activeSelf);
            if (i < mails.Count)
            {
                mailItem.Set(mails[i]);

                // 최종으로 받은 사서함 인덱스 저장
                string pref_mailIndex = "user_new_mail_index";
                int saved_mailIndex = PlayerPrefs.GetInt(pref_mailIndex);
                // GetInt returns 0 when the key is absent, so on a first run any non-negative
                // index is saved. An equal index also clears the lobby mark.
                if (mails[i].Index >= saved_mailIndex)
                {
                    PlayerPrefs.SetInt(pref_mailIndex, (int)mails[i].Index);
                    LobbyManager_UI.Instance.NewMail(false);
                }
            }
        }
    }

    void Show_noMails(bool noMail)
    {
        Panel_NoMails.SetActive(noMail);
        Item_parent.gameObject.SetActive(!noMail);
    }
}
