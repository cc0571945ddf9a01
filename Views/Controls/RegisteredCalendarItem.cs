/*
 * Shows one calendar row with its display name, account name, an icon and a check box. Check-box
 * changes are relayed to listeners with the row itself as sender, so they can read its CalendarId.
 * The constructors inflate the layout and set the padding; Initialize must then bind the child
 * views and data before IsChecked is read.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Runtime;
using Android.Util;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    public class RegisteredCalendarItem : LinearLayout
    {
        MainActivity mainActivity;

        string accountType;

        TextView calAccountName;

        CheckBox calendarCheckBox;

        CustomFontTextView calendarItemIcon;

        TextView calDisplayName;        

        bool isDisposed;

        public long CalendarId
        {
            get; private set;
        }

        public event EventHandler<CompoundButton.CheckedChangeEventArgs> CheckedChange;

        public bool IsChecked
        {
            get => calendarCheckBox.Checked;
            set
            {
                // After Dispose the setter does nothing instead of reaching the released check
                // box.
                if (!isDisposed)
                {
                    calendarCheckBox.Checked = value;
                }
            }
        }

        public RegisteredCalendarItem(Context context) : base(context)
        {
            DrawViews(context);
        }

        public RegisteredCalendarItem(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            DrawViews(context);
        }

        public RegisteredCalendarItem(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            DrawViews(context);
        }

        /// <summary>
        /// Skips DrawViews, so a row wrapped this way has no inflated layout and no MainActivity.
        /// </summary>
        protected RegisteredCalendarItem(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The context must be a MainActivity, because it is cast to read the device constants; the
        /// bottom padding uses its wide margin.
        /// </summary>
        void DrawViews(Context context)
        {
            LayoutInflater inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.view_registered_calendar_item, this);
            Focusable = true;
            Orientation = Orientation.Horizontal;
            mainActivity = (MainActivity)context;
            this.SetPaddingRelative(0x00, 0x00, 0x00, mainActivity.DeviceConstants.WideMargin);
        }

        public void Initialize(long id, string calendarDisplayName, string accountName, string accountType, bool selected)
        {
            CalendarId = id;
            calDisplayName = FindViewById<TextView>(Resource.Id.calDisplayName);
            calDisplayName.Text = calendarDisplayName;
            this.accountType = accountType;
            calAccountName = FindViewById<TextView>(Resource.Id.calAccountName);
            calAccountName.Text = accountName;
            calendarCheckBox = FindViewById<CheckBox>(Resource.Id.calendarCheckBox);
            // The handler is attached before IsChecked is set below. If that changes the box's
            // state, the change is already relayed, but it reaches only listeners subscribed
            // before Initialize.
            calendarCheckBox.CheckedChange += CalendarCheckBox_CheckedChange;
            calendarItemIcon = FindViewById<CustomFontTextView>(Resource.Id.calendarItemIcon);
            IsChecked = selected;
        }

        void CalendarCheckBox_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            CheckedChange?.Invoke(this, e);
        }

        protected override void Dispose(bool disposing)
        {
            // Repeated calls return at once. The flag is set even when disposing is false, so a
            // later explicit Dispose skips the managed cleanup.
            if (isDisposed)
            {
                return;
            }

            if (disposing)
            {
                mainActivity = null;
                calDisplayName?.Dispose();
                calDisplayName = null;
                calAccountName?.Dispose();
                calAccountName = null;
                calendarItemIcon?.Dispose();
                calendarItemIcon = null;
                calendarCheckBox.CheckedChange -= CalendarCheckBox_CheckedChange;
                calendarCheckBox?.Dispose();
                calendarCheckBox = null;
                mainActivity = null;
                // Clearing the event drops every outside subscriber, so this view no longer holds
                // references to them.
                CheckedChange = null;
            }
            isDisposed = true;
            base.Dispose(disposing);
        }
    }
}
