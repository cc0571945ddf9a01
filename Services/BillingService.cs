/*
 * Connects the launcher to the Play Billing library. The constructor builds a BillingClient on
 * MainActivity, with this object as the purchases listener, and starts connecting. When setup
 * succeeds, FetchPurchaseDetailsAsync queries subscription and in-app purchases into one list,
 * acknowledges unacknowledged purchased items, checks donations for consumption and raises
 * BillingDataFetched on the UI thread. Along the way it may also update the stored HasUserPaid
 * setting. Purchases start from PaymentDialog through PaymentCallback, and their results come back
 * to OnPurchasesUpdated, whose acknowledgements mark the user as paid. The isDisposed flag stops
 * the async entry points once Dispose has released the client.
 */
using Android.App;
using Android.BillingClient.Api;
using Android.OS;
using Android.Util;
using Com.TalmeRex.Launcher.WinX.Data;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using JavaObject = Java.Lang.Object;

namespace Com.TalmeRex.Launcher.WinX.Services
{
    public class BillingService : JavaObject, 
        Data.App.IBillingService,
        IPurchasesUpdatedListener, 
        IBillingClientStateListener, 
        IAcknowledgePurchaseResponseListener
    {
        #region FIELDS

        /// <summary>
        /// Product ids queried from the store. The annual id is a subscription, while the
        /// membership and donation ids are in-app products.
        /// </summary>
        public const string PREMIUM_MEMBERSHIP_SKU = "com.talmerex.launcher.winx.inapp.professional";
        public const string DONATION_SKU = "com.talmerex.launcher.winx.inapp.donation";
        public const string PREMIUM_ANNUAL_SKU = "com.talmerex.launcher.winx.subscription.annual.professional";
        /// <summary>
        /// Donation purchases older than this many days become eligible for consumption in
        /// ConsumeDonationAsync.
        /// </summary>
        public const int DAYS_TO_CONSUME_DONATION = 7;
        private const bool CONSUME_ALL_PURCHASES = false;

        private static readonly string TAG = "TalmeRexWinX_" + nameof(BillingService);

        private BillingClient? billingClient;
        /// <summary>
        /// When true, DoesUserHaveActiveSubscription returns true and the paid setting is forced to
        /// true on every fetch.
        /// </summary>
        private bool bypassPaymentConditionForDebugging = false;
        private bool isDisposed;
        /// <summary>
        /// This is reset to null at the start of each fetch and filled only when product details
        /// are requested. The paid-setting update depends on it being non-empty.
        /// </summary>
        private IList<ProductDetails>? skuDetailsList;
        /// <summary>
        /// This records the last fetch's request flag so InvokeBillingDataFetchedOnUIThread can
        /// copy it into ContainsSkuDetails.
        /// </summary>
        private bool shouldFetchSkuDetails;
        private readonly List<string> SubscriptionList = new List<string> { PREMIUM_ANNUAL_SKU };
        private readonly List<string> InAppList = new List<string> { PREMIUM_MEMBERSHIP_SKU, DONATION_SKU };

        public delegate void BillingDataEventHandler(object sender, BillingDataEventArgs e);
        /// <summary>
        /// Raised on the UI thread after each completed fetch. Dispose clears its subscribers.
        /// </summary>
        public event BillingDataEventHandler? BillingDataFetched;
        #endregion

        #region PROPERTIES

        /// <summary>
        /// This resolves the static activity instance on every access instead of caching it.
        /// </summary>
        private MainActivity MainActivity => MainActivity.MainActivityInstance;

        /// <summary>
        /// A fresh list holding only the premium membership id is built on every read, so callers
        /// may change it freely.
        /// </summary>
        public List<string> InAppListOtherThanDonation
        {
            get
            {
                var inAppListOtherThanDonation = new List<string>
                {
                    PREMIUM_MEMBERSHIP_SKU
                };

                return inAppListOtherThanDonation;
            }
        }
        #endregion
        #region CTOR

        /// <summary>
        /// This is the JNI handle constructor the Xamarin runtime uses to wrap an existing Java
        /// peer. It does no billing setup.
        /// </summary>
        protected BillingService(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public BillingService()
        {
            this.BillingServicePrivate();
        }

        private void BillingServicePrivate()
        {
            Log.Info(TAG, $"Inside {nameof(BillingServicePrivate)}");

            // EnablePendingPurchases lets pending purchases reach the listener. Those purchases
            // are later skipped by the acknowledgement step because it requires the Purchased
            // state.
            this.billingClient = BillingClient.NewBuilder(this.MainActivity)!.SetListener(this)!.EnablePendingPurchases()!.Build();

            // Connecting is asynchronous, and its outcome arrives at OnBillingSetupFinished.
            this.StartConnection();
        }
        #endregion

        #region LOAD_PURCHASES

        /// <summary>
        /// Returns an empty list when the client is not ready or any step throws, so callers never
        /// get null.
        /// </summary>
        private async Task<IList<ProductDetails>> LoadPurchaseDetailsAsync()
        {
            var productDetailsList = new List<ProductDetails>();

            try
            {
                if (this.billingClient!.IsReady)
                {
                    await this.QueryProductDetailsAsync(
                        productType: BillingClient.SkuType.Subs, 
                        productIdList: this.SubscriptionList,
                        productDetailsList: productDetailsList);
                    await this.QueryProductDetailsAsync(
                        productType: BillingClient.SkuType.Inapp,
                        productIdList: this.InAppList,
                        productDetailsList: productDetailsList);
                    // OrderBy on a bool puts false before true and is stable, which moves only the
                    // donation to the end. For example, [annual, membership, donation] keeps that
                    // order, and a donation returned earlier would still end up last.
                    productDetailsList = productDetailsList.OrderBy(t => t.ProductId == DONATION_SKU).ToList();
                }
            }
            catch
            {
            }

            return productDetailsList;
        }
        /// <summary>
        /// Appends into the caller's list rather than returning a new one. A non-Ok response leaves
        /// the list unchanged, and exceptions are logged, not rethrown.
        /// </summary>
        public async Task QueryProductDetailsAsync(string productType, List<string> productIdList, List<ProductDetails> productDetailsList)
        {
            if (this.isDisposed) return;
            try
            {
                var productL = new List<QueryProductDetailsParams.Product>();
                // One query product is built per id, all with the same product type, so
                // subscriptions and in-app products need separate calls.
                foreach (var productId in productIdList)
                {
                    var p = QueryProductDetailsParams.Product.NewBuilder()
                        .SetProductId(productId)
                        .SetProductType(productType)
                        .Build();

                    productL.Add(p);
                }

                var queryProductDetailsParams = QueryProductDetailsParams.NewBuilder().SetProductList(productL).Build();

                var queryProductDetailsResult = await this.billingClient.QueryProductDetailsAsync(queryProductDetailsParams);

                if (queryProductDetailsResult.Result.ResponseCode == BillingResponseCode.Ok)
                {
                    productDetailsList.AddRange(queryProductDetailsResult.ProductDetails);
                }
            }
            catch (Exception e)
            {
                Android.Util.Log.Error(TAG, $"{nameof(QueryProductDetailsAsync)}. Exception: {e}");
            }

        }
        #endregion

        #region PURCHASE

        private void InitiateUpgradePurchaseFlow(ProductDetails skuDetails, string oldSkuPurchaseToken)
        {
        }

        /// <summary>
        /// A subscription needs an offer token, so the first offer of the product is used. In-app
        /// products get an empty token.
        /// </summary>
        private void InitiatePurchaseFlow(ProductDetails skuDetails)
        {
            string? offerToken = skuDetails.ProductType == BillingClient.SkuType.Subs ? offerToken = skuDetails.GetSubscriptionOfferDetails()![0].OfferToken : string.Empty;
            var productDetailsParamsList = new List<BillingFlowParams.ProductDetailsParams>
            {
              BillingFlowParams.ProductDetailsParams.NewBuilder()
                    .SetProductDetails(skuDetails)
                    .SetOfferToken(offerToken)
                    .Build()
            };

            var billingFlowParams = BillingFlowParams.NewBuilder()
                .SetProductDetailsParamsList(productDetailsParamsList)
                .Build();

            // The flow's outcome is delivered to OnPurchasesUpdated, not returned here.
            this.billingClient!.LaunchBillingFlow(this.MainActivity, billingFlowParams);
        }

        /// <summary>
        /// This is the callback handed to PaymentDialog. A null product is ignored. A null or empty
        /// old token starts a plain purchase, and any other token is routed to
        /// InitiateUpgradePurchaseFlow.
        /// </summary>
        private void PaymentCallback(ProductDetails skuDetails, string oldSkuPurchaseToken)
        {
            if (skuDetails != null)
            {
                if (string.IsNullOrEmpty(oldSkuPurchaseToken))
                {
                    this.InitiatePurchaseFlow(skuDetails);
                    return;
                }
                this.InitiateUpgradePurchaseFlow(skuDetails, oldSkuPurchaseToken);
            }
        }
        #endregion

        #region INTERFACE_IMPLEMENTATIONS

        #region PURCHASE_UPDATES

        /// <summary>
        /// On Ok, each returned purchase goes through acknowledgement, and the paid state is set
        /// only after an acknowledgement succeeds. Other codes show a toast: user cancel, item
        /// already owned, or a general error.
        /// </summary>
        void IPurchasesUpdatedListener.OnPurchasesUpdated(BillingResult billingResult, IList<Purchase> purchaseList)
        {
            // To be handled when a new purchase is made...
            if (billingResult.ResponseCode == BillingResponseCode.Ok)
            {
                if (purchaseList != null)
                {
                    foreach (Purchase purchase in purchaseList)
                    {
                        this.AcknowledePurchase(purchase);
                    }
                }
            }
            else
            {
                if (billingResult.ResponseCode == BillingResponseCode.UserCanceled)
                {
                    // Purchase was cancelled by the user...
                    BaseUtilities.ShowToast(this.MainActivity, Resource.String.subscription_noChanges);
                }
                else if (billingResult.ResponseCode == BillingResponseCode.ItemAlreadyOwned)
                {
                    // The user already owns the item...
                    BaseUtilities.ShowToast(this.MainActivity, Resource.String.subscription_unlockAll);
                }
                else
                {
                    // Payment error occurred...
                    BaseUtilities.ShowToast(this.MainActivity, Resource.String.subscription_error);
                }
            }
        }

        /// <summary>
        /// Only purchases in the Purchased state that are not yet acknowledged are sent. The
        /// response comes back to OnAcknowledgePurchaseResponse, and exceptions are swallowed.
        /// </summary>
        private void AcknowledePurchase(Purchase purchase)
        {
            if (purchase == null) return;

            try
            {
                if (purchase.PurchaseState == PurchaseState.Purchased)
                {
                    if (!purchase.IsAcknowledged)
                    {
                        var acknowledgePurchaseParams =
                    AcknowledgePurchaseParams.NewBuilder()
                    .SetPurchaseToken(purchase.PurchaseToken)
                    .Build();
                        billingClient?.AcknowledgePurchase(acknowledgePurchaseParams, this);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// A successful acknowledgement sets HasUserPaid to true and shows a success toast. Other
        /// response codes change nothing.
        /// </summary>
        void IAcknowledgePurchaseResponseListener.OnAcknowledgePurchaseResponse(BillingResult billingResult)
        {
            if (billingResult.ResponseCode == BillingResponseCode.Ok)
            {
                this.MainActivity.LauncherSettings.UpdateHasUserPaidSetting(true);
                BaseUtilities.ShowToast(this.MainActivity, Resource.String.subscription_successful);
            }
        }
        #endregion

        #region CONSUME

        /// <summary>
        /// Picks the first purchased donation in the list. It is consumed only when
        /// IsTimeWithinThreshold reports its UTC purchase time is not within daysToConsume days;
        /// with the default of 7, that becomes a seven-day TimeSpan. A null list or a disposed
        /// service returns immediately.
        /// </summary>
        private async Task ConsumeDonationAsync(IList<Purchase> activePurchases, int daysToConsume)
        {
            if (this.isDisposed || activePurchases == null) return;

            var donationPurchase = activePurchases.FirstOrDefault(
                t => t.Products.Contains(BillingService.DONATION_SKU) && t.PurchaseState == PurchaseState.Purchased);

            if (donationPurchase != null)
            {
                // PurchaseTime is a long value converted to a UTC DateTime before the threshold
                // check.
                var purchaseTime = BaseUtilities.ConvertLongToDateTime(donationPurchase.PurchaseTime, utc: true);
                var thresholdTime = new TimeSpan(daysToConsume, 0, 0, 0);

                if (!BaseUtilities.IsTimeWithinThreshold(purchaseTime, thresholdTime, isUtc: true))
                {
                    await this.ConsumePurchaseAsync(donationPurchase);
                }
            }
        }

        /// <summary>
        /// Consumption is keyed by the purchase token alone.
        /// </summary>
        private async Task ConsumePurchaseAsync(Purchase purchaseToConsume)
        {
            var consumeParams = ConsumeParams.NewBuilder().SetPurchaseToken(purchaseToConsume.PurchaseToken).Build();

            await this.billingClient.ConsumeAsync(consumeParams);
        }
        #endregion

        #endregion

        #region SHOW_UI_DIALOGS

        /// <summary>
        /// Pressing OK in the confirmation opens the payment dialog. Cancel has no action.
        /// </summary>
        private void ShowPurchaseSubscriptionDialogForConfirmation()
        {
            BaseUtilities.ShowDialogForConfirmation(
                    mainActivity: MainActivity,
                    okAction: this.ShowPaymentDialog,
                    cancelAction: null,
                    titleResource: Resource.String.subscription_title,
                    messageResource: Resource.String.subscription_expired_or_missing,
                    okButtonResource: 0,
                    cancelButtonResource: 0,
                    messageString: ""
                );
        }

        /// <summary>
        /// Exceptions while showing the fragment are swallowed, and the tag string is the fragment
        /// manager tag.
        /// </summary>
        public void ShowPaymentDialog()
        {
            try
            {
                var TAG = "payment_fragment";

                var paymentDialog = new PaymentDialog(PaymentCallback);

                paymentDialog.Show(this.MainActivity.SupportFragmentManager, TAG);
            }
            catch
            {
            }
        }
        #endregion

        #region BILLING_CLIENT_STATE_LISTENER

        /// <summary>
        /// Disconnection is only logged here.
        /// </summary>
        void IBillingClientStateListener.OnBillingServiceDisconnected()
        {
            Android.Util.Log.Debug(TAG, $"{nameof(IBillingClientStateListener.OnBillingServiceDisconnected)}: Disconnected");
        }
        #endregion

        #region CONNECT_2_GOOGLE

        /// <summary>
        /// The result arrives asynchronously at OnBillingSetupFinished, and a throw from the client
        /// is swallowed.
        /// </summary>
        private void StartConnection()
        {
            try
            {
                this.billingClient?.StartConnection(this);
                return;
            }
            catch { }
            return;
        }

        /// <summary>
        /// On a successful setup, purchases are fetched without product details, and the call is
        /// not awaited. A failed setup is only logged, and nothing runs once the service is
        /// disposed.
        /// </summary>
        void IBillingClientStateListener.OnBillingSetupFinished(BillingResult billingResult)
        {
            try
            {
                if (!this.isDisposed)
                {
                    if (billingResult.ResponseCode == BillingResponseCode.Ok)
                    {
                        Android.Util.Log.Debug(TAG, $"Thread - '{System.Threading.Thread.CurrentThread.ManagedThreadId}' Billing setup finished successfully");
                        this.FetchPurchaseDetailsAsync(shouldFetchSkuDetails: false);
                    }
                    else
                    {
                        Android.Util.Log.Debug(TAG, $"Thread - '{Thread.CurrentThread.ManagedThreadId}' Billing setup failed. {billingResult.ResponseCode}");
                    }
                }
            }
            catch { }
            return;
        }
        #endregion

        /// <summary>
        /// Steps run in a fixed order: reset product details, optionally load them, query
        /// subscriptions and then in-app purchases into one list, check donations, and notify
        /// subscribers. A fetch with shouldFetchSkuDetails false leaves skuDetailsList null, so the
        /// stored paid setting is not updated unless the debugging bypass is on.
        /// </summary>
        public async Task FetchPurchaseDetailsAsync(bool shouldFetchSkuDetails)
        {
            if (this.isDisposed) return;
            try
            {
                this.skuDetailsList = null;
                this.shouldFetchSkuDetails = shouldFetchSkuDetails;

                if (shouldFetchSkuDetails)
                {
                    this.skuDetailsList = await this.LoadPurchaseDetailsAsync();
                }

                // Query the purchases...
                var combinedPurchaseList = new List<Purchase>();
                
                // Fetch Subscriptions
                await QueryPurchasesAsync(BillingClient.ProductType.Subs, combinedPurchaseList);

                // Fetch In-Apps
                await QueryPurchasesAsync(BillingClient.ProductType.Inapp, combinedPurchaseList);

                // Consume the donations
                this.ConsumeDonationAsync(combinedPurchaseList, DAYS_TO_CONSUME_DONATION);

                // Send the data to the subscribers
                this.InvokeBillingDataFetchedOnUIThread(combinedPurchaseList);
            }
            catch (System.Exception e)
            {
                Android.Util.Log.Error(TAG, $"{nameof(FetchPurchaseDetailsAsync)}. Exception: {e}");
            }
        }

        /// <summary>
        /// A null client or a non-Ok response adds nothing. Otherwise each purchase is passed to
        /// acknowledgement before the whole batch is appended to the shared list.
        /// </summary>
        private async Task QueryPurchasesAsync(string productType, List<Purchase> combinedPurchaseList)
        {
            if (this.billingClient == null) return;

            var queryPurchasesParams = QueryPurchasesParams.NewBuilder().SetProductType(productType).Build();

            var purchasesResult = await this.billingClient.QueryPurchasesAsync(queryPurchasesParams);
            if (purchasesResult == null || purchasesResult.Result.ResponseCode != BillingResponseCode.Ok) return;

            if (purchasesResult.Purchases != null)
            {
                foreach (var p in purchasesResult.Purchases)
                {
                    this.AcknowledePurchase(p);
                }

                combinedPurchaseList.AddRange(purchasesResult.Purchases);
            }

        }
        #region RETURN_DATA_TO_SUBSCRIBERS

        /// <summary>
        /// Any purchase in the Purchased state, whatever its product id, counts as a subscription.
        /// For example, a list holding only a pending purchase yields false.
        /// </summary>
        private void InvokeBillingDataFetchedOnUIThread(List<Purchase> totalPurchaseList)
        {
            try
            {
                if (this.isDisposed) return;

                var billingData = new BillingDataEventArgs()
                {
                    ContainsSkuDetails = this.shouldFetchSkuDetails,
                    SkuDetails = this.skuDetailsList,
                    PurchaseDetails = totalPurchaseList
                };
                
                var userHasSubscription = 
                    billingData.PurchaseDetails != null && 
                    billingData.PurchaseDetails.Any(t => t.PurchaseState == PurchaseState.Purchased);

                userHasSubscription = userHasSubscription || this.bypassPaymentConditionForDebugging;

                // The setting write and the event both run on the UI thread. The setting is
                // written only when product details were loaded and non-empty, or when the bypass
                // is on.
                this.MainActivity.RunOnUiThread(() =>
                {
                    if (this.bypassPaymentConditionForDebugging || 
                        billingData.SkuDetails != null && billingData.SkuDetails.Count > 0)
                    {
                        this.MainActivity.LauncherSettings.UpdateHasUserPaidSetting(userHasSubscription);
                    }

                    this.BillingDataFetched?.Invoke(this, billingData);
                });
            }
            catch (System.Exception e)
            {
                Android.Util.Log.Error(TAG, $"InvokeBillingDataFetched. Exception: {e}");
            }
        }
        #endregion

        #region PROPERTIES

        /// <summary>
        /// The answer comes from the stored HasUserPaid setting, not from a live billing query, so
        /// it reflects the last fetch or acknowledgement.
        /// </summary>
        public bool DoesUserHaveActiveSubscription(bool showBuyDialogIfNot)
        {
            if (this.bypassPaymentConditionForDebugging)
            {
                return true;
            }

            bool userHasSubscription = this.MainActivity.LauncherSettings.HasUserPaid;

            if (!userHasSubscription && showBuyDialogIfNot)
            {
                // The user has not made the purchase. Show a dialog to initiate the purchase...
                this.ShowPurchaseSubscriptionDialogForConfirmation();
            }

            return userHasSubscription;
        }
        #endregion

        #region DISPOSE

        /// <summary>
        /// Repeat calls return early. Managed cleanup releases the client and drops event
        /// subscribers before the Java peer is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this.isDisposed) return;

            if (disposing)
            {
                Android.Util.Log.Debug(TAG, "Disposing");

                this.billingClient?.Dispose();
                this.BillingDataFetched = null;

                Android.Util.Log.Debug(TAG, "Disposed");
            }

            this.isDisposed = true;

            base.Dispose(disposing);
        }
        #endregion
    }
}
