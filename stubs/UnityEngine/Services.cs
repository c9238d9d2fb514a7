// Stand-ins for Unity's services: Analytics prints each event, Unity Ads plays every rewarded
// video to its end, and Purchasing is a store with no prices that answers every purchase unpaid.
using System;
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        /// <summary>
        /// This always returns Ok, while Unity's can also report results such as AnalyticsDisabled
        /// or TooManyItems.
        /// </summary>
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            List<string> parts = new List<string>();
            foreach (KeyValuePair<string, object> pair in eventData) parts.Add(pair.Key + "=" + pair.Value);
            Console.WriteLine("Analytics: " + customEventName + " {" + string.Join(", ", parts) + "}");
            return AnalyticsResult.Ok;
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string gameId) { initialized = true; }
        /// <summary>
        /// The placement is ignored, and the only check is that Initialize was called, while Unity
        /// answers per placement, by whether an ad is ready for it.
        /// </summary>
        public static bool IsReady(string placementId) { return initialized; }

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("Unity Ads: " + placementId + " played to the end");
            // The callback runs at once with Finished even when Initialize was never called, while
            // Unity reports after the ad closes, and Failed when no ad could be shown.
            options.resultCallback(ShowResult.Finished);
        }
    }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType { NonConsumable }
    public enum InitializationFailureReason { }
    public enum PurchaseFailureReason { PaymentDeclined }
    public enum PurchaseProcessingResult { Complete }

    public interface IPurchasingModule { }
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
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public string storeSpecificId { get { return id; } }
    }

    /// <summary>Empty: there is no store to give prices or descriptions.</summary>
    public class ProductMetadata
    {
        public string localizedPriceString { get { return ""; } }
        public string isoCurrencyCode { get { return ""; } }
        public string localizedDescription { get { return ""; } }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; } = new ProductMetadata();
        public bool availableToPurchase { get { return true; } }
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();
        public Product WithID(string id) { return all.Find(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection products = new ProductCollection();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.all.Add(new Product { definition = new ProductDefinition { id = id } });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        static Store store;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            store = new Store { listener = listener, products = builder.products };
            // OnInitialized runs synchronously inside Initialize and OnInitializeFailed is never
            // called, while Unity's purchasing answers later, once it has reached the store.
            listener.OnInitialized(store, store);
        }

        /// <summary>For a test's own call only: the store takes the player's payment for this product from now on.</summary>
        public static void MarkPaid(string productId) { store.paid.Add(productId); }

        class Store : IStoreController, IExtensionProvider
        {
            internal IStoreListener listener;
            internal readonly HashSet<string> paid = new HashSet<string>();
            public ProductCollection products { get; internal set; }

            /// <summary>Unpaid unless a test marked the product paid.</summary>
            public void InitiatePurchase(Product product)
            {
                if (paid.Contains(product.definition.id))
                    listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                else
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}
