// Stand-in for Unity IAP (billing): the products a listener configures and a store that answers each purchase at once — failed (unpaid) unless a test's own call has set the next answer to paid.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// The product, listener and builder types used by the gold shop's purchase code, with a store
    /// that reports each purchase to its listener.
    /// </summary>
    public enum ProductType { Consumable }
    public enum PurchaseProcessingResult { Complete }
    public enum PurchaseFailureReason { ProductUnavailable, PaymentDeclined }
    public enum InitializationFailureReason { PurchasingUnavailable }

    public class ProductDefinition
    {
        public string id { get; }
        internal ProductDefinition(string id) { this.id = id; }
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        internal Product(ProductDefinition definition) { this.definition = definition; }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
    }

    public interface IExtensionProvider { }

    public interface IStoreController
    {
        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition(id));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        // Set only by a test's own call: the store's answer to the next purchase, used up by it; false (the default) means the payment fails.
        public static bool NextPurchasePaid;

        /// <summary>
        /// Calls OnInitialized before returning, while Unity IAP answers later, once the store has
        /// responded.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store(listener, builder.products);
            listener.OnInitialized(store, store);
        }

        class Store : IStoreController, IExtensionProvider
        {
            readonly IStoreListener listener;
            readonly List<ProductDefinition> products;
            internal Store(IStoreListener listener, List<ProductDefinition> products) { this.listener = listener; this.products = products; }

            public void InitiatePurchase(string productId)
            {
                ProductDefinition known = products.Find(p => p.id == productId);
                var product = new Product(known ?? new ProductDefinition(productId));
                bool paid = NextPurchasePaid;
                NextPurchasePaid = false;
                // The PurchaseProcessingResult from ProcessPurchase is ignored here. In Unity IAP,
                // Complete finishes the transaction and Pending keeps it open.
                if (known == null) listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                else if (paid) listener.ProcessPurchase(new PurchaseEventArgs(product));
                else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}
