// Stand-in for Unity IAP (UnityEngine.Purchasing). There is no store: Initialize succeeds at once
// and hands the listener a controller; a purchase answers unpaid (OnPurchaseFailed with
// PaymentDeclined). Only test code may set UnityPurchasing.TestOnlyPurchasesPaid, which makes a
// purchase answer paid through ProcessPurchase with a Google Play-shaped receipt.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction,
        Unknown
    }

    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            return instance;
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        ConfigurationBuilder()
        {
        }

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public class ProductDefinition
    {
        internal ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }

        public string id { get; private set; }
        public ProductType type { get; private set; }
    }

    public class ProductMetadata
    {
        internal ProductMetadata()
        {
        }

        public decimal localizedPrice { get { return 0m; } }
        public string isoCurrencyCode { get { return "USD"; } }
    }

    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            metadata = new ProductMetadata();
        }

        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public string receipt { get; internal set; }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; private set; }
    }

    public interface IExtensionProvider
    {
    }

    public interface IStoreController
    {
        void InitiatePurchase(string productId);
        void ConfirmPendingPurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// Test code only: when true, a purchase answers paid (ProcessPurchase with a receipt)
        /// instead of unpaid (OnPurchaseFailed). The game itself never sets it.
        /// </summary>
        public static bool TestOnlyPurchasesPaid;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            listener.OnInitialized(new StoreController(listener, builder.products), new ExtensionProvider());
        }

        sealed class ExtensionProvider : IExtensionProvider
        {
        }

        sealed class StoreController : IStoreController
        {
            readonly IStoreListener listener;
            readonly List<ProductDefinition> products;

            internal StoreController(IStoreListener listener, List<ProductDefinition> products)
            {
                this.listener = listener;
                this.products = products;
            }

            public void InitiatePurchase(string productId)
            {
                ProductDefinition definition = products.Find(p => p.id == productId);
                if (definition == null)
                {
                    listener.OnPurchaseFailed(new Product(new ProductDefinition(productId, ProductType.Consumable)), PurchaseFailureReason.ProductUnavailable);
                    return;
                }
                var product = new Product(definition);
                if (!TestOnlyPurchasesPaid)
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                product.receipt = Receipt(definition.id);
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            }

            public void ConfirmPendingPurchase(Product product)
            {
            }

            static string Receipt(string productId)
            {
                string orderId = "TEST." + Guid.NewGuid().ToString("N");
                string json = JsonSerializer.Serialize(new Dictionary<string, object>
                {
                    { "orderId", orderId },
                    { "productId", productId },
                    { "purchaseState", 0 },
                    { "purchaseToken", "test-token-" + Guid.NewGuid().ToString("N") }
                });
                string skuDetails = JsonSerializer.Serialize(new Dictionary<string, object>
                {
                    { "productId", productId },
                    { "type", "inapp" },
                    { "price_currency_code", "USD" }
                });
                string payload = JsonSerializer.Serialize(new Dictionary<string, string>
                {
                    { "json", json },
                    { "signature", string.Empty },
                    { "skuDetails", skuDetails }
                });
                return JsonSerializer.Serialize(new Dictionary<string, string>
                {
                    { "Store", "GooglePlay" },
                    { "TransactionID", orderId },
                    { "Payload", payload }
                });
            }
        }
    }
}
