/*
 * A row that shows a glyph icon, a shortcut key label and a description, inflated from its own
 * layout into this RelativeLayout. Values come from XML attributes read in the attribute
 * constructors and applied in OnFinishInflate, or from the public setters, each of which finds its
 * child view by id on every call. Most setters swallow exceptions, so a failing assignment leaves
 * the row unchanged instead of throwing. The numbered subclasses only forward their constructors.
 */
namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    using Android.Content;
    using Android.Graphics;
    using Android.Runtime;
    using Android.Text.Util;
    using Android.Util;
    using Android.Views;
    using Android.Widget;
    using System;
    using Com.TalmeRex.Launcher.WinX.Api;
    using Com.TalmeRex.Launcher.WinX.Utility;

    public class KeyboardSettingControl : RelativeLayout
    {
        private string shortcutFromAttr;
        private string descriptionFromAttr;
        /// <summary>
        /// Dimensions default to -1 when the attribute is absent; only values above zero are
        /// applied in OnFinishInflate.
        /// </summary>
        private float iconSizeValueFromAttr;
        private float textSizeValueFromAttr;
        private string autoLinkFromAttr;
        private string iconFromAttr;
        /// <summary>
        /// Cached copy returned by the Description getter; it is updated only after the text view
        /// accepts the value.
        /// </summary>
        private string description;

        /// <summary>
        /// Looked up by id on each access; none of the three child-view properties is cached.
        /// </summary>
        private CustomFontTextView ShortcutIconView
        {
            get
            {
                return FindViewById<CustomFontTextView>(Resource.Id.shortcutIcon);
            }
        }

        private CustomFontTextView ShortcutCommandIconView
        {
            get
            {
                return FindViewById<CustomFontTextView>(Resource.Id.shortcutCommand);
            }
        }

        private TextView DescriptionTextView
        {
            get
            {
                return FindViewById<TextView>(Resource.Id.shortcutDescription);
            }
        }

        public KeyboardSettingControl(Context context)
            : base(context)
        {
            DrawViews(context);
        }

        public KeyboardSettingControl(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            DrawViews(context);
            ReadAttributeValues(attrs);
        }

        public KeyboardSettingControl(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
            DrawViews(context);
            ReadAttributeValues(attrs);
        }

        /// <summary>
        /// Runtime wrapper constructor; nothing is inflated or read here.
        /// </summary>
        protected KeyboardSettingControl(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public string ShortcutIcon
        {
            set
            {
                try
                {
                    ShortcutIconView.Text = value;
                }
                catch
                {
                    // Ignore
                }
            }
        }

        public float IconTextSize
        {
            set
            {
                // Sizes are taken as raw pixels because attribute dimensions are read with
                // GetDimension, which already converts to pixels; e.g. 16dp on a density-2 screen
                // arrives as 32 and is set as 32 px rather than being scaled again.
                ShortcutIconView.SetTextSize(ComplexUnitType.Px, value);
            }
        }

        public float TextViewSize
        {
            set
            {
                // One size applies to both the description and the shortcut label.
                DescriptionTextView.SetTextSize(ComplexUnitType.Px, value);
                ShortcutCommandIconView.SetTextSize(ComplexUnitType.Px, value);
            }
        }

        private string AutoLink
        {
            set
            {
                // Matching is case-insensitive; only email and web set a mask, and any other value
                // leaves the existing mask as it is.
                if (value.ToLower() == "email")
                {
                    DescriptionTextView.AutoLinkMask = MatchOptions.EmailAddresses;
                    return;
                }

                if (value.ToLower() == "web")
                {
                    DescriptionTextView.AutoLinkMask = MatchOptions.WebUrls;
                    return;
                }
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                try
                {
                    // Text is set first, so if it throws, the cached description keeps its
                    // previous value.
                    DescriptionTextView.Text = value;
                    description = value;
                }
                catch
                {
                    // Ignore
                }
            }
        }

        /// <summary>
        /// Only the description's color changes; the icon and shortcut labels keep theirs.
        /// </summary>
        public Color TextColor
        {
            set
            {
                try
                {
                    DescriptionTextView.SetTextColor(value);
                }
                catch
                {
                    // Ignore
                }
            }
        }

        public string Shortcut
        {
            set
            {
                try
                {
                    ShortcutCommandIconView.Text = value;
                }
                catch
                {
                    // Ignore
                }
            }
        }

        private void DrawViews(Context context)
        {
            var inflator = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            // Children are inflated straight into this control, so later FindViewById calls on it
            // find them.
            inflator.Inflate(Resource.Layout.KeyboardSettingControl, this);
        }

        private void ReadAttributeValues(IAttributeSet attrs)
        {
            // Attribute initialialization 
            var styleAttrs = Context.ObtainStyledAttributes(attrs, Resource.Styleable.keyboard_setting, 0, 0);
            try
            {
                iconFromAttr = styleAttrs.GetString(Resource.Styleable.keyboard_setting_icon);
                shortcutFromAttr = styleAttrs.GetString(Resource.Styleable.keyboard_setting_shortcut);
                descriptionFromAttr = styleAttrs.GetString(Resource.Styleable.keyboard_setting_description);
                // GetDimension resolves dp or sp units to pixels; -1 marks an absent attribute.
                iconSizeValueFromAttr = styleAttrs.GetDimension(Resource.Styleable.keyboard_setting_icon_size, -1);
                textSizeValueFromAttr = styleAttrs.GetDimension(Resource.Styleable.keyboard_setting_text_size, -1);
                autoLinkFromAttr = styleAttrs.GetString(Resource.Styleable.keyboard_setting_autoLink);
            }
            finally
            {
                // Recycled in finally so the TypedArray is released even if a read throws.
                styleAttrs.Recycle();
            }
        }

        protected override void OnFinishInflate()
        {
            // AutoLink is applied before Description because a TextView's link mask takes effect
            // when text is set, so a mask set after the text would not turn it into links.
            if (!string.IsNullOrEmpty(autoLinkFromAttr))
            {
                AutoLink = autoLinkFromAttr;
            }

            if (!string.IsNullOrEmpty(shortcutFromAttr))
            {
                Shortcut = shortcutFromAttr;
            }

            if (!string.IsNullOrEmpty(descriptionFromAttr))
            {
                Description = descriptionFromAttr;
            }

            // Sizes of zero or less, including the -1 default, are skipped, leaving the layout's
            // sizes in place.
            if (iconSizeValueFromAttr > 0)
            {
                IconTextSize = iconSizeValueFromAttr;
            }

            if (textSizeValueFromAttr > 0)
            {
                TextViewSize = textSizeValueFromAttr;
            }

            if (!string.IsNullOrEmpty(iconFromAttr))
            {
                ShortcutIcon = iconFromAttr;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Child views are disposed only on explicit disposal; the base class handles the
                // rest.
                ShortcutCommandIconView?.Dispose();
                ShortcutIconView?.Dispose();
                DescriptionTextView?.Dispose();
            }

            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// A duplicate of KeyboardSettingControl is needed because we have two controlers using android:onClick="OpenWebPage". 
    /// The "android:onClick" won't accept multiple references to the same function so each control must have its own class.
    /// </summary>
    public class KeyboardSettingControl1 : KeyboardSettingControl
    {
        /// <summary>
        /// Constructors forward unchanged to KeyboardSettingControl.
        /// </summary>
        public KeyboardSettingControl1(Context context) : base(context)
        {
        }

        public KeyboardSettingControl1(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public KeyboardSettingControl1(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected KeyboardSettingControl1(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    /// <inheritdoc />
    public class KeyboardSettingControl2 : KeyboardSettingControl
    {
        public KeyboardSettingControl2(Context context) : base(context)
        {
        }

        public KeyboardSettingControl2(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public KeyboardSettingControl2(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected KeyboardSettingControl2(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
