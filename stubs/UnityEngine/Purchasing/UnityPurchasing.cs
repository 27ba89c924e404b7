// Stand-in for Unity IAP: a store that knows the products it is given, without prices, and leaves every purchase unpaid unless the host pays.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }

    public enum PurchaseProcessingResult { Complete }

    public enum InitializationFailureReason { PurchasingUnavailable }

    public enum PurchaseFailureReason { UserCancelled, PaymentDeclined }

    public interface IPurchasingModule { }

    public interface IStoreExtension { }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            // The product type is ignored, so consumable and non-consumable products behave the
            // same here.
            products.Add(new ProductDefinition(id));
            return this;
        }
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id)
        {
            this.id = id;
        }

        public string id { get; }
    }

    // The store answers no price, so all of it is empty.
    public class ProductMetadata
    {
        public string localizedPriceString { get; } = string.Empty;
        public decimal localizedPrice { get; }
        public string isoCurrencyCode { get; } = string.Empty;
    }

    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
        }

        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; } = new ProductMetadata();
        public string receipt { get; internal set; }
    }

    public class ProductCollection
    {
        private readonly Dictionary<string, Product> byId = new Dictionary<string, Product>();

        internal ProductCollection(IEnumerable<ProductDefinition> definitions)
        {
            foreach (var definition in definitions)
            {
                byId[definition.id] = new Product(definition);
            }
        }

        public Product WithID(string id)
        {
            return byId.TryGetValue(id, out var product) ? product : null;
        }
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; }
    }

    public static class UnityPurchasing
    {
        // Set by a test to have the player pay for each purchase; otherwise payment is declined.
        public static bool PayForPurchases;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Debug.Log("[UnityPurchasing] store initialized with " + builder.products.Count + " products");
            var store = new Store(listener, new ProductCollection(builder.products));
            // OnInitialized is called at once, before Initialize returns, and OnInitializeFailed
            // is never called, whereas Unity IAP initializes asynchronously and may fail.
            listener.OnInitialized(store, store);
        }

        private class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            private readonly IStoreListener listener;

            public Store(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; }

            public void InitiatePurchase(string productId)
            {
                var product = products.WithID(productId);

                if (!PayForPurchases)
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }

                product.receipt = "{\"Store\":\"none\",\"TransactionID\":\"" + Guid.NewGuid().ToString("N") + "\",\"Payload\":\"\"}";
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            }

            public T GetExtension<T>() where T : IStoreExtension
            {
                return (T)(object)this;
            }

            public void RestoreTransactions(Action<bool> callback)
            {
                // Reports success at once without restoring any purchase, unlike Apple's store,
                // which replays past transactions through ProcessPurchase.
                callback(true);
            }
        }
    }
}
