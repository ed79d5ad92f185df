using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// In-app purchases over Unity IAP: the store is set up with the non-consumable products, and a
/// bought one is announced through OnPurchaseNonConsumable.
/// </summary>
public class PurchaseManager : MonoBehaviour, IStoreListener
{
    private static IStoreController storeController;

    /// <summary>
    /// Ids of the non-consumable products, such as "no_ads".
    /// </summary>
    public string[] nonConsumables;

    public static event Action<PurchaseEventArgs> OnPurchaseNonConsumable;

    void Awake()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (string id in nonConsumables)
        {
            builder.AddProduct(id, ProductType.NonConsumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
    }

    /// <summary>
    /// Whether the product has a receipt, that is, was bought.
    /// </summary>
    public static bool CheckBuyState(string id)
    {
        return storeController.products.WithID(id).hasReceipt;
    }

    /// <summary>
    /// Called by a store button with the index of the product in nonConsumables.
    /// </summary>
    public void BuyNonConsumable(int index)
    {
        storeController.InitiatePurchase(nonConsumables[index]);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (Array.IndexOf(nonConsumables, args.purchasedProduct.definition.id) >= 0 && OnPurchaseNonConsumable != null)
        {
            OnPurchaseNonConsumable(args);
        }
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        Debug.Log("Purchase of " + product.definition.id + " failed: " + reason);
    }
}
