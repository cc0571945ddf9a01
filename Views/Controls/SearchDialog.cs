/*
 * Dialog fragment that asks for a search term and a match-case setting and hands them back through
 * a callback. It opens with the previous term and case choice filled in, keeps the OK button
 * enabled only while the query is non-empty, and treats a keyboard submit like OK. Styling follows
 * the launcher's legacy and dark-mode settings. On dismissal it detaches listeners and button
 * handlers, disposes its views, and drops the callback.
 */
using System;

using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Data.Settings;
using AndroidX.AppCompat.Widget;
using Com.TalmeRex.Launcher.WinX.Utility;
using SearchView = Android.Widget.SearchView;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    public class SearchDialog : LauncherDialogBase, SearchView.IOnQueryTextListener
    {
        private ScrollView searchDialogView;
        private IconizedButton cancelButton;
        private SearchView editTextSearch;
        private IconizedButton okButton;
        private IconizedSwitch matchCaseSearchSwitch;

        private readonly string searchKeyword;
        private readonly bool matchCase;

        /// <summary>
        /// Null for instances made by the parameterless or JNI constructors; OK then only dismisses
        /// the dialog.
        /// </summary>
        private Action<string, bool> confirmationCallback;
        public SearchDialog()
        {

        }

        protected SearchDialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {

        }

        /// <summary>
        /// Stores the prefill values that OnCreateView applies to the query field and the switch.
        /// </summary>
        public SearchDialog(string oldSearchKeyword, bool matchCase, Action<string, bool> confirmationCallback)
        {
            this.confirmationCallback = confirmationCallback;
            searchKeyword = oldSearchKeyword;
            this.matchCase = matchCase;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                LayoutInflater layoutInflater = (LayoutInflater)MainActivity.GetSystemService(Context.LayoutInflaterService);

                searchDialogView = (ScrollView)layoutInflater.Inflate(Resource.Layout.mediaviewer_search_dialog, container, false);

                TextView titleTv = searchDialogView.FindViewById<TextView>(Resource.Id.alertDialogTitle);
                TextView messageTv = searchDialogView.FindViewById<TextView>(Resource.Id.alertDialogMessage);
                cancelButton = searchDialogView.FindViewById<IconizedButton>(Resource.Id.alertDialogCancel);
                editTextSearch = searchDialogView.FindViewById<SearchView>(Resource.Id.mediaViewerSearchEditText);
                // okButton must be assigned before the listener is set and the query is filled in,
                // because the text change from SetQuery reaches OnQueryTextChange, which enables
                // or disables it.
                okButton = searchDialogView.FindViewById<IconizedButton>(Resource.Id.alertDialogOk);
                matchCaseSearchSwitch = searchDialogView.FindViewById<IconizedSwitch>(Resource.Id.mediaViewerMatchCaseSearch);
                matchCaseSearchSwitch.Checked = matchCase;
                editTextSearch.SetOnQueryTextListener(this);

                // Passing false fills the field without submitting it.
                editTextSearch.SetQuery(searchKeyword, false);

                BaseUtilities.ConfigureAsyncButtonHandlers(cancelButton, CancelButton_Click);
                BaseUtilities.ConfigureAsyncButtonHandlers(okButton, OkButton_Click);

                LauncherSettings launcherSettings = MainActivity.LauncherSettings;

                var mainContainer = searchDialogView.FindViewById<RelativeLayout>(Resource.Id.mediaViewerSearchDialogRL);
                // Legacy mode uses square corners; otherwise the outer container gets the wide
                // radius and the inner ones the narrow radius.
                var cornerRadiusMainContainer = launcherSettings.IsLegacyWindows10Mode ? 0 : MainActivity.DeviceConstants.WideRadius;
                var cornerRadiusInnerContainers = launcherSettings.IsLegacyWindows10Mode ? 0 : MainActivity.DeviceConstants.NarrowRadius;
                BaseUtilities.SetRoundedViewColorAndRadius(mainContainer, ThemeUtilities.WindowColor, cornerRadiusMainContainer, ThemeUtilities.OutlineColor1);

                var innerContainer = searchDialogView.FindViewById<LinearLayout>(Resource.Id.mediaViewerSearchEditTextContainer);
                // The inner outline is left out only in ordinary dark mode; super-dark and light
                // modes keep OutlineColor1.
                var colorResourceForInnerContainer = !launcherSettings.IsSuperDarkModeActive && launcherSettings.IsDarkMode ? default(Android.Graphics.Color?) : ThemeUtilities.OutlineColor1;
                BaseUtilities.SetRoundedViewColorAndRadius(innerContainer, ThemeUtilities.WindowContentColor, cornerRadiusInnerContainers, colorResourceForInnerContainer);

                return searchDialogView;
            }
            catch
            {
                // Any failure while building the view returns null instead of throwing.
                return null;
            }
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            // Passes the query and the switch state as they are at click time, then dismisses.
            confirmationCallback?.Invoke(editTextSearch.Query, matchCaseSearchSwitch.Checked);
            Dismiss();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            Dismiss();
        }

        private void EditTextSearch_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            okButton.Enabled = string.IsNullOrEmpty(editTextSearch.Query) ? false : true;
        }

        bool SearchView.IOnQueryTextListener.OnQueryTextChange(string newText)
        {
            // Reads the widget's current query rather than newText; returning true marks the event
            // as handled.
            okButton.Enabled = string.IsNullOrEmpty(editTextSearch.Query) ? false : true;
            return true;
        }

        bool SearchView.IOnQueryTextListener.OnQueryTextSubmit(string query)
        {
            // A keyboard submit goes through the same path as the OK button.
            OkButton_Click(null, null);
            return true;
        }

        public override void OnDismiss(IDialogInterface dialog)
        {
            try
            {
                editTextSearch?.SetOnQueryTextListener(null);
            }
            catch
            { }
            // Handlers are removed before the buttons are disposed, so the disposed widgets keep
            // no references to this dialog.
            if (cancelButton != null)
            {
                BaseUtilities.RemoveButtonHandlers(cancelButton, CancelButton_Click);
                cancelButton.Dispose();
                cancelButton = null;
            }

            if (okButton != null)
            {
                BaseUtilities.RemoveButtonHandlers(okButton, OkButton_Click);
                okButton.Dispose();
                okButton = null;
            }

            matchCaseSearchSwitch?.Dispose();
            editTextSearch?.Dispose();
            // Dropping the callback releases the page that supplied it.
            confirmationCallback = null;

            searchDialogView?.Dispose();
            searchDialogView = null;

            base.OnDismiss(dialog);
        }
    }
}
