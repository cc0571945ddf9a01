/*
 * Asks the user, at most once, to make this app the default home launcher. The dialog is shown
 * only on devices above API 23 where the change-launcher intent exists. Whether the question was
 * asked is recorded in local storage. The class extends Java.Lang.Object, hence the JNI handle
 * constructor, and drops its activity reference on disposal.
 */
using Android.Content;
using Android.OS;
using Com.TalmeRex.Launcher.WinX.Utility;
using System;
using System.CodeDom.Compiler;
using Xamarin.Essentials;


namespace Com.TalmeRex.Launcher.WinX.Services
{
    public class DefaultLauncherManager : Java.Lang.Object
    {
        private static readonly string TAG = "TalmeRexWinX_" + typeof(DefaultLauncherManager).Name;

        public MainActivityBase mainActivity;

        public DefaultLauncherManager(MainActivityBase mainActivity)
        {
            this.mainActivity = mainActivity;
        }

        protected DefaultLauncherManager(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        { }

        public void MakeThisLauncherDefault()
        {
            try
            {
                // The stored flag keeps the dialog from appearing again on later calls once it has
                // been handled.
                if (!mainActivity.LocalStorageService.AskedQuestionAboutLauncherChange)
                {
                    //On Android 6 users can't set different default activity for designated intent
                    if (((int)Build.VERSION.SdkInt) > 23 && mainActivity.PermissionsManager.DoesChangeLauncherIntentExistOnDevice())
                    {
                        WinX.Utility.BaseUtilities.ShowDialogForConfirmation(mainActivity,
                        () =>
                        {
                            try
                            {
                                // Started for a result with request code 0, so the outcome comes
                                // back to the activity's result handling under that code.
                                mainActivity.TryStartActivityForResult(mainActivity.PermissionsManager.ChangeLauncherIntent, 0, Resource.String.quick_action_errorMessage, "Method:DefaultLauncherManager.OnClick", true);
                            }
                            catch (Exception ex)
                            {
                                Android.Util.Log.Error(TAG, $"MakeThisLauncherDefault. Exception: {ex}");
                                WinX.Utility.BaseUtilities.ShowToast(mainActivity, Resource.String.unknownError_message);
                            }
                        },
                        null, Resource.String.StartView_changeLauncher, Resource.String.MakeDefaultLauncher);
                    }

                    // The flag is set even when no dialog was shown, so devices at API 23 or
                    // without the intent are never asked later either.
                    mainActivity.LocalStorageService.AskedQuestionAboutLauncherChange = true;
                }
            }
            catch (Exception e)
            {
                Android.Util.Log.Error(TAG, $"MakeThisLauncherDefault2. Exception: {e}");
            }
        }

        private void DisplayMessageAboutMemoryLow()
        {
            // The dialog appears only when total RAM is under 1024 MB; for example 768 MB shows it
            // and 2048 MB does not.
            if (mainActivity.MemoryService.GetRamInfo().TotalInMB < 1024)
            {
                BaseUtilities.ShowDialogForConfirmation(mainActivity, null, null, Resource.String.device_memory_low_title, Resource.String.device_memory_low_message);
            }
        }

        /// <summary>
        /// The activity reference is cleared before the base class releases the Java peer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                mainActivity = null;
            }
            base.Dispose(disposing);
        }      
    }
}
