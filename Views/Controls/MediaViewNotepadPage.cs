/*
 * Loads a text file into an editable SwipableEditText, tracks unsaved edits, and offers find and
 * save. Loading runs in the background from InitializeChild, and runs again on reselection if
 * edits were left unsaved. The text is swapped in with the change handler detached, so the load
 * itself never counts as an edit. Unselecting and disposing both go through a save-confirmation
 * dialog when the text is dirty, and disposal waits until the dialog returns. The dirty flag
 * drives the viewer's ribbon buttons through its setter.
 */
using Android.Content;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using System;
using System.Threading.Tasks;
using Com.TalmeRex.Launcher.WinX.FileExplorer;
using Com.TalmeRex.Launcher.WinX.Utility;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    public class MediaViewNotepadPage : MediaViewPageBase
    {
        private SwipableEditText notepadControl;

        /// <summary>
        /// Kept between searches so the next SearchDialog opens with the last term and case setting
        /// already filled in.
        /// </summary>
        private string oldSearchText;
        private bool matchCaseDuringSearch;

        private bool isNotePadTextDirty;
        public bool IsNotePadTextDirty
        {
            get => isNotePadTextDirty;
            // Notifies the viewer only when the value actually changes, so repeated edits don't
            // refresh the ribbon on every keystroke.
            private set
            {
                if (isNotePadTextDirty != value)
                {
                    isNotePadTextDirty = value;
                    mediaViewer.UpdateRibbonButtonsVisibility();
                }
            }
        }

        public MediaViewNotepadPage(Context context) :
         base(context)
        {
        }

        public MediaViewNotepadPage(Context context, IAttributeSet attrs) :
            base(context, attrs)
        {
        }

        public MediaViewNotepadPage(Context context, IAttributeSet attrs, int defStyleAttr)
         : base(context, attrs, defStyleAttr)
        {
        }

        protected MediaViewNotepadPage(nint javaReference, Android.Runtime.JniHandleOwnership transfer) :
         base(javaReference, transfer)
        {

        }

        protected override void InitializeChild()
        {
            notepadControl = this.FindViewById<SwipableEditText>(Resource.Id.mediavieweredittext);
            // Horizontal swipes on the editor are passed on to the viewer, because pager swiping
            // is off while this page is selected.
            notepadControl.OnSwipeLeft += mediaViewer.OnSwipeLeft;
            notepadControl.OnSwipeRight += mediaViewer.OnSwipeRight;
            _ = TryPopulatingMediaViewAsync(fileName, fileUri, mediaType);
        }

        private async Task<bool> TryPopulatingMediaViewAsync(string fileName, string fileUri, StorageMediaType storageMediaType)
        {
            try
            {
                mediaViewerProgressBar.Visibility = ViewStates.Visible;
                var resultUri = Android.Net.Uri.Parse(fileUri);
                using (var fileStream = await FileExplorerService.LoadStreamAsync(mainActivity, fileUri, storageMediaType))
                {
                    // A null or empty stream leaves the editor unchanged, and the method returns
                    // false.
                    if (fileStream != null && fileStream.Length > 0)
                    {
                        await SetEditViewInsideContainer(fileStream);
                        return true;
                    }
                }
            }
            catch
            { }
            finally
            {
                if (!isDisposed)
                {
                    mediaViewerProgressBar.Visibility = ViewStates.Gone;
                }
            }

            return false;
        }

        private async Task SetEditViewInsideContainer(System.IO.Stream stream)
        {
            using (var reader = new System.IO.StreamReader(stream))
            {
                var textContent = reader.ReadToEnd();
                // Detaching the handler while the loaded text is assigned keeps the load from
                // marking the page dirty.
                notepadControl.TextChanged -= EditTextView_TextChanged;
                notepadControl.Text = textContent;
                notepadControl.TextChanged += EditTextView_TextChanged;
                notepadControl.Visibility = ViewStates.Visible;
                // After a short pause the flag is cleared, which overrides any change notification
                // that still arrives for the loaded text.
                await Task.Delay(10);
                IsNotePadTextDirty = false;

            }
        }

        private void EditTextView_TextChanged(object sender, TextChangedEventArgs e)
        {
            IsNotePadTextDirty = true;
        }

        public override void OnSelection()
        {
            // Edits left unsaved when the page was last unselected are discarded by reloading the
            // file, which also clears the flag.
            if (IsNotePadTextDirty)
            {
                _ = TryPopulatingMediaViewAsync(fileName, fileUri, mediaType);
            }

            // Pager swiping is turned off so horizontal drags stay in the editor; OnUnselection
            // turns it back on.
            mediaViewer.EnableViewPagerSwiping(false);
        }

        public override void OnUnselection()
        {
            ShowDialogToSaveNotePadAndCleanContainer();
            mediaViewer?.EnableViewPagerSwiping(true);
        }

        /// <summary>
        /// With clean text, any requested disposal runs at once. Otherwise it waits for the user's
        /// answer: the first callback saves and then disposes, and the second disposes without
        /// saving.
        /// </summary>
        private void ShowDialogToSaveNotePadAndCleanContainer(bool duringDispose = false, bool disposingFlag = false)
        {
            BaseUtilities.HideSoftKeyboard(mainActivity, this);

            if (!IsNotePadTextDirty)
            {
                if (duringDispose)
                    PrivateDispose(disposingFlag);
                return;
            }

            BaseUtilities.ShowDialogForConfirmation(mainActivity, () =>
            {
                SaveNotepadData();
                if (duringDispose)
                    PrivateDispose(disposingFlag);
            }, () =>
            {
                if (duringDispose)
                    PrivateDispose(disposingFlag);
            }, Resource.String.js_dialog_title, Resource.String.mediaview_notepad_savenotepad_message, Resource.String.no, Resource.String.yes);
        }

        public void SearchNotepadData()
        {
            try
            {

                var fragmentKeyName = "SearchNotepad_fragment";
                var searchDialog = new SearchDialog(oldSearchText, matchCaseDuringSearch, SearchDialogResultCallback);
                searchDialog.Show(mainActivity.SupportFragmentManager, fragmentKeyName);
            }
            catch
            { }
        }

        private void SearchDialogResultCallback(string searchTerm, bool matchCase)
        {
            try
            {
                if (isDisposed)
                    return;
                oldSearchText = searchTerm;
                matchCaseDuringSearch = matchCase;
                if (!string.IsNullOrEmpty(searchTerm))
                {
                    var text = notepadControl.Text;
                    // SelectionEnd can be negative when nothing is selected, so it is clamped to
                    // 0. Searching from the end of the current selection makes repeated searches
                    // move forward. In "abcabc", searching "bc" from 0 selects 1–3, the next
                    // search starts at 3 and selects 4–6, and a third finds nothing because the
                    // search does not wrap around.
                    var selectionStart = Math.Max(notepadControl.SelectionEnd, 0);
                    var index = text.IndexOf(searchTerm, selectionStart, matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);

                    if (index == -1)
                    {
                        BaseUtilities.ShowToast(mainActivity, Resource.String.mediaview_notepad_stringnotfound);
                    }
                    else
                    {
                        notepadControl.SetSelection(index, index + searchTerm.Length);
                        notepadControl.RequestFocus();

                    }

                }
            }
            catch
            { }

        }

        public void SaveNotepadData()
        {
            try
            {
                // Clean text is never written.
                if (IsNotePadTextDirty)
                {
                    if (notepadControl != null)
                    {
                        // Writes the whole editor text over the file at fileUri.
                        mainActivity.FileExplorerService.WriteToFile(fileUri, notepadControl.Text);
                    }
                    IsNotePadTextDirty = false;
                    mediaViewer.UpdateRibbonButtonsVisibility();
                }
            }
            catch (Exception ex)
            {
                // Write errors are logged and shown as a toast; the flag stays dirty because the
                // line that clears it is skipped.
                Log.Error(nameof(MediaViewNotepadPage), ex.ToString());
                BaseUtilities.ShowToast(mainActivity, ex.Message);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (isDisposed)
                return;
            // Finalizer-path disposal skips the dialog and releases at once.
            if (!disposing)
            {
                PrivateDispose(false);
                return;
            }
            // Managed disposal may show a dialog first. PrivateDispose, which sets isDisposed
            // through the base, runs only after the user answers, so until then the page is not
            // yet marked disposed.
            ShowDialogToSaveNotePadAndCleanContainer(true, disposing);
        }

        private void PrivateDispose(bool disposing)
        {
            if (isDisposed)
                return;
            if (disposing)
            {
                // The handlers were attached with the viewer's methods, and mediaViewer is still
                // set here because the base clears it only afterwards.
                if (mediaViewer != null)
                {
                    notepadControl.OnSwipeLeft -= mediaViewer.OnSwipeLeft;
                    notepadControl.OnSwipeRight -= mediaViewer.OnSwipeRight;
                }
                notepadControl.TextChanged -= EditTextView_TextChanged;
                notepadControl.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
