/*
 * A rounded icon button. ButtonIcon writes a glyph into an inner text view, and the background
 * color is painted by mutating the container's GradientDrawable. The icon and color XML attributes
 * are read in the constructors and applied in OnFinishInflate, where the color defaults to white.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    public class RoundedIcon: Android.Widget.LinearLayout
    {
        private string? buttonIconValueFromAttr;
        private Android.Graphics.Color buttonColorValueFromAttr;

        public RoundedIcon(Context context) : base(context)
        {
            DrawViews(context);
        }

        public RoundedIcon(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            DrawViews(context);
            ReadAttributeValues(attrs);
        }

        public RoundedIcon(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            DrawViews(context);
            ReadAttributeValues(attrs);
        }

        protected RoundedIcon(IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

        /// <summary>
        /// Set-only, and it expects the inflated layout to contain the icon view.
        /// </summary>
        public string? ButtonIcon {
            set {
                var customFontTextView = FindViewById<Views.Controls.CustomFontTextView>(Resource.Id.iconTextViewId4);
                customFontTextView!.Text = value;
            }
        }

        public Android.Graphics.Color ButtonColor {
            set {
                SetRoundedBackgroundColor(value);
            }
        }

        private void DrawViews(Context? context)
        {
            var inflater = (Android.Views.LayoutInflater?)context!.GetSystemService(Context.LayoutInflaterService);
            inflater!.Inflate(Resource.Layout.RoundedIcon, this); 
            Focusable = true;
        }

        /// <summary>
        /// Mutate gives this view its own drawable state, so changing the color does not recolor
        /// other views that share the same background resource. The cast requires the container's
        /// background to be a GradientDrawable.
        /// </summary>
        public void SetRoundedBackgroundColor(global::Android.Graphics.Color color)
        {
            var buttonContainer = FindViewById<Android.Widget.LinearLayout>(Resource.Id.buttonContainer);
            var mainView = (Android.Views.View?)buttonContainer!;
            Android.Graphics.Drawables.GradientDrawable background = (Android.Graphics.Drawables.GradientDrawable)mainView.Background!.Mutate();
            background.SetColor(color);
            mainView.Background = background;
        }

        private void ReadAttributeValues(IAttributeSet? attrs)
        {
            Android.Content.Res.TypedArray typedArray = Context!.ObtainStyledAttributes(attrs, Resource.Styleable.rounded_icon, 0, 0);
            try{
                buttonIconValueFromAttr = typedArray.GetString(Resource.Styleable.rounded_icon_button_icon);
                // Defaults to white when the attribute is missing.
                buttonColorValueFromAttr = typedArray.GetColor(Resource.Styleable.rounded_icon_button_color, global::Android.Graphics.Color.White);
            }
            finally {
                typedArray.Recycle();
            }
        }

        /// <summary>
        /// Always paints the background color, so an XML-declared icon with no color attribute gets
        /// white.
        /// </summary>
        protected override void OnFinishInflate()
        {
            if(!string.IsNullOrEmpty(buttonIconValueFromAttr))
                ButtonIcon = buttonIconValueFromAttr;
            
            SetRoundedBackgroundColor(buttonColorValueFromAttr);
        }
    }
}
