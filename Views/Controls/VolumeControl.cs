/*
 * A horizontal row with a label, an icon and a seek bar for one audio stream type. Setting
 * AudioType updates the label. Populate reads the current and maximum volume from the launcher
 * audio service into the bar and the icon. Every progress change updates the icon and writes the
 * value back to the service. The constructors take a MainActivityBase and inflate the views. Hover
 * and seek-bar focus events are forwarded to shared view extension handlers.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Utility;
using System;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    public class VolumeControl : LinearLayout, SeekBar.IOnSeekBarChangeListener
    {
        private static readonly string TAG =
                "TalmeRexWinX_" + typeof(VolumeControl).Name;

        /// <summary>
        /// Read from the static instance on every access rather than cached.
        /// </summary>
        private MainActivityBase MainActivity => MainActivityBase.MainActivityInstance;

        // Volume type
        private AudioType audioType;

        // Views
        private TextView volumeLabel;
        /// <summary>
        /// These views are found in DrawViews; the handle constructor does not call it, so they
        /// stay null on that path.
        /// </summary>
        private CustomFontTextView volumeIcon;
        private AndroidX.AppCompat.Widget.AppCompatSeekBar volumeBar;

        #region Properties

        /// <summary>
        /// Gets or sets the volume type
        /// </summary>
        public AudioType AudioType
        {
            get
            {
                return this.audioType;
            }

            set
            {
                // Relies on volumeLabel, so it works only after DrawViews has run. Unmatched types
                // give a null label.
                audioType = value;
                volumeLabel.Text = GetLabelValue(audioType);
            }
        }

        #endregion Properties

        #region Constructor

        public VolumeControl(MainActivityBase context) : base(context)
        {
            DrawViews(context);
        }

        public VolumeControl(MainActivityBase context, IAttributeSet attrs) : base(context, attrs)
        {
            DrawViews(context);
        }

        public VolumeControl(MainActivityBase context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            DrawViews(context);
        }

        protected VolumeControl(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        #endregion Constructor

        #region Private Methods

        /// <summary>
        /// Draws the various views that the user sees
        /// </summary>
        private void DrawViews(MainActivityBase context)
        {
            Log.Info(TAG, "Inside DrawViews");

            var layoutInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            // Inflated with this control as root, so the layout's children attach directly to this
            // LinearLayout.
            layoutInflater.Inflate(Resource.Layout.VolumeControl, this);
            LayoutParameters = new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
            Orientation = Orientation.Horizontal;

            volumeLabel = FindViewById<TextView>(Resource.Id.volumeLabel);
            volumeIcon = FindViewById<CustomFontTextView>(Resource.Id.volumeImage);
            volumeBar = FindViewById<AndroidX.AppCompat.Widget.AppCompatSeekBar>(Resource.Id.volumeBar);

            Hover += VolumeControl_Hover;
            // Focus is watched on the seek bar, not on the whole row.
            volumeBar.FocusChange += VolumeControl_FocusChange;

            // This control is the seek bar listener; OnProgressChanged below handles changes.
            volumeBar.SetOnSeekBarChangeListener(this);
        }

        private void VolumeControl_Hover(object sender, HoverEventArgs e)
        {
            this.OnViewHover(e);
        }

        private void VolumeControl_FocusChange(object sender, FocusChangeEventArgs e)
        {
            this.OnFocusChange(e);
        }

        /// <summary>
        /// Populates the current volume information
        /// </summary>
        public void Populate()
        {
            try
            {
                Log.Info(TAG, "Inside Populate");

                int currentVolume, maxVolume;
                // Uses whatever AudioType is set at call time, so AudioType should be set before
                // Populate.
                currentVolume = MainActivity.LauncherAudioService.GetVolumeInformation(AudioType, out maxVolume);

                // A changed progress fires OnProgressChanged, which writes the same value back to
                // the service and sets the icon against the old Max.
                SetVolume(currentVolume);
                volumeBar.Max = maxVolume;
                // Called again after Max is updated, so the icon is judged against the stream's
                // real maximum.
                SetIcon(currentVolume);
            }
            catch (Exception e)
            {
                Log.Error(TAG, string.Format("Populate. Exception: {0}", e));
            }
        }

        /// <summary>
        /// Sets volume icon depending on the volume
        /// </summary>
        /// <param name="volume">Current volume</param>
        private void SetIcon(int volume)
        {
            int resIconId;
            // Zero is mute; below half of Max, using integer division, is half; otherwise full.
            // Example: with Max 15 the cut-off is 7, so volume 6 gives half and 7 gives full.
            if (volume == 0)
            {
                resIconId = Resource.String.icon_volume_mute;
            }
            else if (volume < (volumeBar.Max / 2))
            {
                resIconId = Resource.String.icon_volume_half;
            }
            else
            {
                resIconId = Resource.String.icon_volume_full;
            }

            // The icon view is a CustomFontTextView, so this string is parsed by its Text setter.
            this.volumeIcon.Text = MainActivity.GetString(resIconId);
        }

        /// <summary>
        /// Sets the UI volume value in the seek bar
        /// </summary>
        /// <param name="value">Value to set in seek bar</param>
        private void SetVolume(int value)
        {
            // The guard skips the assignment when unchanged; from OnProgressChanged the value
            // already equals Progress, so it does nothing there.
            if (volumeBar.Progress != value)
            {
                volumeBar.Progress = value;
            }
        }

        /// <summary>
        /// Sets the current volume type's volume to the device
        /// </summary>
        /// <param name="volume">Volume to be set</param>
        private void SetServiceVolume(int volume)
        {
            // Writes the volume for the current AudioType to the device through the launcher audio
            // service.
            MainActivity.LauncherAudioService.SetStreamVolume(AudioType, volume);
        }

        /// <summary>
        /// Method returns the label corresponding to current volume type
        /// </summary>
        /// <param name="audioType">Volume type</param>
        /// <returns>Returns label of current volume type</returns>
        private string GetLabelValue(AudioType audioType)
        {
            string labelText;
            switch (audioType)
            {
                case AudioType.Media:
                    labelText = MainActivity.GetString(Resource.String.volume_media_label);
                    break;

                case AudioType.Notification:
                    labelText = MainActivity.GetString(Resource.String.volume_notification_label);
                    break;

                case AudioType.Ringer:
                    labelText = MainActivity.GetString(Resource.String.volume_ringer_label);
                    break;

                case AudioType.VoiceCall:
                    labelText = MainActivity.GetString(Resource.String.volume_voicecall_label);
                    break;

                case AudioType.System:
                    labelText = MainActivity.GetString(Resource.String.volume_system_label);
                    break;

                default:
                    // Types not listed have no label.
                    labelText = null;
                    break;
            }

            return labelText;
        }

        #endregion Private Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Log.Debug(TAG, "Disposing");

                // Handlers and the seek bar listener are detached before the child views are
                // disposed.
                Hover -= VolumeControl_Hover;
                volumeBar.FocusChange -= VolumeControl_FocusChange;

                volumeBar.SetOnSeekBarChangeListener(null);

                volumeBar?.Dispose();
                volumeIcon?.Dispose();

                Log.Debug(TAG, "Disposed");
            }

            base.Dispose(disposing);
        }

        // IOnSeekBarChangeListener implementation
        void SeekBar.IOnSeekBarChangeListener.OnProgressChanged(SeekBar seekBar, int progress, bool fromUser)
        {
            // Runs for user and programmatic changes alike, because fromUser is ignored. Every
            // change therefore also reaches the device volume.
            SetIcon(progress);
            SetVolume(progress);
            SetServiceVolume(progress);
        }

        /// <summary>
        /// Touch start and stop need no handling; all work happens in OnProgressChanged.
        /// </summary>
        void SeekBar.IOnSeekBarChangeListener.OnStartTrackingTouch(SeekBar seekBar) { }

        void SeekBar.IOnSeekBarChangeListener.OnStopTrackingTouch(SeekBar seekBar) { }
    }
}
