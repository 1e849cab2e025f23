/*
 * Serves two event commands for a shop: one lists shop entries of a chosen shop type, the other
 * buys an item. Handle_Regist subscribes both handlers on an EventCommunicator, and Handle_Dispose
 * removes the same pair. An IAP purchase is handed to IapManager together with the caller's
 * callback. A Star purchase first checks the balance and the item cap locally, then sends a server
 * request. Its response handler applies the rewards, sets the star balance and reports through the
 * callback saved in a field, because that handler runs later and only has the uid and callback
 * stored by the most recent Buy_Item.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using OwlLibForUnity;
using OwlLibForUnity.EventUtil;

public class Shop_CL :CL_Component_Base
{
    /// <summary>
    /// Reloaded from DB on every Get_ShopData, so it holds the full table rather than the filtered
    /// subset sent to the caller.
    /// </summary>
    public List<Shop_data> List_ShopData;
    /// <summary>
    /// Optional hook that runs only after a successful star purchase, and after the buyer's
    /// callback has been called.
    /// </summary>
    public Action Dispose_Action;
    /// <summary>
    /// Uid of the most recent Buy_Item, used by the star response handler to put the item name into
    /// the toast.
    /// </summary>
    int shopUid;
    /// <summary>
    /// Callback of the most recent Buy_Item; only the star path reports through this field, since
    /// the IAP path passes the callback straight to IapManager.
    /// </summary>
    Action<bool> action;

    public override void Handle_Regist(EventCommunicator communicator)
    {
        Debug.Log("Shop_CL.Handle_Regist 1");
        // Commands are routed by type to the matching Handle overload.
        communicator.Regist<Get_ShopData>(Handle);
        communicator.Regist<Buy_Item>(Handle);
    }

    public override void Handle_Dispose(EventCommunicator communicator)
    {
        communicator.UnRegist<Get_ShopData>(Handle);
        communicator.UnRegist<Buy_Item>(Handle);
    }

    #region Dataset_Request


    void Initialize_ShopData()
    {
        Debug.Log("Shop_CL.Initialize_ShopData");
    }

    void Handle(Get_ShopData command)
    {
        // Reloads every entry and keeps those whose Shop_type equals select_kind; the callback
        // always gets true, with an empty list if nothing matches.
        List_ShopData = DB.Get_ShopDatas();
        List<Shop_data> dd = List_ShopData.FindAll(x => x.Shop_type == command.select_kind);

        Debug.Log("Get_ShopData : " + dd.Count);
        command.Result_Action(true, dd);
    }

    #endregion Dataset_Request

    void Handle(Buy_Item command)
    {
        Debug.Log("Buy_Item : " + command.item.uid);
        // Both fields are overwritten before any check, so a rejected buy still replaces the
        // previous values.
        shopUid = command.item.uid;
        action = command.result_Action;
        // Only IAP and Star have cases; any other price type does nothing here.
        switch (command.item.Price_type)
        {

            case Const.PriceType.IAP:
                // If the item cap check succeeds, a message is shown and the method returns
                // without calling the callback.
                if (UserInfo.Check_Item_MaxCount(command.item.uid))
                {
                    DataBox.Message_NoneTitle(DB.Get_DBText(219));
                    return;
                }
                IapManager.Instance.Purchase(command.item.uid, command.result_Action);
                break;
            case Const.PriceType.Star:
                // The balance is checked against the price before the cap; either failure returns
                // without calling the callback.
                if (!UserInfo.Check_Cash_Enough(command.item.price))
                {
                    DataBox.Message_NoneTitle(DB.Get_DBText(46));
                    SoundManager.instance.Effect_Play(SoundManager.SE_.Fail);
                    return;
                }
                else if (UserInfo.Check_Item_MaxCount(command.item.uid))
                {
                    DataBox.Message_NoneTitle(DB.Get_DBText(219));
                    return;
                }

                Petito_Share.ClientServerPacket.ToServer.BuyShopStarRequest request_ = new Petito_Share.ClientServerPacket.ToServer.BuyShopStarRequest();
                
                {
                    Petito_Share.ClientServerPacket.ToServer.BuyShopStarRequest request = request_;
                    Petito_Share.ClientServerPacket.ShareFormat.ShopStar _shopItemData = new Petito_Share.ClientServerPacket.ShareFormat.ShopStar();
                    
                    {
                        _shopItemData.Uid = command.item.uid;
                        // The request carries the local star count, the price and the reward list
                        // IapManager holds for this uid.
                        _shopItemData.Star = UserInfo.Consumer_Star;
                        _shopItemData.ShopPriceType = ConvertType(command.item.Price_type);
                        _shopItemData.ShopProductType = Petito_Share.Petito_Enum.ShopProductTypes.RECORD_PRODUCT;
                        _shopItemData.UseStar = command.item.price;
                        _shopItemData.AcquireRewardList = IapManager.Instance.GetRewardList(command.item.uid);
                        request.ShopStar = _shopItemData;
                    }

                    request.LanguageNumber = UserInfo.Get_User_LocalizingServerCode();
                    // The reply arrives later in HandleResponse_BuyShopStar, which receives both
                    // the response and this request.
                    HttpManager.Instance.RunRequest_User<Petito_Share.ClientServerPacket.ToServer.BuyShopStarRequest
                        , Petito_Share.ClientServerPacket.ToClient.BuyShopStarResponse>(
                        request,
                        HandleResponse_BuyShopStar);
                }

                break;

        }
    }
   
    # region Http Response Handelr

    private void HandleResponse_BuyShopStar(Petito_Share.ClientServerPacket.ToClient.BuyShopStarResponse response, Petito_Share.ClientServerPacket.ToServer.BuyShopStarRequest request)
    {
        Debug.Log(string.Format("jdoe / HandleResponse_BuyShopStar : result({0:D})", response.ResultNumber));
        // Known error results show their own message and report false; any unlisted value falls to
        // default, which passes the raw number to the generic server error.
        switch ((Petito_Share.ClientServerPacket.ToClient.BuyShopStarResponse.Results)response.ResultNumber)
        {
            case Petito_Share.ClientServerPacket.ToClient.BuyShopStarResponse.Results.NOT_SUPPORT_SHARE_LOGIC_VERSION:
                DataBox.Message_Error_Goto_UpdateScene(43);
                action(false);
                break;

            case Petito_Share.ClientServerPacket.ToClient.BuyShopStarResponse.Results.NOT_EXIST_ACCOUNT_FROM_UUID:
                DataBox.Message_Error_Server_NotFoundAccount();
                action(false);
                break;


            case Petito_Share.ClientServerPacket.ToClient.BuyShopStarResponse.Results.SUCCESS:
                {
                    // Rewards are added to the user's items before any message is shown.
                    foreach (Petito_Share.ClientServerPacket.ShareFormat.RewardItem reward_item in response.RewardItemList)
                    {
                        UserInfo.Add_User_Item(reward_item);
                    }

                    // IsDirectAcquire picks the text template, which is filled with the item name
                    // for shopUid; when it is false the lobby's new-mail flag is also raised.
                    string result_str = string.Format(DB.Get_DBText(response.IsDirectAcquire ? 159 : 166), DB.Get_ShopItemName(shopUid));
                    if (!response.IsDirectAcquire)
                    {
                        LobbyManager_UI.Instance.NewMail(true);
                    }
                    DataBox.Message_Toast(result_str);
                    SoundManager.instance.Effect_Play(SoundManager.SE_.Buy);
                    // The balance is replaced with the server's value rather than lowered locally
                    // by the price.
                    UserInfo.Consumer_Star = response.Star;
                    action(true);
                    if (Dispose_Action != null)
                            Dispose_Action();
                    break;
                }
            default:
                DataBox.Message_Error_Server(response.ResultNumber);
                action(false);
                break;
        }
    }
    #endregion Http Response Handelr

    #region Classes Define,Class Defines

    /// <summary>
    /// Maps the client price type to the shared enum; any other value yields
    /// default(ShopPriceTypes).
    /// </summary>
    private Petito_Share.Petito_Enum.ShopPriceTypes ConvertType(Const.PriceType type)
    {
        switch (type)
        {
            case Const.PriceType.IAP: return Petito_Share.Petito_Enum.ShopPriceTypes.REAL_MONEY;
            case Const.PriceType.Star: return Petito_Share.Petito_Enum.ShopPriceTypes.STAR;

            default:
                return default(Petito_Share.Petito_Enum.ShopPriceTypes);
        }
    }


    /// <summary>
    /// Carries the shop type to filter by and a callback that receives a success flag and the
    /// matching entries.
    /// </summary>
    public class Get_ShopData : EventCommandObject<Get_ShopData>
    {
        public Const.ShopType select_kind;
        public System.Action<bool, List<Shop_data>> Result_Action;

        public Get_ShopData(Const.ShopType _kind, Action<bool, List<Shop_data>> _action)
        {
            select_kind = _kind;
            Result_Action = _action;
        }
    }

    /// <summary>
    /// Holds a copy of the chosen Shop_data, since it is a struct, plus the callback for the
    /// purchase result.
    /// </summary>
    public class Buy_Item : EventCommandObject<Buy_Item>
    {
        public Shop_data item;
        public System.Action<bool> result_Action;

        public Buy_Item(Shop_data _item, System.Action<bool> _result_action)
        {
            item = _item;
            result_Action = _result_action;
        }
    }

    /// <summary>
    /// Shop_type is matched by Get_ShopData, and Price_type chooses the purchase path in
    /// Handle(Buy_Item).
    /// </summary>
    [System.Serializable]
    public struct Shop_data
    {
        public int uid;
        public string name;
        public string info;
        public string file_name;
        public string rep_file_name;
        public int price;
        public string price_display;
        public int count;
        
        public Const.ShopType Shop_type;
        public Const.PriceType Price_type;
        public int sorting_value;
        public string reward;
        public bool sale;
    }
    #endregion Classes Define,Class Defines


    public void OnClick_FreeStar()
    {
        // Looks up the object by name on each click; the scene must contain an object named
        // "TapjoyUnity" that has a TapJoyHandler component.
        GameObject.Find("TapjoyUnity").GetComponent<TapJoyHandler>().ShowOfferwall();
    }
}
