/*
 * Shows an integer picker made of a title, a seek bar and a reset button, where the bar's
 * zero-based progress is offset by MinValue to give the real value. The constructors inflate the
 * views, and Initialize must then set the range, default, current value and change callback before
 * the control is usable. Every value change, from the bar or the reset button, goes through
 * SetCurrentValue, which keeps the bar position, the formatted title and the reset button's
 * enabled state in step.
 */
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Com.TalmeRex.Launcher.WinX.Utility;
using Java.Lang;
using System;
using static Com.TalmeRex.Launcher.WinX.Resource;
using Exception = System.Exception;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    public class CountChangeControl : LinearLayout, SeekBar.IOnSeekBarChangeListener
    {
        private static readonly string TAG = $"TalmeRexWinX_{typeof(CountChangeControl).Name}";

        /// <summary>
        /// Composite format read from the title_format attribute; it stays null when the control is
        /// built from code without attributes, and the title then shows the bare number.
        /// </summary>
        private string titleFormatFromAttr;
        private TextView titleTextView;
        private AppCompatSeekBar valuesBar;
        private IconizedButton resetButton;
        /// <summary>
        /// Backing field only; writes go through CurrentValue so the bar, title and reset button
        /// are updated together.
        /// </summary>
        private int currentValue = 0;
        private Func<int, bool> CallbackOnChangeValue { get; set; }
        private int CurrentValue
        {
            get
            {
                return currentValue;
            }
            set
            {
                SetCurrentValue(value);
            }
        }
        private int DefaultValue { get; set; }
        public int MinValue { get; private set; }

        /// <summary>
        /// Maps the real value to bar progress by subtracting MinValue, e.g. MinValue 2 and value 5
        /// give progress 3; with a format such as "Size: {0}" the title becomes "Size: 5".
        /// </summary>
        private void SetCurrentValue(int value)
        {
            currentValue = value;
            valuesBar.Progress = value - MinValue;
            titleTextView.Text = string.Format(titleFormatFromAttr ?? "{0}", value);
            SetButtonEnableState();
        }

        public CountChangeControl(Context context) : base(context)
        {
            DrawViews(context);
        }

        public CountChangeControl(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            DrawViews(context);
            ReadAttributeValues(attrs);
        }

        public CountChangeControl(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            DrawViews(context);
            ReadAttributeValues(attrs);
        }

        /// <summary>
        /// JNI-handle constructor; it skips DrawViews, so the child view fields stay unset on this
        /// path.
        /// </summary>
        protected CountChangeControl(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        private void DrawViews(Context context)
        {
            LayoutInflater layoutInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            layoutInflater.Inflate(Resource.Layout.CountChangeControl, this);

            Orientation = Android.Widget.Orientation.Vertical;
            Focusable = true;

            titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
            resetButton = FindViewById<IconizedButton>(Resource.Id.resetButton);

            valuesBar = FindViewById<AppCompatSeekBar>(Resource.Id.valuesBar);
            valuesBar.SetOnSeekBarChangeListener(this);

            BaseUtilities.ConfigureAsyncButtonHandlers(resetButton, ResetButton_Click);

            titleTextView.Focusable = false;
            FocusChange += BaseUtilities.OnFocusChange;
        }

        /// <summary>
        /// Max is set before CurrentValue because the bar limits progress to 0..Max; with min 2 and
        /// max 10 the bar spans 0..8. The callback is assigned last, so on the first call a
        /// progress change raised while setting the initial value finds it still unset.
        /// </summary>
        public void Initialize(int minValue, int maxValue, int defaultValue, int currentValue, Func<int, bool> callbackOnChangeValue)
        {
            MinValue = minValue;
            valuesBar.Max = maxValue - minValue;
            DefaultValue = defaultValue;
            CurrentValue = currentValue;
            CallbackOnChangeValue = callbackOnChangeValue;
        }

        private void ReadAttributeValues(IAttributeSet attrs)
        {
            TypedArray a = Context.ObtainStyledAttributes(attrs, Styleable.count_change_control, 0, 0);

            try
            {
                titleFormatFromAttr = a.GetString(Styleable.count_change_control_title_format);
            }
            finally
            {
                a.Recycle();
            }
        }

        /// <summary>
        /// Until Initialize runs, the title shows the raw format string rather than a formatted
        /// value.
        /// </summary>
        protected override void OnFinishInflate()
        {
            // set the widget text
            if (!string.IsNullOrEmpty(titleFormatFromAttr))
            {
                titleTextView.Text = titleFormatFromAttr;
            }
        }

        protected override void OnAttachedToWindow()
        {
            try
            {
                base.OnAttachedToWindow();
            }
            catch (Exception e)
            {
                Log.Error(TAG, $"OnAttachedToWindow. Exception: {e}");
            }
        }

        /// <summary>
        /// Resets only when the value differs from the default, so the callback is not invoked for
        /// a no-op reset.
        /// </summary>
        private async void ResetButton_Click(object sender, EventArgs e)
        {
            await BaseUtilities.ShowPressEffectAsync((View)sender);

            if (CurrentValue != DefaultValue)
            {
                CurrentValue = DefaultValue;
                CallbackOnChangeValue?.Invoke(CurrentValue);
            }
        }

        private void SetButtonEnableState()
        {
            resetButton.Enabled = !(CurrentValue == DefaultValue);
        }

        /// <summary>
        /// Converts bar progress back to the real value, e.g. progress 3 with MinValue 2 gives 5,
        /// then notifies the caller.
        /// </summary>
        void SeekBar.IOnSeekBarChangeListener.OnProgressChanged(SeekBar seekBar, int progress, bool fromUser)
        {
            CurrentValue = progress + MinValue;
            CallbackOnChangeValue?.Invoke(CurrentValue);
        }

        void SeekBar.IOnSeekBarChangeListener.OnStartTrackingTouch(SeekBar seekBar)
        {
        }

        void SeekBar.IOnSeekBarChangeListener.OnStopTrackingTouch(SeekBar seekBar)
        {
        }

        /// <summary>
        /// Detaches the listeners and the callback before disposing the child views, so no handler
        /// runs against disposed views.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                //dispose all click events
                BaseUtilities.RemoveButtonHandlers(resetButton, ResetButton_Click);
                valuesBar.SetOnSeekBarChangeListener(null);
                FocusChange -= BaseUtilities.OnFocusChange;
                CallbackOnChangeValue = null;

                resetButton?.Dispose();
                valuesBar?.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
