/*
 * Base class for the launcher's dialog fragments. It makes every dialog frameless with a
 * transparent theme and keeps the fragment instance across configuration changes. It reapplies
 * full-screen immersive mode when the dialog resumes and when its view is torn down. By default it
 * dismisses the dialog whenever the fragment pauses.
 */
using Android.OS;
using Android.Runtime;
using System;
using AndroidX.AppCompat.App;
using Com.TalmeRex.Launcher.WinX.Utility;
using Resource = Com.TalmeRex.Launcher.WinX.Resource;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    public abstract class LauncherDialogBase : AppCompatDialogFragment
    {
        protected MainActivityBase MainActivity
        {
            get
            {
                // Read from the static activity instance on each access, so the property holds no
                // reference of its own.
                return MainActivityBase.MainActivityInstance;
            }
        }

        public LauncherDialogBase()
        {
        }

        protected LauncherDialogBase(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The style has to be set here, before the dialog is created, or it does not apply to
            // the dialog.
            SetStyle((int)Android.App.DialogFragmentStyle.NoFrame, Resource.Style.Theme_Transparent);
            RetainInstance = true;
        }

        public override void OnDestroyView()
        {
            //recommendation : https://wundermanthompson.com/blog/fixing-dialog-fragment-orientation-change-bug
            if (Dialog != null && RetainInstance)
            {
                // Clearing the dismiss message stops the retained dialog from being dismissed when
                // its view is destroyed during a configuration change.
                Dialog.SetDismissMessage(null);
            }
            // Restores immersive mode on the main activity once the dialog's view is going away.
            this.MainActivity.FullScreenImmersive();
            base.OnDestroyView();
            base.Dispose();
        }

        public override void OnPause()
        {
            base.OnPause();
            this.Dismiss();
        }

        public override void OnResume()
        {
            base.OnResume();
            if (Dialog != null)
            {
                // The dialog has its own window, so immersive mode is applied to that window as
                // well as to the activity.
                BaseUtilities.FullScreenImmersive(MainActivity, Dialog.Window);
            }
        }
    }
}
