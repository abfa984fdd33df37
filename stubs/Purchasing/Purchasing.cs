// Stand-in for UnityEngine.Purchasing: initializes with the products it is given; every purchase fails unpaid unless a test sets StandardPurchasingModule.TestPays.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }
    public enum PurchaseProcessingResult { Complete }
    public enum PurchaseFailureReason { PaymentDeclined }
    public enum InitializationFailureReason { PurchasingUnavailable }

    public class StandardPurchasingModule
    {
        /// <summary>Set only by a test's own code: purchases then reach ProcessPurchase instead of failing.</summary>
        public static bool TestPays;
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = id } });
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public string storeSpecificId { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        /// <summary>
        /// This is always true here, while in Unity IAP it is false for a product that the store
        /// did not return.
        /// </summary>
        public bool availableToPurchase => true;
        public string receipt { get; internal set; } = "";
        public string transactionID { get; internal set; } = "";
    }

    public class ProductCollection
    {
        internal List<Product> all;
        public Product WithID(string id) => all.Find(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store { listener = listener, products = new ProductCollection { all = builder.products } };
            // OnInitialized runs at once, before Initialize returns; Unity IAP calls it later,
            // once the store has answered.
            listener.OnInitialized(store, store);
        }

        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            public IStoreListener listener;
            public ProductCollection products { get; set; }

            public void InitiatePurchase(Product product)
            {
                // The product keeps its empty receipt and transaction ID here, while Unity IAP
                // fills both once a purchase goes through.
                if (StandardPurchasingModule.TestPays)
                    listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                else
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }

            public T GetExtension<T>() => this is T t ? t : default;
            public void RestoreTransactions(Action<bool> callback) => callback?.Invoke(false);
        }
    }
}

namespace UnityEngine.Purchasing.Security
{
    public class GooglePlayReceipt
    {
        public string purchaseToken { get; internal set; }
    }
}
