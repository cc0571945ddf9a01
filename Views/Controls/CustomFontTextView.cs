/*
 * A text view that resolves a font reference through the main activity's custom font service,
 * applies the returned typeface, and builds its shown text from the rest of the input. Text can
 * come from a layout attribute, read by the attribute constructors and applied in OnFinishInflate,
 * or be set in code. Both paths go through the same Text setter. Exceptions from Invalidate and
 * OnAttachedToWindow are logged and swallowed. The battery icon subclass adds negative vertical
 * padding scaled from the text size. The battery percentage class inherits that padding, and the
 * numbered classes only repeat the constructors.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using AndroidX.AppCompat.Widget;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Utility;
using System;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    //
    // This class is a text view which can show custom fonts
    // Custom fonts are parsed from custom protocol WinX://font/{FontName}
    //
    public class CustomFontTextView: AppCompatTextView
    {
        /// <summary>
        /// Log tag made of a fixed prefix and the class name, shared by the log calls in this
        /// class.
        /// </summary>
        private static readonly string TAG =
            "TalmeRexWinX_" + typeof(CustomFontTextView).Name;

        /// <summary>
        /// Raw value of the text attribute. It stays null when the attribute is absent or when a
        /// constructor without attributes was used.
        /// </summary>
        private string ttfTextFromAttr;

        /// <summary>
        /// Looked up from the static instance on every access rather than cached; the Text setter
        /// depends on it.
        /// </summary>
        private MainActivityBase MainActivity => MainActivityBase.MainActivityInstance;

        public CustomFontTextView(Context context) : base(context) { }
        /// <summary>
        /// Only the two attribute constructors read the attribute set; the context-only and handle
        /// constructors leave ttfTextFromAttr null.
        /// </summary>
        public CustomFontTextView(Context context, IAttributeSet attrs) : base(context, attrs) { ReadAttributeValues(attrs); }
        public CustomFontTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { ReadAttributeValues(attrs); }
        protected CustomFontTextView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public override void Invalidate()
        {
            // A failure in the base redraw request is logged here instead of reaching the caller.
            try
            {
                base.Invalidate();
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"Invalidate. Exception: {ex}");
            }
        }

        protected override void OnAttachedToWindow()
        {
            // Any exception thrown while attaching is logged and swallowed, so the view stays in
            // the hierarchy without rethrowing.
            try
            {
                base.OnAttachedToWindow();
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"OnAttachedToWindow. Exception: {ex}");
            }
        }

        private void ReadAttributeValues(IAttributeSet attrs)
        {
            // No default style attribute or default style resource is used, so only values written
            // in the layout are seen.
            var attributes = Context.ObtainStyledAttributes(attrs, Resource.Styleable.custom_font_text_view, 0, 0);
            try
            {
                ttfTextFromAttr = attributes.GetString(Resource.Styleable.custom_font_text_view_text);
            }
            finally
            {
                // Recycled in finally so the styled attribute array is released even if reading
                // the string throws.
                attributes.Recycle();
            }
        }

        protected override void OnFinishInflate()
        {
            //workaround to bypass xamarin design view changing its position at runtime issue
            if (!string.IsNullOrEmpty(ttfTextFromAttr))
            {
                // Assigns through this class's Text property, so attribute text is parsed exactly
                // like text set from code.
                Text = ttfTextFromAttr;
            }
        }

        /// <summary>
        /// Override of SetText function to set the custom font.
        /// There are two types of text.
        /// Type 1: A URL string of WinX font representing the custom font.
        /// Link can be in the form of WinX://font/tmp.Original
        /// OR
        /// It can be custom string in the form of WinX://font/tmp.Original#ff0000
        /// -> '#' symbol stands for color
        /// Type 2: Any text value which should be displayed as it is
        /// </summary>
        public new string Text
        {
            get
            {
                return base.Text;
            }

            set
            {
                // Splits on single spaces; the first token is the font reference and the rest are
                // colour tokens or words. The value must not be null.
                var inputArray = value.Split(' ');

                var fontUri = inputArray[0];

                string text;

                Typeface fontTypeface;
                // The service fills both the display text and the typeface from the first token
                // only.
                MainActivity.CustomFontService.GetFontInfo(fontUri, out text, out fontTypeface);

                // A null typeface leaves the current typeface unchanged rather than resetting it.
                if (null != fontTypeface)
                {
                    this.Typeface = fontTypeface;
                }

                if (inputArray.Length > 1)
                {
                    //more input is there
                    for (int i = 1; i < inputArray.Length; i++)
                    {
                        var token = inputArray[i];
                        // Any token containing '#' is taken as a colour; if parsing fails the
                        // exception is ignored and the colour stays as it was. Example: "A #00ff00
                        // B" resolves "A", sets green, and appends " B".
                        if (token.Contains('#'))
                        {
                            try
                            {
                                this.SetTextColor(Color.ParseColor(token));
                            }
                            catch
                            { }
                        }
                        else
                        {
                            // Empty tokens from consecutive spaces still add a space here, so
                            // spacing in the tail is kept.
                            text = text + " " + token;
                        }
                    }
                }

                base.Text = text;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // On managed disposal the typeface is cleared before the base view is disposed.
                this.Typeface = null;
            }

            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Battery icon variant; it overrides TextSize so that padding follows every size change.
    /// </summary>
    public class CustomFontTextView_batteryIcon : CustomFontTextView
    {
        public CustomFontTextView_batteryIcon(Context context) : base(context) { }
        public CustomFontTextView_batteryIcon(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CustomFontTextView_batteryIcon(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected CustomFontTextView_batteryIcon(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public override float TextSize
        {
            get => base.TextSize;
            set
            {
                // Padding is minus 0.2 of the size times the density, truncated. Example: size 20
                // and density 2.0 give -8 above and below. The context must be a MainActivityBase
                // or the cast throws.
                int padding = (int)(value * ((MainActivityBase)Context).DeviceConstants.Density * -0.2);
                this.SetPadding(0, padding, 0, padding);
                // Padding is set first, then the size is passed to the base view.
                base.TextSize = value;
            }
        }
    }

    /// <summary>
    /// Gets the battery icon padding behaviour and adds nothing else.
    /// </summary>
    public class CustomFontTextView_batteryPercentage : CustomFontTextView_batteryIcon
    {
        public CustomFontTextView_batteryPercentage(Context context) : base(context) { }
        public CustomFontTextView_batteryPercentage(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CustomFontTextView_batteryPercentage(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected CustomFontTextView_batteryPercentage(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    /// <summary>
    /// This class and the numbered classes below only repeat the base constructors and behave
    /// exactly like CustomFontTextView.
    /// </summary>
    public class CustomFontTextView1 : CustomFontTextView
    {
        public CustomFontTextView1(Context context) : base(context) { }
        public CustomFontTextView1(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CustomFontTextView1(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected CustomFontTextView1(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
    public class CustomFontTextView2 : CustomFontTextView
    {
        public CustomFontTextView2(Context context) : base(context) { }
        public CustomFontTextView2(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CustomFontTextView2(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected CustomFontTextView2(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
    public class CustomFontTextView3 : CustomFontTextView
    {
        public CustomFontTextView3(Context context) : base(context) { }
        public CustomFontTextView3(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CustomFontTextView3(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected CustomFontTextView3(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
    public class CustomFontTextView4 : CustomFontTextView
    {
        public CustomFontTextView4(Context context) : base(context) { }
        public CustomFontTextView4(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CustomFontTextView4(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected CustomFontTextView4(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
    public class CustomFontTextView5 : CustomFontTextView
    {
        public CustomFontTextView5(Context context) : base(context) { }
        public CustomFontTextView5(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CustomFontTextView5(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected CustomFontTextView5(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
    public class CustomFontTextView6 : CustomFontTextView
    {
        public CustomFontTextView6(Context context) : base(context) { }
        public CustomFontTextView6(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CustomFontTextView6(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected CustomFontTextView6(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
