/*
 * Shows a titled value that switches between a read-only text view and an edit box, driven by one
 * button and by the keyboard's Done or Enter action. XML attributes are read in the constructor
 * into fields and applied later in OnFinishInflate, which also puts the control into view mode.
 * Entering edit mode copies the stored value into the edit box. Committing passes the typed text
 * to CallbackOnEditComplete, and the text is stored and edit mode ends only when the callback
 * accepts it or no callback is set. Password controls show one asterisk per character of the
 * stored value.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Utility;
using System;
using System.Text;
using static Android.Widget.TextView;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    public class EditableTextControl : LinearLayout, IOnEditorActionListener
    {
        private static readonly string TAG = "TalmeRexWinX_" + typeof(EditableTextControl).Name;

        /// <summary>
        /// Raw attribute values kept until OnFinishInflate applies them to the inflated views; they
        /// stay null or false when the control is built without an attribute set.
        /// </summary>
        private string iconTextValueFromAttr;
        private string titleFromAttr;
        private bool isPasswordFromAttr;

        //controls
        private CustomFontTextView iconTextView;
        private TextView titleTextView, valueTextView;
        private EditText editValueText;
        private IconizedButton editValueButton;

        //state
        private bool inEditMode;
        /// <summary>
        /// Holds the unmasked value; valueTextView may show a masked copy when isPasswordFromAttr
        /// is set.
        /// </summary>
        private string currentValue;

        /// <summary>
        /// Receives the edited text and returns true to accept it (store it and leave edit mode) or
        /// false to keep the edit box open; when null, every edit is accepted.
        /// </summary>
        public Func<string, bool> CallbackOnEditComplete { get; set; }

        /// <summary>
        /// Set by casting the constructing context, so the control must be created from a
        /// MainActivityBase context or DrawViews throws an invalid cast.
        /// </summary>
        MainActivityBase mainActivity;

        public string CurrentValue
        {
            get => currentValue;
            set
            {
                // Routed through SetValue so that password masking also applies to the displayed
                // text.
                SetValue(value);
            }
        }

        public override bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                // Keeps the edit button in step with the control, so a disabled control can
                // neither enter nor submit edit mode.
                editValueButton.Enabled = value;
                base.Enabled = value;
            }
        }

        void SetValue(string value)
        {
            currentValue = value;
            // Masking applies only to non-empty values; null or empty falls through and is shown
            // as is. Example: "abc" is displayed as "***" while currentValue keeps "abc".
            if (isPasswordFromAttr)
            {
                var lengthToSet = string.IsNullOrEmpty(currentValue) ? 0 : currentValue.Length;
                if (lengthToSet > 0)
                {
                    var stringBuilder = new StringBuilder(lengthToSet);
                    for (int i = 0; i < lengthToSet; i++)
                    {
                        _ = stringBuilder.Append('*');
                    }
                    valueTextView.Text = stringBuilder.ToString();
                    return;
                }
            }
            valueTextView.Text = value;
        }

        //in edit mode
        public bool InEditMode
        {
            get => inEditMode;
            set
            {
                // Assigning this property changes the mode on screen: false brings back the
                // read-only view with the edit label and hides the keyboard, and true shows the
                // edit box with the submit label and raises the keyboard.
                inEditMode = value;
                if (!inEditMode)
                {
                    editValueText.Visibility = ViewStates.Gone;
                    valueTextView.Visibility = ViewStates.Visible;

                    editValueButton.ButtonText = mainActivity.GetString(Resource.String.quick_action_editQuickActions);
                    editValueButton.ButtonIcon = mainActivity.GetString(Resource.String.icon_edit);

                    BaseUtilities.HideSoftKeyboard(mainActivity, editValueText);
                }
                else
                {
                    editValueText.Visibility = ViewStates.Visible;
                    valueTextView.Visibility = ViewStates.Gone;

                    editValueButton.ButtonText = mainActivity.GetString(Resource.String.colorPickerEditColor_submit);
                    editValueButton.ButtonIcon = mainActivity.GetString(Resource.String.icon_submit);

                    BaseUtilities.ShowSoftKeyboard(mainActivity, editValueText);
                }
            }
        }

        public EditableTextControl(Context context) : base(context)
        {
            DrawViews(context);
        }

        public EditableTextControl(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            DrawViews(context);
            ReadAttributeValues(attrs);
        }

        public EditableTextControl(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            DrawViews(context);
            ReadAttributeValues(attrs);
        }

        /// <summary>
        /// Used by the Xamarin runtime when it wraps an existing Java instance; no views are looked
        /// up here, so the view fields stay null.
        /// </summary>
        protected EditableTextControl(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        private void DrawViews(Context context)
        {
            LayoutInflater layoutInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            // Inflates the layout with this control as its root, so the FindViewById calls below
            // find the child views.
            layoutInflater.Inflate(Resource.Layout.EditableTextControl, this);

            mainActivity = (MainActivityBase)context;

            Orientation = Orientation.Vertical;
            Focusable = true;

            //textviews
            iconTextView = FindViewById<CustomFontTextView>(Resource.Id.iconTextView);
            titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
            valueTextView = FindViewById<TextView>(Resource.Id.valueTextView);
            editValueText = FindViewById<EditText>(Resource.Id.editValueText);
            editValueText.SetBackgroundColor(ThemeUtilities.MyTextColor);
            editValueText.SetTextColor(ThemeUtilities.MyTextContrastColor);
            // Routes the keyboard's editor actions to OnEditorAction on this control.
            editValueText.SetOnEditorActionListener(this);

            editValueButton = FindViewById<IconizedButton>(Resource.Id.editValueButton);
            // This handler and the focus handler below are removed again in Dispose.
            BaseUtilities.ConfigureAsyncButtonHandlers(editValueButton, EditValueButton_Click);

            valueTextView.SetBackgroundColor(ThemeUtilities.UnpressedButtonColor);
            titleTextView.Focusable = false;
            FocusChange += BaseUtilities.OnFocusChange;
        }

        private async void EditValueButton_Click(object sender, EventArgs e)
        {
            await BaseUtilities.ShowPressEffectAsync((View)sender);
            if (!InEditMode)
            {
                editValueText.Visibility = ViewStates.Visible;
                valueTextView.Visibility = ViewStates.Gone;
                // The edit box starts from the stored, unmasked value, not from the possibly
                // masked display text.
                editValueText.Text = currentValue;
                InEditMode = true;
            }
            else
            {
                // A second press while editing submits the text, the same way the Done key does.
                TryUpdateUserName();
            }
        }

        bool IOnEditorActionListener.OnEditorAction(TextView v, ImeAction actionId, KeyEvent e)
        {
            // Handles the IME Done action as well as a hardware Enter key event; e is null for
            // pure IME actions, hence the null check.
            if (actionId == ImeAction.Done || (e != null && e.KeyCode == Keycode.Enter))
            {
                // Returning true tells Android the action was consumed. That happens only when the
                // callback rejected the text, so the edit box stays active; an accepted edit
                // returns false and lets default handling run.
                return !TryUpdateUserName();
            }
            return false;
        }

        private bool TryUpdateUserName()
        {
            // Defaults to accepting the edit when no callback is set.
            var hideInputBox = true;
            if (CallbackOnEditComplete != null)
            {
                hideInputBox = CallbackOnEditComplete(editValueText.Text);
            }
            if (hideInputBox)
            {
                SetValue(editValueText.Text);
                InEditMode = false;
            }
            return hideInputBox;
        }

        private void ReadAttributeValues(IAttributeSet attrs)
        {
            Android.Content.Res.TypedArray typedArray = Context.ObtainStyledAttributes(attrs, Resource.Styleable.editable_text_control, 0, 0);
            try
            {
                iconTextValueFromAttr = typedArray.GetString(Resource.Styleable.editable_text_control_icon_text);
                titleFromAttr = typedArray.GetString(Resource.Styleable.editable_text_control_title);
                isPasswordFromAttr = typedArray.GetBoolean(Resource.Styleable.editable_text_control_is_password, false);
            }
            finally
            {
                // Recycling in finally returns the TypedArray even if a read throws; a missing
                // password attribute defaults to false.
                typedArray.Recycle();
            }
        }

        protected override void OnFinishInflate()
        {
            // Empty attributes leave the layout's defaults in place; the icon view becomes visible
            // only when icon text is given.
            if (!string.IsNullOrEmpty(iconTextValueFromAttr))
            {
                iconTextView.Text = iconTextValueFromAttr;
                iconTextView.Visibility = ViewStates.Visible;
            }
            if (!string.IsNullOrEmpty(titleFromAttr))
            {
                titleTextView.Text = titleFromAttr;
            }
            if (isPasswordFromAttr)
            {
                // Masks what is typed in the edit box, while SetValue masks the displayed value.
                editValueText.TransformationMethod = PasswordTransformationMethod.Instance;
            }
            // Sets the initial view mode, together with its button label, icon and keyboard state.
            InEditMode = false;
        }


        protected override void OnAttachedToWindow()
        {
            try
            {
                // Any exception thrown while the base attaches is logged under TAG instead of
                // propagating.
                base.OnAttachedToWindow();
            }
            catch (Exception e)
            {
                Log.Error(TAG, $"OnAttachedToWindow. Exception: {e}");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Hides the keyboard and undoes the listener and handler subscriptions made in
                // DrawViews before the child views are disposed.
                BaseUtilities.HideSoftKeyboard(mainActivity, editValueText);

                BaseUtilities.RemoveButtonHandlers(editValueButton, EditValueButton_Click);
                FocusChange -= BaseUtilities.OnFocusChange;
                editValueText.SetOnEditorActionListener(null);

                CallbackOnEditComplete = null;
                iconTextView?.Dispose();
                editValueButton?.Dispose();
                editValueText?.Dispose();
                mainActivity = null;
            }
            base.Dispose(disposing);
        }
    }
}
