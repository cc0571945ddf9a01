/*
 * Presents ringer-mode radio buttons, a do-not-disturb switch and one VolumeControl per audio
 * type, polled every second to match the device. Initialize finds the controls. If the device
 * lacks the do-not-disturb intent, it hides the radio group and switch and attaches no handlers.
 * OneTimePopulationWorkAsync hides the whole view without do-not-disturb permission; otherwise it
 * syncs the switch and builds the volume controls once. RecurringPopulationWorkAsync then
 * reselects the radio button for the current ringer mode and repopulates each volume control.
 * Radio clicks change the ringer mode through LauncherAudioService, and Dispose detaches the
 * handlers before disposing the children.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;

namespace Com.TalmeRex.Launcher.WinX.Views
{
    public partial class VolumeViewLayout : DynamicViewLayoutBase
    {
        /// <summary>
        /// Log tag for the Info and Debug calls in this class.
        /// </summary>
        private static readonly string TAG = "TalmeRexWinX_" + typeof(VolumeViewLayout).Name;

        /// <summary>
        /// Used both to read the current do-not-disturb state and to change it.
        /// </summary>
        private NotificationManager notificationManager;
        private LinearLayout innerLayout;
        private RadioGroup volumeRadioGroup;
        private RadioButton silentRadioButton;
        private RadioButton vibrateRadioButton;
        private RadioButton normalRadioButton;
        /// <summary>
        /// Keyed by audio type so each type gets exactly one control; stays null until the one-time
        /// population builds it.
        /// </summary>
        private Dictionary<AudioType, VolumeControl> volumeControlDictionary;
        private List<AudioType> audioTypes;
        private IconizedSwitch doNotDisturbSwitch;

        public VolumeViewLayout(Context context) : base(context)
        {
        }

        public VolumeViewLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public VolumeViewLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected VolumeViewLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void Initialize()
        {
            Log.Info(TAG, "Inside Initialize");
            base.Initialize();

            // Obtained through the activity, not this view's own context.
            this.notificationManager = (NotificationManager)this.MainActivityBase.GetSystemService(Context.NotificationService);
            this.innerLayout = FindViewById<LinearLayout>(Resource.Id.innerVolumeLayout);
            this.volumeRadioGroup = FindViewById<RadioGroup>(Resource.Id.ringerVolumeRadioGroup);
            this.doNotDisturbSwitch = FindViewById<IconizedSwitch>(Resource.Id.doNotDisturb);

            this.silentRadioButton = FindViewById<RadioButton>(Resource.Id.silentRadio);
            this.vibrateRadioButton = FindViewById<RadioButton>(Resource.Id.vibrateRadio);
            this.normalRadioButton = FindViewById<RadioButton>(Resource.Id.normalRadio);

            // Early return leaves the switch and radio buttons without handlers, so on such
            // devices only the volume controls remain interactive.
            if (!this.MainActivityBase.PermissionsManager.DoesDoNotDisturbIntentExistOnDevice())
            {
                this.volumeRadioGroup.Visibility = ViewStates.Gone;
                this.doNotDisturbSwitch.Visibility = ViewStates.Gone;

                return;
            }

            this.doNotDisturbSwitch.CheckedChange += this.DoNotDisturbSwitch_CheckedChange;

            // Vibrate is offered only when the audio service says the device can vibrate.
            this.vibrateRadioButton.Visibility = this.MainActivityBase.LauncherAudioService.IsVibrationSupported ?
                ViewStates.Visible : ViewStates.Gone;

            this.silentRadioButton.SetTextColor(ThemeUtilities.MyTextColor);
            this.vibrateRadioButton.SetTextColor(ThemeUtilities.MyTextColor);
            this.normalRadioButton.SetTextColor(ThemeUtilities.MyTextColor);

            // Each radio button's click is routed to the matching async handler below; Dispose
            // removes the same handlers.
            this.silentRadioButton.ConfigureAsyncButtonHandlers(this.SilentRadioButton_Click);
            this.vibrateRadioButton.ConfigureAsyncButtonHandlers(this.VibrateRadioButton_Click);
            this.normalRadioButton.ConfigureAsyncButtonHandlers(this.NormalRadioButton_Click);
        }

        private void DoNotDisturbSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            this.ToggleDoNotDisturbFeature();
        }

        /// <summary>
        /// Marks the clicked button, sets the ringer mode, repopulates the view so the radios
        /// reflect the new mode, and only then tells the audio service the setting changed.
        /// </summary>
        private async void NormalRadioButton_Click(object sender, EventArgs e)
        {
            if (sender is not null)
            {
                ((RadioButton)sender).Checked = true;
            }

            this.MainActivityBase.LauncherAudioService.RingerMode = RingerMode.Normal;
            await this.PopulateViewAsync();
            this.MainActivityBase.LauncherAudioService.OnRingerSettingChanged();
        }

        /// <summary>
        /// Same sequence as the normal-mode handler, but sets RingerMode.Vibrate.
        /// </summary>
        private async void VibrateRadioButton_Click(object sender, EventArgs e)
        {
            if (sender is not null)
            {
                ((RadioButton)sender).Checked = true;
            }

            this.MainActivityBase.LauncherAudioService.RingerMode = RingerMode.Vibrate;
            await this.PopulateViewAsync();
            this.MainActivityBase.LauncherAudioService.OnRingerSettingChanged();
        }

        /// <summary>
        /// Silent mode goes through MakeDeviceSilentAsync rather than a RingerMode assignment, then
        /// runs only the recurring refresh, with no OnRingerSettingChanged call.
        /// </summary>
        private async void SilentRadioButton_Click(object sender, EventArgs e)
        {
            if (sender is not null)
            {
                ((RadioButton)sender).Checked = true;
            }

            await this.MainActivityBase.LauncherAudioService.MakeDeviceSilentAsync();
            await this.RecurringPopulationWorkAsync();
        }

        /// <summary>
        /// Pulls the device's do-not-disturb state into the switch; when the switch is hidden this
        /// is a no-op.
        /// </summary>
        private void UpdateLatchingStatusOfDoNotDisturbButton()
        {
            if (this.doNotDisturbSwitch.Visibility != ViewStates.Visible)
            {
                return;
            }

            var isDoNotDisturbOn = this.notificationManager.IsDoNotDisturbModeOn();
            // Assigning Checked raises CheckedChange when the value differs, which runs
            // ToggleDoNotDisturbFeature and writes that same state back.
            this.doNotDisturbSwitch.Checked = isDoNotDisturbOn;

            // The label comes from the checked state: doNotDisturbOff while the switch is on,
            // doNotDisturbOn while it is off.
            var switchButtonResId = this.doNotDisturbSwitch.Checked ?
                Resource.String.doNotDisturbOff : Resource.String.doNotDisturbOn;

            this.doNotDisturbSwitch.SwitchIconText = this.MainActivityBase.GetString(switchButtonResId);
        }

        /// <summary>
        /// Applies the switch's checked state to the device; without permission it returns
        /// silently, and any exception becomes a toast instead of propagating.
        /// </summary>
        private void ToggleDoNotDisturbFeature()
        {
            try
            {
                if (!this.MainActivityBase.PermissionsManager.CheckDontDisurbPermission(107))
                {
                    return;
                }

                BaseUtilities.UpdateDoNotDisturbMode(this.notificationManager, this.doNotDisturbSwitch.Checked);

                var switchButtonResId = this.doNotDisturbSwitch.Checked ?
                    Resource.String.doNotDisturbOff : Resource.String.doNotDisturbOn;

                this.doNotDisturbSwitch.SwitchIconText = this.MainActivityBase.GetString(switchButtonResId);
            }
            catch
            {
                BaseUtilities.ShowToast(this.MainActivityBase, Resource.String.peerReviewFailureText);
            }
        }

        /// <summary>
        /// Reselects the radio button matching the audio service's ringer mode; it returns early
        /// when the group is hidden, and any other mode leaves the selection unchanged.
        /// </summary>
        private void SetRingerModeRadioButtons()
        {
            try
            {
                if (this.volumeRadioGroup.Visibility == ViewStates.Gone)
                {
                    return;
                }

                var ringerMode = this.MainActivityBase.LauncherAudioService.RingerMode;

                if (ringerMode == RingerMode.Normal)
                {
                    // Assigning only when not already checked avoids re-firing change events on
                    // every one-second pass.
                    if (!this.normalRadioButton.Checked)
                    {
                        this.normalRadioButton.Checked = true;
                    }
                }
                else if (ringerMode == RingerMode.Vibrate)
                {
                    if (!this.vibrateRadioButton.Checked)
                    {
                        this.vibrateRadioButton.Checked = true;
                    }
                }
                else if (ringerMode == RingerMode.Silent)
                {
                    if (!this.silentRadioButton.Checked)
                    {
                        this.silentRadioButton.Checked = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are reported through BaseUtilities rather than thrown, so one failed pass
                // does not stop later ones.
                BaseUtilities.SendEmailForBenignException(this.MainActivityBase, ex, nameof(SetRingerModeRadioButtons));
            }
        }

        /// <summary>
        /// 1000 ms, so ringer mode and volumes are re-read every second.
        /// </summary>
        protected override int RecurringIntervalInMilliSeconds => 1000;

        protected override async Task OneTimePopulationWorkAsync()
        {
            await Task.Delay(0);

            // Without do-not-disturb permission the entire layout, volume controls included, is
            // hidden and nothing is built.
            if (!this.MainActivityBase.PermissionsManager.CheckDontDisurbPermission(106))
            {
                this.Visibility = ViewStates.Gone;
                return;
            }

            this.UpdateLatchingStatusOfDoNotDisturbButton();

            // The non-null guard means the volume controls are created only once, even if this
            // method runs again.
            if (this.volumeControlDictionary is not null)
            {
                return;
            }

            this.volumeControlDictionary = new Dictionary<AudioType, VolumeControl>();
            this.audioTypes = this.MainActivityBase.LauncherAudioService.GetAudioTypes();
            // Controls are added to the inner layout in the order GetAudioTypes returns; a
            // repeated audio type would make Dictionary.Add throw ArgumentException.
            foreach (var audio in this.audioTypes)
            {
                var volumeControl = new VolumeControl(this.MainActivityBase)
                {
                    AudioType = audio
                };

                this.volumeControlDictionary.Add(audio, volumeControl);
                this.innerLayout.AddView(volumeControl);
            }
        }

        /// <summary>
        /// Returns false only when disposed; otherwise it syncs the radio buttons and asks each
        /// volume control to repopulate, skipping volumes before the one-time work has built them.
        /// </summary>
        protected override async Task<bool> RecurringPopulationWorkAsync()
        {
            if (this.IsDisposed)
            {
                return false;
            }

            await Task.Delay(0);

            this.SetRingerModeRadioButtons();

            // Update volume control
            if (this.volumeControlDictionary is not null)
            {
                foreach (var item in this.volumeControlDictionary.Values)
                {
                    item.Populate();
                }
            }

            return true;
        }

        /// <summary>
        /// Anchors this layout to the bottom before the base class handles the settings change.
        /// </summary>
        protected override void WinXSettingsChanged(object sender = null, EventArgs e = null)
        {
            this.AdjustLayoutAlignmentRules(DynamicViewAlignment.Bottom);
            base.WinXSettingsChanged(sender, e);
        }

        /// <summary>
        /// Handlers are removed before their controls are disposed; volume controls are disposed
        /// one by one and the dictionary and type list are emptied.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this.IsDisposed)
            {
                return;
            }

            if (disposing)
            {
                Log.Debug(TAG, "Disposing");
                this.notificationManager = null;

                this.silentRadioButton.RemoveButtonHandlers(this.SilentRadioButton_Click);
                this.vibrateRadioButton.RemoveButtonHandlers(this.VibrateRadioButton_Click);
                this.normalRadioButton.RemoveButtonHandlers(this.NormalRadioButton_Click);
                this.doNotDisturbSwitch.CheckedChange -= this.DoNotDisturbSwitch_CheckedChange;

                this.silentRadioButton?.Dispose();
                this.vibrateRadioButton?.Dispose();
                this.normalRadioButton?.Dispose();

                if (this.volumeControlDictionary is not null)
                {
                    foreach (var item in this.volumeControlDictionary.Values)
                    {
                        item.Dispose();
                    }

                    this.volumeControlDictionary.Clear();
                }

                this.audioTypes?.Clear();
                this.doNotDisturbSwitch?.Dispose();
                Log.Debug(TAG, "Disposed");
            }

            base.Dispose(disposing);
        }
    }
}
