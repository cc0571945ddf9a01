/*
 * Uses Play Core to request an in-app review and checks an online version file to prompt for
 * updates. Subclasses supply the version-file URL and the store link.
 * CheckIfLauncherRequiresUpdateAsync fetches and compares versions on a worker thread, sets
 * IsLauncherVersionOld, and then calls LaunchAppUpdateFlow. That method shows a confirmation
 * dialog that opens the store link when the version is old. LaunchReview requests a review flow
 * once the install-date check allows it, and AppReviewOnCompleteListener then launches the review
 * UI.
 */
using Com.Google.Android.Play.Core.Review;
using Com.Google.Android.Play.Core.Review.Testing;
using Com.Google.Android.Play.Core.Tasks;
using Com.TalmeRex.Launcher.WinX.Data;
using Com.TalmeRex.Launcher.WinX.Utility;
using Java.Lang;
using Java.Net;
using Newtonsoft.Json;
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;

namespace Com.TalmeRex.Launcher.WinX.Services
{
    public abstract class GooglePlayCoreServiceBase : IDisposable
    {
        private MainActivityBase mainActivity;
        private bool disposedValue;
        private AppReviewOnCompleteListener appReviewOnCompleteListener;

        protected abstract string LauncherVersionExternalUrl();
        protected abstract string PlaystoreLauncherLink();

        /// <summary>
        /// Written only by CheckIfLauncherRequiresUpdate, and false until a check finds the local
        /// version lower than the online one.
        /// </summary>
        public bool IsLauncherVersionOld { get; private set; }

        public GooglePlayCoreServiceBase(MainActivityBase mainActivity)
        {
            this.mainActivity = mainActivity;
        }

        public async Task<bool> CheckIfLauncherRequiresUpdateAsync()
        {
            // Task.Run unwraps the returned Task<bool>, so returnData is the bool itself. That
            // value is always true, even when the network check failed.
            var returnData = await Task.Run(() =>
            {
                var tcs = new TaskCompletionSource<bool>();
                CheckIfLauncherRequiresUpdate();
                tcs.TrySetResult(true);
                return tcs.Task;
            });
            // Runs after the await, so the update dialog is shown only once the version check has
            // finished.
            LaunchAppUpdateFlow(false);

            return returnData;
        }

        public void LaunchReview()
        {
            var installDate = mainActivity.LocalStorageService.GetDateOfInstallInUtc();
            var desiredTimeSpan = new TimeSpan(15, 0, 0, 0);
            // A review is requested only when IsTimeWithinThreshold returns false for the install
            // date and a 15-day span.
            var isTimeSincePassed = BaseUtilities.IsTimeWithinThreshold(installDate, desiredTimeSpan, true);

            if (!isTimeSincePassed)
            {
                var launchReviewManager = Com.Google.Android.Play.Core.Review.ReviewManagerFactory.Create(mainActivity);
                var taskComplete = launchReviewManager.RequestReviewFlow();
                // Kept in a field so Dispose can release it; this listener wraps the real review
                // manager.
                appReviewOnCompleteListener = new AppReviewOnCompleteListener(launchReviewManager);
                taskComplete.AddOnCompleteListener(appReviewOnCompleteListener);
            }
        }

        private void CheckIfLauncherRequiresUpdate()
        {
            // Reset first, so an unreachable URL or bad response leaves the flag false.
            IsLauncherVersionOld = false;
            var launcherOnlineVersionUrl = LauncherVersionExternalUrl();

            try
            {
                // Reads the whole response as UTF-8 text from the URL's stream, and the reader
                // closes the stream when done.
                using (StreamReader reader = new StreamReader(new URL(launcherOnlineVersionUrl).OpenStream(), Encoding.UTF8))
                {
                    var response = reader.ReadToEnd();

                    if (!string.IsNullOrEmpty(response))
                    {
                        //Get versions
                        var onlineVersion = JsonConvert.DeserializeObject<LauncherVersionJsonData>(response).Version;
                        // The local version is multiplied by 10 and truncated to an integer for
                        // comparison; for example, local 1.5 becomes 15, and an online Version of
                        // 16 marks it old.
                        int localVersion = (int)(BaseUtilities.GetLauncherCodeVersion(mainActivity) * 10);

                        // A zero or negative value on either side counts as unknown and leaves the
                        // flag false.
                        if (onlineVersion > 0 && localVersion > 0)
                        {
                            IsLauncherVersionOld = localVersion < onlineVersion;
                        }
                    }
                }
            }
            catch
            {
                //Do nothing - don't want to be no internet dialog at this point
            }
        }

        /// <summary>
        /// Shows nothing unless the last check set IsLauncherVersionOld. Confirming the dialog
        /// opens the store link through OldLauncherHandler.
        /// </summary>
        public void LaunchAppUpdateFlow(bool executeOldFlow = false)
        {
            //Check to see if the version of the launcher we have is the "Latest"
            if (IsLauncherVersionOld)
            {
                //Ask if the user wants to update--if true, prompt user to go to Play Store to update launcher
                BaseUtilities.ShowDialogForConfirmation(mainActivity,
                () => { OldLauncherHandler(); }, null,
                Resource.String.launcherVersionOldDialog_title,
                Resource.String.launcherVersionOldDialog_description);
            }
        }

        private void OldLauncherHandler()
        {
            BaseUtilities.OpenBrowserAsync(mainActivity, PlaystoreLauncherLink(), false);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    mainActivity = null;
                    appReviewOnCompleteListener?.Dispose();
                    appReviewOnCompleteListener = null;
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Serves both review stages. After RequestReviewFlow completes, it reads the ReviewInfo and
    /// starts LaunchReviewFlow, attaching a new listener that wraps the same manager.
    /// </summary>
    public class AppReviewOnCompleteListener : Java.Lang.Object, IOnCompleteListener
    {
        private FakeReviewManager fakeReviewManager;
        private IReviewManager reviewManager;

        /// <summary>
        /// Reads the static activity instance on each access instead of holding one.
        /// </summary>
        private MainActivityBase MainActivity { get { return MainActivityBase.MainActivityInstance; } }

        public AppReviewOnCompleteListener(FakeReviewManager fakeReviewManager)
        {
            this.fakeReviewManager = fakeReviewManager;
        }

        public AppReviewOnCompleteListener(IReviewManager reviewManager)
        {
            this.reviewManager = reviewManager;
        }

        protected AppReviewOnCompleteListener(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        { }

        public void OnComplete(Com.Google.Android.Play.Core.Tasks.Task task)
        {
            // Unsuccessful tasks are ignored, and any exception while launching the review is
            // swallowed.
            if (!task.IsSuccessful) { return; }

            try
            { LaunchReview(task); }
            catch { }
        }

        private void LaunchReview(Com.Google.Android.Play.Core.Tasks.Task task)
        {
            // GetResult is given the ReviewInfo class to read the task result, which is then cast
            // for LaunchReviewFlow.
            var reviewInfo = task.GetResult(Java.Lang.Class.FromType(typeof(ReviewInfo)));

            // Each constructor sets only one of the two managers, so exactly one branch applies
            // when either is set.
            if (fakeReviewManager != null)
            {
                fakeReviewManager.LaunchReviewFlow(MainActivity, (ReviewInfo)reviewInfo).AddOnCompleteListener(new AppReviewOnCompleteListener(fakeReviewManager));
            }
            else if (reviewManager != null)
            {
                reviewManager.LaunchReviewFlow(MainActivity, (ReviewInfo)reviewInfo).AddOnCompleteListener(new AppReviewOnCompleteListener(reviewManager));
            }
        }

        /// <summary>
        /// Both managers' Java peers are disposed and cleared before the base class releases this
        /// listener.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                reviewManager?.Dispose();
                reviewManager = null;
                fakeReviewManager?.Dispose();
                fakeReviewManager = null;
            }
            base.Dispose(disposing);
        }
    }
}
