/*
 * Runs a sale popup that fills its first three item slots with randomly chosen products from Shop
 * category 7 and buys them with stars. Each slot's object name carries its product uid, and
 * OnClick_Purchase uses that name to build a BuyShopStarRequest. On success, the star balance and
 * items are updated, the slot is marked purchased, and the matching item counts are refreshed.
 * OnEndClose runs after the base close.
 */
using OwlLibForUnity.EventUtil;

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using System;

using Petito_Share;
using Petito_Share.ClientServerPacket.ToServer;
using Petito_Share.ClientServerPacket.ToClient;

public class SaleItems_UI : UI_Component_PopUp
{
    public System.Action OnEndClose;
    public Shop_CL.Shop_data data;
    public Transform Items;

    List<int> PurchasedItemList = new List<int>();

    bool ImageLoaded = false;

    #region Life Cycle
    public override void Start()
    {
        base.Start();
        Canvas canvas = GetComponent<Canvas>();

        if (canvas != null)
        {
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
            canvas.worldCamera = Camera.main;
            canvas.sortingLayerName = "UI_2";
        }

        // Collects every uid in category 7, then draws three of them. Each drawn uid is removed
        // from the list, so the later draws cannot pick it again.
        List<int> ItemList = new List<int>();
        var query = "select * from Shop where category = 7";
        SQLiteQuery q = DBManager.Instance.GET_data(query);

        while(q.Step())
        {
            ItemList.Add(q.GetInteger("uid"));
        }


        q.Release();

        for(var i = 0; i<3; i++)
        {
            var selector = UnityEngine.Random.Range(0, ItemList.Count);

            Debug.Log(selector + " / " + ItemList[selector]);

            Items.GetChild(i).GetComponent<SaleItemUnit>().SetUid(ItemList[selector]);

            Items.GetChild(i).GetComponent<SaleItemUnit>().SetAlreadyPurchased(ItemList.Contains(selector));

            ItemList.Remove(ItemList[selector]);
        }

        Show_Window();
    }

    #endregion

    #region system_method

    /// <summary>
    /// The uid comes from the clicked object's name, as set by SaleItemUnit.SetUid. The local cash
    /// check stops before any request when stars are short, showing message 46 with the fail sound.
    /// </summary>
    public void OnClick_Purchase(GameObject obj)
    {
        var uid = Int32.Parse(obj.name);

        Shop_CL.Shop_data _data = DB.Get_ShopData(uid);

        if(UserInfo.Check_Cash_Enough(_data.price) == false)
        {

            DataBox.Message_NoneTitle(DB.Get_DBText(46));

            SoundManager.instance.Effect_Play(SoundManager.SE_.Fail);

            return;
        }
        
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);

        var request = new BuyShopStarRequest();
        request.ShopStar = new Petito_Share.ClientServerPacket.ShareFormat.ShopStar
        {
            Uid = _data.uid,
            Star = UserInfo.Consumer_Star,
            ShopPriceType = ConvertType(_data.Price_type),
            ShopProductType = Petito_Share.Petito_Enum.ShopProductTypes.NORMAL_PRODUCT,
            UseStar = _data.price,
            AcquireRewardList = IapManager.Instance.GetRewardList(_data.uid),
        };
        
        HttpManager.Instance.RunRequest_User(request, (BuyShopStarResponse response, BuyShopStarRequest req) =>
        {
            Debug.Log(string.Format("dev / HandleResponse_BuyShopStar : result({0:D})", response.ResultNumber));
            // The shared error number is cast to the response result type so it can be matched in
            // this switch.
            switch ((BuyShopStarResponse.Results)response.ResultNumber)
            {
                case (BuyShopStarResponse.Results)TalraDor.ErrorNumbers.SHOP_NOT_ENABLE_PRODUCT:
                    DataBox.Message_Error_Goto_UpdateScene(43);
                    break;
                case BuyShopStarResponse.Results.NOT_EXIST_ACCOUNT_FROM_UUID:
                    DataBox.Message_Error_Server_NotFoundAccount();
                    break;
                case BuyShopStarResponse.Results.SUCCESS:
                    // The server's star count replaces the local balance. The first reward is
                    // added, and the slot whose name is this uid is marked as bought.
                    UserInfo.Consumer_Star = response.Star;
                    UserInfo.Add_User_Item(response.RewardItemList[0]);
                    Items.Find(_data.uid.ToString()).GetComponent<SaleItemUnit>().SetAlreadyPurchased(true);
                    Result_Buy_Item(true);
                    Draw_Count(response.RewardItemList[0].ItemType);
                    break;
                default:
                    DataBox.Message_Error_Server(response.ResultNumber);
                    break;
            }

        });
    }

    /// <summary>
    /// Reward types below 4 refresh the ready-stage counts if that screen is present. Other types
    /// refresh the in-game item display through the puzzle bridge when one exists.
    /// </summary>
    void Draw_Count(int type)
    {
        if (type < 4) // 사탕인것.
        {
            var selected_obj = GameObject.FindObjectOfType<Puzzle_ReadyStage>();
            if (selected_obj != null)
            {
                selected_obj.Reset_Item_Count();
            }
        }
        else if (PuzzleManager.Instance.PuzzleManager_Bridge != null)
        {
            PuzzleManager.Instance.PuzzleManager_Bridge.Set_InGameItem(UserInfo.Item_Kind.None);
        }
    }

    public override void OnClick_Close()
    {
        base.OnClick_Close();

        if (OnEndClose != null)
        {
            this.OnEndClose();
        }
    }

    #endregion

    /// <summary>
    /// Price types other than IAP and Star are sent as NONE.
    /// </summary>
    Petito_Enum.ShopPriceTypes ConvertType(Const.PriceType type)
    {
        switch (type)
        {
            case Const.PriceType.IAP:
                return Petito_Enum.ShopPriceTypes.REAL_MONEY;
            case Const.PriceType.Star:
                return Petito_Enum.ShopPriceTypes.STAR;
            default:
                return Petito_Enum.ShopPriceTypes.NONE;
        }
    }


    // true : 구입성공, false : 구입 실패
    public void Result_Buy_Item(bool result)
    {
        Debug.Log("Result_Buy_Item");

        if (result == false)
        {
            // Toast
            DataBox.Message_Toast(DB.Get_DBText(158));

            // 사운드 출력
            SoundManager.instance.Effect_Play(SoundManager.SE_.Fail);
        }
        else
        {
            // Toast
            DataBox.Message_Toast(DB.Get_DBText(44));

            // 사운드 출력
            SoundManager.instance.Effect_Play(SoundManager.SE_.Buy);
        }
    }
    public override void Handle_Regist(EventCommunicator communicator)
    { }

    public override void Handle_Dispose(EventCommunicator communicator)
    { }
}
