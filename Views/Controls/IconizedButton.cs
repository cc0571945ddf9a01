/*
 * Builds a button with an icon glyph, a label and an optional second glyph on top of
 * RibbonHorizontalButtonControl, supplying its own layout, view lookups, corner radius, outline
 * and background colors. Child views are found by id on each property access rather than cached.
 * Enabled recolors all three text views, and MirroredIcon shows or hides the second glyph while
 * adjusting the label's end padding. IconizedButton1 to IconizedButton5 only forward constructors,
 * so they behave exactly like IconizedButton under separate type names.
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
    public class IconizedButton : RibbonHorizontalButtonControl
    {

        /// <summary>
        /// These overrides tell the base class which views in this layout hold the icon and the
        /// label.
        /// </summary>
        protected override CustomFontTextView CustomFontTextView => FindViewById<CustomFontTextView>(Resource.Id.iconTextViewId5);
        private CustomFontTextView MirroredIconTextView => FindViewById<CustomFontTextView>(Resource.Id.mirroredIconTextView);

        protected override TextView TextView => FindViewById<TextView>(Resource.Id.textViewId5);

        public IconizedButton(Context context) : base(context)
        {
        }

        public IconizedButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public IconizedButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        /// <summary>
        /// Used by the Xamarin runtime to wrap an existing Java object; no layout is inflated here.
        /// </summary>
        protected IconizedButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override int GetBoundaryRadius()
        {
            try
            {
                var launcherInstance = MainActivityBase.MainActivityInstance;
                // Returns square corners (0) when there is no main activity, no settings, or
                // legacy mode is on, and the device's narrow radius otherwise; any exception also
                // yields 0.
                return launcherInstance == null || launcherInstance.LauncherSettings == null || launcherInstance.LauncherSettings.IsLegacyWindows10Mode ? 0 : launcherInstance.DeviceConstants.NarrowRadius;
            }
            catch
            {
                return 0;
            }
        }

        protected override Android.Graphics.Color? GetOutlineColor() => new Android.Graphics.Color?(ThemeUtilities.OutlineColor1);

        /// <summary>
        /// A latched button uses the pressed color and an unlatched one the unpressed color.
        /// </summary>
        protected override Android.Graphics.Color BackGroundColorToSet(bool latched) => latched ? ThemeUtilities.PressedButtonColor : ThemeUtilities.UnpressedButtonColor;

        protected override void DrawViews(Context context)
        {
            ((LayoutInflater)context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.IconizedButton, this);
            Focusable = true;
            Clickable = true;
            Orientation = Orientation.Horizontal;
            SetBackgroundResource(Resource.Drawable.rounded_rectangle);
            // Starts unlatched, so the unpressed background color applies.
            Latched = false;
        }

        public override bool Enabled
        {
            get => base.Enabled;
            set
            {
                // A disabled button uses the dull contrast color on the label, the icon and the
                // mirrored icon; the base state is updated last.
                var textColor = value ? ThemeUtilities.MyTextColor : ThemeUtilities.MyDullTextContrastColor;
                TextView.SetTextColor(textColor);
                CustomFontTextView.SetTextColor(textColor);
                MirroredIconTextView.SetTextColor(textColor);
                base.Enabled = value;
            }
        }

        /// <summary>
        /// Write-only. A null or empty value hides the glyph and gives the label an end padding of
        /// ControlMargin, while a non-empty value removes that padding and shows the glyph;
        /// exceptions, such as a missing main activity instance, are ignored.
        /// </summary>
        public string MirroredIcon
        {
            set
            {
                try
                {
                    MirroredIconTextView.Text = value;
                    var marginIfEmpty = string.IsNullOrEmpty(value) ? MainActivityBase.MainActivityInstance.DeviceConstants.ControlMargin : 0;
                    TextView.SetPaddingRelative(0, 0, marginIfEmpty, 0);
                    MirroredIconTextView.Visibility = string.IsNullOrEmpty(value) ? ViewStates.Gone : ViewStates.Visible;
                }
                catch
                {
                }
            }
        }

        protected override void OnFinishInflate()
        {
            try
            {
                base.OnFinishInflate();
                // The attribute text size read by the base class is copied to the mirrored icon in
                // pixels, and only when it is positive.
                if (buttonTextSizeValueFromAttr > 0f)
                {
                    MirroredIconTextView?.SetTextSize(ComplexUnitType.Px, buttonTextSizeValueFromAttr);
                }
                var margin = MainActivityBase.MainActivityInstance.DeviceConstants.ControlMargin;
                // Applies the same end padding that MirroredIcon uses for an empty value; any
                // exception during inflation finishing is swallowed.
                TextView.SetPaddingRelative(0, 0, margin, 0);
            }
            catch
            {
            }
        }

        protected override void Dispose(bool disposing)
        {
            // isDisposed comes from the base class; a repeated Dispose returns before touching any
            // views.
            if (isDisposed)
            {
                return;
            }
            if (disposing)
            {
                // Only the mirrored icon is disposed here, as it is the one view this subclass
                // looks up beyond the base overrides.
                MirroredIconTextView?.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    //for each instance of iconized button
    public class IconizedButton1 : IconizedButton
    {
        /// <summary>
        /// Each numbered subclass only forwards to IconizedButton's constructors, which gives a
        /// distinct type with identical behavior.
        /// </summary>
        public IconizedButton1(Context context) : base(context)
        {
        }

        public IconizedButton1(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public IconizedButton1(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected IconizedButton1(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public class IconizedButton2 : IconizedButton
    {
        public IconizedButton2(Context context) : base(context)
        {
        }

        public IconizedButton2(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public IconizedButton2(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected IconizedButton2(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public class IconizedButton3 : IconizedButton
    {
        public IconizedButton3(Context context) : base(context)
        {
        }

        public IconizedButton3(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public IconizedButton3(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected IconizedButton3(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public class IconizedButton4 : IconizedButton
    {
        public IconizedButton4(Context context) : base(context)
        {
        }

        public IconizedButton4(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public IconizedButton4(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected IconizedButton4(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public class IconizedButton5 : IconizedButton
    {
        public IconizedButton5(Context context) : base(context)
        {
        }

        public IconizedButton5(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public IconizedButton5(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected IconizedButton5(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
