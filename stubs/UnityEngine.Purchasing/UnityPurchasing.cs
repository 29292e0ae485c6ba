// Stand-in for UnityEngine.Purchasing.UnityPurchasing (Unity IAP): initialises on the next frame with the products the game configured; every purchase is answered as unpaid unless a test has put its own store in Store.
using System;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        /// <summary>
        /// The store that answers purchases. Null (unpaid) everywhere but in tests/: only a test
        /// puts its own IStandInStore here. The stand-in holds no store that pays.
        /// </summary>
        public static IStandInStore Store { get; set; }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Host.Log("Billing: initialising with " + builder.Products.Count + " products");
            StandInStoreController controller = new StandInStoreController(listener, new ProductCollection(builder.Products));
            Host.NextFrame(() => listener.OnInitialized(controller, new StandInExtensionProvider()));
        }
    }

    /// <summary>
    /// Test seam: a store that decides whether a purchase is paid. Implemented only in tests/.
    /// </summary>
    public interface IStandInStore
    {
        bool Pay(Product product);
    }

    internal class StandInStoreController : IStoreController
    {
        private readonly IStoreListener m_listener;

        internal StandInStoreController(IStoreListener listener, ProductCollection products)
        {
            m_listener = listener;
            this.products = products;
        }

        public ProductCollection products { get; }

        public void InitiatePurchase(Product product)
        {
            string id = product.definition.id;
            Host.Log("Billing: purchase of " + id + " started");
            IStandInStore store = UnityPurchasing.Store;
            bool paid = store != null && store.Pay(product);
            Host.NextFrame(() =>
            {
                if (paid)
                {
                    Host.Log("Billing: purchase of " + id + " paid");
                    m_listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
                else
                {
                    Host.Log("Billing: purchase of " + id + " failed: " + PurchaseFailureReason.PaymentDeclined);
                    m_listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
            });
        }
    }

    internal class StandInExtensionProvider : IExtensionProvider, IAppleExtensions
    {
        public T GetExtension<T>() where T : IStoreExtension
        {
            object extension = this;
            return extension is T ? (T)extension : default(T);
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            Host.Log("Billing: restore found nothing to restore");
            Host.NextFrame(() => callback(true));
        }
    }
}
