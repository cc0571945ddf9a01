// Stand-in for Google Play Billing (Xamarin.Android.Google.BillingClient, v5/v6 shape), which no
// registry serves. It answers unpaid: the products and their prices come from the device's
// configuration (StandIn.Device.Config.Products), the purchase list is empty, and a purchase flow
// launched is recorded (BillingClient.LaunchedFlows) and ends cancelled by the user. Only a test's own
// call to BillingClient.AddPurchaseForTest adds a purchase; nothing in the device or the app calls it.
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using StandIn;

namespace Android.BillingClient.Api
{
    /// <summary>
    /// Answers billing calls from one static in-memory purchase list and the products in the
    /// device's configuration. Every result is turned into ServiceDisconnected until the callback
    /// that StartConnection queues on the main looper marks the client ready, and Dispose clears
    /// that again. The parameter builders only store what they are given, for the client to read
    /// back.
    /// </summary>
    public enum BillingResponseCode
    {
        /// <summary>
        /// Only five of the library's response codes exist here, so codes such as
        /// BillingUnavailable or DeveloperError are never given.
        /// </summary>
        ServiceDisconnected = -1,
        Ok = 0,
        UserCanceled = 1,
        ItemAlreadyOwned = 7,
        ItemNotOwned = 8,
    }

    public enum PurchaseState
    {
        UnspecifiedState = 0,
        Purchased = 1,
        Pending = 2,
    }

    public partial class BillingResult : Java.Lang.Object
    {
        internal BillingResult(BillingResponseCode code) => ResponseCode = code;

        public BillingResponseCode ResponseCode { get; }
    }

    public partial interface IPurchasesUpdatedListener : IJavaObject
    {
        void OnPurchasesUpdated(BillingResult billingResult, IList<Purchase> purchases);
    }

    public partial interface IBillingClientStateListener : IJavaObject
    {
        void OnBillingSetupFinished(BillingResult billingResult);
        void OnBillingServiceDisconnected();
    }

    public partial interface IAcknowledgePurchaseResponseListener : IJavaObject
    {
        void OnAcknowledgePurchaseResponse(BillingResult billingResult);
    }

    public partial class BillingClient : Java.Lang.Object
    {
        /// <summary>
        /// One list is shared by every client in the process, so a purchase added or consumed
        /// through one client shows in all of them; the library instead reports the purchases of
        /// the signed-in account.
        /// </summary>
        private static readonly List<Purchase> purchases = new();
        private IPurchasesUpdatedListener listener;

        private BillingClient() { }

        /// <summary>The purchase flows the app launched, the newest last.</summary>
        public static List<BillingFlowParams> LaunchedFlows { get; } = new();

        /// <summary>For tests only: the account owns the product from now on (an unacknowledged purchase).</summary>
        public static Purchase AddPurchaseForTest(string productId, string productType = ProductType.Inapp)
        {
            var purchase = new Purchase(productId, productType);
            lock (purchases)
            {
                purchases.Add(purchase);
            }
            return purchase;
        }

        public static Builder NewBuilder(Context context) => new();

        public partial class Builder : Java.Lang.Object
        {
            private readonly BillingClient client = new();

            internal Builder() { }

            public Builder SetListener(IPurchasesUpdatedListener listener)
            {
                client.listener = listener;
                return this;
            }

            /// <summary>
            /// Ignored here, and Build returns the client whether or not this was called, whereas
            /// the library's build throws when pending purchases were not enabled.
            /// </summary>
            public Builder EnablePendingPurchases() => this;

            public BillingClient Build() => client;
        }

        public static partial class SkuType
        {
            public const string Inapp = "inapp";
            public const string Subs = "subs";
        }

        public static partial class ProductType
        {
            public const string Inapp = "inapp";
            public const string Subs = "subs";
        }

        public bool IsReady { get; private set; }

        private BillingResult Result(BillingResponseCode code) => new(IsReady ? code : BillingResponseCode.ServiceDisconnected);

        public void StartConnection(IBillingClientStateListener stateListener) => Looper.MainLooper.Enqueue(null, () =>
        {
            IsReady = true;
            stateListener.OnBillingSetupFinished(Result(BillingResponseCode.Ok));
        }, 0);

        public Task<QueryProductDetailsResult> QueryProductDetailsAsync(QueryProductDetailsParams queryParams) => Task.FromResult(new QueryProductDetailsResult(Result(BillingResponseCode.Ok),
            !IsReady ? new List<ProductDetails>() : Device.Config.Products.Where(p => queryParams.Products.Any(q => q.ProductId == p.Id && q.ProductType == p.Type)).Select(p => new ProductDetails(p)).ToList()));

        public Task<QueryPurchasesResult> QueryPurchasesAsync(QueryPurchasesParams queryParams)
        {
            lock (purchases)
            {
                return Task.FromResult(new QueryPurchasesResult(Result(BillingResponseCode.Ok), IsReady ? purchases.Where(p => p.ProductType == queryParams.ProductType).ToList() : new List<Purchase>()));
            }
        }

        public Task<ConsumeResult> ConsumeAsync(ConsumeParams consumeParams)
        {
            lock (purchases)
            {
                bool owned = IsReady && purchases.RemoveAll(p => p.PurchaseToken == consumeParams.PurchaseToken) > 0;
                return Task.FromResult(new ConsumeResult(Result(owned ? BillingResponseCode.Ok : BillingResponseCode.ItemNotOwned), consumeParams.PurchaseToken));
            }
        }

        public void AcknowledgePurchase(AcknowledgePurchaseParams acknowledgeParams, IAcknowledgePurchaseResponseListener responseListener)
        {
            Purchase purchase;
            lock (purchases)
            {
                purchase = purchases.FirstOrDefault(p => p.PurchaseToken == acknowledgeParams.PurchaseToken);
            }
            if (purchase != null)
            {
                purchase.IsAcknowledged = true;
            }
            BillingResult result = Result(purchase != null ? BillingResponseCode.Ok : BillingResponseCode.ItemNotOwned);
            Looper.MainLooper.Enqueue(null, () => responseListener.OnAcknowledgePurchaseResponse(result), 0);
        }

        /// <summary>Records the flow; the user of the stand-in device pays nothing, so it ends cancelled.</summary>
        public BillingResult LaunchBillingFlow(Activity activity, BillingFlowParams flowParams)
        {
            BillingResult result = Result(BillingResponseCode.Ok);
            if (result.ResponseCode == BillingResponseCode.Ok)
            {
                LaunchedFlows.Add(flowParams);
                Looper.MainLooper.Enqueue(null, () => listener?.OnPurchasesUpdated(new BillingResult(BillingResponseCode.UserCanceled), null), 0);
            }
            return result;
        }

        protected override void Dispose(bool disposing) => IsReady = false;
    }

    public sealed partial class QueryProductDetailsResult : Java.Lang.Object
    {
        internal QueryProductDetailsResult(BillingResult result, IList<ProductDetails> productDetails) => (Result, ProductDetails) = (result, productDetails);

        public BillingResult Result { get; }
        public IList<ProductDetails> ProductDetails { get; }
    }

    public sealed partial class QueryPurchasesResult : Java.Lang.Object
    {
        internal QueryPurchasesResult(BillingResult result, IList<Purchase> purchases) => (Result, Purchases) = (result, purchases);

        public BillingResult Result { get; }
        public IList<Purchase> Purchases { get; }
    }

    public sealed partial class ConsumeResult : Java.Lang.Object
    {
        internal ConsumeResult(BillingResult billingResult, string purchaseToken) => (BillingResult, PurchaseToken) = (billingResult, purchaseToken);

        public BillingResult BillingResult { get; }
        public string PurchaseToken { get; }
    }

    public partial class ProductDetails : Java.Lang.Object
    {
        private readonly ProductConfig product;

        internal ProductDetails(ProductConfig product) => this.product = product;

        public string ProductId => product.Id;
        public string ProductType => product.Type;
        public string Title => product.Title;
        public string Description => product.Description;

        /// <summary>The one-time price of an in-app product; null for a subscription.</summary>
        public OneTimePurchaseOfferDetails GetOneTimePurchaseOfferDetails() => product.Type == BillingClient.ProductType.Inapp ? new OneTimePurchaseOfferDetails(product.Price) : null;

        /// <summary>A subscription's one offer with its one pricing phase; null for an in-app product.</summary>
        public IList<SubscriptionOfferDetails> GetSubscriptionOfferDetails() => product.Type == BillingClient.ProductType.Subs ? new List<SubscriptionOfferDetails> { new(product) } : null;

        public sealed partial class OneTimePurchaseOfferDetails : Java.Lang.Object
        {
            internal OneTimePurchaseOfferDetails(string price) => FormattedPrice = price;

            public string FormattedPrice { get; }
        }

        public sealed partial class SubscriptionOfferDetails : Java.Lang.Object
        {
            internal SubscriptionOfferDetails(ProductConfig product)
            {
                OfferToken = "offer-" + product.Id;
                PricingPhases = new PricingPhases(new List<PricingPhase> { new(product.Price) });
            }

            public string OfferToken { get; }
            public PricingPhases PricingPhases { get; }
        }

        public sealed partial class PricingPhases : Java.Lang.Object
        {
            internal PricingPhases(IList<PricingPhase> list) => PricingPhaseList = list;

            public IList<PricingPhase> PricingPhaseList { get; }
        }

        public sealed partial class PricingPhase : Java.Lang.Object
        {
            internal PricingPhase(string price) => FormattedPrice = price;

            public string FormattedPrice { get; }
        }
    }

    public partial class Purchase : Java.Lang.Object
    {
        internal Purchase(string productId, string productType)
        {
            Products = new List<string> { productId };
            ProductType = productType;
            PurchaseToken = Guid.NewGuid().ToString("N");
            PurchaseTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        internal string ProductType { get; }
        public IList<string> Products { get; }
        public string PurchaseToken { get; }
        public long PurchaseTime { get; }
        /// <summary>
        /// Always Purchased here; the library also reports Pending for a purchase that still awaits
        /// payment.
        /// </summary>
        public PurchaseState PurchaseState => PurchaseState.Purchased;
        public bool IsAcknowledged { get; internal set; }
    }

    public sealed partial class QueryProductDetailsParams : Java.Lang.Object
    {
        internal IList<Product> Products { get; private set; } = new List<Product>();

        public static Builder NewBuilder() => new();

        public sealed partial class Builder : Java.Lang.Object
        {
            private readonly QueryProductDetailsParams built = new();

            public Builder SetProductList(IList<Product> productList) { built.Products = productList; return this; }

            public QueryProductDetailsParams Build() => built;
        }

        public sealed partial class Product : Java.Lang.Object
        {
            internal string ProductId { get; private set; }
            internal string ProductType { get; private set; }

            public static Builder NewBuilder() => new();

            public sealed partial class Builder : Java.Lang.Object
            {
                private readonly Product built = new();

                public Builder SetProductId(string productId) { built.ProductId = productId; return this; }

                public Builder SetProductType(string productType) { built.ProductType = productType; return this; }

                public Product Build() => built;
            }
        }
    }

    public sealed partial class BillingFlowParams : Java.Lang.Object
    {
        public IList<ProductDetailsParams> ProductDetailsParamsList { get; private set; }

        public static Builder NewBuilder() => new();

        public sealed partial class Builder : Java.Lang.Object
        {
            private readonly BillingFlowParams built = new();

            public Builder SetProductDetailsParamsList(IList<ProductDetailsParams> list) { built.ProductDetailsParamsList = list; return this; }

            public BillingFlowParams Build() => built;
        }

        public sealed partial class ProductDetailsParams : Java.Lang.Object
        {
            public ProductDetails ProductDetails { get; private set; }
            public string OfferToken { get; private set; }

            public static Builder NewBuilder() => new();

            public sealed partial class Builder : Java.Lang.Object
            {
                private readonly ProductDetailsParams built = new();

                public Builder SetProductDetails(ProductDetails productDetails) { built.ProductDetails = productDetails; return this; }

                public Builder SetOfferToken(string offerToken) { built.OfferToken = offerToken; return this; }

                public ProductDetailsParams Build() => built;
            }
        }
    }

    public sealed partial class AcknowledgePurchaseParams : Java.Lang.Object
    {
        internal string PurchaseToken { get; private set; }

        public static Builder NewBuilder() => new();

        public sealed partial class Builder : Java.Lang.Object
        {
            private readonly AcknowledgePurchaseParams built = new();

            public Builder SetPurchaseToken(string purchaseToken) { built.PurchaseToken = purchaseToken; return this; }

            public AcknowledgePurchaseParams Build() => built;
        }
    }

    public sealed partial class ConsumeParams : Java.Lang.Object
    {
        internal string PurchaseToken { get; private set; }

        public static Builder NewBuilder() => new();

        public sealed partial class Builder : Java.Lang.Object
        {
            private readonly ConsumeParams built = new();

            public Builder SetPurchaseToken(string purchaseToken) { built.PurchaseToken = purchaseToken; return this; }

            public ConsumeParams Build() => built;
        }
    }

    public sealed partial class QueryPurchasesParams : Java.Lang.Object
    {
        internal string ProductType { get; private set; }

        public static Builder NewBuilder() => new();

        public sealed partial class Builder : Java.Lang.Object
        {
            private readonly QueryPurchasesParams built = new();

            public Builder SetProductType(string productType) { built.ProductType = productType; return this; }

            public QueryPurchasesParams Build() => built;
        }
    }
}
