/*
 * A ribbon-style button built from an inflated layout holding an icon text view. The Latched
 * setter repaints the background through SetBackgroundColor, which draws a rounded shape using the
 * overridable radius and outline hooks, and the Disabled setter recolors the icon text. The
 * constructors read XML attribute values, and OnFinishInflate applies them. When the button is
 * attached to a window it reapplies its latch colors and subscribes to theme-color and
 * launcher-style changes so it follows the theme, and Dispose removes those subscriptions.
 * Subclasses supply their own layout, attribute set and views by overriding the virtual members.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls {
    public class RibbonButtonControl : Android.Widget.LinearLayout {
        /// <summary>
        /// These are filled by ReadAttributeValues, and a text size of -1 means the attribute was
        /// not set.
        /// </summary>
        protected float buttonTextSizeValueFromAttr;
        protected bool buttonLatchedValueFromAttr;
        protected string? buttonIconValueFromAttr;
        private static readonly string TAG = $"TalmeRexWinX_{typeof(RibbonButtonControl).Name}";
        private bool latched = false;
        private Android.Graphics.Color backgroundColor;
        private bool disabled = false;
        protected bool isDisposed = false;

        public int TagId { get; set; }

        public RibbonButtonControl(Context context) : base(context) {
            DrawViews(context);
        }

        public RibbonButtonControl(Context context, IAttributeSet attrs) : base(context, attrs) {
            DrawViews(context);
            ReadAttributeValues(attrs);
        }

        public RibbonButtonControl(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) {
            DrawViews(context);
            ReadAttributeValues(attrs);
        }

        protected RibbonButtonControl(IntPtr javaReference, JniHandleOwnership transfer) 
            : base(javaReference, transfer) { }

        /// <summary>
        /// Looked up on every access, and it is virtual so a subclass can point the base logic at
        /// its own layout's icon view.
        /// </summary>
        protected virtual Views.Controls.CustomFontTextView? CustomFontTextView => FindViewById<Views.Controls.CustomFontTextView>(Resource.Id.iconTextViewId3);

        /// <summary>
        /// A null or empty value hides the icon view, and any exception while setting it is
        /// swallowed.
        /// </summary>
        public virtual string ButtonIcon {
            set {
                try {
                    this.CustomFontTextView!.Text = value;
                    this.CustomFontTextView!.Visibility = string.IsNullOrEmpty(value) ? ViewStates.Gone : ViewStates.Visible;
                }
                catch { }
            }
        }
        /// <summary>
        /// Returns the last color passed to SetBackgroundColor, not a color read back from the
        /// view.
        /// </summary>
        public Android.Graphics.Color BackgroundColor { get => backgroundColor; }

        /// <summary>
        /// Each assignment repaints, even when the value does not change, and WinXSettingsChanged
        /// relies on that to pick up theme changes.
        /// </summary>
        public bool Latched {
            get => latched;
            set {
                latched = value;
                SetBackgroundColor(BackGroundColorToSet(latched));
            }
        }

        /// <summary>
        /// A disabled button's icon turns medium gray, while an enabled one uses the current theme
        /// text color.
        /// </summary>
        public bool Disabled {
            get => disabled;
            set {
                disabled = value;
                SetButtonColor(ButtonColorToSet(disabled));
            }
        }

        public string? Tooltip {
            set {
                try {
                    this.TooltipText = value;
                }
                catch { }
            }
        }

        private Android.Graphics.Color ButtonColorToSet(bool disabled) {
            var enabledColor = Utility.ThemeUtilities.MyTextColor;
            var disabledColor = Utility.BaseUtilities.ConvertColorResourceToColor(Context!, Resource.Color.mediumGray);
            return disabled ? disabledColor : enabledColor;
        }

        protected virtual void SetButtonColor(Android.Graphics.Color color) {
            this.CustomFontTextView?.SetTextColor(color);
        }

        /// <summary>
        /// An outline is drawn only while latched, and null means no outline.
        /// </summary>
        protected virtual Android.Graphics.Color? GetOutlineColor() {
            return this.latched ? Utility.ThemeUtilities.OutlineColor1 : (Android.Graphics.Color?)null;
        }
        /// <summary>
        /// The base class draws square corners with radius 0, and subclasses can override this to
        /// round them.
        /// </summary>
        protected virtual int GetBoundaryRadius() => 0;

        protected virtual Android.Graphics.Color BackGroundColorToSet(bool latched) {
            return latched ? Utility.ThemeUtilities.PressedButtonColor : Android.Graphics.Color.Transparent;
        }

        /// <summary>
        /// Records the color and paints a rounded background using the radius and outline hooks,
        /// instead of calling the platform's plain background setter.
        /// </summary>
        public override void SetBackgroundColor(Android.Graphics.Color color) {
            this.backgroundColor = color;
            Utility.BaseUtilities.SetRoundedViewColorAndRadius(this, color, this.GetBoundaryRadius(), this.GetOutlineColor());
        }

        /// <summary>
        /// Runs from the constructor before ReadAttributeValues. Setting Latched here paints the
        /// transparent unlatched background.
        /// </summary>
        protected virtual void DrawViews(Context? context) {
            var inflater = (Android.Views.LayoutInflater?)context!.GetSystemService(Context.LayoutInflaterService);
            inflater!.Inflate(Resource.Layout.RibbonButtonControl, this);

            Focusable = true;
            SetBackgroundResource(Resource.Drawable.rounded_rectangle);
            Latched = false;
        }



        protected virtual void ReadAttributeValues(IAttributeSet? attrs) {
            // The TypedArray is recycled in the finally block, so it is returned even if a read
            // throws.
            Android.Content.Res.TypedArray typedArray = Context!.ObtainStyledAttributes(attrs, Resource.Styleable.ribbon_button, 0, 0);
            try {
                buttonIconValueFromAttr = typedArray.GetString(Resource.Styleable.ribbon_button_button_icon);
                buttonTextSizeValueFromAttr = typedArray.GetDimension(Resource.Styleable.ribbon_button_button_text_size, -1);
                buttonLatchedValueFromAttr = typedArray.GetBoolean(Resource.Styleable.ribbon_button_button_latched, false);
            }
            finally {
                typedArray.Recycle();
            }
        }

        /// <summary>
        /// Uses the values stored by ReadAttributeValues, so latched defaults to false and the text
        /// size is applied only when it is above zero (the -1 default is skipped).
        /// </summary>
        protected override void OnFinishInflate() {
            if (!string.IsNullOrEmpty(buttonIconValueFromAttr))
                ButtonIcon = buttonIconValueFromAttr;

            if (buttonTextSizeValueFromAttr > 0)
                this.CustomFontTextView?.SetTextSize(ComplexUnitType.Px, buttonTextSizeValueFromAttr);

            Latched = buttonLatchedValueFromAttr;
        }

        /// <summary>
        /// Reassigning the same latch value recomputes the background and outline from the current
        /// theme.
        /// </summary>
        protected virtual void WinXSettingsChanged(System.Object? sender, System.EventArgs? e) {
            Latched = latched;
        }

        /// <summary>
        /// Paints once with the current theme, then subscribes to both change events. Any failure,
        /// such as a missing activity or settings, is logged rather than thrown.
        /// </summary>
        protected override void OnAttachedToWindow() {
            try {
                base.OnAttachedToWindow();
                this.WinXSettingsChanged(null, null);
                var activity = MainActivityBase.MainActivityInstance;
                activity!.LauncherSettings!.ThemeColorChanged += WinXSettingsChanged;
                activity!.LauncherSettings!.LauncherStyleChanged += WinXSettingsChanged;
            }
            catch (Exception exc) {
                Android.Util.Log.Error(TAG, $"OnAttachedToWindow. Exception: {exc}");
            }
        }

        /// <summary>
        /// Unsubscribes only if the activity and its settings still exist.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (isDisposed) return;
            if (disposing) {
                Android.Util.Log.Debug(TAG, "Disposing");
                var activity = MainActivityBase.MainActivityInstance;
                if (activity?.LauncherSettings is not null) {
                    activity!.LauncherSettings!.ThemeColorChanged -= WinXSettingsChanged;
                    activity!.LauncherSettings!.LauncherStyleChanged -= WinXSettingsChanged;
                }
                this.CustomFontTextView?.Dispose();
                Android.Util.Log.Debug(TAG, "Disposed");
            }
            isDisposed = true;
            base.Dispose(disposing);
        }
    }
}
