// Stand-in for the app store's in-app billing that the game's store bridges (GooglePlatform,
// ProductInfoManager) talk to. It knows no products and takes no payment: every purchase ends
// unpaid, unless a test's own call to CompleteNextPurchase says otherwise for the next one.
using System;

namespace PlatformServices
{
    public static class Store
    {
        /// <summary>A product as the store sells it: its price as shown to the buyer and its currency.</summary>
        public class Product
        {
            public string id;
            public string price;
            public string currencyCode;
        }

        static string nextReceipt;

        /// <summary>The products of these ids that the store sells: none.</summary>
        public static Product[] RequestProducts(string[] productIds)
        {
            return new Product[0];
        }

        /// <summary>Buys one product for an order: paid gets the receipt, unpaid the reason it was not paid.</summary>
        public static void Buy(string productId, string orderId, Action<string> paid, Action<string> unpaid)
        {
            string receipt = nextReceipt;
            nextReceipt = null;
            if (receipt == null) unpaid("the store took no payment for " + productId);
            else paid(receipt);
        }

        /// <summary>For tests only: the next purchase is paid and hands on this receipt.</summary>
        public static void CompleteNextPurchase(string receipt)
        {
            nextReceipt = receipt;
        }
    }
}
