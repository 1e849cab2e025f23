/*
 * Drives in-app purchases of the consumable products listed in the local shop_inappproducts table.
 * It registers them with Unity IAP and sends each store purchase to the game server with its order
 * id and purchase token. It grants the rewards the server returns, and only then confirms the
 * purchase with the store. A phase field splits the work: after IAPManager_Init the manager is
 * CONSUMING, so a purchase the store reports is only stored until Consume(Action) finishes the
 * start-up step, and from then on it is PURCHASING, where ProcessPurchase sends each purchase at
 * once. The last purchase event, the shop uid looked up for it and the two callbacks are shared by
 * the store callbacks, the server response handler and DoAction, which ends every flow.
 */
using System;

using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

using OwlLibForUnity;

using TapjoyUnity;
using SimpleJSON;

using Petito_Share;
using Petito_Share.ClientServerPacket.ShareFormat;
using Petito_Share.ClientServerPacket.ToServer;
using Petito_Share.ClientServerPacket.ToClient;
using static Petito_Share.Petito_Enum;


public class IapManager : MonoBehaviour, IStoreListener
{

    IStoreController controller;    //스토어 컨트롤러
    public IExtensionProvider extensions;  //확장기능
    
    /// <summary>
    /// Starts false; either initialization callback sets it, on success or on failure, and the Wait
    /// coroutine polls it before acting on a stored purchase.
    /// </summary>
    bool                    initialized =  new bool();    //초기화 확인

    static IapManager       instance;

    Action                  action_consume;
    Action<bool>            action_purchase;
    /// <summary>
    /// The single purchase awaiting server handling and store confirmation. ProcessPurchase sets
    /// it, Wait and Tapjoy_TrackIAP read it, and DoAction clears it after ConfirmPendingPurchase. A
    /// later ProcessPurchase call replaces it.
    /// </summary>
    PurchaseEventArgs       purchaseEventArgs;
    List<PurchaseEventArgs> consume = new List<PurchaseEventArgs>();

    IPurchaseReceipt[]      receipt;

    /// <summary>
    /// Set to CONSUMING by IAPManager_Init and moved to PURCHASING by DoAction, Wait or
    /// Phase_Purchasing; it decides whether ProcessPurchase sends a purchase at once and how the
    /// server result is shown.
    /// </summary>
    Phase                   currentPhase;

    public List<PurchaseEventArgs> restoring = new List<PurchaseEventArgs>();
    /// <summary>
    /// Shop product uid of the purchase being sent. Consume(string, string, string) writes it from
    /// the table row, and the response handler reads it to name and record the item.
    /// </summary>
    int                     shopUid;

    public static IapManager Instance
    {
        get {
            
            // Created lazily by adding the component to the scene object found by that name, so
            // the object must exist when Instance is first read.
            if (instance == null)
            {
                instance = GameObject.Find("_Globalinputeventhandler").AddComponent<IapManager>();
            }
            return instance;
        }
    }


    /********************************************************************************
    * Product를 코드에 추가하고, Initialize()와 OnInitialized 대리자를 사용하여 IAP 서비스를 초기화한다.         
    ******************************************************************************** */
    public void IAPManager_Init()
    {
        // Start-up phase: purchases the store reports from here on are held until Consume(Action)
        // runs.
        currentPhase = Phase.CONSUMING;
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        SQLiteQuery query = DBManager.Instance.GET_data("select * from shop_inappproducts");
        while (query.Step())
        {
            ProductType type = ProductType.Consumable;
            
            // Every row is registered as Consumable.
            builder.AddProduct(query.GetString("iap_id"), type);
        }
        query.Release();

        Debug.Log("$$$ UnityPurchasing.Initialize ");

        // Initialization is asynchronous, and its result arrives in OnInitialized or
        // OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);

    }

    /********************************************************************************
    * 초기화에 성공하면 InPurchase Controller가 OnInitialized에 전달된다. (빌더 처음 시도할때만 출력)
    * OnInitialized (이벤트 리스너)
    * controller : 지정된 구성  , extensions : 공급처(iOS, Apple, Google store)        
    ******************************************************************************** */
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        this.initialized = true;

        Debug.Log("$$$ IAP OnInitialized SUCCESS");

        this.controller = controller;   // 상점과 상호작용하는 기능 제공
        this.extensions = extensions;   // IStoreExtension : 상점 상호작용하는 추가 기능

    }
    /********************************************************************************
    * InitializeFailed (이벤트 리스너)     
    ******************************************************************************** */
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // The flag is set on failure as well, so the Wait coroutine stops polling and continues.
        this.initialized = true;

        Debug.Log("IAP OnInitialize FAILED : " + error);
    }


    /********************************************************************************
    * Purchase
    * Phase.CONSUMING / PURCHASING  
    ******************************************************************************** */
    public void Purchase(int shopUid, Action<bool> action)
    {
        // DoAction turns the spinner off, and in PURCHASING phase it also closes the loading
        // popup, after the server answers or the store reports a failure.
        LoadSceneManager.Instance.Loading_Spinner_On();
        
        // Kept until DoAction calls it with the final result.
        action_purchase = action;

        LoadSceneManager.Instance.Loading_On(); //팝업 열기

        Debug.Log("IAP Purchase : " + shopUid);

        string sku = null;
        // iap id 찾아오기
        SQLiteQuery query = DBManager.Instance.GET_data(string.Format("select * from Shop_InAppProducts where shop_product_uid='{0}'", shopUid));
        if (query.Step())
        {
            sku = query.GetString("iap_id");
            Debug.Log("IAP Purchase : " + sku);
        }
        query.Release();

        // The store answers through ProcessPurchase on success or through OnPurchaseFailed.
        controller.InitiatePurchase(sku);
    }




    /********************************************************************************
    * ProcessPurchase
    * OnPurchaseConfirmation
    * Phase.CONSUMING / PURCHASING  
    ******************************************************************************** */
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        // In CONSUMING the event is only stored for Wait to send later; in PURCHASING it is sent
        // to the server at once.
        switch (currentPhase)
        {
            case Phase.CONSUMING:
                Debug.Log("ProcessPurchase CONSUMING : " + e.purchasedProduct.definition.id);
                
                purchaseEventArgs = e;

                break;

            case Phase.PURCHASING:
                Debug.Log("ProcessPurchase PURCHASING : " + e.purchasedProduct.definition.id);

                purchaseEventArgs = e;
                    
                Consume(purchaseEventArgs);
                break;
        }
        // Pending keeps the transaction open in the store until DoAction calls
        // ConfirmPendingPurchase, so the server handles the reward before the purchase is
        // finished.
        return PurchaseProcessingResult.Pending;
    }
    /********************************************************************************
    * Consume
    * ProcessPurchase로 들어온 세가지 데이터 필요한 곳에서 사용할 수 있게하는 역할        
    ******************************************************************************** */
    private void Consume(PurchaseEventArgs e)
    {
        string id = e.purchasedProduct.definition.id;
        // Order id and token both come out of the store receipt JSON.
        string orderId = GetOrderId(e.purchasedProduct.receipt);
        string token = GetPurchaseToken(e.purchasedProduct.receipt);

        Consume(id, orderId, token);
    }
    private void Consume(string id, string orderId, string token)
    {
        Debug.Log("ProcessPurchase Consume : " + id);
        int uid = 0;
        string shop_itemtype = null;
        // Doubles single quotes so the id stays inside the quoted SQL literal.
        string safe_id = (id ?? string.Empty).Replace("'", "''");
        SQLiteQuery query = DBManager.Instance.GET_data(string.Format("select * from Shop_InAppProducts where iap_id='{0}'", safe_id));
        if (query.Step())
        {
            uid = query.GetInteger("uid");
            // Stored in the field because the response handler needs it after the server answers.
            shopUid = query.GetInteger("shop_product_uid");
            shop_itemtype = query.GetString("product_type");
        }
        query.Release();
        
        BuyShopRealMoneyRequest request = new BuyShopRealMoneyRequest();
        // MarketType is always GOOGLE, matching the Google Play receipt layout that GetOrderId and
        // GetPurchaseToken read.
        request.ShopRealMoney = new ShopRealMoney
        {
            Uid = uid,
            MarketType = MarketTypes.GOOGLE,
            OrderId = orderId,
            ReceiptToken = token,
            ShopPriceType = ShopPriceTypes.REAL_MONEY,
            ShopProductType = (ShopProductTypes)Enum.Parse(typeof(ShopProductTypes), shop_itemtype),
            AcquireRewardList = GetRewardList(shopUid), //보상목록 (스토어이름 통해서 가져오기)
            Star = UserInfo.Consumer_Star
        };
        
        request.LanguageNumber = UserInfo.Get_User_LocalizingServerCode();

        // The answer arrives in HandleResponse_BuyShopRealMoneyRequest, which always ends in
        // DoAction.
        HttpManager.Instance.RunRequest_User<BuyShopRealMoneyRequest, BuyShopRealMoneyResponse>(request, HandleResponse_BuyShopRealMoneyRequest);
    }
    /********************************************************************************
    * InPurchaseFailed   
    ******************************************************************************** */
    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        Debug.Log("IAP ProcessPurchase FAILED : " + p);
        // Store failures also go through DoAction, so the spinner closes and, in PURCHASING phase,
        // action_purchase receives false.
        DoAction(false);
    }
    /********************************************************************************
    * GetPurchaseToken  
    * ProcessPurchase가 끝나고 JSON 파일을 변환해줌  
    ******************************************************************************** */
    public string GetPurchaseToken(string arg_Receipt)
    {
        string token = null;

        // The receipt is JSON whose Payload field holds a JSON string, whose json field holds
        // another JSON string with the store data; each level is an embedded string, so each one
        // is parsed separately.
        JSONNode root = JSON.Parse(arg_Receipt);
        JSONNode payload = JSON.Parse(root["Payload"].Value);
        JSONNode store = JSON.Parse(payload["json"].Value);
        
        token = store["purchaseToken"].Value;

        return token;
    }
    /// <summary>
    /// Same receipt nesting as GetPurchaseToken, reading orderId instead.
    /// </summary>
    private string GetOrderId(string arg_Receipt)
    {
        JSONNode root = JSON.Parse(arg_Receipt);
        JSONNode payload = JSON.Parse(root["Payload"].Value);
        JSONNode store = JSON.Parse(payload["json"].Value);

        return store["orderId"].Value;
    }

    /// <summary>
    /// Parses the shop row's reward_item text, a comma-joined list of name(args) entries, into
    /// RewardItem objects.
    /// </summary>
    public List<RewardItem> GetRewardList(int uid)
    {
        List<RewardItem> list = new List<RewardItem>();

        SQLiteQuery query = DBManager.Instance.GET_data(string.Format("select * from shop where uid ='{0}'", uid));
        if (query.Step())
        {
            // Splitting "heart(5),consumableitem(3,2),star(10)" on ")," gives "heart(5",
            // "consumableitem(3,2" and "star(10)"; only the last entry keeps its ')'.
            string[] reward_arr = query.GetString("reward_item").Split(new string[] {"),"}, StringSplitOptions.RemoveEmptyEntries);

            foreach (string reward in reward_arr)
            {
                RewardItem item = new RewardItem();
                string str = reward.Split('(')[0];
                switch (str.ToLower())
                {
                    case "heart":
                        // Splitting on ')' and taking part 0 works both with and without the
                        // trailing ')': "heart(5" and "heart(5)" both give 5.
                        item.ItemCount = Int32.Parse(reward.Split('(')[1].Split(')')[0]);
                        item.RewardType = RewardTypes.HEART;
                        break;
                    case "consumableitem":
                        // "consumableitem(3,2" gives ItemType 3 and ItemCount 2.
                        item.ItemType  = Int32.Parse(reward.Split('(')[1].Split(',')[0]);
                        item.ItemCount = Int32.Parse(reward.Split('(')[1].Split(',')[1].Split(')')[0]);
                        item.RewardType = RewardTypes.CONSUMABLE_ITEM;

                        Debug.Log(str + " / " + reward.Split('(')[1].Split(',')[0]);
                        Debug.Log(str + " / " + reward.Split('(')[1].Split(',')[1].Split(')')[0]);
                        break;
                    case "star":
                        item.ItemCount  = Int32.Parse(reward.Split('(')[1].Split(')')[0]);
                        // A star reward is sent as CASH.
                        item.RewardType = RewardTypes.CASH;
                        break;
                    case "main_character":
                        item.RewardType = RewardTypes.MAIN_CHARACTER;
                        item.ItemType   = Int32.Parse(reward.Split('(')[1].Split(')')[0]);
                        break;
                    // An unknown name still adds an item, with its fields left at their defaults.
                    default:
                        break;
                }
                Debug.Log("//////////");
                Debug.Log("item.ItemType : " + item.ItemType);
                Debug.Log("item.ItemCount : " + item.ItemCount);
                Debug.Log("item.RewardType : " + item.RewardType);

                list.Add(item);

            }
        }
        query.Release();

        return list;
    }


    /********************************************************************************
    * HandleResponse
    * Phase.CONSUME / PURCHASING
    * 획득한 혜택 출력
    ******************************************************************************** */
    private void HandleResponse_BuyShopRealMoneyRequest(BuyShopRealMoneyResponse response, BuyShopRealMoneyRequest request)
    {
        Debug.Log(string.Format("dev / HandleResponse_BuyShopStar : result({0:D})", response.ResultNumber));

        // 100 and 101 are checked before the general switch; every path below ends in exactly one
        // DoAction call.
        switch (response.ResultNumber)
        {
            case 100:
                DataBox.Message_Error_Goto_UpdateScene(43);
                DoAction(false);
                break;
            case 101:
                DataBox.Message_Error_Server_NotFoundAccount();
                DoAction(false);
                break;
            default:
                switch (response.ResultNumber)
                {
                    case 0:
                        // Result 0 is success: the server's reward list is added to the local user
                        // data.
                        foreach (var item in response.RewardItemList)
                        {
                            UserInfo.Add_User_Item(item);
                        }

                        // The text id depends on IsDirectAcquire, and its placeholder is filled
                        // with the shop item name.
                        string message = string.Format(DB.Get_DBText(response.IsDirectAcquire?159:166), DB.Get_ShopItemName(shopUid));

                        // Rewards that are not acquired directly trigger the new-mail indicator,
                        // but only for purchases made in the PURCHASING phase.
                        if (currentPhase == Phase.PURCHASING && !response.IsDirectAcquire)
                        {
                            LobbyManager_UI.Instance.NewMail(true);
                        }

                        if (DB.Get_ShopItemType(shopUid) == 4)
                        {
                            if (!DB.Is_iOS_Review && shopUid < 21)
                            {
                                UserInfo.User_ShopRecord.Add(shopUid);
                            }
                            Debug.Log("UserInfo.User_ShopRecord.Add " + shopUid);
                        }

                        if (currentPhase == Phase.PURCHASING)
                        {
                            DataBox.Message_Toast(message);
                            
                            // Must run before DoAction, because it reads purchaseEventArgs and
                            // DoAction clears it.
                            Tapjoy_TrackIAP();
                        }
                        else if (currentPhase == Phase.CONSUMING)
                        {
                            // A purchase completed during start-up is reported in a dialog instead
                            // of a toast.
                            DataBox.Message_NoneTitle(message);
                        }

                        SoundManager.instance.Effect_Play(SoundManager.SE_.Buy);
                        
                        DoAction(true);
                        break;

                    case 805:
                    case 6450:
                        // While purchasing, these results are shown as a server error; during
                        // start-up they are passed over silently, and both then go to DoAction.
                        if (currentPhase == Phase.PURCHASING)
                        {
                            DataBox.Message_Error_Server(response.ResultNumber);
                            DoAction(false);
                        }
                        else if (currentPhase == Phase.CONSUMING)
                        {
                            // 아무일 없었다는 듯이
                            DoAction(false);
                        }
                        break;

                    default:
                        DataBox.Message_Error_Server(response.ResultNumber);
                        DoAction(false);
                        break;
                }
                break;
        }
    }
    /********************************************************************************
    * DoAction   
    ******************************************************************************** */
    private void DoAction(bool result)
    {
        LoadSceneManager.Instance.Loading_Spinner_Off();
        
        // The purchase is confirmed whatever the result, so one the server refused is also
        // finished in the store and not delivered again.
        if (purchaseEventArgs != null)
        {
            controller.ConfirmPendingPurchase(purchaseEventArgs.purchasedProduct);
            Debug.Log(string.Format("ProcessPurchase Remove : {0}", purchaseEventArgs.purchasedProduct.definition.id));
            purchaseEventArgs = null;
        }
        
        Debug.Log("currentPhase : " + currentPhase);
        Debug.Log("action_consume : " + action_consume);
        Debug.Log("action_purchase : " + action_purchase);
        // In CONSUMING this ends the start-up step. The phase switches to PURCHASING before
        // action_consume runs, so purchases after it are sent at once; the result is not passed on
        // here.
        if (currentPhase == Phase.CONSUMING)
        {
            currentPhase = Phase.PURCHASING;
            action_consume();
        }
        else if (currentPhase == Phase.PURCHASING)
        {
            LoadSceneManager.Instance.Loading_Off();//팝업 닫기
            action_purchase(result);
        }
    }

    /********************************************************************************
    * Consume   
    * 다른 스크립트에서 IAPManager 실행시 Initialize(초기화)가 되었는지 확인
    * AccountLogin.cs
    ******************************************************************************** */
    public void Consume(Action action)
    {
        // Runs after initialization finishes: it sends any purchase stored during start-up, and
        // then action_consume is called.
        action_consume = action;

        StartCoroutine(Wait());
    }
    public void Phase_Purchasing()
    {
        // Moves straight to PURCHASING without the start-up consume step.
        currentPhase = Phase.PURCHASING;
    }



    // Wait
    System.Collections.IEnumerator Wait()
    {
        // Checks once per frame until either initialization callback has run.
        while (!initialized)
        {
            yield return null;
        }

        // With a stored purchase, action_consume runs later from DoAction once the server answers;
        // without one, it runs here right away.
        if (purchaseEventArgs != null)
        {
            Consume(purchaseEventArgs);
        }
        else
        {
            currentPhase = Phase.PURCHASING;
            action_consume();
        }
    }


    private enum Phase
    {
        CONSUMING, //초기화
        PURCHASING, //구매 시도
    }

    #region Tapjoy_TrackIAP
    public void Tapjoy_TrackIAP()
    {
        // Test mode sends no tracking at all.
        if (DataBox.DEV_DATA.Enable_TestMode)
        {
            return;
        }

        //  IAP TRACKING
        PurchaseEventArgs e = this.purchaseEventArgs;
        // Reads the purchase still held in purchaseEventArgs, so this is only valid before
        // DoAction clears it.
        JSONNode root = JSON.Parse(e.purchasedProduct.receipt);
        JSONNode payload = JSON.Parse(root["Payload"].Value);

        // Title
        String itemName     = string.Empty;
        decimal price       = 0;
        String currencyCode = string.Empty;

        // skuDetails, json and signature are fields of the Google Play receipt Payload.
        Tapjoy.TrackPurchaseInGooglePlayStore(payload["skuDetails"].Value,
                                            payload["json"].Value,
                                            payload["signature"].Value,
                                            null);

        itemName        = e.purchasedProduct.definition.id;
        // Reports the product's localized price and currency to Unity Analytics as well.
        price           = Decimal.Parse(e.purchasedProduct.metadata.localizedPrice.ToString());
        currencyCode    = e.purchasedProduct.metadata.isoCurrencyCode;

        UnityEngine.Analytics.Analytics.Transaction(itemName, price, currencyCode);

    }
    #endregion // Tapjoy
}
