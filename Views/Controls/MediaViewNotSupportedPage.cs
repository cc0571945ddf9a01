/*
 * Placeholder page for files the viewer can't show. It stays hidden until selected, then appears
 * after the viewer's delayed page change and a 50 ms pause. It hides again 60 ms after being
 * unselected. The public hooks start these async helpers without awaiting them, so the viewer's
 * selection calls return at once.
 */
using Android.Widget;
using Android.Content;
using Android.Util;
using System.Threading.Tasks;
using Android.Views;

using Com.TalmeRex.Launcher.WinX.Utility;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    public class MediaViewNotSupportedPage : MediaViewPageBase
    {
        public MediaViewNotSupportedPage(Context context) :
         base(context)
        {
        }

        public MediaViewNotSupportedPage(Context context, IAttributeSet attrs) :
            base(context, attrs)
        {

        }

        public MediaViewNotSupportedPage(Context context, IAttributeSet attrs, int defStyleAttr)
         : base(context, attrs, defStyleAttr)
        {

        }

        protected MediaViewNotSupportedPage(nint javaReference, Android.Runtime.JniHandleOwnership transfer) :
         base(javaReference, transfer)
        {

        }

        protected override void InitializeChild()
        {
            this.Visibility = ViewStates.Gone;
        }

        private async Task OnSelectionAsync()
        {
            // The page is shown only after the viewer's delayed page change has completed.
            await mediaViewer.ChangeCurrentPageDelayedAsync();
            await Task.Delay(50);
            this.Visibility = ViewStates.Visible;
        }

        private async Task OnUnselectionAsync()
        {
            await Task.Delay(60);
            this.Visibility = ViewStates.Gone;
        }

        public override void OnSelection()
        {
            OnSelectionAsync();
        }

        public override void OnUnselection()
        {
            OnUnselectionAsync();
        }
    }
}
