/*
 * Builds a collapsible section: the constructors inflate the ExpandableControl layout into this
 * vertical LinearLayout and make the whole control its own click listener, and each click flips
 * Expand. Constructors given an attribute set store the XML values in fields, and OnFinishInflate
 * applies them once the children exist. Setting Expand swaps the chevron text, shows or hides
 * every child after the first, and raises Expanded only when opening. Dispose detaches the click
 * and focus handlers and drops Expanded subscribers.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Utility;
using Android.Runtime;
using Android.Util;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    public class ExpandableControl : LinearLayout, View.IOnClickListener
    {
        /// <summary>
        /// Raised only on the transition into the expanded state, never on collapse.
        /// </summary>
        public event EventHandler Expanded;

        private string buttonTextValueFromAttr;
        private float buttonTextSizeValueFromAttr;
        private float iconSizeValueFromAttr;
        private bool expandedValueFromAttr;
        private bool dividerLineValueFromAttr;

        public ExpandableControl(Context context) : base(context)
        {
            DrawViews(context);
        }

        /// <summary>
        /// Views are inflated before attributes are read, so the inflated children come before any
        /// children declared in XML.
        /// </summary>
        public ExpandableControl(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            DrawViews(context);
            ReadAttributeValues(attrs);
        }

        public ExpandableControl(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            DrawViews(context);
            ReadAttributeValues(attrs);
        }

        protected ExpandableControl(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        private CustomFontTextView IconView
        {
            get
            {
                return this.FindViewById<CustomFontTextView>(Resource.Id.iconTextViewId2);
            }
        }

        private TextView TextView
        {
            get
            {
                return this.FindViewById<TextView>(Resource.Id.textViewId2);
            }
        }

        public string ButtonText
        {
            set
            {
                this.TextView.Text = value;
            }
        }

        public float TextSize
        {
            set
            {
                this.TextView.TextSize = value;
            }
        }

        /// <summary>
        /// Backing field for Expand. It stays false until OnFinishInflate or a click sets it.
        /// </summary>
        private bool expanded;
        public bool Expand
        {
            get
            {
                return this.expanded;
            }
            set
            {
                this.expanded = value;
                // Requires the control to be hosted by a MainActivityBase, otherwise this cast
                // throws.
                MainActivityBase mainActivity = (MainActivityBase)this.Context;
                // The icon points down when expanded. When collapsed it points toward the reading
                // direction: left for right-to-left layouts, right otherwise.
                IconView.Text = mainActivity.GetString(this.expanded ? Resource.String.icon_cheveronDown : mainActivity.DeviceConstants.IsRtl ? Resource.String.icon_chevronLeft : Resource.String.icon_chevronRight);
                int childCount = this.ChildCount;
                // Starts at index 1, so child 0 always stays visible as the clickable header.
                for (int i = 1; i < childCount; i++)
                {
                    var childView = this.GetChildAt(i);
                    childView.Visibility = this.expanded ? ViewStates.Visible : ViewStates.Gone;
                }

                if (this.expanded)
                {
                    this.Expanded?.Invoke(this, new EventArgs());
                }
            }
        }

        private void DrawViews(Context context)
        {
            LayoutInflater inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.ExpandableControl, this);

            this.Orientation = Orientation.Vertical;

            // The whole control receives clicks, not just the header.
            this.SetOnClickListener(this);

            this.FocusChange += BaseUtilities.OnFocusChange;
        }

        private void ReadAttributeValues(IAttributeSet attrs)
        {
            // The TypedArray is recycled in finally so it is returned even if a read throws.
            var theme = Context.ObtainStyledAttributes(attrs, Resource.Styleable.expandable_control, 0, 0); try
            {
                this.buttonTextValueFromAttr = theme.GetString(Resource.Styleable.expandable_control_text);
                // GetDimension returns pixels, and -1 marks an absent attribute. For example, 14sp
                // at a scale of 2 arrives as 28.
                this.buttonTextSizeValueFromAttr = theme.GetDimension(Resource.Styleable.expandable_control_text_size, -1);
                this.iconSizeValueFromAttr = theme.GetDimension(Resource.Styleable.expandable_control_icon_size, -1);
                this.expandedValueFromAttr = theme.GetBoolean(Resource.Styleable.expandable_control_expanded, false);
                this.dividerLineValueFromAttr = theme.GetBoolean(Resource.Styleable.expandable_control_divider_line, false);
            }
            finally
            {
                theme.Recycle();
            }
        }

        /// <summary>
        /// Attribute values are applied here rather than in the constructor because the child views
        /// and their sizes must already exist.
        /// </summary>
        protected override void OnFinishInflate()
        {
            if (!string.IsNullOrEmpty(buttonTextValueFromAttr))
            {
                this.ButtonText = buttonTextValueFromAttr;
            }
            // A value of zero or less means unset, so the layout's own size is kept. A set value
            // is applied in px because it is already converted, so 28 stays 28 instead of being
            // scaled again.
            if (this.buttonTextSizeValueFromAttr > 0)
            {
                this.TextView.SetTextSize(ComplexUnitType.Px, buttonTextSizeValueFromAttr);
            }
            if (this.iconSizeValueFromAttr > 0)
            {
                this.IconView.SetTextSize(ComplexUnitType.Px, this.iconSizeValueFromAttr);
            }
            // Goes through the setter so the icon and child visibility match the initial state.
            // Controls built from code keep the default of false.
            this.Expand = this.expandedValueFromAttr;

            View horizontalDivider = this.FindViewById<LinearLayout>(Resource.Id.horizontalDivider3);
            horizontalDivider.SetBackgroundColor(ThemeUtilities.MyTextColor);
            // Runs after Expand, so this attribute decides the divider's visibility even if the
            // divider is one of the toggled children.
            horizontalDivider.Visibility = this.dividerLineValueFromAttr ? ViewStates.Visible : ViewStates.Gone;
        }

        public void OnClick(View v)
        {
            Expand = !Expand;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Clearing the event releases subscribers that would otherwise keep references
                // through this control.
                this.Expanded = null;

                this.SetOnClickListener(null);
                this.FocusChange -= BaseUtilities.OnFocusChange;

                // Only the managed wrappers of the header views are disposed. The views themselves
                // stay in the hierarchy.
                this.TextView?.Dispose();
                this.IconView?.Dispose();
            }

            base.Dispose(disposing);
        }

        private static readonly string TAG = "TalmeRexWinX_" + typeof(ExpandableControl).Name;
    }
}
