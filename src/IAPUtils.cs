/*
 * Acts as a singleton store listener for Unity IAP. The constructor registers three products and
 * starts asynchronous initialization. OnInitialized later stores the controller and extensions
 * that IsInitialized checks. BuyProduct(IAPRequest) keeps at most one pending request per product
 * id. ProcessPurchase runs the matching callback and removes its entry, and OnPurchaseFailed
 * removes entries too. ProcessPurchase returns Complete after every purchase it processes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPUtils : IStoreListener
{
    private static IAPUtils instance;

    private IStoreController mStoreController;
    private IExtensionProvider mStoreExtensionProvider;

    private Dictionary<String, IAPRequest> requestsQueue;

    private IAPUtils()
    {
        InitializePurchasing();
        requestsQueue = new Dictionary<String, IAPRequest>();
    }

    public static void Initialize()
    {
        // A new instance is also created while the old one is still uninitialized, which starts
        // another initialization and drops any requests queued on the old instance.
        if (instance == null || !instance.IsInitialized()) instance = new IAPUtils();
    }

    public static IAPUtils GetInstance()
    {
        if (instance == null) throw new NullReferenceException("IAP was not being initialized");
        return instance;
    }

    private void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        // These ids must match the ones callers put in their IAPRequest objects.
        builder.AddProduct("22337", ProductType.Consumable);
        builder.AddProduct("23337", ProductType.Consumable);
        builder.AddProduct("21337", ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return mStoreController != null && mStoreExtensionProvider != null;
    }

    /// <summary>
    /// Purchases only start after OnInitialized has run and the product is found and available.
    /// Otherwise this just logs.
    /// </summary>
    private void BuyProduct(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = mStoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                mStoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                Debug.Log("product:");
                Debug.Log(product);
                Debug.Log("product.availableToPurchase:");
                if (product != null) Debug.Log(product.availableToPurchase);
            }
        }
        // Otherwise ...
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void BuyProduct(IAPRequest request)
    {
        // A second request for an id already pending is ignored. The entry is added before the
        // attempt and stays even if no purchase was started. Later requests for that id are
        // ignored until ProcessPurchase or OnPurchaseFailed removes it.
        if (!requestsQueue.ContainsKey(request.productId))
        {
            requestsQueue.Add(request.productId, request);
            BuyProduct(request.productId);
        }
    }

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restoring is only attempted on iOS. Other platforms just log.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = mStoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Restored transactions are delivered through ProcessPurchase. With no queued request,
            // they reach the unknown-product branch there.
            apple.RestoreTransactions((bool result) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        mStoreController = controller;
        mStoreExtensionProvider = extensions;
    }
    
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        string productId = args.purchasedProduct.definition.id;

        // Only purchases started through BuyProduct(IAPRequest) have a callback to run.
        if (requestsQueue.ContainsKey(productId))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", productId));
            // The callback runs before the entry is removed. If it throws, the entry stays and
            // Complete is never returned.
            requestsQueue[productId].callback();
            requestsQueue.Remove(productId);
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unknown product: '{0}'", productId));
            requestsQueue.Remove(productId);
        }
        // Returning Complete tells the store the transaction is finished, even when no request
        // matched.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
        requestsQueue.Remove(product.definition.storeSpecificId);
    }    
}
