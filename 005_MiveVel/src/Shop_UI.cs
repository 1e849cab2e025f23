/*
 * Drives the shop popup. The static Current_Shop selects which of four item containers is shown.
 * Reset_Shop updates the tab highlight, owl message and scroll height, then requests the list with
 * a Get_ShopData command whose callback, Initialize, fills reusable Shop_Item cells. Purchases
 * arrive as Buy_Item commands raised by the cells: heart and item entries open a confirmation
 * dialog first, while star and package entries are sent as Shop_CL.Buy_Item at once, and
 * Result_Buy_Item handles the outcome of both paths.
 */
using Facebook.Unity;
using System;
using System.Collections.Generic;
using DG.Tweening;
using Petito_Share.ClientServerPacket;
using static Shop_CL;
using UnityEngine;
using UnityEngine.UI;


public class Shop_UI : UI_Component_PopUp
{    
    /// <summary>
    /// Static, so callers can choose the tab before the popup exists. Tab buttons, the Shop_View
    /// handler and Set_ShopType all write it.
    /// </summary>
    public static Const.ShopType Current_Shop;
    /// <summary>
    /// Vertical normalizedPosition applied after each list load. 1 is the top of the ScrollRect,
    /// and closing the popup restores it to 1.
    /// </summary>
    static float itemIndexToScroll = 1;

    public ScrollRect Scrollrect;
    public Transform Parent_star;
    public Transform Parent_heart;
    public Transform Parent_item;
    public Transform Parent_package;
    public List<Shop_Item> Shop_Items;
    public Transform Parent_Shoptype;

    public Image Message_Buy_Back;
    public RectTransform Message_Buy_root;
    public Image Message_Icon;
    public Custom_BitmapNumber Message_Count; //구매 수량
    public Custom_BitmapNumber Message_Inventory_Count; //보유 수량
    public Image Message_Inventory_Icon;
    public Text Message_Price;
    public Text Message_inner_text;
    public Button Message_Button_Yes;
    public Button Message_Button_No;

    public GameObject Owl_Message;

    #region Event_Shop

    public class Shop_View : OwlLibForUnity.EventUtil.EventCommandObject<Shop_View>
    {
        public Const.ShopType select_kind;
        public Shop_View(Const.ShopType _select_kind)
        {
            this.select_kind = _select_kind;
        }
    }

    public void Handle(Shop_View command)
    {
        Current_Shop = command.select_kind;
        Reset_Shop();
    }

    public static void Set_ShopType(Const.ShopType type)
    {
        Shop_UI.Current_Shop = type;
    }
    public static void Set_ShopScroll(UserInfo.Item_Kind item)
    {
        // The value from the DB is used directly as the normalized scroll position.
        itemIndexToScroll = DB.Get_ItemShopIndex((int)item);
    }
    public static void Clear_ShopScroll()
    {
        itemIndexToScroll = 1;
    }
	
    public void Reset_Shop()
    {
        Debug.Log("Reset_Shop " + Current_Shop);

        // Every tab child needs an Image. All tabs are made transparent, then the one whose name
        // equals Current_Shop's enum name is made opaque, so tab names must match ShopType names;
        // OnClick_ShopType relies on the same rule.
        foreach (Transform child in Parent_Shoptype)
        {
            child.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
        }
        Parent_Shoptype.Find(Current_Shop.ToString()).GetComponent<Image>().color = Color.white;
        Owl_Message.SetActive(Current_Shop == Const.ShopType.Star || Current_Shop == Const.ShopType.Package);
        // Star gets one text id and every other type gets the other, though only the Star and
        // Package shops show the message.
        Owl_Message.transform.Find("talkbox").Find("text").GetComponent<Text>().text = DB.Get_DBText(Current_Shop == Const.ShopType.Star ? 263: 260);
        RectTransform rc = Scrollrect.GetComponent<RectTransform>();
        // The Star and Package shops, which show the owl message, get a 720-high scroll area; the
        // others get 800.
        if(Current_Shop == Const.ShopType.Star || Current_Shop == Const.ShopType.Package)
        {
            rc.sizeDelta = new Vector2(rc.sizeDelta.x, 720);
        }
        else
        {
            rc.sizeDelta = new Vector2(rc.sizeDelta.x, 800);
        }

        // The list is filled later through Initialize, not here.
        Get_ShopData OEA = new Get_ShopData(Current_Shop, Initialize);
        this.ExecuteCommand_CL(OEA);
    }
    #endregion

    #region Handle & 이벤트 등록 관련, 셋팅
    public override void Handle_Regist(OwlLibForUnity.EventUtil.EventCommunicator communicator)
    {
        Debug.Log("AWAKE");

        communicator.Regist<Buy_Item>(Handle);

        Shop_Items = new List<Shop_Item>();
        // The container map is built here, so Reset_Shop and Initialize depend on registration
        // having run first; the Reset_Shop call below respects that order.
        Items_origin = new Dictionary<Const.ShopType, Transform>();
        Items_origin.Add(Const.ShopType.Heart, Parent_heart);
        Items_origin.Add(Const.ShopType.Item, Parent_item);
        Items_origin.Add(Const.ShopType.Package, Parent_package);
        Items_origin.Add(Const.ShopType.Star, Parent_star);

        Message_Button_Yes.onClick.AddListener(Message_AskBuy_OnClickYes);
        Message_Button_No.onClick.AddListener(Message_AskBuy_OnClickNo);
        Message_Buy_Back.gameObject.SetActive(false);

        this.GetComponent<Canvas>().worldCamera = Camera.main;

        Reset_Shop();
    }
    public override void Handle_Dispose(OwlLibForUnity.EventUtil.EventCommunicator communicator)
    {
        communicator.UnRegist<Buy_Item>(Handle);
    }
    #endregion

    #region Click_Event
    public override void OnClick_Close()
    {
        base.OnClick_Close();
        Clear_ShopScroll();
        // In the puzzle scene, closing also refreshes the user-state UI and returns the board to
        // IDLE.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals(LoadSceneManager.Scene.Scene_Puzzle.GetDescription()))
        {
            var up = GameObject.Find("Canvas_PuzzleUI");
            up.GetComponentInChildren<UserState_UI>().UserStateUp();
            BoardData.State = BoardState.IDLE;
        }
    }

    /// <summary>
    /// ShopType버튼 클릭
    /// </summary>
    /// <param name="_select">버튼 오브젝트</param>
    public void OnClick_ShopType(GameObject _select)
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
        // Enum.Parse throws if the button's name is not a ShopType name.
        Current_Shop = (Const.ShopType)Enum.Parse(typeof(Const.ShopType), _select.name);
        Reset_Shop();
    }
    #endregion

    #region Scroll View_Select

    private Dictionary<Const.ShopType, Transform> Items_origin;

    /// <summary>
    /// result is not read; list_data alone decides what the cells show.
    /// </summary>
    public void Initialize(bool result, List<Shop_CL.Shop_data> list_data)
    {
        Scrollrect.content = Items_origin[Current_Shop].GetComponent<RectTransform>();

        foreach (KeyValuePair<Const.ShopType, Transform> kv in Items_origin)
        {
            kv.Value.gameObject.SetActive(kv.Key == Current_Shop);
        }

        int cursor = 0;
        // Inactive cells are included, so cells hidden after an earlier, longer list are reused.
        // With 3 cells and 5 entries, cells 0 to 2 are filled and 2 more are cloned; with 5 cells
        // and 3 entries, cells 0 to 2 are filled and cells 3 and 4 are hidden.
        foreach (Shop_Item Item in Items_origin[Current_Shop].GetComponentsInChildren<Shop_Item>(true))
        {
            if (cursor >= list_data.Count)
            {
                Item.gameObject.SetActive(false);
                cursor++;
                continue;
            }
            Item.Reset_ShopItem(list_data[cursor]);
            cursor++;
        }

        if (cursor < list_data.Count)
        {
            for (; cursor < list_data.Count; cursor++)
            {
                // The first child is cloned as a template, so the container must keep at least one
                // Shop_Item child. The clone is then fetched by index cursor, which assumes cells
                // are direct children in list order.
                Shop_Item.Create_ShopItem(Items_origin[Current_Shop].GetChild(0), Items_origin[Current_Shop]);
                Items_origin[Current_Shop].GetChild(cursor).GetComponent<Shop_Item>().Reset_ShopItem(list_data[cursor]);
            }
        }
        Show_Window();
        // Runs after Show_Window and after the cells are filled.
        Scrollrect.normalizedPosition = new Vector2(0, itemIndexToScroll);
    }


    #endregion

    #region Click_Buy Item -> Message -> Click_Item

    public class Buy_Item : OwlLibForUnity.EventUtil.EventCommandObject<Buy_Item>
    {
        public Shop_Item item;

        public Buy_Item(Shop_Item _itme)
        {
            this.item = _itme;
        }
    }

    /// <summary>
    /// Set by each Buy_Item command and read by the dialog buttons and the result callback, so a
    /// newer command replaces it.
    /// </summary>
    Shop_Item current_select_item;
    public void Handle(Buy_Item command)
    {
        current_select_item = command.item;

        switch (command.item.data.Shop_type)
        {
            case Const.ShopType.Heart:
            case Const.ShopType.Item:
                Message_AskBuy();
                break;
            case Const.ShopType.Star:
            case Const.ShopType.Package:
                Shop_CL.Buy_Item OEA = new Shop_CL.Buy_Item(current_select_item.data, Result_Buy_Item);
                this.ExecuteCommand_CL(OEA);
                break;
        }
    }

    void Message_AskBuy()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
        Message_Buy_Back.gameObject.SetActive(true);
        Message_Buy_root.gameObject.SetActive(true);
        // Opens the dialog by fading the backdrop to half-transparent black and growing the root's
        // X scale to 1.
        Message_Buy_Back.DOBlendableColor(new Color(0, 0, 0, 0.5f), Const.Default_Animation_Time);
        Message_Buy_root.DOScaleX(1, Const.Default_Animation_Time);
        Message_Icon.sprite = Utils.SpriteAtlas.GetSprite("Icon", current_select_item.data.rep_file_name);
        Message_Icon.SetNativeSize();
        Message_Inventory_Icon.sprite = Utils.SpriteAtlas.GetSprite("Icon", current_select_item.data.rep_file_name);
        Message_Count.Set_Number(current_select_item.data.count);
        Message_Price.text = current_select_item.data.price_display;
        Message_inner_text.text = DB.Get_DBText(45);
        // The inventory count is taken from the parsed reward's type, not from the shop entry
        // itself.
        var item = DB.StringToRewardItem_Parse(current_select_item.data.reward);
        Message_Inventory_Count.Set_Number(UserInfo.Get_User_ItemCount(item.RewardType, item.ItemType));
    }
    public void Message_AskBuy_OnClickYes()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
        Message_Buy_Back.DOBlendableColor(new Color(0, 0, 0, 0f), Const.Default_Animation_Time);

        Shop_CL.Buy_Item OEA = new Shop_CL.Buy_Item(current_select_item.data, Result_Buy_Item);
        this.ExecuteCommand_CL(OEA);
        // Yes stays disabled for 0.75 seconds through Invoke by method name, so renaming
        // MessageOkButtonOn breaks the re-enable; a failed result re-enables it at once. The root
        // is not scaled down here, so the dialog stays up to show the updated inventory count.
        Message_Button_Yes.interactable = false;
        Invoke("MessageOkButtonOn", 0.75f);
    }
    public void Message_AskBuy_OnClickNo()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
        Message_Buy_Back.DOBlendableColor(new Color(0, 0, 0, 0), Const.Default_Animation_Time);
        // The backdrop object is deactivated only after the scale-down tween completes.
        Message_Buy_root.DOScaleX(0, Const.Default_Animation_Time).OnComplete(() => Message_Buy_Back.gameObject.SetActive(false));
    }

    public void Result_Buy_Item(bool result)
    {
        if (result == false)
        {
            Message_Button_Yes.interactable = true;
            DataBox.Message_NoneTitle(DB.Get_DBText(158), null);
        }
        else
        {
            // Only star-priced purchases refresh the dialog's inventory count.
            if (current_select_item.data.Price_type == Const.PriceType.Star)
            {
                var item = DB.StringToRewardItem_Parse(current_select_item.data.reward);
                Message_Inventory_Count.Set_Number(UserInfo.Get_User_ItemCount(item.RewardType, item.ItemType));
            }
        }
        // The package list is reloaded after every result, whether it succeeded or failed.
        if (Current_Shop == Const.ShopType.Package)
        {
            Reset_Shop();
        }
        // Runs on both outcomes and on both purchase paths.
        LoadSceneManager.Instance.Loading_Off();
    }

    void MessageOkButtonOn()
    {
        Message_Button_Yes.interactable = true;
    }
    #endregion
}
