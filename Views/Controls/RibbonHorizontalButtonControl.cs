/*
 * A horizontal ribbon button that adds a text label beside the inherited icon. It uses its own
 * layout, attribute set and view ids, and overrides CustomFontTextView so the base icon logic
 * works on this layout. Padding on the label depends on whether an icon is present, and the
 * Disabled color is applied to the label as well as the icon.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Utility;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls {
    public class RibbonHorizontalButtonControl : RibbonButtonControl {
        /// <summary>
        /// The label text read from XML, which OnFinishInflate applies.
        /// </summary>
        private string? buttonTextValueFromAttr;
        public RibbonHorizontalButtonControl(Context context) : base(context) {

        }

        public RibbonHorizontalButtonControl(Context context, IAttributeSet attrs) : base(context, attrs) {

        }

        public RibbonHorizontalButtonControl(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) {

        }

        protected override void ReadAttributeValues(IAttributeSet? attrs) {
            Android.Content.Res.TypedArray typedArray = Context!.ObtainStyledAttributes(attrs, Resource.Styleable.ribbon_button_horizontal, 0, 0);
            try {
                buttonIconValueFromAttr = typedArray.GetString(Resource.Styleable.ribbon_button_horizontal_button_icon);
                buttonTextValueFromAttr = typedArray.GetString(Resource.Styleable.ribbon_button_horizontal_button_text);
                buttonTextSizeValueFromAttr = typedArray.GetDimension(Resource.Styleable.ribbon_button_horizontal_button_text_size, -1);
                buttonLatchedValueFromAttr = typedArray.GetBoolean(Resource.Styleable.ribbon_button_horizontal_button_latched, false);
            }
            finally {
                typedArray.Recycle();
            }
        }

        /// <summary>
        /// An empty or null value hides the label. The value is also passed to
        /// SetContentDescription, and any exception is swallowed.
        /// </summary>
        public string? ButtonText {
            set {
                try {
                    var textView = this.TextView;
                    if (textView is not null) {
                        textView.Text = value;
                        textView.Visibility = string.IsNullOrEmpty(value) ? ViewStates.Gone : ViewStates.Visible;
                    }
                    BaseUtilities.SetContentDescription(this, value);
                }
                catch { }
            }
        }
        /// <summary>
        /// With ControlMargin of 8, no icon gives label padding (8,0,8,0) and an icon gives
        /// (0,0,8,0), so the label's start touches the icon.
        /// </summary>
        public override string? ButtonIcon {
            set {
                try {
                    base.ButtonIcon = value;
                    var margin = MainActivityBase.MainActivityInstance!.DeviceConstants!.ControlMargin;
                    var left = string.IsNullOrEmpty(value) ? margin : 0;
                    this.TextView!.SetPaddingRelative(left, 0, margin, 0);
                }
                catch { }
            }
        }

        protected RibbonHorizontalButtonControl(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Overrides the icon view id so the base class's ButtonIcon and color code reach this
        /// layout's icon.
        /// </summary>
        protected override Views.Controls.CustomFontTextView? CustomFontTextView => FindViewById<Views.Controls.CustomFontTextView>(Resource.Id.iconTextViewId4);

        protected virtual TextView? TextView => FindViewById<TextView>(Resource.Id.textViewId4);



        /// <summary>
        /// Replaces the base inflation with the horizontal layout and orientation, then paints the
        /// unlatched background.
        /// </summary>
        protected override void DrawViews(Context? context) {
            var inflater = (Android.Views.LayoutInflater?)context!.GetSystemService(Context.LayoutInflaterService);
            inflater!.Inflate(Resource.Layout.RibbonHorizontalButtonControl, this);

            Focusable = true;
            Orientation = Orientation.Horizontal;
            SetBackgroundResource(Resource.Drawable.rounded_rectangle);
            Latched = false;
        }

        /// <summary>
        /// Keeps the label and the icon the same color when Disabled changes.
        /// </summary>
        protected override void SetButtonColor(global::Android.Graphics.Color color) {
            base.SetButtonColor(color);
            this.TextView?.SetTextColor(color);
        }

        /// <summary>
        /// The base call first applies the icon, text size and latch state. Without an icon
        /// attribute, the label then gets start padding only, (margin,0,0,0), which is not the
        /// padding the ButtonIcon setter uses.
        /// </summary>
        protected override void OnFinishInflate() {
            base.OnFinishInflate();
            if (string.IsNullOrEmpty(buttonIconValueFromAttr)) {
                var margin = MainActivityBase.MainActivityInstance!.DeviceConstants!.ControlMargin;
                this.TextView!.SetPaddingRelative(margin, 0, 0, 0);
            }

            if (!string.IsNullOrEmpty(buttonTextValueFromAttr))
                ButtonText = buttonTextValueFromAttr;

            if (buttonTextSizeValueFromAttr > 0)
                this.TextView?.SetTextSize(ComplexUnitType.Px, buttonTextSizeValueFromAttr);
        }

        /// <summary>
        /// Disposes the label, then lets the base class unsubscribe and set isDisposed.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (isDisposed) return;
            if (disposing) this.TextView?.Dispose();
            base.Dispose(disposing);
        }
    }
}
