// Stand-in for Google Play Core's in-app review (Xamarin.Google.Android.Play.Core), which no registry
// serves. A review flow requested succeeds with a ReviewInfo; one launched is recorded
// (ReviewManagerFactory.LaunchedReviews) and completes, as Play does without telling whether the user
// reviewed. Task listeners are called on the UI thread.
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Task = Com.Google.Android.Play.Core.Tasks.Task;

namespace Com.Google.Android.Play.Core.Tasks
{
    public partial interface IOnCompleteListener : IJavaObject
    {
        void OnComplete(Task task);
    }

    /// <summary>A task that is complete from the start, with its result.</summary>
    public partial class Task : Java.Lang.Object
    {
        private readonly Java.Lang.Object result;

        internal Task(Java.Lang.Object result) => this.result = result;

        public bool IsSuccessful => true;

        public Java.Lang.Object GetResult(Java.Lang.Class exceptionType) => result;

        public Task AddOnCompleteListener(IOnCompleteListener listener)
        {
            Looper.MainLooper.Enqueue(null, () => listener.OnComplete(this), 0);
            return this;
        }
    }
}

namespace Com.Google.Android.Play.Core.Review
{
    public partial class ReviewInfo : Java.Lang.Object
    {
        internal ReviewInfo() { }
    }

    public partial interface IReviewManager : IJavaObject
    {
        Task RequestReviewFlow();
        Task LaunchReviewFlow(Activity activity, ReviewInfo reviewInfo);
    }

    public static partial class ReviewManagerFactory
    {
        /// <summary>The review flows launched, by the activity that launched them.</summary>
        public static List<Activity> LaunchedReviews { get; } = new();

        public static IReviewManager Create(Context context) => new ReviewManager();

        private sealed class ReviewManager : Java.Lang.Object, IReviewManager
        {
            public Task RequestReviewFlow() => new(new ReviewInfo());

            public Task LaunchReviewFlow(Activity activity, ReviewInfo reviewInfo)
            {
                _ = reviewInfo ?? throw new Java.Lang.NullPointerException("reviewInfo"); // as Play's manager fails on a null ReviewInfo
                LaunchedReviews.Add(activity);
                return new Task(null);
            }
        }
    }
}

namespace Com.Google.Android.Play.Core.Review.Testing
{
    /// <summary>Play's fake manager for tests: it shows nothing and completes.</summary>
    public partial class FakeReviewManager : Java.Lang.Object, IReviewManager
    {
        public FakeReviewManager(Context context) { }

        public Task RequestReviewFlow() => new(new ReviewInfo());

        public Task LaunchReviewFlow(Activity activity, ReviewInfo reviewInfo) => new(null);
    }
}
