/*
 * A row control that pairs a glyph icon with a SwitchCompat, inflated from its own layout into
 * this LinearLayout. Icon and label text come from XML attributes read in the constructors and
 * applied in OnFinishInflate, or from the setters, while Checked and Enabled pass straight through
 * to the inner switch. The row rather than the switch takes focus, clicks on the row toggle the
 * switch, and the inner switch's checked changes are re-raised through CheckedChange. The numbered
 * subclasses add nothing but distinct types.
 */
namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    using Android.Content;
    using Android.Content.Res;
    using Android.Runtime;
    using Android.Util;
    using Android.Views;
    using Android.Widget;
    using AndroidX.AppCompat.Widget;
    using System;
    using Com.TalmeRex.Launcher.WinX.Api;
    using Com.TalmeRex.Launcher.WinX.Utility;

    public class IconizedSwitch : LinearLayout
    {
        private static readonly string TAG = $"TalmeRexWinX_{nameof(IconizedSwitch)}";

        /// <summary>
        /// Hold attribute text between construction and OnFinishInflate; an empty or missing
        /// attribute leaves the layout's default text.
        /// </summary>
        private string switchIconTextValueFromAttr;
        private string switchTextValueFromAttr;

        /// <summary>
        /// Raised with the inner switch's arguments each time its checked state changes, but only
        /// once the control has been attached to a window.
        /// </summary>
        public event EventHandler<CompoundButton.CheckedChangeEventArgs> CheckedChange;

        public string SwitchText
        {
            set { SwitchView.Text = value; }
        }

        /// <summary>
        /// Child views are looked up by id on every access rather than cached.
        /// </summary>
        private CustomFontTextView IconView
        {
            get
            {
                return FindViewById<CustomFontTextView>(Resource.Id.iconView);
            }
        }

        private SwitchCompat SwitchView
        {
            get
            {
                return FindViewById<SwitchCompat>(Resource.Id.switchView);
            }
        }

        public bool Checked
        {
            get { return SwitchView.Checked; }
            set { SwitchView.Checked = value; }
        }

        /// <summary>
        /// The override only forwards to the inner switch, so the row's own enabled state is not
        /// changed.
        /// </summary>
        public override bool Enabled
        {
            get { return SwitchView.Enabled; }
            set { SwitchView.Enabled = value; }
        }

        public string SwitchIconText
        {
            set { IconView.Text = value; }
        }

        public override bool CallOnClick()
        {
            // A disabled switch ignores row clicks, but the base click handling still runs.
            if (Enabled)
            {
                SwitchView.Checked = !SwitchView.Checked;
            }

            return base.CallOnClick();
        }

        public IconizedSwitch(Context context) : base(context)
        {
            DrawViews(context);
        }

        public IconizedSwitch(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            DrawViews(context);
            ReadAttributeValues(attrs);
        }

        public IconizedSwitch(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            DrawViews(context);
            ReadAttributeValues(attrs);
        }

        /// <summary>
        /// Runtime wrapper constructor; no views are inflated and no handlers are attached here.
        /// </summary>
        protected IconizedSwitch(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        private void DrawViews(Context context)
        {
            var inflator = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflator.Inflate(Resource.Layout.IconizedSwitch, this);
            // The row is focusable and the switch is not, so focus and the shared focus handler's
            // effect land on the row, whose CallOnClick toggles the switch.
            Focusable = true;
            SwitchView.Focusable = false;
            FocusChange += BaseUtilities.OnFocusChange;
        }

        private void ReadAttributeValues(IAttributeSet attrs)
        {
            // Attribute initialialization 
            var styleAttrs = Context.ObtainStyledAttributes(attrs, Resource.Styleable.iconized_switch, 0, 0);
            try
            {
                switchIconTextValueFromAttr = styleAttrs.GetString(Resource.Styleable.iconized_switch_icon_text);
                switchTextValueFromAttr = styleAttrs.GetString(Resource.Styleable.iconized_switch_text);
            }
            finally
            {
                // The TypedArray is recycled even if a read throws.
                styleAttrs.Recycle();
            }
        }

        /// <summary>
        /// OnFinishInflate runs only when the control is created by layout inflation, so one built
        /// in code with the context-only constructor gets neither attribute text nor the theme text
        /// color.
        /// </summary>
        protected override void OnFinishInflate()
        {
            if(!string.IsNullOrEmpty(switchIconTextValueFromAttr))
            {
                SwitchIconText = switchIconTextValueFromAttr;
            }

            if(!string.IsNullOrEmpty(switchTextValueFromAttr))
            {
                SwitchText = switchTextValueFromAttr;
            }

            SwitchView.SetTextColor(ThemeUtilities.MyTextColor);
        }

        protected override void OnAttachedToWindow()
        {
            try
            {
                base.OnAttachedToWindow();
                // Removing before adding keeps repeated attach-detach cycles from subscribing the
                // handler more than once.
                SwitchView.CheckedChange -= SwitchView_CheckedChange;
                SwitchView.CheckedChange += SwitchView_CheckedChange;
            }
            catch (Exception e)
            {
                Android.Util.Log.Error(TAG, $"OnAttachedToWindow. Exception: {e}");
            }
        }

        private void SwitchView_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // The sender passed on is the inner SwitchCompat, not this control.
            CheckedChange?.Invoke(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Event links are cut and both child views disposed before the base disposal.
                SwitchView.CheckedChange -= SwitchView_CheckedChange;
                CheckedChange = null;
                FocusChange -= BaseUtilities.OnFocusChange;
                IconView?.Dispose();
                SwitchView?.Dispose();
            }

            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// A duplicate of IconizedSwitch is needed because we have two switches using android:onClick="OnClickHandler". 
    /// The "android:onClick" won't accept multiple references to the same function so each switch must have its own class.
    /// </summary>
    public class IconizedSwitch2 : IconizedSwitch
    {
        public IconizedSwitch2(Context context) : base(context)
        {
        }

        public IconizedSwitch2(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public IconizedSwitch2(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected IconizedSwitch2(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    /// <inheritdoc />
    public class IconizedSwitch3 : IconizedSwitch
    {
        /// <summary>
        /// Forwarding constructors only; behavior is identical to IconizedSwitch.
        /// </summary>
        public IconizedSwitch3(Context context) : base(context)
        {
        }

        public IconizedSwitch3(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public IconizedSwitch3(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected IconizedSwitch3(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    /// <inheritdoc />
    public class IconizedSwitch4 : IconizedSwitch
    {
        public IconizedSwitch4(Context context) : base(context)
        {
        }

        public IconizedSwitch4(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public IconizedSwitch4(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected IconizedSwitch4(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
