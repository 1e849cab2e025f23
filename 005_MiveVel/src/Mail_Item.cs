/*
 * One mail row of the mailbox list. Mail_UI calls Set with a MailBox, which fills the icon, count,
 * sender, message and expiry text and switches between the reward and no-reward layouts. Tapping
 * the row sends an acquire command that carries this mail. On success a reward notice is spawned,
 * and one frame later the mailbox page is requested again and the notice is given this mail's
 * reward.
 */
using Petito_Share.ClientServerPacket.ShareFormat;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using System.Collections;
using System.Collections.Generic;

public class Mail_Item : MonoBehaviour
{
    public Button Btn_item;
    public GameObject Obj_item;
    public Image Image_item;
    public Custom_BitmapNumber Text_itemCount;

    public Text Text_title_item;
    public Text Text_title_empty;
    public Text Text_contents_item;
    public Text Text_contents_empty;
    public Text Text_expire;
    /// <summary>
    /// The last mail passed to Set; the click handler and the delayed notice both read it.
    /// </summary>
    MailBox mail;

    void Start()
    {
        Btn_item.onClick.AddListener(OnClick_MailItem);
    }

    public void Set(MailBox _mail)
    {
        Debug.Log("Mail_Item.Set : " + _mail.Index.ToString());
        mail = _mail;

        // A RewardType of 0 means no attachment: the icon is not loaded, the button is disabled
        // and the "empty" title and text are shown instead. Mail_UI reuses rows across pages, so
        // with 0 the sprite from an earlier mail stays in place but is hidden.
        if (mail.RewardType != 0)
        {
            string iconName = DB.Get_ItemIconName(mail.RewardType, mail.ItemType);
            Image_item.sprite = Utils.SpriteAtlas.GetSprite("Icon", iconName);
        }

        Btn_item.interactable = mail.RewardType != 0;
        Obj_item.SetActive(mail.RewardType != 0);

        Text_contents_item.gameObject.SetActive(mail.RewardType != 0);
        Text_contents_empty.gameObject.SetActive(mail.RewardType == 0);

        Text_title_item.gameObject.SetActive(mail.RewardType != 0);
        Text_title_empty.gameObject.SetActive(mail.RewardType == 0);

        Image_item.SetNativeSize();

        Text_itemCount.Set_Number(mail.ItemCount);

        Text_title_item.text = mail.SenderName;
        Text_title_empty.text = mail.SenderName;

        // Turns a literal backslash-n in the stored message into a real line break, so "Hi\\nBye"
        // shows on two lines.
        Text_contents_item.text = mail.Message.Replace("\\n", "\n");
        Text_contents_empty.text = mail.Message.Replace("\\n", "\n");

        // The expiry text below is built even when this label is hidden.
        Text_expire.gameObject.SetActive(_mail.IsExpire);
        {
            string expire = "";
            // Uses the largest nonzero unit. With 2 days 5 hours, DB text 251 gets 2. With 0 days
            // 3 hours, text 252 gets 3. Anything under an hour falls to minutes through text 253,
            // which gets 0 when under a minute.
            if (_mail.ExpireTime.Days > 0)
            {
                expire = string.Format(DB.Get_DBText(251), _mail.ExpireTime.Days);
            }
            else if (_mail.ExpireTime.Hours > 0)
            {
                expire = string.Format(DB.Get_DBText(252), _mail.ExpireTime.Hours);
            }
            else
            {
                expire = string.Format(DB.Get_DBText(253), _mail.ExpireTime.Minutes);
            }

            Text_expire.text = string.Format(DB.Get_DBText(254), expire);
        }
    }

    public void OnClick_MailItem()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);

        DataBox.Excute_ExternalEventCommand_CL<Bridge_UserData.GetUserMailAcquire>(
            new Bridge_UserData.GetUserMailAcquire(HandleAction_MailAcquire, this.mail));
    }

    /// <summary>
    /// The loading overlay is turned off whether or not the claim succeeds; on failure nothing else
    /// changes.
    /// </summary>
    void HandleAction_MailAcquire(bool IsSuccess, int result)
    {
        Debug.Log("HandleAction_MailAcquire");
        if (IsSuccess)
        {
            SmallFeature_Extensions.InstantiateFromResources(Const.Prefabs.SplendidNotice);
            StartCoroutine(WaitNextFrame());
        }
        LoadSceneManager.Instance.Loading_Off();
    }

    /// <summary>
    /// The notice prefab is created in the same frame, so these commands wait one frame before they
    /// are sent. Reset_CurrentPage makes Mail_UI request its current page again.
    /// </summary>
    IEnumerator WaitNextFrame()
    {
        yield return null;
        DataBox.Excute_ExternalEventCommand_UI<Mail_UI.Reset_CurrentPage>(new Mail_UI.Reset_CurrentPage());
        DataBox.Excute_ExternalEventCommand_UI<SplendidNotice_UI.SetContents>(
            new SplendidNotice_UI.SetContents(
                new Petito_Share.ClientServerPacket.ShareFormat.RewardItem(mail.RewardType, mail.ItemType, mail.ItemCount), true));
    }
}
