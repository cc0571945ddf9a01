/*
 * Lists hidden apps through an ArrayAdapter whose count and items come from the Apps list. GetView
 * reuses the passed-in view as a HiddenAppControl or creates one. Item clicks are forwarded to the
 * control's own OnClick.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Views.Controls;

namespace Com.TalmeRex.Launcher.WinX.Views.Adapters
{
    public class HiddenAppListAdapter : ArrayAdapter<App>, AdapterView.IOnItemClickListener
    {
        private static readonly new string TAG = "TalmeRexWinX_" + typeof(HiddenAppListAdapter).Name;
        private MainActivity mainActivity => MainActivity.MainActivityInstance;

        public List<App> Apps { get; private set; }

        public HiddenAppListAdapter(Context context, int resourceId, List<App> apps) : base(context, resourceId, apps)
        {
            this.Apps = apps;
        }

        protected HiddenAppListAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override int Count => this.Apps.Count;

        public override View GetView(int position, View appView, ViewGroup parent)
        {
            // A recycled view is cast back to HiddenAppControl, so the list must only ever hand
            // this adapter views it created.
            HiddenAppControl appControl = appView == null ? new HiddenAppControl(this.mainActivity) : (HiddenAppControl)appView;

            // For a position past the end, the control is returned without being initialized.
            if (this.Apps != null && position < this.Apps.Count)
            {
                App app = this.Apps[position];
                appControl.Initialize(app, true);
            }

            return appControl;
        }

        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {
            if (view is DesktopAppControlBase appControl)
            {
                appControl.OnClick(appControl);
            }
        }
    }
}
