// Stand-in for the Unity IAP billing service (UnityEngine.Purchasing): the types PEIAPurchase names and
// a store controller, handed to a listener's OnInitialized as Unity IAP would, that finds the products it
// was given by id and answers every purchase unpaid. Only a caller's own ProcessPurchase stands for a paid one.
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, ProductUnavailable, PaymentDeclined, UserCancelled, Unknown }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public interface IExtensionProvider { }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public class ProductDefinition
    {
        public string id, storeSpecificId;
        public ProductType type;
    }

    public class ProductMetadata
    {
        public string localizedPriceString, localizedTitle, localizedDescription;
    }

    public class Product
    {
        public readonly ProductDefinition definition;
        public readonly ProductMetadata metadata;
        /// <summary>
        /// Always true in this stub. Unity IAP sets it from what the store reports.
        /// </summary>
        public bool availableToPurchase = true;

        public Product(string id, ProductType type, string price, string title, string description)
        {
            definition = new ProductDefinition { id = id, storeSpecificId = id, type = type };
            metadata = new ProductMetadata { localizedPriceString = price, localizedTitle = title, localizedDescription = description };
        }
    }

    public class ProductCollection
    {
        readonly Product[] _all;
        internal ProductCollection(Product[] all) { _all = all; }
        public Product WithID(string id) => _all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public readonly Product purchasedProduct;
        public PurchaseEventArgs(Product product) { purchasedProduct = product; }
    }

    public class StandInStoreController : IStoreController, IExtensionProvider
    {
        readonly IStoreListener _listener;
        public ProductCollection products { get; }

        public StandInStoreController(IStoreListener listener, params Product[] listed)
        {
            _listener = listener;
            products = new ProductCollection(listed);
        }

        public void InitiatePurchase(Product product) => _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
    }
}
