// Stand-in for AndroidX.Fragment (Xamarin.AndroidX.Fragment, not served): fragments with their view
// lifecycle, the fragment manager and its transactions, and dialog fragments shown as dialogs.
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using StandIn;

namespace AndroidX.Fragment.App
{
    public partial class FragmentActivity : AndroidX.Activity.ComponentActivity
    {
        private FragmentManager fragments;

        public FragmentActivity() { }

        public FragmentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public FragmentManager SupportFragmentManager => fragments ??= new FragmentManager(this);

        protected override void OnResume()
        {
            base.OnResume();
            fragments?.Dispatch(f => f.PerformResume());
        }

        protected override void OnPause()
        {
            fragments?.Dispatch(f => f.PerformPause());
            base.OnPause();
        }

        protected override void OnDestroy()
        {
            fragments?.Dispatch(f => fragments.RemoveNow(f));
            base.OnDestroy();
        }
    }

    public partial class Fragment : Java.Lang.Object
    {
        private bool resumed;

        public Fragment() { }

        public Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public FragmentActivity Activity => FragmentManager?.Host;

        public Context Context => Activity;

        public FragmentManager FragmentManager { get; internal set; }

        public View View { get; private set; }

        public string Tag { get; internal set; }

        public int Id { get; internal set; }

        /// <summary>
        /// This stub stores the flag but never reads it, unlike AndroidX, where a retained fragment
        /// outlives the recreation of its activity.
        /// </summary>
        public bool RetainInstance { get; set; }

        public bool IsAdded => FragmentManager != null;

        public bool IsVisible => IsAdded && View != null && View.IsAttachedToWindow && View.Visibility == ViewStates.Visible;

        public Android.Content.Res.Resources Resources => Context.Resources;

        public string GetString(int resId) => Context.GetString(resId);

        public virtual void OnAttach(Context context) { }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnDetach() { }

        internal virtual void PerformCreate(ViewGroup container)
        {
            OnAttach(Context);
            OnCreate(null);
            View = OnCreateView(PerformGetLayoutInflater(), container, null);
            if (View != null)
            {
                OnViewCreated(View, null);
                container?.AddView(View);
            }
            OnStart();
        }

        /// <summary>Android's onGetLayoutInflater, called between OnCreate and OnCreateView.</summary>
        internal virtual LayoutInflater PerformGetLayoutInflater() => LayoutInflater.From(Context);

        internal void PerformResume()
        {
            if (!resumed && IsAdded)
            {
                resumed = true;
                OnResume();
            }
        }

        internal void PerformPause()
        {
            if (resumed)
            {
                resumed = false;
                OnPause();
            }
        }

        internal virtual void PerformDestroy()
        {
            PerformPause();
            OnStop();
            if (View != null)
            {
                (View.Parent as ViewGroup)?.RemoveView(View);
                OnDestroyView();
                View = null;
            }
            OnDestroy();
            OnDetach();
        }
    }

    public partial class FragmentManager : Java.Lang.Object
    {
        private readonly List<Fragment> fragments = new();

        internal FragmentManager(FragmentActivity host) => Host = host;

        internal FragmentActivity Host { get; }

        public IList<Fragment> Fragments => fragments.ToList();

        public FragmentTransaction BeginTransaction() => new(this);

        internal void Dispatch(Action<Fragment> action) => fragments.ToList().ForEach(action);

        /// <summary>Adds a fragment: its view goes into the container (none for a dialog fragment).</summary>
        internal void AddNow(Fragment fragment, ViewGroup container, string tag)
        {
            if (fragment.IsAdded)
            {
                throw new Java.Lang.IllegalStateException("Fragment already added: " + fragment);
            }
            fragment.FragmentManager = this;
            fragment.Tag = tag;
            fragment.Id = container?.Id ?? 0;
            fragments.Add(fragment);
            fragment.PerformCreate(container);
            if (Host.Resumed)
            {
                fragment.PerformResume();
            }
        }

        internal void RemoveNow(Fragment fragment)
        {
            if (fragments.Remove(fragment))
            {
                fragment.PerformDestroy();
                fragment.FragmentManager = null;
            }
        }
    }

    public partial class FragmentTransaction : Java.Lang.Object
    {
        private readonly FragmentManager manager;
        private readonly List<Action> ops = new();
        private bool committed;

        internal FragmentTransaction(FragmentManager manager) => this.manager = manager;

        private FragmentTransaction Op(Action op)
        {
            ops.Add(op);
            return this;
        }

        public FragmentTransaction Add(Fragment fragment, string tag) => Op(() => manager.AddNow(fragment, null, tag));

        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Add(containerViewId, fragment, null);

        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) =>
            Op(() => manager.AddNow(fragment, manager.Host.FindViewById<ViewGroup>(containerViewId) ?? throw new Java.Lang.IllegalArgumentException("No view found for id " + containerViewId), tag));

        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) => Op(() =>
        {
            foreach (Fragment old in manager.Fragments.Where(f => f.Id == containerViewId))
            {
                manager.RemoveNow(old);
            }
        }).Add(containerViewId, fragment, tag);

        public FragmentTransaction Remove(Fragment fragment) => Op(() => manager.RemoveNow(fragment));

        public int Commit()
        {
            CheckCommitted();
            // This stub always returns 0 and never checks saved state. AndroidX returns a negative
            // number when the transaction was not added to the back stack, and throws if commit
            // comes after the host has saved its instance state.
            Looper.MainLooper.Enqueue(null, Run, 0);
            return 0;
        }

        private void CheckCommitted()
        {
            if (committed)
            {
                throw new Java.Lang.IllegalStateException("commit already called");
            }
            committed = true;
        }

        private void Run() => ops.ForEach(op => op());
    }

    public partial class DialogFragment : Fragment, IDialogInterfaceOnDismissListener, IDialogInterfaceOnCancelListener
    {
        private bool dismissed = true;

        public DialogFragment() { }

        public DialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Android.App.Dialog Dialog { get; private set; }

        public int Style { get; private set; }

        public int Theme { get; private set; }

        /// <summary>
        /// Setting this after the dialog exists does not reach the dialog in this stub; AndroidX's
        /// setCancelable also updates a dialog that is already made.
        /// </summary>
        public bool Cancelable { get; set; } = true;

        /// <summary>
        /// The style is only stored and never applied to the dialog in this stub, where AndroidX
        /// uses it to set up the dialog's window, for example dropping the title for a no-title
        /// style.
        /// </summary>
        public void SetStyle(int style, int theme)
        {
            Style = style;
            Theme = theme;
        }

        public virtual Android.App.Dialog OnCreateDialog(Bundle savedInstanceState) => new Android.App.Dialog(Context, Theme);

        public virtual void Show(FragmentManager manager, string tag)
        {
            dismissed = false;
            manager.BeginTransaction().Add(this, tag).Commit();
        }

        public virtual void Dismiss() => DismissInternal();

        private void DismissInternal()
        {
            if (dismissed)
            {
                return;
            }
            dismissed = true;
            Dialog?.Dismiss();
            FragmentManager?.BeginTransaction().Remove(this).Commit();
        }

        public virtual void OnDismiss(IDialogInterface dialog)
        {
            if (!dismissed)
            {
                DismissInternal();
            }
        }

        public virtual void OnCancel(IDialogInterface dialog) { }

        internal override LayoutInflater PerformGetLayoutInflater()
        {
            Dialog = OnCreateDialog(null); // the dialog exists before OnCreateView, as on Android
            return base.PerformGetLayoutInflater();
        }

        internal override void PerformCreate(ViewGroup container)
        {
            base.PerformCreate(container);
            if (View != null)
            {
                Dialog.SetContentView(View);
            }
            Dialog.SetCancelable(Cancelable);
            Dialog.SetOnDismissListener(this);
            Dialog.CancelEvent += (s, e) => OnCancel(Dialog);
            Dialog.Show();
        }

        internal override void PerformDestroy()
        {
            dismissed = true;
            Dialog?.Dismiss();
            base.PerformDestroy();
            Dialog = null;
        }
    }
}

namespace AndroidX.Activity
{
    public partial class ComponentActivity : AndroidX.Core.App.ComponentActivity
    {
        public ComponentActivity() { }

        public ComponentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public AndroidX.Lifecycle.Lifecycle Lifecycle { get; } = new AndroidX.Lifecycle.Lifecycle();
    }
}

namespace AndroidX.Lifecycle
{
    public partial class Lifecycle : Java.Lang.Object
    {
    }
}
