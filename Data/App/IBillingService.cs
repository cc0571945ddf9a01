/*
 * Contract for subscription billing: check for an active subscription and optionally show a buy
 * dialog, show payment, fetch purchase details asynchronously, list in-app items, raise
 * BillingDataFetched, and release resources through Dispose.
 */
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.Graphics.Drawables;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace Com.TalmeRex.Launcher.WinX.Data.App
{
    public interface IBillingService
    {
        bool DoesUserHaveActiveSubscription(bool showBuyDialogIfNot);

        void ShowPaymentDialog();

        Task FetchPurchaseDetailsAsync(bool getSkuDetails);

        void Dispose();

        List<string> InAppListOtherThanDonation { get; }

        event Services.BillingService.BillingDataEventHandler BillingDataFetched;
    }
}
