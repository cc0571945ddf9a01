/*
 * Builds the languages panel: Initialize hides the change-language button when the device has no
 * language settings screen, wires the button to open the system locale settings, and appends one
 * padded TextView per officially supported language, in sorted order, to a container. The panel
 * has no one-time or recurring work, re-centres itself when settings change, and detaches the
 * button handler on dispose.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Com.TalmeRex.Launcher.WinX.Views
{
    public class LanguagesViewLayout : DynamicViewLayoutBase
    {
        private static readonly string TAG = string.Concat("TalmeRexWinX_", typeof(LanguagesViewLayout).Name);
        private CompoundButtonControl changeLanguageSettings;

        public LanguagesViewLayout(Context context) : base(context)
        {
        }

        public LanguagesViewLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public LanguagesViewLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected LanguagesViewLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void Initialize()
        {
            Log.Info(TAG, "Inside Initialize");
            base.Initialize();
            this.changeLanguageSettings = (CompoundButtonControl)this.FindViewById<CompoundButtonControl>(Resource.Id.changeLanguageSettings);
            // On devices without a language settings intent the button is hidden, but its handler
            // is still attached below.
            if (!this.MainActivityBase.PermissionsManager.DoesLanguageSettingsIntentExistOnDevice())
            {
                (this.changeLanguageSettings as Android.Views.View).Visibility = Android.Views.ViewStates.Gone;
            }
            changeLanguageSettings.ConfigureAsyncButtonHandlers(this.OnButtonClick);

            var textViewContainer = FindViewById<LinearLayout>(Resource.Id.languagesViewLayout_linearLayout);

            // OrderBy with an identity key sorts the names by default string ordering, so the
            // display order does not depend on the resource order; an empty array adds no rows.
            var sortedInputList = this.MainActivityBase.Resources.GetTextArray(Resource.Array.officiallySupportedLanguages).OrderBy(t => t);

            // The margin resource is truncated to whole pixels by the int cast and used as start,
            // top and end padding; bottom padding is 0, so the gap between rows comes from the
            // next row's top padding.
            int padding = (int)base.Context.Resources.GetDimension(Resource.Dimension.general_leftrightmargins);
            foreach (string inputArg in sortedInputList)
            {
                // Each row is created in code with the activity as its context and the device's
                // configured text size.
                TextView textView = new TextView(this.MainActivityBase)
                {
                    Text = inputArg,
                    TextAlignment = Android.Views.TextAlignment.TextStart,
                    TextSize = this.MainActivityBase.DeviceConstants.TextSize
                };
                textView.SetPaddingRelative(padding, padding, padding, 0);
                textViewContainer.AddView(textView);
            }
        }

        private async void OnButtonClick(object sender, EventArgs e)
        {
            await BaseUtilities.ShowPressEffectAsync(sender as Android.Views.View);
            // Starts the system locale settings with request code 0, passing a resource message id
            // and a log label along with it.
            this.MainActivityBase.TryStartActivityForResult(new Intent(Android.Provider.Settings.ActionLocaleSettings), 0, Resource.String.doesNotHaveAppToDisplayIntent, "Displaying languages setting");
        }

        /// <summary>
        /// Zero interval; recurring work below does nothing and returns false.
        /// </summary>
        protected override int RecurringIntervalInMilliSeconds => 0;

        protected override async Task OneTimePopulationWorkAsync()
        {
            Log.Info(TAG, "Inside OneTimePopulationWorkAsync");
            // Only logs; there is nothing to load once.
            await Task.Delay(0);
        }

        protected override async Task<bool> RecurringPopulationWorkAsync()
        {
            await Task.Delay(0);
            return false;
        }

        protected override void WinXSettingsChanged(object sender = null, EventArgs e = null)
        {
            base.AdjustLayoutAlignmentRules(DynamicViewAlignment.Center);
            // Centres the layout, then lets the base class handle the rest of the settings change.
            base.WinXSettingsChanged(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (this.IsDisposed)
            {
                return;
            }
            if (disposing)
            {
                Log.Debug(TAG, "Disposing");
                // Removes the handler attached in Initialize before the control is disposed.
                this.changeLanguageSettings.RemoveButtonHandlers(this.OnButtonClick);
                this.changeLanguageSettings?.Dispose();
                Log.Debug(TAG, "Disposed");
            }
            base.Dispose(disposing);
        }
    }
}
