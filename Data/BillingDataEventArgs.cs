/*
 * Event payload for billing results: a boolean flag, a list of Google Play product details and a
 * list of purchases.
 */
using Android.BillingClient.Api;
using System;
using System.Collections.Generic;

namespace Com.TalmeRex.Launcher.WinX.Data
{
    public class BillingDataEventArgs : EventArgs
    {
        public bool ContainsSkuDetails { get; set; }
        public IList<ProductDetails> SkuDetails { get; set; }
        public IList<Purchase> PurchaseDetails { get; set; }
    }
}
