/*
 * Hosts a pager that shows the files of one folder one at a time, above a ribbon of
 * context-dependent buttons. It is built in two stages. The constructors inflate the layout.
 * IWindow.InitializeWindowAsync then stores the shell, activity and input, builds the ribbon,
 * attaches the pager adapter and jumps to the input file. The pager callback drives
 * OnPageSelected, which updates CurrentFileIndex, the window logo and currentMediaPage, and the
 * ribbon's visibility and enabled state are recomputed from those two values. Full-screen mode
 * records what it changed so that leaving it, closing or minimizing restores only those changes.
 * OnViewClosed unsubscribes the settings events and disposes the views.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.ViewPager2.Widget;
using Com.TalmeRex.Launcher.WinX;
using Com.TalmeRex.Launcher.WinX.Api.Views;
using Com.TalmeRex.Launcher.WinX.Api.Views.Interfaces;
using Com.TalmeRex.Launcher.WinX.Data;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Data.MediaPlayback;
using Com.TalmeRex.Launcher.WinX.FileExplorer;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views;
using Com.TalmeRex.Launcher.WinX.Views.Adapters;
using Com.TalmeRex.Launcher.WinX.Views.Controls;

namespace Com.TalmeRex.Launcher.WinX.Views
{
    public class MediaViewer : LinearLayout, IWindow
    {
        /// <summary>
        /// Marks a divider slot in the ribbon order array; it never names a button, so it is never
        /// a key in the button dictionaries.
        /// </summary>
        private const int RibbonDivider = -1;
        /// <summary>
        /// Button ids are the keys of both ribbon dictionaries and are also stored in each
        /// control's TagId, which is how OnRibbonButtonClick tells the buttons apart.
        /// </summary>
        private const int RibbonButtonId_Previous = 1;
        private const int RibbonButtonId_Next = 2;
        private const int RibbonButtonId_Save = 3;
        private const int RibbonButtonId_SearchText = 4;
        private const int RibbonButtonId_Rotate = 5;
        private const int RibbonButtonId_ResetZoom = 6;
        private const int RibbonButtonId_Share = 7;
        private const int RibbonButtonId_Delete = 8;
        private const int RibbonButtonId_ContinuousPlay = 9;
        private const int RibbonButtonId_FullScreen = 10;

        /// <summary>
        /// Holds the folder's file list, the requested file's URI and the storage type; FolderFiles
        /// is edited in place when a file is deleted.
        /// </summary>
        private MediaViewerInput mediaViewerInput;
        /// <summary>
        /// Position in FolderFiles of the page shown. It is -1 when the input URI matches no file,
        /// and every ribbon check and action indexes FolderFiles with it.
        /// </summary>
        private int CurrentFileIndex;
        private RoundedIcon exitFullscreenButton;
        private ViewPager2 mediaViewPager;
        private MediaViewPagerAdapter pagerAdapter;

        /// <summary>
        /// Static icon and name data per button id; the display order comes from the id array in
        /// InitializeRibbonButtons.
        /// </summary>
        private Dictionary<int, ButtonData> ribbonButtonsDataDictionary;
        private LinearLayout ribbonContainer;
        private Dictionary<int, RibbonButtonControl> ribbonButtonViewDictionary;
        /// <summary>
        /// Holds every divider created by the ribbon build; UpdateRibbonButtonsVisibility treats
        /// the first entry as the one beside the navigation buttons.
        /// </summary>
        private List<LinearLayout> dividersView;
        /// <summary>
        /// Page last reported as selected by the adapter. It is null until the first selection and
        /// again after close, and the save, search, zoom, rotate and continuous-play logic
        /// type-tests it.
        /// </summary>
        private MediaViewPageBase currentMediaPage;
        /// <summary>
        /// Written by OnPageSelected from the index change and read by
        /// ChangeCurrentPageDelayedAsync.
        /// </summary>
        private SwipeDirection currentSwipeDirection;
        private MediaViewPagerOnPageChangeCallback pageChangeCallback;

        private bool isFullScreenMode;
        /// <summary>
        /// True only if entering full screen maximized the shell, so leaving full screen compresses
        /// it only in that case.
        /// </summary>
        private bool expandedDuringFullScreen;
        /// <summary>
        /// True only if the taskbar was shown before full screen, so leaving full screen unhides it
        /// only when full screen hid it.
        /// </summary>
        private bool taskbarHiddenDuringFullScreen;

        public MainActivityBase MainActivity { get; private set; }
        public IWindowView Shell { get; private set; }
        /// <summary>
        /// Identifies the window by the shown file's URI; it is empty before initialization and
        /// after close, because mediaViewerInput is null then.
        /// </summary>
        public string WindowViewId
        {
            get
            {
                return mediaViewerInput == null ? string.Empty : mediaViewerInput.FileUri;
            }
        }

        public MediaViewer(Context context) : base(context)
        {
            DrawViews(context);
        }

        public MediaViewer(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            DrawViews(context);
        }

        public MediaViewer(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            DrawViews(context);
        }

        protected MediaViewer(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Only inflates the layout and sets match-parent sizing; nothing that needs the activity
        /// or the input can run here, which is why the rest waits for InitializeWindowAsync.
        /// </summary>
        private void DrawViews(Context context)
        {
            LayoutInflater inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            _ = inflater.Inflate(TypeConstants.SharedResources_MediaViewerInterop_Axml, this);

            this.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            this.Focusable = false;
        }

        /// <summary>
        /// Awaiting a zero delay finishes at once, so the body runs synchronously. The input and
        /// index are set first because the ribbon build calls UpdateRibbonButtonsVisibility, which
        /// reads FolderFiles and CurrentFileIndex. During that first pass currentMediaPage is still
        /// null, so the image-only and media-only buttons start hidden until a page is selected.
        /// The pager is jumped to the input file without animation, and the final theme call
        /// recolors the dividers that the ribbon build first painted with the transparent theme
        /// color.
        /// </summary>
        async System.Threading.Tasks.Task IWindow.InitializeWindowAsync(IWindowView shell, string windowId, object input)
        {
            await System.Threading.Tasks.Task.Delay(0);
            this.Shell = shell;
            this.MainActivity = (MainActivity)Context;
            this.mediaViewerInput = (MediaViewerInput)input;
            this.CurrentFileIndex = GetIndexOfInputFile(mediaViewerInput, out _);

            RegisterOrUnRegisterEvents(true);
            InitializeRibbonButtons();
            exitFullscreenButton = FindViewById<RoundedIcon>(Resource.Id.exitFullscreenButton);
            BaseUtilities.ConfigureAsyncButtonHandlers(exitFullscreenButton, ExitFullscreenButton_Click);

            mediaViewPager = FindViewById<ViewPager2>(Resource.Id.MediaViewPager);
            pagerAdapter = new MediaViewPagerAdapter(this, mediaViewerInput, MainActivity.SupportFragmentManager, MainActivity.Lifecycle);
            mediaViewPager.Adapter = pagerAdapter;
            pageChangeCallback = new MediaViewPagerOnPageChangeCallback(this);
            mediaViewPager.RegisterOnPageChangeCallback(pageChangeCallback);
            mediaViewPager.SetCurrentItem(CurrentFileIndex, false);

            OnThemeColorChanged(null, null);
        }

        private void ExitFullscreenButton_Click(object sender, System.EventArgs e)
        {
            ChangeToNonFullScreenMode();
        }

        async System.Threading.Tasks.Task<bool> IWindow.TryToActOnBackbuttonPressAsync()
        {
            await System.Threading.Tasks.Task.Delay(0);
            if (isFullScreenMode)
            {
                ChangeToNonFullScreenMode();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Turns user swiping on the pager on or off, then refreshes the reset-zoom button, whose
        /// enabled state follows the current image page's zoom.
        /// </summary>
        public void EnableViewPagerSwiping(bool enable)
        {
            mediaViewPager.UserInputEnabled = enable;
            UpdateZoomButtonEnabledStatus();
        }

        async System.Threading.Tasks.Task IWindow.UpdateWindowInputAsync(object input)
        {
            await System.Threading.Tasks.Task.Delay(0);
        }

        /// <summary>
        /// Finds the file whose PackageName equals the input FileUri and returns its index, with
        /// its Label in the out parameter. It returns -1 with an empty label when FolderFiles is
        /// null, empty or has no match; the first match wins if several files share the URI.
        /// </summary>
        private int GetIndexOfInputFile(MediaViewerInput mediaViewerInput, out string label)
        {
            label = string.Empty;
            int fileCountInFolder = mediaViewerInput.FolderFiles == null ? 0 : mediaViewerInput.FolderFiles.Count;
            for (int fileIndex = 0; fileIndex < fileCountInFolder; fileIndex += 1)
            {
                DesktopApp file = mediaViewerInput.FolderFiles[fileIndex];

                if (file.PackageName == mediaViewerInput.FileUri)
                {
                    label = file.Label;
                    return fileIndex;
                }
            }
            return -1;
        }

        /// <summary>
        /// The argument to DisplayNextMedia means "go to the previous file". In a left-to-right
        /// layout a right swipe steps to index - 1, and right-to-left layouts flip this.
        /// </summary>
        public void OnSwipeRight(object sender, System.EventArgs e)
        {
            bool next = !MainActivity.DeviceConstants.IsRtl;
            DisplayNextMedia(next, true);
        }

        public void OnSwipeLeft(object sender, System.EventArgs e)
        {
            bool next = MainActivity.DeviceConstants.IsRtl;
            DisplayNextMedia(next, true);
        }

        /// <summary>
        /// Replays the last recorded swipe direction one millisecond later. MovingLeft steps to
        /// index + 1 and MovingRight to index - 1; NoSwipe does nothing.
        /// </summary>
        internal async System.Threading.Tasks.Task ChangeCurrentPageDelayedAsync()
        {
            if (currentSwipeDirection == SwipeDirection.MovingLeft)
            {
                await System.Threading.Tasks.Task.Delay(1);
                DisplayNextMedia(false);
            }
            else if (currentSwipeDirection == SwipeDirection.MovingRight)
            {
                await System.Threading.Tasks.Task.Delay(1);
                DisplayNextMedia(true);
            }
        }

        /// <summary>
        /// The view must already carry LinearLayout.LayoutParams, because they are cast, edited to
        /// centered match-parent and reassigned so the change takes effect.
        /// </summary>
        public void SetLayoutParamsForDynamicView(View view)
        {
            LinearLayout.LayoutParams layoutParams = (LinearLayout.LayoutParams)view.LayoutParameters;
            layoutParams.Gravity = GravityFlags.Center;
            layoutParams.Width = Android.Widget.LinearLayout.LayoutParams.MatchParent;
            layoutParams.Height = Android.Widget.LinearLayout.LayoutParams.MatchParent;
            view.LayoutParameters = layoutParams;
        }

        /// <summary>
        /// Any exception from the shell is swallowed, so a failed logo update never breaks page
        /// selection.
        /// </summary>
        public void SetWindowLogo(string imageLabel, int windowLogoIconResource)
        {
            try
            {
                this.Shell.SetWindowLogo(MainActivity.GetString(windowLogoIconResource), imageLabel);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Copies the stream into memory in 16 KB chunks until ReadAsync returns 0. For example, a
        /// 40 KB stream is read as 16 + 16 + 8 KB and then a zero-length read ends the loop. The
        /// input stream is left open.
        /// </summary>
        private async System.Threading.Tasks.Task<byte[]> ConvertByteArrayAsync(System.IO.Stream input)
        {
            byte[] buffer = new byte[16 * 1024];
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                int read;
                while ((read = await input.ReadAsync(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                return ms.ToArray();
            }
        }

        private void InitializeRibbonButtons()
        {
            // This array fixes the left-to-right order of the ribbon. Its single divider separates
            // Previous and Next from the rest.
            int[] buttonIds = new int[] { RibbonButtonId_Previous, RibbonButtonId_Next, RibbonDivider, RibbonButtonId_Save, RibbonButtonId_SearchText, RibbonButtonId_Rotate,
                RibbonButtonId_ResetZoom, RibbonButtonId_ContinuousPlay, RibbonButtonId_Share, RibbonButtonId_Delete, RibbonButtonId_FullScreen };
            ribbonButtonsDataDictionary = new Dictionary<int, ButtonData>()
                {
                    { RibbonButtonId_Previous, new ButtonData { Id = RibbonButtonId_Previous, NameResource = Resource.String.Previous, IconResource = MainActivity.DeviceConstants.IsRtl ? Resource.String.RightArrow : Resource.String.LeftArrow } },
                    { RibbonButtonId_Next, new ButtonData { Id = RibbonButtonId_Next, NameResource = Resource.String.Next, IconResource = MainActivity.DeviceConstants.IsRtl ? Resource.String.LeftArrow : Resource.String.RightArrow } },
                    { RibbonButtonId_Save, new ButtonData { Id = RibbonButtonId_Save, NameResource = Resource.String.Save, IconResource = Resource.String.SaveIc } },
                    { RibbonButtonId_SearchText, new ButtonData { Id = RibbonButtonId_SearchText, NameResource = Resource.String.SearchText, IconResource = Resource.String.SearchIc } },
                    { RibbonButtonId_Rotate, new ButtonData { Id = RibbonButtonId_Rotate, NameResource = Resource.String.Rotate, IconResource = Resource.String.RotateIc } },
                    { RibbonButtonId_ResetZoom, new ButtonData { Id = RibbonButtonId_ResetZoom, NameResource = Resource.String.ResetZoom, IconResource = Resource.String.SquareIc } },
                    { RibbonButtonId_ContinuousPlay, new ButtonData { Id = RibbonButtonId_ContinuousPlay, NameResource = Resource.String.ContinuouslyPlay, IconResource = Resource.String.AutoShuffleIcon } },
                    { RibbonButtonId_Share, new ButtonData { Id = RibbonButtonId_Share, NameResource = Resource.String.Share, IconResource = Resource.String.ShareIc } },
                    { RibbonButtonId_Delete, new ButtonData { Id = RibbonButtonId_Delete, NameResource = Resource.String.DeleteFromDevice, IconResource = Resource.String.DeleteFromDeviceIconResource } },
                    { RibbonButtonId_FullScreen, new ButtonData { Id = RibbonButtonId_FullScreen, NameResource = Resource.String.FullScreen, IconResource = Resource.String.FullScreenIc } },
                };

            ribbonContainer = FindViewById<LinearLayout>(Resource.Id.ribbon);

            ribbonButtonViewDictionary = new Dictionary<int, RibbonButtonControl>();
            dividersView = new List<LinearLayout>();
            var color = ThemeUtilities.ThemeColorWithTransparency;
            foreach (int buttonId in buttonIds)
            {
                // Dividers are 1 pixel wide and full height with vertical margins. They are kept
                // in dividersView so the theme and visibility code can reach them later.
                if (buttonId == RibbonDivider)
                {
                    LinearLayout divider = new LinearLayout(MainActivity);
                    LinearLayout.LayoutParams dividerLayoutParams = new LinearLayout.LayoutParams(1, ViewGroup.LayoutParams.MatchParent);
                    int marginValue = MainActivity.DeviceConstants.ControlMargin;
                    dividerLayoutParams.SetMargins(0, marginValue, 0, marginValue);
                    divider.SetBackgroundColor(color);
                    ribbonContainer.AddView(divider, dividerLayoutParams);
                    dividersView.Add(divider);
                }
                else
                {
                    ButtonData buttonData = ribbonButtonsDataDictionary[buttonId];
                    RibbonButtonControl ribbonButton = new RibbonButtonControl(MainActivity);
                    ribbonButton.Orientation = Orientation.Vertical;
                    ribbonButton.ButtonIcon = MainActivity.GetString(buttonData.IconResource);
                    ribbonButton.Tooltip = MainActivity.GetString(buttonData.NameResource);
                    // Every button starts Gone; the visibility pass at the end of this method
                    // decides which ones appear.
                    ribbonButton.Visibility = ViewStates.Gone;
                    ribbonButton.TagId = buttonData.Id;

                    BaseUtilities.ConfigureAsyncButtonHandlers(ribbonButton, OnRibbonButtonClick);

                    ribbonContainer.AddView(ribbonButton);
                    ribbonButtonViewDictionary.Add(buttonId, ribbonButton);
                }
            }

            // Applies the ribbon-hidden setting and runs the first visibility pass now that every
            // button exists, since UpdateRibbonButtonsVisibility looks each button up by id and
            // would throw on a missing key.
            LauncherSettings_HideFileExplorerRibbonSettingChanged(null, null);
        }

        /// <summary>
        /// This is async void, so the try/catch is the only place its errors are caught. A failure
        /// is reported and shown as a toast instead of escaping. After any action the ribbon is
        /// recomputed and the window is brought to the front.
        /// </summary>
        private async void OnRibbonButtonClick(object sender, System.EventArgs e)
        {
            RibbonButtonControl button = (RibbonButtonControl)sender;
            await BaseUtilities.ShowPressEffectAsync(button);

            int buttonId = button.TagId;
            try
            {
                switch (buttonId)
                {
                    case RibbonButtonId_Save:
                        SaveNotepadData();
                        break;
                    case RibbonButtonId_SearchText:
                        SearchNotepadData();
                        break;
                    // Previous passes true (index - 1) and Next passes false (index + 1) to
                    // DisplayNextMedia, with no animation.
                    case RibbonButtonId_Previous:
                        {
                            DisplayNextMedia(true, false);
                            break;
                        }
                    case RibbonButtonId_Next:
                        {
                            DisplayNextMedia(false, false);
                            break;
                        }
                    case RibbonButtonId_Rotate:
                        {
                            RotateMedia();
                            break;
                        }
                    case RibbonButtonId_ResetZoom:
                        {
                            ResetZoomOfImage();
                            break;
                        }
                    case RibbonButtonId_ContinuousPlay:
                        {
                            ToggleContinuousPlay();
                            break;
                        }
                    // Shares only the file at CurrentFileIndex and does nothing when the folder is
                    // empty.
                    case RibbonButtonId_Share:
                        if (mediaViewerInput.FolderFiles.Count > 0)
                        {
                            await MainActivity.FileExplorerService.ShareAsync(new List<App>() {mediaViewerInput.FolderFiles[CurrentFileIndex] }, mediaViewerInput.StorageMediaType);
                        }
                        break;
                    case RibbonButtonId_Delete:
                        DeleteFileAtCurrentIndex();
                        break;
                    case RibbonButtonId_FullScreen:
                        ChangeToFullScreenMode();
                        break;
                    default:
                        break;
                }

                UpdateRibbonButtonsVisibility();

                MainActivity.WindowsManagerBase.BringWindowToFront(this.Shell);
            }
            catch (System.Exception ex)
            {
                BaseUtilities.SendEmailForBenignException(MainActivity, ex, $"FolderView.OnRibbonButtonClick, buttonId={buttonId}");
                BaseUtilities.ShowToast(MainActivity, TypeConstants.StringResource_Error_ArgumentsError);
            }
        }

        /// <summary>
        /// Does nothing if already in full screen. Otherwise it records whether it hides the
        /// taskbar and whether the shell really maximized, and then hides the ribbon, separator and
        /// header. The floating exit button then becomes the only in-view way back.
        /// </summary>
        private void ChangeToFullScreenMode()
        {
            if (isFullScreenMode == false)
            {
                taskbarHiddenDuringFullScreen = !MainActivity.LauncherSettings.HideTaskBar;
                MainActivity.LauncherSettings.UpdateHideTaskBarSetting(true);

                expandedDuringFullScreen = Shell.MaximizeView();

                FindViewById<HorizontalScrollView>(Resource.Id.ribbonContainer).Visibility = ViewStates.Gone;
                FindViewById<LinearLayout>(Resource.Id.MediaViewerSeparator).Visibility = ViewStates.Gone;
                Shell.HideHeaderBar();

                isFullScreenMode = true;
                exitFullscreenButton.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Undoes only what ChangeToFullScreenMode recorded. For example, if the taskbar was
        /// already hidden by the user, it stays hidden. This is also called on back, minimize and
        /// close, and does nothing outside full screen.
        /// </summary>
        private void ChangeToNonFullScreenMode()
        {
            if (isFullScreenMode)
            {
                if (taskbarHiddenDuringFullScreen)
                {
                    MainActivity.LauncherSettings.UpdateHideTaskBarSetting(false);
                }
                if (expandedDuringFullScreen)
                {
                    Shell.CompressView();
                }

                FindViewById<HorizontalScrollView>(Resource.Id.ribbonContainer).Visibility = ViewStates.Visible;
                FindViewById<LinearLayout>(Resource.Id.MediaViewerSeparator).Visibility = ViewStates.Visible;

                Shell.ShowHeaderBar();

                isFullScreenMode = false;
                exitFullscreenButton.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Flips the stored setting and then re-reads it to set the button's latch, so the button
        /// always mirrors the setting.
        /// </summary>
        private void ToggleContinuousPlay()
        {
            bool currentValue = this.MainActivity.LauncherSettings.ContinuouslyPlayMedia;
            this.MainActivity.LauncherSettings.UpdateContinuouslyPlayMediaSetting(!currentValue);

            UpdateContinuousPlayButtonLatchStatus();
        }

        /// <summary>
        /// Deletion runs only if the user confirms the dialog, through DeleteMediaFileHandler.
        /// </summary>
        private void DeleteFileAtCurrentIndex()
        {
            BaseUtilities.ShowDialogForConfirmation(MainActivity, DeleteMediaFileHandler, null, Resource.String.Delete, Resource.String.DeleteThisFileConfirmation);
        }

        private void DeleteMediaFileHandler()
        {
            // Fire and forget OK
            _ = DeleteMediaFileHandlerAsync();
        }

        /// <summary>
        /// For device files the current file is cut to the launcher clipboard and pasted into the
        /// recycle bin. Other storage types are deleted directly through the file explorer service.
        /// The list and pager are only rebuilt after a reported success; a failure only shows a
        /// toast.
        /// </summary>
        private async System.Threading.Tasks.Task DeleteMediaFileHandlerAsync()
        {
            if (mediaViewerInput.FolderFiles.Count == 0)
            {
                return;
            }

            List<DesktopApp> filesToDelete = new List<DesktopApp> { mediaViewerInput.FolderFiles[CurrentFileIndex] };

            if (mediaViewerInput.StorageMediaType == StorageMediaType.Files)
            {
                try
                {
                    this.MainActivity.LauncherClipboardService.SaveToClipboard(filesToDelete, ClipboardExpectedAction.Cut, mediaViewerInput.StorageMediaType);
                    await this.MainActivity.LauncherClipboardService.PasteToRecycleBinAsync();
                    BaseUtilities.ShowToast(this.MainActivity, TypeConstants.StringResource_ProgressMessage_ItemsDeleted);
                    CleanupAfterDeletingFile();
                }
                catch
                {
                    BaseUtilities.ShowToast(this.MainActivity, TypeConstants.StringResource_Error_OperationFailed);
                }
            }
            else if (MainActivity.FileExplorerService.DeleteFilesOrFolders(filesToDelete, mediaViewerInput.StorageMediaType) == FileActionState.Completed)
            {
                BaseUtilities.ShowToast(MainActivity, TypeConstants.StringResource_ProgressMessage_ItemsDeleted);
                CleanupAfterDeletingFile();
            }
            else
            {
                BaseUtilities.ShowToast(MainActivity, TypeConstants.StringResource_Error_NoFilesDeleted);
            }
        }

        /// <summary>
        /// Removes the file from the shared list and then swaps in a fresh adapter so the pager
        /// sees the new count. The old adapter is disposed only after the pager has dropped it. For
        /// example, with 5 files and index 2 deleted, the count becomes 4 and the pager moves to
        /// index 2, which is now the file that followed the deleted one.
        /// </summary>
        private void CleanupAfterDeletingFile()
        {
            mediaViewerInput.FolderFiles.RemoveAt(CurrentFileIndex);
            int indexAfterRemoval = mediaViewerInput.FolderFiles.Count >= CurrentFileIndex ? CurrentFileIndex : CurrentFileIndex - 1;

            MediaViewPagerAdapter oldAdapter = pagerAdapter;
            pagerAdapter = new MediaViewPagerAdapter(this, mediaViewerInput, MainActivity.SupportFragmentManager, MainActivity.Lifecycle);
            mediaViewPager.Adapter = pagerAdapter;
            oldAdapter?.Dispose();

            if (indexAfterRemoval >= 0)
            {
                mediaViewPager.SetCurrentItem(indexAfterRemoval, true);
            }
        }

        /// <summary>
        /// Steps to the next file only while the continuous-play setting is on; at the last file
        /// DisplayNextMedia's bound check stops it.
        /// </summary>
        public void MoveToNextPageOnContinuousPlay()
        {
            if (MainActivity.LauncherSettings.ContinuouslyPlayMedia)
            {
                DisplayNextMedia(false, false);
            }
        }

        /// <summary>
        /// The two check methods return true when a move is possible, so this returns early when
        /// there is no file in that direction. For example, with 3 files at index 2, a forward move
        /// finds 2 &lt; 2 false and stops. Only the pager is moved here; CurrentFileIndex changes
        /// later when the pager reports the selection.
        /// </summary>
        private void DisplayNextMedia(bool previous, bool smoothScroll = false)
        {
            if (!(previous ? IsPreviousButtonDisabled() : IsNextButtonDisabled()))
            {
                return;
            }
            int currentFileIndex = previous ? CurrentFileIndex - 1 : CurrentFileIndex + 1;
            mediaViewPager.SetCurrentItem(currentFileIndex, smoothScroll);
        }

        private void LauncherSettings_HideFileExplorerRibbonSettingChanged(object sender, System.EventArgs e)
        {
            ribbonContainer.Visibility = MainActivity.LauncherSettings.HideFileExplorerRibbon ? ViewStates.Gone : ViewStates.Visible;
            // Force handle the visibility now because it might be invalid at this time (In case the user has visited the settings page or whatever)
            UpdateRibbonButtonsVisibility();
        }

        /// <summary>
        /// Recomputes every button from FolderFiles, CurrentFileIndex and currentMediaPage. It must
        /// run after any of these change, which is why selection, deletion and each ribbon click
        /// call it.
        /// </summary>
        public void UpdateRibbonButtonsVisibility()
        {
            // These buttons are always visible
            RibbonButtonControl button = ribbonButtonViewDictionary[RibbonButtonId_Share];
            button.Visibility = ViewStates.Visible;

            button = ribbonButtonViewDictionary[RibbonButtonId_FullScreen];
            button.Visibility = ViewStates.Visible;


            button = ribbonButtonViewDictionary[RibbonButtonId_Save];
            ViewStates saveButtonVisibility = IsSaveButtonVisible();
            button.Visibility = saveButtonVisibility;
            if (saveButtonVisibility == ViewStates.Visible)
            {
                button.Disabled = !IsSaveButtonEnabled();
            }

            // Search appears exactly when Save does, that is, for text files.
            button = ribbonButtonViewDictionary[RibbonButtonId_SearchText];
            button.Visibility = saveButtonVisibility;

            button = ribbonButtonViewDictionary[RibbonButtonId_Rotate];
            button.Visibility = IsRotateButtonVisible();

            button = ribbonButtonViewDictionary[RibbonButtonId_ResetZoom];
            button.Visibility = IsResetZoomButtonVisible();
            UpdateZoomButtonEnabledStatus();

            button = ribbonButtonViewDictionary[RibbonButtonId_ContinuousPlay];
            button.Visibility = IsContinuousPlayButtonVisible();
            UpdateContinuousPlayButtonLatchStatus();

            button = ribbonButtonViewDictionary[RibbonButtonId_Delete];
            button.Visibility = IsDeleteButtonVisible();

            // Previous, Next and their divider are hidden together when the folder has one file or
            // none. The enabled flags are the negation of the "can move" checks, so Previous is
            // disabled at index 0 and Next at the last index.
            ViewStates navigationButtonVisibility = GetNavigationButtonsVisibility();
            button = ribbonButtonViewDictionary[RibbonButtonId_Previous];
            button.Visibility = navigationButtonVisibility;
            button.Disabled = !IsPreviousButtonDisabled();

            button = ribbonButtonViewDictionary[RibbonButtonId_Next];
            button.Visibility = navigationButtonVisibility;
            button.Disabled = !IsNextButtonDisabled();

            if (dividersView.Count > 0)
            {
                dividersView[0].Visibility = navigationButtonVisibility;
            }
        }

        /// <summary>
        /// Returns Gone for a folder of zero or one file, since there is nowhere to navigate.
        /// </summary>
        private ViewStates GetNavigationButtonsVisibility()
        {
            return mediaViewerInput.FolderFiles.Count <= 1 ? ViewStates.Gone : ViewStates.Visible;
        }

        /// <summary>
        /// Returns true when an earlier file exists, that is, when CurrentFileIndex is above 0.
        /// </summary>
        private bool IsPreviousButtonDisabled()
        {
            return CurrentFileIndex > 0;
        }

        /// <summary>
        /// Returns Gone for an empty folder or a non-text file; the type is judged from the file's
        /// Label.
        /// </summary>
        private ViewStates IsSaveButtonVisible()
        {
            if (mediaViewerInput.FolderFiles.Count == 0 || !MimeHelper.IsTextFile(mediaViewerInput.FolderFiles[CurrentFileIndex].Label))
            {
                return ViewStates.Gone;
            }
            return ViewStates.Visible;
        }

        /// <summary>
        /// Save is enabled only while the current page is a notepad page with unsaved edits.
        /// </summary>
        private bool IsSaveButtonEnabled()
        {
            if (currentMediaPage != null)
            {
                if (currentMediaPage is MediaViewNotepadPage notepadPage)
                {
                    return notepadPage.IsNotePadTextDirty;
                }
            }
            return false;
        }

        private void SaveNotepadData()
        {
            if (currentMediaPage != null)
            {
                if (currentMediaPage is MediaViewNotepadPage notepadPage)
                {
                    notepadPage.SaveNotepadData();
                }
            }
        }

        private void SearchNotepadData()
        {
            if (currentMediaPage != null)
            {
                if (currentMediaPage is MediaViewNotepadPage notepadPage)
                {
                    notepadPage.SearchNotepadData();
                }
            }
        }

        private void ResetZoomOfImage()
        {
            if (currentMediaPage != null)
            {
                if (currentMediaPage is MediaViewImagePage imageViewPage)
                {
                    imageViewPage.ResetZoom();
                }
            }
        }

        private void RotateMedia()
        {
            if (currentMediaPage != null)
            {
                if (currentMediaPage is MediaViewImagePage imageViewPage)
                {
                    imageViewPage.RotateMedia();
                }
            }
        }

        /// <summary>
        /// Tests the page type, while the rotate check below tests the file label, so the two can
        /// differ before a page has been selected.
        /// </summary>
        private ViewStates IsResetZoomButtonVisible()
        {
            if (currentMediaPage == null || !(currentMediaPage is MediaViewImagePage))
            {
                return ViewStates.Gone;
            }
            return ViewStates.Visible;
        }

        /// <summary>
        /// Continuous play appears only on video and audio pages.
        /// </summary>
        private ViewStates IsContinuousPlayButtonVisible()
        {
            if (currentMediaPage == null || (!(currentMediaPage is MediaViewVideoPage) && !(currentMediaPage is MediaViewAudioPage)))
            {
                return ViewStates.Gone;
            }
            return ViewStates.Visible;
        }

        private void UpdateContinuousPlayButtonLatchStatus()
        {
            ribbonButtonViewDictionary[RibbonButtonId_ContinuousPlay].Latched = this.MainActivity.LauncherSettings.ContinuouslyPlayMedia;
        }

        /// <summary>
        /// Reset zoom is enabled only when the current page is an image page that reports it is
        /// zoomed in.
        /// </summary>
        private void UpdateZoomButtonEnabledStatus()
        {
            RibbonButtonControl button = ribbonButtonViewDictionary[RibbonButtonId_ResetZoom];
            bool enable = currentMediaPage != null && (currentMediaPage is MediaViewImagePage imageViewPage) && imageViewPage.IsZoomedIn();
            button.Disabled = !enable;
        }

        private ViewStates IsRotateButtonVisible()
        {
            if (mediaViewerInput.FolderFiles.Count == 0 || !MimeHelper.IsImageFile(mediaViewerInput.FolderFiles[CurrentFileIndex].Label))
            {
                return ViewStates.Gone;
            }
            return ViewStates.Visible;
        }

        private ViewStates IsDeleteButtonVisible()
        {
            if (mediaViewerInput.FolderFiles.Count == 0)
            {
                return ViewStates.Gone;
            }
            return ViewStates.Visible;
        }

        /// <summary>
        /// Returns true when a later file exists. For example, with 4 files this holds for indexes
        /// 0 to 2.
        /// </summary>
        private bool IsNextButtonDisabled()
        {
            return CurrentFileIndex < mediaViewerInput.FolderFiles.Count - 1;
        }

        /// <summary>
        /// Repaints the dividers, separator and ribbon from the theme; it handles both the
        /// theme-color and transparency events and also runs once at the end of initialization.
        /// </summary>
        private void OnThemeColorChanged(object sender, System.EventArgs e)
        {
            dividersView?.ForEach(t => t.SetBackgroundColor(ThemeUtilities.OutlineColor1));
            FindViewById<LinearLayout>(Resource.Id.MediaViewerSeparator).SetBackgroundColor(ThemeUtilities.OutlineColor1);
            ribbonContainer.SetBackgroundColor(ThemeUtilities.WindowColorGradient1);
        }

        void IWindow.OnMoveBackOrMinimizeShell()
        {
            ChangeToNonFullScreenMode();
        }

        /// <summary>
        /// Subscriptions and removals are kept in one place so that close drops exactly the
        /// handlers that initialization added; otherwise the settings object would keep calling
        /// into this view after close.
        /// </summary>
        private void RegisterOrUnRegisterEvents(bool register)
        {
            if (register)
            {
                MainActivity.LauncherSettings.ThemeColorChanged += OnThemeColorChanged;
                MainActivity.LauncherSettings.TransparencyChanged += OnThemeColorChanged;
                MainActivity.LauncherSettings.HideFileExplorerRibbonSettingChanged += LauncherSettings_HideFileExplorerRibbonSettingChanged;
            }
            else
            {
                MainActivity.LauncherSettings.ThemeColorChanged -= OnThemeColorChanged;
                MainActivity.LauncherSettings.TransparencyChanged -= OnThemeColorChanged;
                MainActivity.LauncherSettings.HideFileExplorerRibbonSettingChanged -= LauncherSettings_HideFileExplorerRibbonSettingChanged;
            }
        }

        internal void OnDestroyFragment(int indexPosition)
        {
            pagerAdapter.OnDestroyFragment(indexPosition);
        }

        private MediaViewPageBase GetSelectedMediaViewPage(int indexPosition)
        {
            return pagerAdapter.GetSelectedMediaViewPage(indexPosition);
        }

        /// <summary>
        /// Ignores callbacks for any index other than CurrentFileIndex, and does nothing if the
        /// adapter has no page for that index yet. Otherwise it records the page, tells it that it
        /// is selected and refreshes the ribbon.
        /// </summary>
        internal void OnMediaPageSelected(int index)
        {
            if (index == CurrentFileIndex)
            {
                MediaViewPageBase mediaViewPage = GetSelectedMediaViewPage(index);
                if (mediaViewPage != null)
                {
                    currentMediaPage = mediaViewPage;
                    mediaViewPage.OnSelection();
                    UpdateRibbonButtonsVisibility();
                }
            }
        }

        /// <summary>
        /// Lets the adapter's page for the old index pause or release its state; a missing page is
        /// skipped.
        /// </summary>
        internal void OnMediaPageUnselected(int index)
        {
            MediaViewPageBase mediaViewPage = GetSelectedMediaViewPage(index);
            if (mediaViewPage != null)
            {
                mediaViewPage.OnUnselection();
            }
        }

        /// <summary>
        /// Handles the pager's selection callback. The old page is unselected before
        /// CurrentFileIndex is overwritten, because afterwards the old index is gone. A lower index
        /// records MovingRight and a higher one MovingLeft. The logo icon is chosen by testing the
        /// label as image, text, video and then audio, and falls back to the unknown type. Updating
        /// the index before OnMediaPageSelected is what lets its equality check pass.
        /// </summary>
        internal void OnPageSelected(int currentIndex)
        {
            if (mediaViewerInput.FolderFiles.Count == 0)
            {
                return;
            }

            MainActivity.WindowsManagerBase.BringWindowToFront(Shell);

            if (currentIndex != CurrentFileIndex)
            {
                OnMediaPageUnselected(CurrentFileIndex);
                if (currentIndex < CurrentFileIndex)
                {
                    currentSwipeDirection = SwipeDirection.MovingRight;
                }
                else if (currentIndex > CurrentFileIndex)
                {
                    currentSwipeDirection = SwipeDirection.MovingLeft;
                }
                else
                {
                    currentSwipeDirection = SwipeDirection.NoSwipe;
                }
            }

            CurrentFileIndex = currentIndex;
            string imageLabel = mediaViewerInput.FolderFiles[currentIndex].Label;
            int iconResource;
            if (MimeHelper.IsImageFile(imageLabel))
            {
                iconResource = Resource.String.ImageIc;
            }
            else if (MimeHelper.IsTextFile(imageLabel))
            {
                iconResource = Resource.String.TextFileIconResource;
            }
            else if (MimeHelper.IsVideoFile(imageLabel))
            {
                iconResource = Resource.String.VideoFileIconResource;
            }
            else if (MimeHelper.IsAudioFile(imageLabel))
            {
                iconResource = Resource.String.FileListContextMenuPlay;
            }
            else
            {
                iconResource = TypeConstants.StringResource_MimeType_UnknownResourceType;
            }
            SetWindowLogo(imageLabel, iconResource);

            OnMediaPageSelected(currentIndex);
        }


        /// <summary>
        /// Leaves full screen before MainActivity and Shell are cleared, since restoring the
        /// taskbar and header needs both. Events are unsubscribed and the pager callback is
        /// unregistered before disposal. The view finally disposes itself, so it must not be used
        /// after this call.
        /// </summary>
        void IWindow.OnViewClosed()
        {
            ChangeToNonFullScreenMode();
            currentMediaPage = null;
            RegisterOrUnRegisterEvents(false);
            MainActivity = null;
            Shell = null;
            mediaViewPager.UnregisterOnPageChangeCallback(pageChangeCallback);
            BaseUtilities.RemoveButtonHandlers(exitFullscreenButton, ExitFullscreenButton_Click);

            exitFullscreenButton?.Dispose();
            pageChangeCallback?.Dispose();
            mediaViewPager?.DisposeAndRemoveChildren(false);
            mediaViewPager.Adapter = null;
            pagerAdapter?.Dispose();
            mediaViewPager?.Dispose();
            pagerAdapter?.Dispose();

            RemoveRibbonButtonHandlers();

            mediaViewerInput = null;

            Dispose();
        }

        /// <summary>
        /// Detaches the ribbon controls from the container first, then removes each button's click
        /// handler and disposes the button, and last drops the container.
        /// </summary>
        private void RemoveRibbonButtonHandlers()
        {
            ribbonContainer.RemoveAllViews();
            foreach (RibbonButtonControl ribbonButton in ribbonButtonViewDictionary.Values)
            {
                BaseUtilities.RemoveButtonHandlers(ribbonButton, OnRibbonButtonClick);
                ribbonButton.Dispose();
            }
            ribbonContainer?.Dispose();
            ribbonContainer = null;
        }
    }
}
