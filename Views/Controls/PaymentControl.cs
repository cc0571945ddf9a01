/*
 * Lists the billing library's products as radio buttons inside a PaymentDialog and exposes the
 * chosen one through SelectedSkuDetails. After a constructor inflates the layout, Initialize must
 * be called: it finds the children, subscribes to the billing service's BillingDataFetched event
 * and starts a fetch. The event handler then rebuilds the list from the product and purchase data
 * it carries. Each row shows the product's name and price, its description and, when a purchase
 * exists, that purchase's time and state. OnDismiss undoes the subscription and releases the
 * views.
 */
using Android.BillingClient.Api;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Com.TalmeRex.Launcher.WinX.Data;
using Com.TalmeRex.Launcher.WinX.Services;
using Com.TalmeRex.Launcher.WinX.Utility;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls;

public class PaymentControl : LinearLayout
{
    /// <summary>
    /// Set in Initialize and cleared in OnDismiss. Most members dereference it with !, so they only
    /// work between those two calls.
    /// </summary>
    protected MainActivityBase? mainActivity;
    private PaymentDialog? paymentDialog;
    private TextView? skuDescription;
    private RibbonHorizontalButtonControl? featuresButton, manageButton;
    private RadioGroup? skuRadioGroup;
    private ProgressBar? skuListLoadingProgress;
    /// <summary>
    /// Both lists are replaced whenever billing data arrives and stay null until the first event.
    /// </summary>
    private IList<ProductDetails>? productDetailsList;
    private IList<Purchase>? purchasedProductList;

    public ProductDetails? SelectedSkuDetails { get; private set; }

    public string? OldSkuPurchaseToken { get; internal set; }

    public PaymentControl(Context context) : base(context)
    {
        DrawViews();
    }

    public PaymentControl(Context context, IAttributeSet? attrs) : base(context, attrs)
    {
        DrawViews();
    }

    public PaymentControl(Context context, IAttributeSet? attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
    {
        DrawViews();
    }

    protected PaymentControl(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    /// <summary>
    /// Inflates through the static MainActivityInstance instead of the constructor's context.
    /// </summary>
    private void DrawViews()
    {
        if (MainActivity.MainActivityInstance.GetSystemService(Context.LayoutInflaterService) is LayoutInflater layoutInflater)
        {
            _ = layoutInflater.Inflate(Resource.Layout.payment_control, this);
        }
    }

    /// <summary>
    /// The event is subscribed before the fetch starts, so a result that arrives quickly is not
    /// missed.
    /// </summary>
    public void Initialize(MainActivityBase mainActivity, PaymentDialog paymentDialog)
    {
        this.mainActivity = mainActivity;

        this.paymentDialog = paymentDialog;

        skuRadioGroup = FindViewById<RadioGroup>(Resource.Id.paymentSkuRadioGroup);

        skuListLoadingProgress = FindViewById<ProgressBar>(Resource.Id.paymentSkuListLoadingProgress)!;

        skuDescription = FindViewById<TextView>(Resource.Id.paymentSkuDescription)!;

        featuresButton = FindViewById<RibbonHorizontalButtonControl>(Resource.Id.paymentFeaturesButton);

        manageButton = FindViewById<RibbonHorizontalButtonControl>(Resource.Id.paymentManageButton);

        BaseUtilities.ConfigureAsyncButtonHandlers(featuresButton, FeaturesButton_Click);

        BaseUtilities.ConfigureAsyncButtonHandlers(manageButton, ManageButton_Click);

        RegisterOrUnRegisterEvents(true);

        _ = this.mainActivity.BillingService!.FetchPurchaseDetailsAsync(true);
    }

    /// <summary>
    /// The deep link with sku and package parameters is used only when the first purchase's product
    /// list contains the exact entry "subscription". In that case the sku passed is that purchase's
    /// first product. Otherwise, including when there are no purchases, the general subscriptions
    /// page opens.
    /// </summary>
    private void ManageButton_Click(object? sender, EventArgs e)
    {
        string targetUri;

        if (purchasedProductList == null || purchasedProductList.Count == 0 || !purchasedProductList[0].Products.Contains("subscription"))
        {
            targetUri = "https://play.google.com/store/account/subscriptions";
        }
        else
        {
            targetUri = $"https://play.google.com/store/account/subscriptions?sku={purchasedProductList[0].Products[0]}&package={mainActivity!.ApplicationContext!.PackageName}";
        }

        _ = BaseUtilities.OpenBrowserAsync(mainActivity!, targetUri, false);
    }

    /// <summary>
    /// Dismisses the dialog first, then starts opening the Personalize window on the main desktop
    /// without awaiting it.
    /// </summary>
    private void FeaturesButton_Click(object? sender, EventArgs e)
    {
        paymentDialog!.Dismiss();
        _ = mainActivity!.WindowsManagerBase!.CreateNewWindowAsync("Personalize", "Personalize", DesktopAffiliation.Main, 15);
    }

    /// <summary>
    /// Rebuilds the group from scratch each time data arrives. The donation product is listed only
    /// when at least one purchase of any product exists; every other product is always listed.
    /// </summary>
    private void RefreshPaymentsRadioButtonsView()
    {
        skuRadioGroup!.RemoveAllViews();

        if (productDetailsList != null)
        {
            foreach (ProductDetails skuDetails in productDetailsList)
            {
                if (skuDetails.ProductId == "com.talmerex.launcher.winx.inapp.donation")
                {
                    if (purchasedProductList != null && purchasedProductList.Count != 0)
                    {
                        _ = CreateRadioButtonAndAddToRadioGroup(skuDetails);
                    }
                }
                else
                {
                    _ = CreateRadioButtonAndAddToRadioGroup(skuDetails);
                }
            }
        }
    }

    /// <summary>
    /// Shows the error text only when no products came back; otherwise the text is cleared.
    /// </summary>
    private void RefreshSkuDescriptionTextView()
    {
        if (productDetailsList == null || productDetailsList.Count == 0)
        {
            skuDescription!.Text = mainActivity!.GetString(Resource.String.unableToRetrieveDetails);
        }
        else
        {
            skuDescription!.Text = string.Empty;
        }
    }

    /// <summary>
    /// Adds up to three children to the group for one product: the radio button, a description text
    /// and, if this product has a purchase, a framed box of purchase details. The name is the title
    /// up to its first '(', so "Premium (App)" becomes "Premium ". Subscriptions show the last
    /// pricing phase of their first offer, and other products show the one-time offer price.
    /// </summary>
    private RadioButton CreateRadioButtonAndAddToRadioGroup(ProductDetails skuDetails)
    {
        string skuName = skuDetails.Title!.Split('(', 2)[0];
        string price = string.Empty;

        if (skuDetails.ProductType == BillingClient.SkuType.Subs)
        {
            var pricingPhaseList = skuDetails.GetSubscriptionOfferDetails()[0].PricingPhases.PricingPhaseList;

            int offerCount = pricingPhaseList.Count;

            if (offerCount > 0)
            {
                price = pricingPhaseList[offerCount - 1].FormattedPrice;
            }
        }
        else
        {
            price = skuDetails.GetOneTimePurchaseOfferDetails().FormattedPrice;
        }

        RadioButton radioButton = new(mainActivity)
        {
            Text = $"{skuName} ({price})",
            Tag = skuDetails.ProductId,
            TextSize = mainActivity!.DeviceConstants.TextSize,
            TextAlignment = TextAlignment.ViewStart
        };

        radioButton.SetTextColor(ThemeUtilities.MyTextColor);

        int controlMargin = mainActivity!.DeviceConstants.ControlMargin;
        int xxWideMargin = mainActivity.DeviceConstants.XXWideMargin;

        radioButton.SetPaddingRelative(0, controlMargin, 0, controlMargin);

        BaseUtilities.ConfigureAsyncButtonHandlers(radioButton, SkuRadioButton_Click);

        skuRadioGroup!.AddView(radioButton);

        TextView descriptionBox = new(mainActivity)
        {
            Text = skuDetails.Description!.Replace(Environment.NewLine, string.Empty),
            TextSize = mainActivity.DeviceConstants.SmallTextSize
        };

        descriptionBox.SetPaddingRelative(xxWideMargin, 0, xxWideMargin, controlMargin);

        skuRadioGroup.AddView(descriptionBox);

        // A purchase matches when its product ids include this product's id. purchasedProductList
        // must already be set.
        Purchase? oldPurchase = purchasedProductList!.FirstOrDefault(t => t.Products.Contains(skuDetails.ProductId));

        if (oldPurchase != null)
        {
            Android.Widget.LinearLayout.LayoutParams layoutParams = new(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
            {
                MarginStart = xxWideMargin,
                MarginEnd = xxWideMargin
            };

            LinearLayout purchaseInfoLinearLayout = new(mainActivity)
            {
                Orientation = Orientation.Vertical,
                LayoutParameters = layoutParams
            };

            purchaseInfoLinearLayout.SetBackgroundResource(Resource.Drawable.single_view_background);

            // Corners are square in legacy Windows 10 mode and rounded otherwise.
            int radius = (mainActivity.LauncherSettings!.IsLegacyWindows10Mode) ? 0 : mainActivity.DeviceConstants.NarrowRadius;

            purchaseInfoLinearLayout.SetRoundedViewColorAndRadius(ThemeUtilities.WindowColorGradient2, radius, ThemeUtilities.OutlineColor1);

            purchaseInfoLinearLayout.SetPaddingRelative(0, 0, 0, mainActivity.DeviceConstants.TinyMargin);

            string purchaseTimestamp = mainActivity.DisplayableDateLocalTime(oldPurchase.PurchaseTime, "{0} {1}")!;
            AddPurchaseRelatedTextBox(purchaseInfoLinearLayout, Resource.String.paymentPurchaseTimeFormat, purchaseTimestamp);
            AddPurchaseRelatedTextBox(purchaseInfoLinearLayout, Resource.String.paymentPurchaseStateFormat, oldPurchase.PurchaseState.ToString());

            if (oldPurchase.Products.Contains("com.talmerex.launcher.winx.inapp.donation"))
            {
                // For the donation product, the remaining days run to purchase time plus 7 days,
                // plus one. Example: bought 2.5 days ago leaves 4.5 days; Days is 4, so 5 is
                // shown.
                DateTime convertedDateTime = oldPurchase.PurchaseTime.ConvertLongToDateTime(false);
                TimeSpan dateDiff = convertedDateTime.AddDays(7) - DateTime.Now;

                AddPurchaseRelatedTextBox(purchaseInfoLinearLayout, Resource.String.paymentPurchaseStateExpiresInDaysFormat, $"{dateDiff.Days + 1}");
            }

            skuRadioGroup.AddView(purchaseInfoLinearLayout);
        }

        // Enabled is decided after the row's children are added, so a disabled product still shows
        // its details.
        radioButton.Enabled = ShouldThisSkuBeEnabledForPurchase(skuDetails);

        return radioButton;
    }

    /// <summary>
    /// Disabled when this product already has a purchase in the Purchased state, or when it is a
    /// subscription and any product in InAppListOtherThanDonation has a Purchased purchase. Pending
    /// or other states leave the product enabled.
    /// </summary>
    private bool ShouldThisSkuBeEnabledForPurchase(ProductDetails skuDetails)
    {
        if (purchasedProductList!.Any(t => t.Products.Contains(skuDetails.ProductId) && t.PurchaseState == PurchaseState.Purchased))
        {
            return false;
        }

        if (DoesActiveMembershipIncludesALifeTimeMembership() && skuDetails.ProductType == BillingClient.SkuType.Subs)
        {
            return false;
        }

        return true;
    }

    private bool DoesActiveMembershipIncludesALifeTimeMembership()
    {
        foreach (string inAppProduct in mainActivity!.BillingService!.InAppListOtherThanDonation!)
        {
            if (purchasedProductList!.Any(t => t.Products.Contains(inAppProduct) && t.PurchaseState == PurchaseState.Purchased))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Formats the resource string with data as its one argument and appends a small text line to
    /// the container.
    /// </summary>
    private void AddPurchaseRelatedTextBox(ViewGroup container, int stringFormatResourceId, string? data)
    {
        TextView textView = new(mainActivity)
        {
            Text = string.Format(mainActivity!.GetString(stringFormatResourceId)!, data),
            TextSize = mainActivity.DeviceConstants.SmallTextSize
        };

        int marginX = mainActivity.DeviceConstants.ControlMargin;
        int marginY = mainActivity.DeviceConstants.TinyMargin;

        textView.SetPaddingRelative(marginX, marginY, marginX, 0);
        container.AddView(textView);
    }

    /// <summary>
    /// Checks the clicked button explicitly, then looks up the product by the id stored in its Tag.
    /// SelectedSkuDetails becomes null if nothing matches, but the OK button is enabled either way.
    /// </summary>
    private void SkuRadioButton_Click(object? sender, EventArgs e)
    {
        if (sender != null)
        {
            ((RadioButton)sender).Checked = true;
        }

        string? selectedSku = (string?)((View?)sender!)?.Tag;

        if (selectedSku != null)
        {
            SelectedSkuDetails = productDetailsList!.FirstOrDefault(t => t.ProductId == selectedSku);
        }

        paymentDialog!.EnableOKButton();
    }

    /// <summary>
    /// Adds or removes the same handler, so OnDismiss can undo Initialize. This must run while
    /// mainActivity is still set.
    /// </summary>
    private void RegisterOrUnRegisterEvents(bool register)
    {
        MainActivity mainActivity = (MainActivity)this.mainActivity!;

        if (register)
        {
            mainActivity.BillingService!.BillingDataFetched += BillingService_BillingDataFetched;
        }
        else
        {
            mainActivity.BillingService!.BillingDataFetched -= BillingService_BillingDataFetched;
        }
    }

    /// <summary>
    /// Stores both lists, hides the loading spinner and rebuilds the rows and the description text.
    /// </summary>
    private void BillingService_BillingDataFetched(object? sender, BillingDataEventArgs e)
    {
        productDetailsList = e.SkuDetails;

        purchasedProductList = e.PurchaseDetails;

        skuListLoadingProgress!.Visibility = ViewStates.Gone;

        RefreshPaymentsRadioButtonsView();

        RefreshSkuDescriptionTextView();
    }

    /// <summary>
    /// Unsubscribes before clearing mainActivity, because RegisterOrUnRegisterEvents reads that
    /// field. After this, a late billing event cannot reach the released views.
    /// </summary>
    public void OnDismiss()
    {
        RegisterOrUnRegisterEvents(false);

        paymentDialog = null;

        mainActivity = null;

        BaseUtilities.RemoveButtonHandlers(featuresButton, FeaturesButton_Click);
        BaseUtilities.RemoveButtonHandlers(manageButton, ManageButton_Click);

        DisposeSkuRadioButtons();

        featuresButton?.Dispose();
        manageButton?.Dispose();
    }

    /// <summary>
    /// Only RadioButton children have their click handler removed and are disposed; the description
    /// texts and purchase boxes are not disposed one by one. Errors are ignored.
    /// </summary>
    private void DisposeSkuRadioButtons()
    {
        try
        {
            if (skuRadioGroup == null)
            {
                return;
            }

            // The count is read once. No child is removed inside the loop, so the indices stay
            // valid.
            int count = skuRadioGroup!.ChildCount;

            for (int i = 0; i < count; i++)
            {
                if (skuRadioGroup.GetChildAt(i) is not RadioButton child)
                {
                    continue;
                }

                BaseUtilities.RemoveButtonHandlers(child, SkuRadioButton_Click);

                child.Dispose();
            }

            skuRadioGroup?.Dispose();
        }
        catch { }
    }
}
