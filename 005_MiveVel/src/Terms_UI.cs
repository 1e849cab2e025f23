/*
 * Shows a terms popup whose items come from an XML string delivered by a Terms_Set command.
 * Handle_Regist turns loading on, collapses the panel and registers Handle on the communicator;
 * Handle builds the list, animates the panel open and turns loading off, and Handle_Dispose
 * unregisters it. When agreement is required, checked toggles are counted in agreeCount, and Next
 * and OnClick_Close accept only once every item is checked, then pass the version to
 * Action_Confirm. When it is not required, all toggles are shown checked and locked and closing
 * skips the callback. OnClose fades out and destroys the object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Xml;
using DG.Tweening;

using static Const;
using OwlLibForUnity;
using OwlLibForUnity.EventUtil;

using Petito_Share.ClientServerPacket;
using Petito_Share.ClientServerPacket.ShareFormat;
using Petito_Share.ClientServerPacket.ToClient;
using Petito_Share.ClientServerPacket.ToServer;

public class Terms_UI : UI_Component_Base
{
    [Header("전체")]
    public Image              Block_Black;
    public RectTransform      Panel_root;
    public Transform          ListParent;
    public GameObject         Btn_AgreeAll;
    public Button             Btn_Next;

    [Header("약관내용")]
    public GameObject         Panel_Contents;
    public Text               Text_Contents;

    public Action<string>     Action_Confirm = null;
    public Button             Close_Button_otherAction;
    private string            value_version;
    /// <summary>
    /// Copied from the latest Terms_Set; it decides whether closing needs every item checked and
    /// calls Action_Confirm.
    /// </summary>
    private bool              IsNeedAgree;

    private XmlNode select_node;
    /// <summary>
    /// The number of checked toggles, kept by Toggle and compared with the XML item count.
    /// </summary>
    private int agreeCount;

    public class Terms_Set : EventCommandObject<Terms_Set>
    {
        public bool IsNeedAgree;
        public string version;
        public string privacy_contents;
        public Action<string> action;

        public Terms_Set(bool _IsNeedAgree, string _version, string _contents, Action<string> _action)
        {
            IsNeedAgree = _IsNeedAgree;
            version = _version;
            privacy_contents = _contents;
            action = _action;
        }
    }

    public override void Handle_Regist(EventCommunicator communicator)
    {
        var canvas = GetComponent<Canvas>();
        if (canvas != null)
        {
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
            canvas.worldCamera = Camera.main;
            canvas.sortingLayerName = "UI_2";
        }

        LoadSceneManager.Instance.Loading_On();

        Block_Black.color = new Color(0f, 0f, 0f, 0f);
        // The panel starts collapsed horizontally and the block transparent; Handle animates both
        // open.
        Panel_root.localScale = new Vector2(0f, 1f);
        Close_Button_otherAction.onClick.AddListener(() => { OnClick_Close(); });
        communicator.Regist<Terms_Set>(Handle);
    }

    public override void Handle_Dispose(EventCommunicator communicator)
    {
        communicator.UnRegist<Terms_Set>(Handle);
    }

    void Handle(Terms_Set command)
    {
        XmlDocument doc = new XmlDocument();
        // With no resolver, LoadXml does not fetch external DTDs or entities referenced by the
        // terms string.
        doc.XmlResolver = null;
        doc.LoadXml(command.privacy_contents);
        select_node = doc.SelectSingleNode("//root");

        // Each child of root is one item, with the title as its first child and the body shown by
        // OnClick_List as its second. ListParent must already hold at least as many rows as there
        // are items, because rows are looked up by index and none are created.
        for (int i = 0; i < select_node.ChildNodes.Count; i++)
        {
            XmlNode node = select_node.ChildNodes.Item(i);

            Transform target_list = ListParent.GetChild(i);
            target_list.gameObject.SetActive(true);

            XmlNode title = node.ChildNodes.Item(0);
            target_list.GetChild(0).GetChild(0).GetComponent<Text>().text = title.InnerText;
            // Child 1 of each row is the agreement toggle, shown only when agreement is needed.
            target_list.GetChild(1).gameObject.SetActive(command.IsNeedAgree);
        }

        for (int i = select_node.ChildNodes.Count; i < ListParent.childCount; i++)
        {
            Transform target_list = ListParent.GetChild(i);
            target_list.gameObject.SetActive(false);
        }

        Btn_AgreeAll.SetActive(command.IsNeedAgree);
        Btn_Next.interactable = !command.IsNeedAgree;
        IsNeedAgree = command.IsNeedAgree;
        Action_Confirm = command.action;
        value_version = command.version;

        if (!IsNeedAgree)
        {
            AgreeAll();
        }

        Panel_root.DOScaleX(1f, Default_Animation_Time);
        Block_Black.DOBlendableColor(new Color(0, 0, 0, 0.5f), Default_Animation_Time);

        LoadSceneManager.Instance.Loading_Off();
    }

    public void OnClick_AgreeAll()
    {
        for (int i = 0; i < select_node.ChildNodes.Count; i++)
        {
            Transform target_list = ListParent.GetChild(i);
            // A Unity toggle raises onValueChanged only when its value actually changes, so items
            // that are already checked are not counted twice.
            target_list.GetChild(1).GetComponent<Toggle>().isOn = true;
        }
    }

    public void AgreeAll()
    {
        for (int i = 0; i < select_node.ChildNodes.Count; i++)
        {
            Transform target_list = ListParent.GetChild(i);
            target_list.GetChild(1).gameObject.SetActive(true);
            target_list.GetChild(1).GetComponent<Toggle>().isOn = true;
            target_list.GetChild(1).GetComponent<Toggle>().interactable = false;
        }
    }

    public override void OnClick_Close()
    {
        if (!IsNeedAgree)
        {
            OnClose();
            return;
        }

        // agreeCount reaching the item count means every toggle is on.
        if(agreeCount >= select_node.ChildNodes.Count)
        {
            Action_Confirm(value_version);
            OnClose();
            return;
        }
        else
        {
            DataBox.Message_NoneTitle(DB.Get_DBText(142));
        }
    }

    public void OnClick_List(GameObject obj)
    {
        // Row objects must carry the index after the first underscore: a row named List_2 opens
        // item 2.
        int listId = int.Parse(obj.name.Split('_')[1]);

        Panel_Contents.SetActive(true);

        XmlNode node = select_node.ChildNodes.Item(listId);
        XmlNode contents = node.ChildNodes.Item(1);
        Text_Contents.text = contents.InnerText;
        Text_Contents.Reset_Height();
    }

    public void OnClick_CloseContent()
    {
        Panel_Contents.SetActive(false);
    }

    // 오브젝트의 toggle value changed에 넣어줌
    public void Toggle(bool on)
    {
        if (on)
            agreeCount++;
        else
            agreeCount--;

        Debug.Log(select_node.ChildNodes.Count);
        Debug.Log(agreeCount);

        Btn_Next.interactable = agreeCount >= select_node.ChildNodes.Count;
    }

    public void OnClose()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click.GetDescription());

        Block_Black.DOBlendableColor(new Color(0, 0, 0, 0f), Default_Animation_Time);
        // The object is destroyed only when the collapse tween completes, so the closing animation
        // stays visible.
        Panel_root.DOScaleX(0f, Default_Animation_Time).OnComplete(() =>
        {
            OnDestroyMe();
        });
    }
}
