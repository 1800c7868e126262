// Stand-in for Unity IAP (UnityEngine.Purchasing, billing): a purchase goes to the store that the purchasing module brings; the standard module's store answers every purchase unpaid (OnPurchaseFailed) and restore restores nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }
    public enum PurchaseProcessingResult { Complete }
    public enum PurchaseFailureReason { ProductUnavailable, PaymentDeclined }
    public enum InitializationFailureReason { PurchasingUnavailable }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public ProductType type { get; private set; }
        public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        internal Product(ProductDefinition definition) { this.definition = definition; }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }
        internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        void InitiatePurchase(string productId);
    }

    public interface IStoreExtension { }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    /// <summary>The store behind a purchasing module: it asks for the payment and says whether it was made.</summary>
    public interface IStore
    {
        bool Purchase(ProductDefinition product);
    }

    public interface IPurchasingModule
    {
        IStore CreateStore();
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
        /// <summary>
        /// Every purchase from this store is refused as unpaid; Unity's standard module hands
        /// purchases on to the platform's app store.
        /// </summary>
        public IStore CreateStore() { return new UnpaidStore(); }

        class UnpaidStore : IStore
        {
            public bool Purchase(ProductDefinition product)
            {
                Console.WriteLine("[Store] " + product.id + ": the payment was not made");
                return false;
            }
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly IPurchasingModule module;
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        ConfigurationBuilder(IPurchasingModule module) { this.module = module; }

        public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(module); }
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StoreController controller = new StoreController(listener, builder.module.CreateStore(), builder.products);
            // OnInitialized runs before Initialize returns; in Unity IAP it comes later, once the
            // store has answered.
            listener.OnInitialized(controller, controller);
        }
    }

    class StoreController : IStoreController, IExtensionProvider, IAppleExtensions
    {
        readonly IStoreListener listener;
        readonly IStore store;
        readonly List<ProductDefinition> products;

        internal StoreController(IStoreListener listener, IStore store, List<ProductDefinition> products)
        {
            this.listener = listener;
            this.store = store;
            this.products = products;
        }

        /// <summary>
        /// The purchase is settled before this call returns, and the result of ProcessPurchase is
        /// ignored; in Unity IAP the answer comes later through the listener.
        /// </summary>
        public void InitiatePurchase(string productId)
        {
            ProductDefinition definition = products.Find(p => p.id == productId);
            if (definition == null) listener.OnPurchaseFailed(new Product(new ProductDefinition(productId, ProductType.Consumable)), PurchaseFailureReason.ProductUnavailable);
            else if (store.Purchase(definition)) listener.ProcessPurchase(new PurchaseEventArgs(new Product(definition)));
            else listener.OnPurchaseFailed(new Product(definition), PurchaseFailureReason.PaymentDeclined);
        }

        public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }

        /// <summary>
        /// Nothing is asked of Apple's store: no purchase is restored and the callback gets true.
        /// </summary>
        public void RestoreTransactions(Action<bool> callback)
        {
            Console.WriteLine("[Store] Restore purchases: nothing to restore");
            if (callback != null) callback(true);
        }
    }
}
