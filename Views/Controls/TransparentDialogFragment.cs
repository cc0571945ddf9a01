/*
 * A dialog fragment that inflates a relative layout and adds one inner control, given through the
 * constructor, as its only hosted child. Without an inner control it dismisses itself. Destroying
 * the view drops the control reference and disposes the container.
 */
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Utility;
using System;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    public class TransparentDialogFragment : LauncherDialogBase
    {
        private IDialogInnerControl innerControl;

        // Views
        private RelativeLayout startViewResizeDialogView;

        /// <summary>
        /// Leaves innerControl null, so OnCreateView dismisses the dialog.
        /// </summary>
        public TransparentDialogFragment()
        { }

        protected TransparentDialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        { }

        public TransparentDialogFragment(IDialogInnerControl innerControl)
        {
            this.innerControl = innerControl;
        }

        public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            Dialog.SetTitle("Resize");
            try
            {
                startViewResizeDialogView = (RelativeLayout)inflater.Inflate(Resource.Layout.TransparentDialogFragment, container, false);

                if (null != innerControl)
                {
                    // Cast through object because the interface type is not statically a View; the
                    // instance must be a View at runtime.
                    startViewResizeDialogView.AddView((View)(object)innerControl);
                }
                else
                {
                    // The inflated layout is still returned after the dismiss request.
                    Dismiss();
                }

                return startViewResizeDialogView;
            }
            catch
            {
                // Any failure while inflating or adding the control yields no view.
                return null;
            }
        }

        public override void OnDestroyView()
        {
            // Cleared so a later OnCreateView on this instance has no control and dismisses.
            innerControl = null;

            startViewResizeDialogView?.Dispose();
            startViewResizeDialogView = null;

            base.OnDestroyView();
        }
    }
}
