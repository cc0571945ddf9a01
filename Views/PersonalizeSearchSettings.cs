/*
 * A search settings panel that inflates its layout, binds three switches and two buttons to the
 * launcher's settings, and writes each switch change straight back to those settings.
 * InitializeView looks up the child controls that DrawViews inflates into this view, so it needs
 * that layout in place first. The suggestions and history switches show the inverse of stored
 * "Hide" flags, while the query text switch maps directly. Closing the view disposes it, which
 * unhooks every handler and disposes the child controls.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using System;

namespace Com.TalmeRex.Launcher.WinX.Views
{
    public class PersonalizeSearchSettings : PersonalizeSettingsBase
    {
        /// <summary>
        /// Prefix for every log entry this view writes.
        /// </summary>
        private readonly static string TAG = "TalmeRexWinX_" + nameof(PersonalizeSearchSettings);

        /// <summary>
        /// These stay null until InitializeView finds them in the inflated layout.
        /// </summary>
        private IconizedSwitch? keepQueryTextSwitch;
        private IconizedSwitch? showSuggestionsSwitch;
        private IconizedSwitch? showSearchHistorySwitch;
        private IconizedButton? resizeSearchButton;
        private IconizedButton? clearSearchHistoryButton;

        public PersonalizeSearchSettings(Context? context) : base(context)
        {
        }
        public PersonalizeSearchSettings(Context? context, IAttributeSet? attrs) : base(context, attrs)
        {
        }
        public PersonalizeSearchSettings(Context? context, IAttributeSet? attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected PersonalizeSearchSettings(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void DrawViews(Context? context)
        {
            base.DrawViews(context);

            // The layout is inflated with this view as its root, so the controls become its
            // children; with a null context no inflater is found and nothing is added.
            var inflater = (LayoutInflater?)context?.GetSystemService("layout_inflater");
            inflater?.Inflate(Resource.Layout.parallax_search_settings_view, this);

            // A value of -1 is match-parent, so the panel fills its container in both directions.
            this.LayoutParameters = new LinearLayout.LayoutParams(-1, -1);
            this.Orientation = Orientation.Vertical;
        }

        protected override void InitializeView()
        {
            Log.Info(TAG, "Inside InitializeView");

            this.keepQueryTextSwitch = FindViewById<IconizedSwitch>(Resource.Id.keepQueryTextSwitch);
            this.keepQueryTextSwitch!.Checked = MainActivity!.LauncherSettings!.KeepQueryText;
            this.keepQueryTextSwitch!.CheckedChange += KeepQueryTextSwitch_CheckedChange;

            this.showSuggestionsSwitch = FindViewById<IconizedSwitch>(Resource.Id.showSuggestionsSwitch);
            // The switch shows the opposite of the stored flag: HideSuggestions true leaves the
            // switch off.
            this.showSuggestionsSwitch!.Checked = !MainActivity!.LauncherSettings!.HideSuggestions;
            this.showSuggestionsSwitch!.CheckedChange += ShowSuggestionsSwitch_CheckedChange;

            this.showSearchHistorySwitch = FindViewById<IconizedSwitch>(Resource.Id.showSearchHistorySwitch);
            this.showSearchHistorySwitch!.Checked = !MainActivity!.LauncherSettings!.HideSearchHistory;
            this.showSearchHistorySwitch!.CheckedChange += ShowSearchHistorySwitch_CheckedChange;

            this.resizeSearchButton = FindViewById<IconizedButton>(Resource.Id.resizeSearchButton);
            // Button handlers go through the utility so that Dispose can detach them with the
            // matching RemoveButtonHandlers call.
            BaseUtilities.ConfigureAsyncButtonHandlers(this.resizeSearchButton, ResizeSearchButton_Click);

            this.clearSearchHistoryButton = FindViewById<IconizedButton>(Resource.Id.clearSearchHistoryButton);
            BaseUtilities.ConfigureAsyncButtonHandlers(this.clearSearchHistoryButton, ClearSearchHistoryButton_Click);
        }

        private void ClearSearchHistoryButton_Click(object? sender, EventArgs e)
        {
            // ClearSearchHistory reports whether anything was removed: true picks the cleared
            // message, false the already-cleared one.
            int messageId = MainActivity!.LauncherAgnosticSettings.ClearSearchHistory(null)
                ? Resource.String.ActionMessageSearchHistoryCleared
                : Resource.String.ActionMessageSearchHistoryAlreadyCleared;

            BaseUtilities.ShowToast(MainActivity, messageId);
        }

        private void ResizeSearchButton_Click(object? sender, EventArgs e)
        {
            // The helper returns the search view layout by its id, which is cast here; if it comes
            // back null the click is not forwarded.
            var searchViewLayout = (SearchViewLayout?)BaseUtilities.UpdateDynamicViewsVisibility(MainActivity!, Resource.Id.searchViewLayout, out _, true);
            searchViewLayout?.OnResizeButtonClicked(sender, e);
        }

        private void ShowSearchHistorySwitch_CheckedChange(object? sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // Checked means history is shown, so false is stored as the hide flag, and unchecked
            // stores true.
            MainActivity!.LauncherSettings!.UpdateHideSearchHistorySetting(!this.showSearchHistorySwitch!.Checked);
        }

        private void ShowSuggestionsSwitch_CheckedChange(object? sender, CompoundButton.CheckedChangeEventArgs e)
        {
            MainActivity!.LauncherSettings!.UpdateHideSuggestionsSetting(!this.showSuggestionsSwitch!.Checked);
        }

        private void KeepQueryTextSwitch_CheckedChange(object? sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // Unlike the other two switches, this setting is stored as-is, without inversion.
            MainActivity!.LauncherSettings!.UpdateKeepQueryTextSetting(this.keepQueryTextSwitch!.Checked);
        }

        public override void OnViewClosed()
        {
            // Disposing here is what detaches the handlers and releases the child controls.
            this.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Log.Debug(TAG, "Disposing");

                // Handlers are detached before the controls are disposed, so no event reaches this
                // view once teardown begins.
                this.keepQueryTextSwitch!.CheckedChange -= KeepQueryTextSwitch_CheckedChange;
                this.showSuggestionsSwitch!.CheckedChange -= ShowSuggestionsSwitch_CheckedChange;
                BaseUtilities.RemoveButtonHandlers(this.resizeSearchButton, this.ResizeSearchButton_Click);
                this.showSearchHistorySwitch!.CheckedChange -= ShowSearchHistorySwitch_CheckedChange;
                BaseUtilities.RemoveButtonHandlers(this.clearSearchHistoryButton, this.ClearSearchHistoryButton_Click);

                this.keepQueryTextSwitch?.Dispose();
                this.showSuggestionsSwitch?.Dispose();
                this.showSearchHistorySwitch?.Dispose();
                this.resizeSearchButton?.Dispose();
                this.clearSearchHistoryButton?.Dispose();

                Log.Debug(TAG, "Disposed");
            }

            // The base class is disposed whether or not disposing is true.
            base.Dispose(disposing);
        }
    }
}
