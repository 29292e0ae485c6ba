// Stand-in for UnityEngine.Purchasing.Product, ProductCollection, ProductDefinition and ProductType (Unity IAP): the products the store knows.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
        }

        public ProductDefinition definition { get; }

        public bool availableToPurchase
        {
            get { return true; }
        }

        public override string ToString()
        {
            return definition.id;
        }
    }

    public class ProductDefinition
    {
        internal ProductDefinition(string id)
        {
            this.id = id;
        }

        public string id { get; }
    }

    public class ProductCollection
    {
        private readonly List<Product> m_products;

        internal ProductCollection(List<Product> products)
        {
            m_products = new List<Product>(products);
        }

        public Product WithID(string id)
        {
            return m_products.Find(p => p.definition.id == id);
        }
    }

    public enum ProductType
    {
        Consumable,
        NonConsumable,
    }
}
