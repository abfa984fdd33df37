/*
 * Handles real-money purchases of seven consumable products through Unity IAP and confirms them
 * with the game server. Init registers the products and starts store setup. OnInitialized later
 * stores the controller in static fields, and no purchase can start before then. BuyConsumable
 * records the requesting caller and the product ID, and Unity IAP then answers through
 * ProcessPurchase or OnPurchaseFailed. ProcessPurchase sends billing JSON to the server, and
 * OnResult turns the server reply into a result for the recorded caller.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using JsonFx.Json;
using UnityEngine.Purchasing.Security;

public class IAPManager : SingletonMono<IAPManager>, IStoreListener, iWWWResult
{

    /// <summary>
    /// These fields are static, so the initialized store is kept across instances; IsInitialized
    /// requires both to be non-null.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    public void Init()
    {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        // Each product ID from Global is registered as a consumable, so it can be bought more than
        // once.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct(Global.DAILY_JEWEL_PACKAGE, ProductType.Consumable);
        builder.AddProduct(Global.JEWEL1, ProductType.Consumable);
        builder.AddProduct(Global.JEWEL2, ProductType.Consumable);
        builder.AddProduct(Global.JEWEL3, ProductType.Consumable);
        builder.AddProduct(Global.JEWEL4, ProductType.Consumable);
        builder.AddProduct(Global.JEWEL5, ProductType.Consumable);
        builder.AddProduct(Global.JEWEL6, ProductType.Consumable);

        // Initialization finishes asynchronously, through OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);

        RestorePurchases();
    }



    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// caller and productID hold only the latest purchase. A second BuyConsumable before the first
    /// one finishes replaces them, and later callbacks then report against the newer product.
    /// </summary>
    private iStoreResult    caller;

    public void BuyConsumable(iStoreResult caller, Server1.eRealStoreItemID storeID)
    {
        this.caller = caller;

        // A store ID without a mapping yields an empty product ID.
        productID = StoreIDToProductID(storeID);

         BuyProductID(productID);
    }

    string productID = string.Empty;


    private void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            // When the product is missing or unavailable, or the store is not initialized, this
            // only logs and the caller receives no result.
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // The outcome arrives later through ProcessPurchase or OnPurchaseFailed.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }



    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

            // Restored transactions are delivered through ProcessPurchase like new ones; this
            // explicit call is made only on Apple platforms.
            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result +
                ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    //  
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// productID comes from the stored field, not from args, so it names the product of the last
    /// BuyConsumable call.
    /// </summary>
    string  GetBillingInfoJson(PurchaseEventArgs args, Server1.eValidateResult validateResult, object marketReceipt = null)
    {
        // 영수증 검증이 완료되었으면 구매 통보.
        Server1.RequestBillingClass billing = new Server1.RequestBillingClass();
        billing.package = Global.PACKAGE;
        billing.userID = Singleton<DataManager>.Instance.GetUserID();
        billing.clientVersion = Global.CLIENT_VERSION;
        billing.clientOS = Util.GetOS();
        billing.productID = productID;
        billing.transactionID = args.purchasedProduct.transactionID;
        billing.receipt = args.purchasedProduct.receipt;
        billing.validateResult = validateResult;
        // Not purchased until the server's reply says so.
        billing.purchasedResult = Server1.ePurchaseResult.Cancelled;

        if (Util.GetOS() == Server1.eSystemOS.iOS)
        {
            billing.market = Server1.eMarketType.AppStore;
        }
        else
        {
            billing.market = Server1.eMarketType.GooglePlay;

            // When supplied, marketReceipt must be a GooglePlayReceipt, or the cast throws.
            if (marketReceipt != null)
            {
                GooglePlayReceipt googlePlayReceipt = (GooglePlayReceipt)marketReceipt;
                billing.purchasedToken = googlePlayReceipt.purchaseToken;
            }
        }
        return billing.ToJson();
    }

    /*--------------
     * 결제 완료
     * -------------*/
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // 서버 영수증 검증 없이 바로 구매 처리 할 경우
        Server1.eValidateResult    result = Server1.eValidateResult.Pass;
        // 영수증 검증이 완료되었으면 구매 통보.
        WWWManager.Instance.CallServerAPI(this, eServerAPIType.VertifyBilling, GetBillingInfoJson(args, result));


        // Complete tells Unity IAP the transaction is finished immediately, before the server
        // replies, so the store will not deliver it again.
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // Every failure reason reaches the caller as Cancelled; caller must already have been set
        // by BuyConsumable.
        caller.OnResult(ProductIDToStoreID(productID), Server1.eStorePurchaseResult.Cancelled);

        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
    }

    /// <summary>
    /// Unknown strings fall back to Jewel1. The round trip with StoreIDToProductID matches only if
    /// Global's product IDs equal these literals.
    /// </summary>
    public Server1.eRealStoreItemID ProductIDToStoreID(string product)
    {
        switch (product)
        {
            case "dailyjewelpackage": return Server1.eRealStoreItemID.DailyJewelPackage;
            case "jewel1": return Server1.eRealStoreItemID.Jewel1;
            case "jewel2": return Server1.eRealStoreItemID.Jewel2;
            case "jewel3": return Server1.eRealStoreItemID.Jewel3;
            case "jewel4": return Server1.eRealStoreItemID.Jewel4;
            case "jewel5": return Server1.eRealStoreItemID.Jewel5;
            case "jewel6": return Server1.eRealStoreItemID.Jewel6;
            default: return Server1.eRealStoreItemID.Jewel1;
        }
    }

    public string StoreIDToProductID (Server1.eRealStoreItemID storeID)
    {
        switch (storeID)
        {
            case Server1.eRealStoreItemID.DailyJewelPackage: return Global.DAILY_JEWEL_PACKAGE;
            case Server1.eRealStoreItemID.Jewel1: return Global.JEWEL1;
            case Server1.eRealStoreItemID.Jewel2: return Global.JEWEL2;
            case Server1.eRealStoreItemID.Jewel3: return Global.JEWEL3;
            case Server1.eRealStoreItemID.Jewel4: return Global.JEWEL4;
            case Server1.eRealStoreItemID.Jewel5: return Global.JEWEL5;
            case Server1.eRealStoreItemID.Jewel6: return Global.JEWEL6;
            default: return string.Empty;
        }
    }

    public void OnResult (eServerAPIType apiType, eServerResult result, object data)
    {
        if (apiType == eServerAPIType.VertifyBilling)
        {
            if (result == eServerResult.Success)
            {
                // 구매 성공
                Server1.RequestBillingClass getData = (Server1.RequestBillingClass)data;
                // Because this starts at Failed, any server purchasedResult other than Purchased
                // reaches the caller as Failed.
                Server1.eStorePurchaseResult purchaseResult = Server1.eStorePurchaseResult.Failed;
                if (getData.purchasedResult == Server1.ePurchaseResult.Purchased)
                {
                    // 검증 성공
                    purchaseResult = Server1.eStorePurchaseResult.Purchased;
                }
                // 알림 팝업
                caller.OnResult(ProductIDToStoreID(productID), purchaseResult);
            }
            else
            {
                // On a server error only the popup appears, and caller.OnResult is not called for
                // this purchase.
                SystemPopupManager.Instance.Show(Server1.eSystemPopupType.ErrorConnectToServer, string.Empty, string.Empty, string.Empty);
            }
        }
    }
}
