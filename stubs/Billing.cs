// Stand-in for the Prime31 Google Play billing plug-in (GoogleIAB, GoogleIABManager): no store here, so it
// answers unpaid. init reports billing supported, queryInventory answers with the skus asked and no
// purchases, purchaseProduct answers purchase failed. The manager's report methods raise its events, as the
// native plug-in's messages do; only a test's own call gives an owned purchase.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
    public class GooglePurchase
    {
        public string productId;
    }

    public class GoogleSkuInfo
    {
        public string productId;
    }

    public static class GoogleIAB
    {
        public static void init(string publicKey)
        {
            Debug.Log("billing: init");
            GoogleIABManager.billingSupported();
        }

        public static void queryInventory(string[] skus)
        {
            GoogleIABManager.queryInventorySucceeded(new List<GooglePurchase>(), skus.Select(s => new GoogleSkuInfo { productId = s }).ToList());
        }

        public static void purchaseProduct(string sku)
        {
            Debug.Log("billing: purchase " + sku);
            GoogleIABManager.purchaseFailed(sku + " not paid", 1);
        }
    }

    public static class GoogleIABManager
    {
        public static event Action billingSupportedEvent;
        public static event Action<string> billingNotSupportedEvent;
        public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
        public static event Action<string> queryInventoryFailedEvent;
        public static event Action<GooglePurchase> purchaseSucceededEvent;
        public static event Action<string, int> purchaseFailedEvent;

        public static void billingSupported() { billingSupportedEvent?.Invoke(); }
        public static void billingNotSupported(string error) { billingNotSupportedEvent?.Invoke(error); }
        public static void queryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { queryInventorySucceededEvent?.Invoke(purchases, skus); }
        public static void queryInventoryFailed(string error) { queryInventoryFailedEvent?.Invoke(error); }
        public static void purchaseSucceeded(GooglePurchase purchase) { purchaseSucceededEvent?.Invoke(purchase); }
        public static void purchaseFailed(string error, int response) { purchaseFailedEvent?.Invoke(error, response); }
    }
}
