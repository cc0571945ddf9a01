/*
 * Shared base for the viewer's pages. Initialize stores the viewer, file name, URI and media type,
 * looks up the progress bar, and then calls the subclass's InitializeChild, which reads those
 * fields. Selection hooks do nothing by default, and the disposal guard flag is shared with
 * subclasses.
 */
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Widget;
using AndroidX.Fragment.App;
using System;

using Com.TalmeRex.Launcher.WinX.Utility;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    public abstract class MediaViewPageBase : LinearLayout
    {
        protected ProgressBar mediaViewerProgressBar;

        protected MediaViewer mediaViewer;

        /// <summary>
        /// Read from the static instance on each access rather than stored.
        /// </summary>
        protected MainActivity mainActivity => MainActivity.MainActivityInstance;

        protected string fileName;
        protected string fileUri;
        protected StorageMediaType mediaType;

        protected bool isDisposed;

        public MediaViewPageBase(Context context) :
         base(context)
        {
        }

        public MediaViewPageBase(Context context, IAttributeSet attrs) :
            base(context, attrs)
        {
        }

        public MediaViewPageBase(Context context, IAttributeSet attrs, int defStyleAttr)
         : base(context, attrs, defStyleAttr)
        {
        }

        protected MediaViewPageBase(nint javaReference, Android.Runtime.JniHandleOwnership transfer) :
         base(javaReference, transfer)
        {

        }

        /// <summary>
        /// Must run before any subclass work, because InitializeChild and the selection hooks
        /// depend on the fields set here.
        /// </summary>
        public void Initialize(MediaViewer mediaViewer, string fileName, string fileUri, StorageMediaType mediaType)
        {
            this.mediaViewer = mediaViewer;
            this.fileName = fileName;
            this.fileUri = fileUri;
            this.mediaType = mediaType;

            mediaViewerProgressBar = FindViewById<ProgressBar>(Resource.Id.mediaviewerprogressbarvideo);

            // For the media type's zero value, subclass setup is skipped entirely and the subclass
            // views stay unbound.
            if (mediaType != 0)
                InitializeChild();
        }

        protected abstract void InitializeChild();

        internal virtual void OnDestroyPage()
        {
            this.Dispose();
        }

        public virtual void OnSelection()
        { }

        public virtual void OnUnselection()
        { }

        protected override void Dispose(bool disposing)
        {
            if (isDisposed)
                return;

            // Set before anything is released, so repeated or re-entrant calls stop at the guard;
            // subclasses check this flag before their own cleanup and then call here.
            isDisposed = true;
            if (disposing)
            {
                mediaViewerProgressBar?.Dispose();
                mediaViewerProgressBar = null;
                // Clearing the viewer drops the page's reference to it, so code that runs after
                // this must null-check it.
                mediaViewer = null;
            }

            base.Dispose(disposing);
        }
    }
}
