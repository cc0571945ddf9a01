/*
 * Shows the payment control in a dialog with Cancel and OK buttons. OK passes the chosen product
 * and the token of a previous purchase to a callback supplied by the caller. OK starts disabled
 * and is enabled through EnableOKButton. OnDestroyView unhooks the button handlers and releases
 * the views and the callback.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Android.BillingClient.Api;
using Com.TalmeRex.Launcher.WinX.Utility;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls;

public class PaymentDialog: LauncherDialogBase
{
    ScrollView PaymentDialogView;
    PaymentControl paymentControl;
    Action<ProductDetails, string> paymentCallback;
    IconizedButton cancelButton;
    IconizedButton okButton;

    public PaymentDialog() { }

    protected PaymentDialog(nint javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

    /// <summary>
    /// Only this constructor sets the callback. A dialog recreated through the parameterless
    /// constructor still shows the control, but OK then only dismisses it.
    /// </summary>
    public PaymentDialog(Action<ProductDetails, string> paymentCallback) : base()
    {
        this.paymentCallback = paymentCallback;
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        try
        {
            PaymentDialogView = (ScrollView)inflater.Inflate(Resource.Layout.view_payment_control, container, false);
            paymentControl = PaymentDialogView.FindViewById<PaymentControl>(Resource.Id.paymentControl);
            paymentControl.Initialize(MainActivity, this);
            cancelButton = PaymentDialogView.FindViewById<IconizedButton>(Resource.Id.cancelBtn);
            cancelButton.ConfigureAsyncButtonHandlers(CancelButton_Click);
            okButton = PaymentDialogView.FindViewById<IconizedButton>(Resource.Id.okBtn);
            // OK stays disabled until EnableOKButton is called, so the callback cannot run before
            // then.
            okButton.Enabled = false;
            okButton.ConfigureAsyncButtonHandlers(OkButton_Click);
            RelativeLayout holder = PaymentDialogView.FindViewById<RelativeLayout>(Resource.Id.holder);
            // Legacy Windows 10 mode draws square corners with radius 0; otherwise the device's
            // wide radius is used.
            int radius = MainActivity.LauncherSettings.IsLegacyWindows10Mode ? 0x00 : MainActivity.DeviceConstants.WideRadius;
            holder.SetRoundedViewColorAndRadius(ThemeUtilities.WindowColor, radius, ThemeUtilities.OutlineColor1);            
            return PaymentDialogView;
        }
        catch
        {
            // Any failure while inflating or wiring the views leaves the dialog with no view.
            return null;
        }
    }

    void CancelButton_Click(object sender, EventArgs e)
    {
        Dismiss();
    }
    
    void OkButton_Click(object sender, EventArgs e)
    {
        var selectedSkuDetails = paymentControl.SelectedSkuDetails;
        string oldSkuPurchaseToken = paymentControl.OldSkuPurchaseToken;
        // Both values are read from the control at the moment of the click. The dialog dismisses
        // whether or not a callback was set.
        paymentCallback?.Invoke(selectedSkuDetails, oldSkuPurchaseToken);
        Dismiss();
    }

    public void EnableOKButton()
    {
        // Looks the button up again by id instead of using the field. It therefore needs
        // PaymentDialogView from OnCreateView, and throws if called before that or after
        // OnDestroyView.
        PaymentDialogView.FindViewById<IconizedButton>(Resource.Id.okBtn).Enabled = true;
    }

    public override void OnDestroyView()
    {        
        paymentControl.OnDismiss();
        paymentControl?.Dispose();
        if (cancelButton != null)
        {
            cancelButton.RemoveButtonHandlers(CancelButton_Click);
            cancelButton?.Dispose();
            cancelButton = null;
        }
        if (okButton != null)
        {
            okButton.RemoveButtonHandlers(OkButton_Click);
            okButton?.Dispose();
            okButton = null;
        }
        paymentCallback = null;
        PaymentDialogView?.Dispose();
        PaymentDialogView = null;
        base.OnDestroyView();
    }
}
