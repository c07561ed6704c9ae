// Stand-in for Unity IAP's products (UnityEngine.Purchasing): what the game defines and what the store
// tells about each product.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public class ProductDefinition
    {
        internal ProductDefinition(string id)
        {
            this.id = id;
        }

        public string id { get; }
    }

    public class ProductMetadata
    {
        internal ProductMetadata(string localizedPriceString, string localizedTitle, string isoCurrencyCode)
        {
            this.localizedPriceString = localizedPriceString;
            this.localizedTitle = localizedTitle;
            this.isoCurrencyCode = isoCurrencyCode;
        }

        public string localizedPriceString { get; }
        public string localizedTitle { get; }
        public string isoCurrencyCode { get; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition, ProductMetadata metadata)
        {
            this.definition = definition;
            this.metadata = metadata;
        }

        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }

        public bool availableToPurchase
        {
            // Every product reads as purchasable here, while in Unity IAP this is false for a
            // product the store does not offer.
            get { return true; }
        }
    }

    public class ProductCollection
    {
        readonly List<Product> products;

        internal ProductCollection(IEnumerable<Product> products)
        {
            this.products = products.ToList();
        }

        public Product WithID(string id)
        {
            return products.FirstOrDefault(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; }
    }

    public enum PurchaseProcessingResult
    {
        /// <summary>
        /// Unity IAP also has Pending, for a purchase that the game confirms later.
        /// </summary>
        Complete = 0
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined = 5
    }

    // The stand-in store's initialization never fails, so no reason is given.
    public enum InitializationFailureReason
    {
    }
}
