// Stand-in for AndroidX.AppCompat.App (Xamarin.AndroidX.AppCompat, not served): the AppCompat
// activity, dialog fragment and AlertDialog. A shown AlertDialog is listed in
// StandIn.Device.OpenDialogs with its title, message and buttons, which the device can press.
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace AndroidX.AppCompat.App
{
    public partial class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity
    {
        public AppCompatActivity() { }

        public AppCompatActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public partial class AppCompatDialog : Android.App.Dialog
    {
        public AppCompatDialog(Context context) : base(context) { }

        public AppCompatDialog(Context context, int theme) : base(context, theme) { }
    }

    public partial class AppCompatDialogFragment : AndroidX.Fragment.App.DialogFragment
    {
        public AppCompatDialogFragment() { }

        public AppCompatDialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState) => new AppCompatDialog(Context, Theme);
    }

    public partial class AlertDialog : AppCompatDialog
    {
        private readonly Dictionary<DialogButtonType, (string text, EventHandler<DialogClickEventArgs> handler)> buttons = new();

        protected AlertDialog(Context context) : base(context) { }

        public string Message { get; private set; }

        /// <summary>The buttons' texts, positive first, as the dialog shows them.</summary>
        public IReadOnlyList<string> ButtonTexts => buttons.OrderBy(b => -(int)b.Key).Select(b => b.Value.text).ToList();

        public void SetMessage(string message) => Message = message;

        /// <summary>Presses a button by its text (as a tap on it would): calls its handler, then dismisses.</summary>
        public bool PressButton(string text)
        {
            var entry = buttons.FirstOrDefault(b => b.Value.text == text);
            if (!IsShowing || entry.Value.text == null)
            {
                return false;
            }
            entry.Value.handler?.Invoke(this, new DialogClickEventArgs((int)entry.Key));
            Dismiss();
            return true;
        }

        public partial class Builder : Java.Lang.Object
        {
            private readonly AlertDialog dialog;

            public Builder(Context context) => dialog = new AlertDialog(context);

            /// <summary>
            /// The theme id is ignored in this stub, unlike AndroidX, whose builder makes its
            /// dialog with that theme.
            /// </summary>
            public Builder(Context context, int themeResId) : this(context) { }

            public Context Context => dialog.Context;

            public Builder SetTitle(string title) { dialog.SetTitle(title); return this; }
            public Builder SetTitle(int titleId) => SetTitle(Context.GetString(titleId));
            public Builder SetMessage(string message) { dialog.Message = message; return this; }
            public Builder SetMessage(int messageId) => SetMessage(Context.GetString(messageId));
            public Builder SetCancelable(bool cancelable) { dialog.SetCancelable(cancelable); return this; }

            private Builder Button(DialogButtonType which, string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.buttons[which] = (text, handler);
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(DialogButtonType.Positive, text, handler);
            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetPositiveButton(Context.GetString(textId), handler);
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(DialogButtonType.Negative, text, handler);
            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetNegativeButton(Context.GetString(textId), handler);

            /// <summary>
            /// In this stub every call returns the one dialog made when the builder was
            /// constructed, and later setter calls still change it; in AndroidX each Create builds
            /// a new dialog from the builder's settings.
            /// </summary>
            public AlertDialog Create() => dialog;

            public AlertDialog Show()
            {
                dialog.Show();
                return dialog;
            }
        }
    }
}

namespace AndroidX.AppCompat.View.Menu
{
    public partial class MenuBuilder : Java.Lang.Object
    {
    }
}
