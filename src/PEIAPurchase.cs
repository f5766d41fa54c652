/*
 * Wraps Unity IAP as an IStoreListener: once the store reports initialization, the controller and
 * extensions are kept in static fields shared by every instance. Lookups for price, title and
 * description fetch the product by id and fall back when the store is not ready, and Purchase
 * starts a transaction only for an available product. Outcomes come back through ProcessPurchase
 * and OnPurchaseFailed, which forward the product to the two Action hooks.
 */
using System.Collections.Generic;
using System;
using UnityEngine.Purchasing;
using UnityEngine;
public class IAPProduct {
public string productId;
public ProductType type;
public IAPProduct(string productId, ProductType type) {
    this.productId = productId;
    this.type = type;
}
}
public class PEIAPurchase : IStoreListener {
public Action<Product> handleSuccessPurchase;
public Action<Product> handleFaliedPurchase;
private List<IAPProduct> products;

/// <summary>
/// Static so any listener instance sees a store initialized through another one.
/// </summary>
static IStoreController m_StoreController;
static IExtensionProvider m_StoreExtensionProvider;

bool IsInitialized() {
    return m_StoreController != null && m_StoreExtensionProvider != null;
}

public Product ProductForId(string productId) {
    if(!IsInitialized()) {
        return null;
    }
    return m_StoreController.products.WithID(productId);
}

/// <summary>
/// Returns null when the store is not ready or the id is unknown, while the title and description
/// lookups return an empty string instead.
/// </summary>
public string PriceForProductId(string productId) {
    var p = ProductForId(productId);
    return p!=null? p.metadata.localizedPriceString : null;
}

public string TitleForProductId(string productId) {
    var p = ProductForId(productId);
    return p!=null? p.metadata.localizedTitle : string.Empty;
}

public string DescriptionForProductId(string productId) {
    var p = ProductForId(productId);
    return p!=null? p.metadata.localizedDescription : string.Empty;
}

/// <summary>
/// Does nothing at all, not even logging, before the store has initialized.
/// </summary>
public void Purchase(string productId) {
    if (IsInitialized()) {
        Product p = m_StoreController.products.WithID(productId);

        if (p != null && p.availableToPurchase) {
            m_StoreController.InitiatePurchase(p);
        } else {
            Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
        }
    }
}

// Unity IAP ============
public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
    m_StoreController = controller;
    m_StoreExtensionProvider = extensions;
}

public void OnInitializeFailed(InitializationFailureReason error) {
    Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
}

/// <summary>
/// Reports every purchase as Complete right after the success hook runs, so the store treats it as
/// finished.
/// </summary>
public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
    if(handleSuccessPurchase!=null) {
        handleSuccessPurchase(args.purchasedProduct);
    }

    return PurchaseProcessingResult.Complete;
}

public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
    if(handleFaliedPurchase!=null) {
        handleFaliedPurchase(product);
    }
    Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
}
}
