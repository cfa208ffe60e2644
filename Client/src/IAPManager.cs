/*
 * Sells consumable products through Unity IAP and passes each completed purchase to the game
 * server. Start, or a direct call to InitializePurchasing, registers every shop item from the
 * local repository and starts Unity IAP with this object as listener. OnInitialized then stores
 * the controller and extension provider, and BuyProduct can start a purchase only after that.
 * Unity IAP calls ProcessPurchase for each bought product, which maps the product id back to a
 * shop item, takes the purchase token, signature and raw purchase JSON from the receipt, and sends
 * them with the item id in an ApplyShopItem request.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using SharedLib;

public class IAPManager : MonoBehaviour, IStoreListener
{
    private IStoreController storeController;
    private IExtensionProvider extensionProvider;

    /// <summary>
    /// True only after OnInitialized has run and stored both objects; until then BuyProduct refuses
    /// to buy.
    /// </summary>
    private bool IsInitialized { get { return storeController != null && extensionProvider != null; } }

    private void Start()
    {
        if (storeController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        // Prevents products from being registered and Unity IAP from being started a second time
        // once initialization has completed.
        if (IsInitialized) { return; }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        var items = IUMobileApp.Repo.ShopItemRepo.GetAll();
        foreach (var x in items)
        {
            // Each shop item is registered as consumable, so it can be bought repeatedly, with its
            // ServiceShopItemId as the id in each of the three listed stores.
            builder.AddProduct(x.ServiceShopItemId, ProductType.Consumable, new IDs
                {
                    {x.ServiceShopItemId, GooglePlay.Name},
                    {x.ServiceShopItemId, MacAppStore.Name},
                    {x.ServiceShopItemId, WinRT.Name}
                });
        }
        UnityPurchasing.Initialize(this, builder);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        var shopItem = IUMobileApp.Repo.ShopItemRepo.GetByServiceShopItemId(args.purchasedProduct.definition.id);

        if (shopItem != null)
        {
            try
            {
                var purchaseToken = string.Empty;
                var signature = string.Empty;
                var json = string.Empty;

                // The receipt is nested JSON: the outer object's Payload string is parsed again,
                // and its json string is kept raw for the request and parsed a third time to read
                // purchaseToken and signature.
                var jsonNode = SimpleJSON.JSON.Parse(args.purchasedProduct.receipt);
                Debug.Log("#### Receipt parsed");
                jsonNode = SimpleJSON.JSON.Parse(jsonNode["Payload"].Value);
                Debug.Log("#### Payload parsed");
                json = jsonNode["json"].Value;
                jsonNode = SimpleJSON.JSON.Parse(jsonNode["json"].Value);
                Debug.Log("#### Purchase data parsed");
                purchaseToken = jsonNode["purchaseToken"].Value;
                signature = jsonNode["signature"].Value;

                PhotonClient.Instance.SendRequest<int>(RequestCode.ApplyShopItem, null, shopItem.Id, purchaseToken, signature, json);
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            }
            catch (System.Exception ex)
            {
                Debug.LogWarning("ProcessPurchase: FAIL. Exception: " + ex.Message);
                // Every path returns Complete, so Unity IAP treats the purchase as finished
                // whether the request was sent, parsing threw, or the product was unknown.
                return PurchaseProcessingResult.Complete;
            }
            return PurchaseProcessingResult.Complete;
        }
        Debug.LogWarning(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        storeController = controller;
        extensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.LogWarning("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public void BuyProduct(string serviceShipItemId) { 
        if (IsInitialized)
        {
            var product = storeController.products.WithID(serviceShipItemId);
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                storeController.InitiatePurchase(product);
            }
            else
            {
                Debug.LogWarning("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.LogWarning("BuyProductID FAIL. Not initialized.");
        }
    }
}
