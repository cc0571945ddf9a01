using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Utility;

////
// A custom button control.  It uses a LinearLayout to contain an icon
// and a TextView
//
////
namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    // The Class declaration is how we tell Android about our Custom Layout
    // Our Layout extends LinerLayout, so that is what we inherit from
    public class CompoundButtonControl : LinearLayout
    {
        // These are values extracted from XML attributes in our Layout XML file
        private String buttonTextValueFromAttr;
        /// <summary>
        /// -1 marks the attribute as absent. OnFinishInflate applies only positive sizes.
        /// </summary>
        private float buttonTextSizeValueFromAttr;
        private String buttonIconValueFromAttr;
        private bool latched;
        private bool editMode;

        private Android.Graphics.Color backgroundColor;

        private MainActivityBase MainActivity
        {
            get
            {
                return MainActivityBase.MainActivityInstance;
            }
        }

        private static readonly String TAG = $"TalmeRexWinX_{nameof(CompoundButtonControl)}";

        /// <summary>
        /// This constructor reads no XML attributes, so text and icon must be set through the
        /// properties.
        /// </summary>
        public CompoundButtonControl(Context context) : base(context)
        {
            DrawViews(context);
        }

        // These Constructors also read the attributes
        // defined in our Layout XML.
        public CompoundButtonControl(Context context, IAttributeSet attrs)
                : base(context, attrs)
        {
            DrawViews(context);
            ReadAttributeValues(attrs);
        }

        public CompoundButtonControl(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            DrawViews(context);
            ReadAttributeValues(attrs);
        }

        // This called by the Java portion of your Custom Layout.
        protected CompoundButtonControl(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        { 
        } 

        // A helper view for viewing our icon in our button.
        private CustomFontTextView ButtonIconView
        {
            get
            {
                return FindViewById<CustomFontTextView>(Resource.Id.iconTextViewId1);
            }
        }

        private CustomFontTextView UnselectButtonIconView
        {
            get
            {
                return FindViewById<CustomFontTextView>(Resource.Id.unselectButton);
            }
        }

        // If we keep the Icon at the Root Level of the Layout,
        // we can alter it externally and our Layout renders them properly
        public String ButtonIcon
        {
            // Write-only. The icon is text shown in a custom font view.
            set
            {
                ButtonIconView.Text = value;
            }
        }


        public Color BackgroundColor
        {
            get { return backgroundColor; }
        }

        public LinearLayout Root
        {
            get
            {
                return this.FindViewById<LinearLayout>(Resource.Id.rootLayout);
            }
        }

        // A helper views for viewing our TextView in our button
        private TextView ButtonTextView
        {
            get
            {
                return FindViewById<TextView>(Resource.Id.textViewId1);
            }
        }

        // If we keep the Text at the Root Level of the Layout,
        // we can alter it and our Layout renders them properly
        public string ButtonText
        {
            set
            {
                ButtonTextView.Text = value;
            }
        }

        /// <summary>
        /// Edit mode shows the unselect icon and dims the text and icon.
        /// </summary>
        public bool EditMode
        {
            get
            {
                return editMode;
            }
            set
            {
                try
                {
                    // The field is assigned first, so the getter reflects the new value even if a
                    // view lookup below throws and is swallowed.
                    editMode = value;
                    UnselectButtonIconView.Visibility = editMode ? ViewStates.Visible : ViewStates.Gone;
                    var textAndIconColor = editMode ? ThemeUtilities.MyDullTextColor : ThemeUtilities.MyTextColor;
                    ButtonTextView.SetTextColor(textAndIconColor);
                    ButtonIconView.SetTextColor(textAndIconColor);
                }
                catch
                {

                }
            }
        }

        public bool Latched
        {
            get { return latched; }
            // Latching only switches between the pressed and unpressed theme colors, through the
            // override below.
            set
            {
                latched = value;
                var color = latched ? ThemeUtilities.PressedButtonColor : ThemeUtilities.UnpressedButtonColor;
                SetBackgroundColor(color);
            }
        }

        /// <summary>
        /// Keeps the color for BackgroundColor and paints the rounded Root layout rather than this
        /// view itself.
        /// </summary>
        public override void SetBackgroundColor(Android.Graphics.Color color)
        {
            backgroundColor = color;
            BaseUtilities.SetRoundedViewColorAndRadius(Root, color, -1);
        }

        private void DrawViews(Context context)
        {
            LayoutInflater inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            // The context must be a MainActivityBase or this cast throws. The Windows 11 layout is
            // chosen once, at construction.
            int layout = ((MainActivityBase)context).LauncherSettings.IsWindows11Mode ? Resource.Layout.CompoundButtonControl11 : Resource.Layout.CompoundButtonControl;

            inflater.Inflate(layout, this); // 'this' is the Custom Layout Control
            // This must follow Inflate, because Latched paints Root, which exists only after
            // inflation.
            Latched = false;
            Focusable = true;
        }

        /// <summary>
        /// Needs LayoutParameters already set, for example by a parent. The default width is
        /// MatchParent.
        /// </summary>
        public void SetWidth(int width = ViewGroup.LayoutParams.MatchParent)
        {
            var layoutParams = LayoutParameters;
            layoutParams.Width = width;
            LayoutParameters = layoutParams;
        }

        // When the Layout is created, this method will allow us to seek
        // attributes we can extract from the XML
        private void ReadAttributeValues(IAttributeSet attrs)
        {
            Android.Content.Res.TypedArray a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.compound_button, 0, 0);

            try
            {
                this.buttonIconValueFromAttr = a.GetString(Resource.Styleable.compound_button_button_icon);
                this.buttonTextValueFromAttr = a.GetString(Resource.Styleable.compound_button_button_text);
                this.buttonTextSizeValueFromAttr = a.GetDimension(Resource.Styleable.compound_button_button_text_size, -1);
            }
            finally
            {
                // Recycling in finally releases the TypedArray even if a read throws.
                a.Recycle();
            }
        }

        private void WinXSettingsChanged(object sender = null, EventArgs e = null)
        {
            // Legacy Windows 10 mode uses square corners; other modes use NarrowRadius.
            var roundness = MainActivity.LauncherSettings.IsLegacyWindows10Mode ? 0 : MainActivity.DeviceConstants.NarrowRadius;
            BaseUtilities.SetRoundedViewColorAndRadius(Root, null, roundness);
        }

        /// <summary>
        /// The constructors have already read the attributes by this point, so they are applied
        /// here.
        /// </summary>
        protected override void OnFinishInflate()
        {
            if (!String.IsNullOrEmpty(this.buttonTextValueFromAttr))
                this.ButtonText = this.buttonTextValueFromAttr;

            if (!String.IsNullOrEmpty(this.buttonIconValueFromAttr))
                this.ButtonIcon = buttonIconValueFromAttr;

            if (buttonTextSizeValueFromAttr > 0)
                ButtonTextView.SetTextSize(Android.Util.ComplexUnitType.Px, buttonTextSizeValueFromAttr);

            Latched = false;
        }

        protected override void OnAttachedToWindow()
        {
            try
            {
                base.OnAttachedToWindow();
                // The style is applied once now, then again on each LauncherStyleChanged. The
                // handler is removed in Dispose.
                WinXSettingsChanged();
                MainActivity.LauncherSettings.LauncherStyleChanged += WinXSettingsChanged;
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"OnAttachedToWindow. Exception: {ex}");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // MainActivity is a static instance and may already be gone during teardown.
                if (MainActivity != null && MainActivity.LauncherSettings != null)
                {
                    MainActivity.LauncherSettings.LauncherStyleChanged -= WinXSettingsChanged;
                }

                (UnselectButtonIconView as Java.Lang.Object)?.Dispose();
                (ButtonIconView as Java.Lang.Object)?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
