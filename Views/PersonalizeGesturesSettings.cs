/*
 * Builds the gesture settings page: DrawViews inflates the layout into this vertical LinearLayout,
 * then InitializeView finds its controls, loads their state from the launcher settings and wires
 * handlers that write each change straight back. Two switches turn gestures and double-tap locking
 * on or off, and the gesture detail section is shown only while gestures are enabled. Four
 * spinners share one selection handler, and each carries its swipe direction in its Tag so the
 * handler knows which gesture gets the chosen action. Closing the view disposes it, which detaches
 * the switch events and spinner listeners before disposing the child controls.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using System;
using static Android.Widget.CompoundButton;

namespace Com.TalmeRex.Launcher.WinX.Views
{
    /// <summary>
    /// Implements the item-selected listener itself so the four spinners can share one callback,
    /// told apart by their Tag.
    /// </summary>
    public class PersonalizeGesturesSettings : PersonalizeSettingsBase, Android.Widget.AdapterView.IOnItemSelectedListener
    {
        private static readonly string TAG = AppSpecific.Tag + "_" + nameof(PersonalizeGesturesSettings);

        private IconizedSwitch enableGesturesSwitch;
        private IconizedSwitch lockDeviceOnDoubleTapSwitch;
        private LinearLayout gesturesDetails;
        private CustomSpinner rightSwipeUpGestureSpinner;
        private CustomSpinner leftSwipeUpGestureSpinner;
        private CustomSpinner leftSwipeDownGestureSpinner;
        private CustomSpinner rightSwipeDownGestureSpinner;
        private DemoAppControl dragAndDropSupportVideo;

        public PersonalizeGesturesSettings(Context context) : base(context)
        {
        }

        public PersonalizeGesturesSettings(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public PersonalizeGesturesSettings(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected PersonalizeGesturesSettings(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Inflates the gestures layout as children of this view and makes it fill its parent
        /// vertically; InitializeView needs this first, since its FindViewById lookups only search
        /// this view's children.
        /// </summary>
        protected override void DrawViews(Context context)
        {
            base.DrawViews(context);

            LayoutInflater layoutInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            layoutInflater.Inflate(Resource.Layout.PersonalizeGestures, this);

            LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

            Orientation = Orientation.Vertical;
        }

        protected override void InitializeView()
        {
            Log.Info(TAG, "Inside InitializeView");

            dragAndDropSupportVideo = FindViewById<DemoAppControl>(Resource.Id.dragAndDropSupportVideo);
            // Shows the demo entry at index 4 of the welcome video apps list, so that list must
            // hold at least five entries.
            dragAndDropSupportVideo.Initialize(MainActivity.AppService.WelcomeVideoApps[4], true);

            gesturesDetails = FindViewById<LinearLayout>(Resource.Id.gesturesDetails);
            // The detail section starts out Gone, taking no space, when gestures are disabled; the
            // switch handler repeats this test after each change.
            gesturesDetails.Visibility = MainActivity.LauncherSettings.EnableGestures
                ? ViewStates.Visible
                : ViewStates.Gone;

            enableGesturesSwitch = FindViewById<IconizedSwitch>(Resource.Id.enableGesturesSwitch);
            // Each switch is set from its stored setting before its handler is attached, so
            // loading the initial value does not write it back.
            enableGesturesSwitch.Checked = LauncherSettings.EnableGestures;
            enableGesturesSwitch.CheckedChange += EnableGesturesSwitch_CheckedChange;

            lockDeviceOnDoubleTapSwitch = FindViewById<IconizedSwitch>(Resource.Id.lockDeviceOnDoubleTapSwitch);
            lockDeviceOnDoubleTapSwitch.Checked = LauncherSettings.LockDeviceOnDoubleTap;
            lockDeviceOnDoubleTapSwitch.CheckedChange += LockDeviceOnDoubleTapSwitch_CheckedChange;


            leftSwipeUpGestureSpinner = FindViewById<CustomSpinner>(Resource.Id.leftSwipeUpGestureSpinner);
            // The Tag stores the swipe direction as an int; InitializeSpinner reads the saved
            // action with it and OnItemSelected casts it back to GestureMotion.
            leftSwipeUpGestureSpinner.Tag = (int)GestureMotion.LeftSwipeUp;
            InitializeSpinner(leftSwipeUpGestureSpinner);

            rightSwipeUpGestureSpinner = FindViewById<CustomSpinner>(Resource.Id.rightSwipeUpGestureSpinner);
            rightSwipeUpGestureSpinner.Tag = (int)GestureMotion.RightSwipeUp;
            InitializeSpinner(rightSwipeUpGestureSpinner);

            leftSwipeDownGestureSpinner = FindViewById<CustomSpinner>(Resource.Id.leftSwipeDownGestureSpinner);
            leftSwipeDownGestureSpinner.Tag = (int)GestureMotion.LeftSwipeDown;
            InitializeSpinner(leftSwipeDownGestureSpinner);

            rightSwipeDownGestureSpinner = FindViewById<CustomSpinner>(Resource.Id.rightSwipeDownGestureSpinner);
            rightSwipeDownGestureSpinner.Tag = (int)GestureMotion.RightSwipeDown;
            InitializeSpinner(rightSwipeDownGestureSpinner);
        }

        /// <summary>
        /// Fills the spinner from the gesture picker array, makes this view its listener and
        /// selects the saved action for the direction in its Tag. The stored GestureAction is used
        /// as a list position, so the array entries must follow the GestureAction order: an action
        /// value of 2 selects the third entry.
        /// </summary>
        private void InitializeSpinner(CustomSpinner spinner)
        {
            spinner.Initialize(MainActivity, Resource.Array.gesturePicker_array);
            spinner.OnItemSelectedListener = this;
            int key = (int)spinner.Tag;
            spinner.SetSelection((int)MainActivity.LauncherSettings.SelectedGestures[key]);
        }

        private void LockDeviceOnDoubleTapSwitch_CheckedChange(object sender, CheckedChangeEventArgs e)
        {
            LauncherSettings.UpdateLockDeviceOnDoubleTapSetting(lockDeviceOnDoubleTapSwitch.Checked);
        }

        private void EnableGesturesSwitch_CheckedChange(object sender, CheckedChangeEventArgs e)
        {
            // Saves the new state, then reapplies the detail section's visibility from the
            // EnableGestures setting.
            LauncherSettings.UpdateEnableGesturesSetting(enableGesturesSwitch.Checked);
            gesturesDetails.Visibility = MainActivity.LauncherSettings.EnableGestures
                ? ViewStates.Visible
                : ViewStates.Gone;
        }

        /// <summary>
        /// Maps the picked list position straight to a GestureAction and saves it for the direction
        /// in the spinner's Tag; for example position 0 on the left-swipe-up spinner stores action
        /// value 0 for LeftSwipeUp.
        /// </summary>
        void Android.Widget.AdapterView.IOnItemSelectedListener.OnItemSelected(AdapterView parent, View view, int position, long id)
        {
            GestureMotion gestureMotion = (GestureMotion)(int)((CustomSpinner)parent).Tag;

            MainActivity.LauncherSettings.UpdateSelectedGestures(gestureMotion, (GestureAction)position);
        }

        /// <summary>
        /// Nothing happens when a spinner loses its selection, so the saved action stays as it was.
        /// </summary>
        void Android.Widget.AdapterView.IOnItemSelectedListener.OnNothingSelected(AdapterView parent)
        {

        }

        public override void OnViewClosed()
        {
            Dispose();
        }

        #region IDisposable Support
        /// <summary>
        /// Detaches the switch events and spinner listeners before disposing the controls, so none
        /// of them calls back into this view while it is torn down.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Log.Debug(TAG, "Disposing");

                enableGesturesSwitch.CheckedChange -= EnableGesturesSwitch_CheckedChange;
                lockDeviceOnDoubleTapSwitch.CheckedChange -= LockDeviceOnDoubleTapSwitch_CheckedChange;

                leftSwipeUpGestureSpinner.OnItemSelectedListener = null;
                rightSwipeUpGestureSpinner.OnItemSelectedListener = null;
                leftSwipeDownGestureSpinner.OnItemSelectedListener = null;
                rightSwipeDownGestureSpinner.OnItemSelectedListener = null;

                enableGesturesSwitch?.Dispose();
                lockDeviceOnDoubleTapSwitch?.Dispose();
                dragAndDropSupportVideo?.Dispose();

                leftSwipeUpGestureSpinner?.DisposeAndRemoveChildren(true);
                rightSwipeUpGestureSpinner?.DisposeAndRemoveChildren(true);
                leftSwipeDownGestureSpinner?.DisposeAndRemoveChildren(true);
                rightSwipeDownGestureSpinner?.DisposeAndRemoveChildren(true);

                // The keyboard setting controls are not kept in fields, so they are found by id in
                // the inflated layout and disposed here.
                FindViewById<KeyboardSettingControl>(Resource.Id.winButtonControl).Dispose();
                FindViewById<KeyboardSettingControl>(Resource.Id.backButtonControl).Dispose();
                FindViewById<KeyboardSettingControl>(Resource.Id.recentButtonControl).Dispose();
                FindViewById<KeyboardSettingControl>(Resource.Id.desktopButtonControl).Dispose();

                Log.Debug(TAG, "Disposed");
            }

            base.Dispose(disposing);
        }
        #endregion
    }
}
