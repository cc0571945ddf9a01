/*
 * A launcher tile base class. It inflates an icon, label, badge and rename box into itself, fills
 * them from an App model, and acts on click, long click, drag and right-click. Initialize runs
 * InitializeLight to copy the model's fields and load the icon, then caches the rename views and
 * wires listeners and the shared KeyboardService event. A long click opens an IconizedMenu whose
 * items depend on the app's state in AppService and on LauncherSettings, and it also starts a
 * drag. When a drag starts, a WeakHandler callback is scheduled that closes that menu if the drag
 * is still running. Subclasses change the layout, the view lookups and the rename handling through
 * the virtual members.
 */
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.Core.Content;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Api.Views.Interfaces;
using Com.TalmeRex.Launcher.WinX.Data;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.FileExplorer;
using Com.TalmeRex.Launcher.WinX.Services;
using Com.TalmeRex.Launcher.WinX.Utility;
using Java.IO;
using Java.Lang;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using File = Java.IO.File;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    public abstract class AppControlBase : LinearLayout, IAppControlBase, IAppUniqueInfo, View.IOnClickListener, View.IOnLongClickListener, IAppInfo, TextView.IOnEditorActionListener
    {
        /// <summary>
        /// Log tag used by every Android.Util.Log call in this class.
        /// </summary>
        private static readonly string TAG = $"TalmeRexWinX_{nameof(AppControlBase)}";

        /// <summary>
        /// Set by Dispose whether or not managed disposal ran, so subclasses can skip work on a
        /// torn-down control.
        /// </summary>
        protected bool IsDisposed { get; private set; }

        /// <summary>
        /// Turns on the "remove recent app" menu item. Together with Windows 11 mode and hidden
        /// pinned labels, it also hides the rename item.
        /// </summary>
        public bool IsRecentlyUsedApp { get; set; }

        /// <summary>
        /// Resolved on every access from the static instance, so a control never holds its own
        /// reference to the activity.
        /// </summary>
        protected MainActivityBase MainActivity => MainActivityBase.MainActivityInstance;
        public string PackageName { get; protected set; }
        public bool HasDynamicIcon { get; protected set; }

        private bool isSecure;

        public LauncherActivityInfo LauncherActivityInfo { get; private set; }

        public AppType AppType { get; private set; }

        public string Name { get; protected set; }

        /// <summary>
        /// Cached in DrawViews. RenameFolderOrFile and RenameFolderOrFileDone toggle its visibility
        /// directly.
        /// </summary>
        protected TextView labelTextView;

        /// <summary>
        /// Reads from the label view, giving an empty string if the layout has none. Setting it
        /// also rebuilds the accessibility description and appends the badge text while the badge
        /// count is non-zero.
        /// </summary>
        public string Label
        {
            get
            {
                return LabelTextView != null ? LabelTextView.Text : string.Empty;
            }
            protected set
            {
                TextView exists = LabelTextView;
                if (exists != null)
                {
                    exists.Text = value;
                }

                BaseUtilities.SetContentDescription(this, badgeCount == 0 ? value : $"{value} {BadgeTextView.Text}");
            }
        }

        public virtual bool Checked
        {
            get
            {
                return CheckBox.Checked;
            }

            set
            {
                CheckBox.Checked = value;
            }
        }

        /// <summary>
        /// Each view accessor calls FindViewById on every access. Subclasses that inflate a
        /// different layout override them to point at their own ids.
        /// </summary>
        protected LinearLayout AppControlLayout => FindViewById<LinearLayout>(Resource.Id.appControlLayout);

        protected virtual CheckBox CheckBox => FindViewById<CheckBox>(Resource.Id.checkBox1);

        protected virtual ImageView IconView => FindViewById<ImageView>(Resource.Id.icon4);

        protected virtual CustomFontTextView TextIconView => FindViewById<CustomFontTextView>(Resource.Id.iconTextView1);

        protected virtual LinearLayout BadgeIconView => FindViewById<LinearLayout>(Resource.Id.badgeIcon2);

        protected virtual TextView BadgeTextView => FindViewById<TextView>(Resource.Id.badgeText2);

        protected virtual TextView LabelTextView => FindViewById<TextView>(Resource.Id.label1);

        protected virtual LinearLayout TextEditFrame => FindViewById<LinearLayout>(Resource.Id.textEditFrame1);

        protected virtual EditText EditTextView => FindViewById<EditText>(Resource.Id.editText1);

        /// <summary>
        /// Gives "package,label", for example "com.example,Mail", which is handy in logs.
        /// </summary>
        public override string ToString()
        {
            return this.PackageName + "," + this.Label;
        }

        /// <summary>
        /// Setting a non-null drawable clears TextIcon, so an image icon and a text glyph are never
        /// both shown.
        /// </summary>
        public Drawable Icon
        {
            get
            {
                return IconView.Drawable;
            }

            protected set
            {
                this.IconView.SetImageDrawable(value);
                if (value != null)
                {
                    TextIcon = string.Empty;
                }
            }
        }

        public string TextIcon
        {
            get
            {
                return this.TextIconView.Text;
            }

            // Blank or whitespace input becomes an empty string. Any exception from the view
            // lookup or assignment is swallowed.
            protected set
            {
                try
                {
                    this.TextIconView.Text = string.IsNullOrWhiteSpace(value) ? string.Empty : value;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Only folders react. Setting the flag swaps the icon to the locked or unlocked
        /// full-folder image. A user-configured bitmap from LauncherSettings wins over the built-in
        /// drawable and is applied unthemed, so the icon pack does not restyle it. AppType must
        /// already be set for this to take effect.
        /// </summary>
        public bool IsSecure
        {
            get
            {
                return this.isSecure;
            }

            set
            {
                {
                    this.isSecure = value;
                    if (AppType == AppType.Folder)
                    {
                        if (isSecure)
                        {
                            if (MainActivity.LauncherSettings.LockedFolderFullIcon != null)
                            {
                                SetShortcutBitmap(MainActivity.LauncherSettings.LockedFolderFullIcon, themed: false);
                            }
                            else
                            {
                                SetIconResource(Resource.Drawable.lockedFolderFull);
                            }
                        }
                        else
                        {
                            if (MainActivity.LauncherSettings.FolderFullIcon != null)
                            {
                                SetShortcutBitmap(MainActivity.LauncherSettings.FolderFullIcon, themed: false);
                            }
                            else
                            {
                                SetIconResource(Resource.Drawable.FullFolder);
                            }
                        }
                    }
                }
            }
        }

        public int IconResource { get; private set; }

        /// <summary>
        /// Values of zero or less are ignored and leave IconResource unchanged, because metadata
        /// uses zero to mean "no resource".
        /// </summary>
        public void SetIconResource(int resource)
        {
            if (resource > 0)
            {
                this.IconResource = resource;
                this.IconView.SetImageResource(resource);
            }
        }

        /// <summary>
        /// The bitmap is stored even when it is null, but a null bitmap leaves the visible icon as
        /// it was. When themed, the icon pack's version is used if it returns one, and the original
        /// bitmap is used otherwise.
        /// </summary>
        public void SetShortcutBitmap(Bitmap value, bool themed = true)
        {
            this.ShortcutBitmap = value;
            if (value != null)
            {
                if (themed)
                {
                    var themedIcon = MainActivity.IconPackService.GetThemedBitmap(value, null);
                    this.Icon = BaseUtilities.ConvertBitmapToDrawable(this.MainActivity, themedIcon ?? value);
                }
                else
                {
                    this.Icon = BaseUtilities.ConvertBitmapToDrawable(this.MainActivity, value);
                }
            }
        }

        public void SetBitmapDrawable(Drawable value)
        {
            if (value != null)
            {
                this.Icon = value;
            }
        }

        private int badgeCount;

        /// <summary>
        /// Zero hides the badge. Any other value shows it with the text from
        /// NotificationData.GetBadgeCountText and adds that text to the content description, for
        /// example "Mail" plus the badge text. Failures are swallowed so that a missing badge view
        /// cannot break initialization.
        /// </summary>
        public int BadgeCount
        {
            get
            {
                return badgeCount;
            }

            set
            {
                try
                {
                    badgeCount = value;

                    this.BadgeIconView.Visibility = badgeCount == 0 ? ViewStates.Gone : ViewStates.Visible;

                    this.BadgeTextView.Text = NotificationData.GetBadgeCountText(value);

                    BaseUtilities.SetContentDescription(this, badgeCount == 0 ? Label : $"{Label} {BadgeTextView.Text}");
                }
                catch
                {
                }
            }
        }

        public Bitmap ShortcutBitmap { get; private set; }

        public AppControlBase(Context context)
            : base(context)
        {
            this.DrawViews(context);
        }

        public AppControlBase(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            this.DrawViews(context);
        }

        public AppControlBase(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
            this.DrawViews(context);
        }

        /// <summary>
        /// The JNI wrapping constructor skips DrawViews, because the Java peer already exists.
        /// </summary>
        protected AppControlBase(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Keeps the inner appControlLayout's orientation in step with the outer LinearLayout.
        /// </summary>
        public override Orientation Orientation
        {
            get
            {
                return base.Orientation;
            }

            set
            {
                this.AppControlLayout.Orientation = value;
                base.Orientation = value;
            }
        }

        /// <summary>
        /// Inflates the layout into this control, pins it to the top-left of a RelativeLayout
        /// parent, and tints the badge with the configured colour. The control is made focusable so
        /// keyboard and mouse focus can reach it.
        /// </summary>
        private void DrawViews(Context context)
        {
            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);

            Inflater(inflater);

            RelativeLayout.LayoutParams layoutParams = new RelativeLayout.LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
            layoutParams.AddRule(LayoutRules.AlignParentLeft);
            layoutParams.AddRule(LayoutRules.AlignParentTop);
            this.LayoutParameters = layoutParams;

            this.BadgeIconView.SetBadgeColor(MainActivity.LauncherSettings.BadgeColor);

            this.Focusable = true;
            this.Clickable = false;

            labelTextView = this.LabelTextView;
        }

        /// <summary>
        /// Overridable so subclasses can inflate a different layout. The view accessors must then
        /// match that layout's ids.
        /// </summary>
        protected virtual void Inflater(LayoutInflater inflater)
        {
            inflater.Inflate(Resource.Layout.AppControl, this);
        }

        /// <summary>
        /// Called from Initialize. It registers this object as both the click listener and the
        /// long-click listener.
        /// </summary>
        protected virtual void SetCustomConfiguration()
        {
            this.Orientation = Orientation.Horizontal;
            this.SetGravity(Android.Views.GravityFlags.Start);
            this.SetOnLongClickListener(this);
            this.SetOnClickListener(this);
        }

        /// <summary>
        /// Copies the model's fields in a fixed order. AppType is assigned before IsSecure because
        /// the IsSecure setter reads AppType. With loadImage false, the icon is cleared to a
        /// divider-coloured placeholder instead of being loaded. All exceptions are swallowed.
        /// </summary>
        public virtual void InitializeLight(App app, bool loadImage = true)
        {
            try
            {
                if (app == null)
                {
                    return;
                }

                this.Label = app.Label;
                this.Name = app.Name;
                this.PackageName = app.PackageName;
                this.LauncherActivityInfo = app.LauncherActivityInfo;
                this.AppType = app.AppType;
                this.IsSecure = app.IsSecure;
                this.HasDynamicIcon = app.HasDynamicIcon;

                if (this.MainActivity != null && MainActivity.NotificationDataList != null)
                {
                    BadgeCount = MainActivity.NotificationDataList.GetBadgeCount(app.PackageName, app.AppType == AppType.Folder);
                }

                if (loadImage)
                {
                    LoadImageAsync(app);
                }
                else
                {
                    this.IconView.SetBackgroundColor(ThemeUtilities.DividerMask);
                    this.Icon = null;
                    this.TextIcon = null;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Tries AppService.LoadIcon first and falls back to file metadata. A shortcut bitmap on
        /// the model is applied last, so it overrides both and is themed.
        /// </summary>
        public virtual async Task LoadImageAsync(App app)
        {
            this.IconView.SetBackgroundColor(Color.Transparent);
            var iconDrawable = await MainActivity.AppService.LoadIcon(app);
            if (iconDrawable != null)
            {
                this.Icon = iconDrawable;
            }
            else
            {
                SetMetaData(await MainActivity.AppService.GetFileMetadataAsync(app));
            }
            if (app.ShortcutBitmap != null)
            {
                SetShortcutBitmap(app.ShortcutBitmap);
            }
        }

        public void SetIcon(Drawable drawable)
        {
            this.Icon = drawable;
            if (this.Icon != null)
            {
                this.TextIcon = string.Empty;
            }
        }

        /// <summary>
        /// Uses the first available source in this order: a prepared drawable, then a positive
        /// resource id, then a raw bitmap (themed). It then clears any placeholder background that
        /// InitializeLight left behind.
        /// </summary>
        public virtual void SetMetaData(FileMetadata metadata)
        {
            try
            {
                if (metadata != null)
                {
                    if (metadata.BitmapDrawable != null)
                    {
                        this.SetBitmapDrawable(metadata.BitmapDrawable);
                    }
                    else if (metadata.IconResource > 0)
                    {
                        this.SetIconResource(metadata.IconResource);
                    }
                    else if (metadata.Bitmap != null)
                    {
                        this.SetShortcutBitmap(metadata.Bitmap);
                    }

                    this.IconView.SetBackgroundColor(Color.Transparent);
                }
            }
            catch (System.Exception ex)
            {
                Android.Util.Log.Error(TAG, $"SetMetaData. Exception: {ex}");
            }
        }

        /// <summary>
        /// Must run before RenameFolderOrFile, which relies on textEditFrame and editText being
        /// cached here. Handlers are removed before they are added, so calling Initialize again on
        /// a reused control does not subscribe twice.
        /// </summary>
        public virtual void Initialize(App app, bool loadImage = true)
        {
            if (app == null)
            {
                return;
            }

            try
            {
                InitializeLight(app, loadImage);

                textEditFrame = this.TextEditFrame;
                editText = this.EditTextView;

                editText.SetBackgroundColor(ThemeUtilities.MyTextContrastColor);

                editText.SetOnEditorActionListener(this);

                this.SetCustomConfiguration();

                this.Hover -= BaseUtilities.OnViewHover;
                this.FocusChange -= BaseUtilities.OnFocusChange;

                this.Hover += BaseUtilities.OnViewHover;
                this.FocusChange += BaseUtilities.OnFocusChange;

                if (MainActivity != null)
                {
                    if (MainActivity.KeyboardService != null)
                    {
                        MainActivity.KeyboardService.MouseRightClicked -= KeyboardService_MouseRightClicked;
                        MainActivity.KeyboardService.MouseRightClicked += KeyboardService_MouseRightClicked;
                    }
                }

                // The drag-timeout handler is created only once and only on the SDK levels where
                // drags are started.
                InitializeRunnablesIfNull();
            }
            catch (System.Exception ex)
            {
                Android.Util.Log.Error(TAG, $"Initialize. Exception: {ex}");
            }
        }

        /// <summary>
        /// Every initialized control subscribes to the same KeyboardService event. Only the control
        /// that currently has focus opens its menu, through the same path as a long click.
        /// </summary>
        private void KeyboardService_MouseRightClicked(object sender, System.EventArgs e)
        {
            var focusedView = Com.TalmeRex.Launcher.WinX.Utility.BaseUtilities.InFocusView;

            if (focusedView != null)
            {
                if (focusedView == this)
                    OnLongClickPrivate(this.LabelTextView);
            }
        }

        public void ClearEventListners()
        {
            MainActivity.KeyboardService.MouseRightClicked -= KeyboardService_MouseRightClicked;
        }

        private void UninstallApp()
        {
            this.MainActivity.AppService.UninstallApp(this.PackageName);
        }

        /// <summary>
        /// Expects IconView's layout params to be FrameLayout.LayoutParams, because the cast fails
        /// otherwise. The icon is sized to a centred square, for example 48 by 48 when size is 48.
        /// </summary>
        public virtual void SetAppSize(int size)
        {
            var iconViewLayoutParams = (FrameLayout.LayoutParams)this.IconView.LayoutParameters;
            iconViewLayoutParams.Width = size;
            iconViewLayoutParams.Height = size;

            iconViewLayoutParams.Gravity = GravityFlags.Center;

            this.IconView.LayoutParameters = iconViewLayoutParams;
        }

        public void SetAppLabelSize(int labelSize)
        {
            LabelTextView.SetTextSize(ComplexUnitType.Sp, labelSize);
        }

        /// <summary>
        /// Widgets are never launched from here. When the setting is on, the start panel's dynamic
        /// views are hidden before the launch.
        /// </summary>
        public virtual void OnClick(View v)
        {
            try
            {
                if (MainActivity.LauncherSettings.CloseStartPanelOnAppOpen)
                {
                    Com.TalmeRex.Launcher.WinX.Utility.BaseUtilities.UpdateDynamicViewsVisibility((MainActivityBase)this.Context, null, out _, false);
                }

                if (this.AppType != AppType.Widget)
                    this.MainActivity.AppService.LaunchApp(this.Name, this.PackageName);
            }
            catch (System.Exception ex)
            {
                Android.Util.Log.Error(TAG, $"OnClick. Exception: {ex}");
            }
        }

        protected IconizedMenu menu;

        /// <summary>
        /// Hides the whole inflated content, so a subclass can show its own views in its place.
        /// </summary>
        protected void HideOriginalChildControls()
        {
            this.AppControlLayout.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Copies only the four identifying fields. The share menu action uses the result.
        /// </summary>
        protected App ConvertToApp()
        {
            return new App()
            {
                PackageName = this.PackageName,
                Name = this.Name,
                AppType = this.AppType,
                Label = this.Label
            };
        }

        public virtual bool OnLongClick(Android.Views.View v)
        {
            return OnLongClickPrivate(v);
        }

        /// <summary>
        /// Returns true in every case, so Android treats the long press as consumed. With no
        /// package name, nothing is shown. The menu hides items that would be redundant: tile when
        /// already tiled, pin when already pinned, hide when already hidden, and add-to-desktop or
        /// go-to-desktop-location depending on whether the app is on the desktop. When tiles are
        /// locked, the tile item is disabled rather than hidden. The remove-recent item is hidden
        /// first and shown again only for recent apps.
        /// </summary>
        private bool OnLongClickPrivate(Android.Views.View v)
        {
            if (string.IsNullOrEmpty(this.PackageName))
                return true;

            this.menu = new IconizedMenu(this.MainActivity, this);
            this.menu.SetMenuItemClickedEventHandler(new EventHandler(this.OnMenuItemClick));

            try
            {
                this.menu.Inflate(Resource.Menu.appList_menu, this.PackageName);
                this.menu.HideMenuItem(Resource.Id.menu_removeRecentApp);

                var hideRename = IsRecentlyUsedApp && MainActivity.LauncherSettings.IsWindows11Mode && MainActivity.LauncherSettings.HidePinnedAppsLabel;
                
                if (hideRename)
                {
                    menu.HideMenuItem(Resource.Id.menu_rename);
                }
           
                if (MainActivity.AppService.IsAppTiled(this))
                {
                    menu.HideMenuItem(Resource.Id.menu_tile_app);
                }

                if (MainActivity.AppService.IsAppPinned(this))
                {
                    menu.HideMenuItem(Resource.Id.menu_pin_app);
                }

                if (MainActivity.AppService.IsCurrentAppHidden(this.PackageName))
                {
                    menu.HideMenuItem(Resource.Id.menu_hideAway);
                }

                if (MainActivity.LauncherSettings.LockTiledApps)
                {
                    menu.DisableMenuItem(Resource.Id.menu_tile_app);
                }

                if (MainActivity.AppService.IsAppOnDesktop(this))
                {
                    menu.HideMenuItem(Resource.Id.menu_add_to_desktop);
                }
                else
                {
                    menu.HideMenuItem(Resource.Id.menu_go_to_desktop_location);
                }

                if (this.IsRecentlyUsedApp)
                {
                    menu.UnhideMenuItem(Resource.Id.menu_removeRecentApp);
                }

                menu.Show();
                // The drag starts right after the menu appears. OnDragEvent then decides whether
                // the menu stays open.
                SafelyStartDragAndDrop();
            }
            catch (System.Exception ex)
            {
                Android.Util.Log.Error(TAG, $"OnLongClick. Exception: {ex}");
            }

            return true;
        }

        /// <summary>
        /// Runs only above SDK 23, and every exception is swallowed. The clip defaults to empty
        /// text. For system files and file shortcuts it becomes a content URI: media paths are
        /// parsed as URIs directly, and other paths go through FileProvider. If building the URI
        /// fails, the empty clip is kept. For apps, the clip carries a store link built from the
        /// package name. This control is passed as the drag's local state.
        /// </summary>
        protected void SafelyStartDragAndDrop()
        {
            try
            {
                if ((int)Build.VERSION.SdkInt > 23)
                {
                    ClipData clipData = ClipData.NewPlainText(string.Empty, string.Empty);
                    if (AppType == AppType.SystemFile || AppType == AppType.SystemFileShortcut)
                    {
                        try
                        {
                            var uri = Com.TalmeRex.Launcher.WinX.FileExplorer.FileExplorerService.IsMediaFile(PackageName)
                                ? Android.Net.Uri.Parse(PackageName)
                                : FileProvider.GetUriForFile(MainActivity, MainActivity.ApplicationContext.PackageName + ".com.package.name.provider", new File(PackageName));

                            clipData = ClipData.NewUri(MainActivity.ApplicationContext.ContentResolver, "Image", uri);
                        }
                        catch { }
                    }
                    else if (AppType == AppType.App)
                    {
                        clipData = ClipData.NewPlainText("Great app",
                            "https://play.google.com/store/apps/details?id=" + PackageName);
                    }

                    View.DragShadowBuilder shadowBuilder = new View.DragShadowBuilder(this);
                    StartDragAndDrop(clipData, shadowBuilder, this, 256 + 3);
                }
            }
            catch { }
        }

        private void InitializeRunnablesIfNull()
        {
            if (handler == null && (int)Build.VERSION.SdkInt > 23)
            {
                System.Action callbackHandler = () =>
                {
                    DelayedCallback();
                };
                handler = new WeakHandler(callbackHandler);
            }
        }

        private bool dragEnded;
        private WeakHandler handler;

        /// <summary>
        /// Runs after the delay posted when a drag starts. If the drag has not ended by then, the
        /// long-press menu is closed.
        /// </summary>
        private void DelayedCallback()
        {
            if (!dragEnded)
            {
                menu?.DismissMenu();
            }
        }

        /// <summary>
        /// On Started, it schedules the 700 delay callback and clears dragEnded. Returning true
        /// there registers this view for later drag events. Ended sets the flag so a pending
        /// callback leaves the menu alone.
        /// </summary>
        public override bool OnDragEvent(DragEvent e)
        {
            switch (e.Action)
            {
                case DragAction.Started:
                    handler?.PostDelayed(700);
                    dragEnded = false;
                    return true;

                case DragAction.Exited:
                    {
                        return true;
                    }
                case DragAction.Ended:
                    {
                        dragEnded = true;
                        break;
                    }
            }

            return base.OnDragEvent(e);
        }

        private LinearLayout textEditFrame;
        private EditText editText;

        /// <summary>
        /// Swaps the label for an edit box prefilled with the current label, then focuses it and
        /// shows the soft keyboard.
        /// </summary>
        public void RenameFolderOrFile()
        {
            textEditFrame.Visibility = ViewStates.Visible;
            labelTextView.Visibility = ViewStates.Gone;
            editText.Text = this.Label;
            editText.RequestFocus();
            BaseUtilities.ShowSoftKeyboard(this.MainActivity, editText);
        }

        public void UpdateIconForApp()
        {
            MainActivity.IconPackService.ShowIconChangeDialogForIndividualApps(this, LauncherActivityInfo);
        }

        /// <summary>
        /// Either the IME Done action or a hardware Enter key ends the rename. Other actions are
        /// not consumed.
        /// </summary>
        public bool OnEditorAction(Android.Widget.TextView v, ImeAction actionId, KeyEvent e)
        {
            if (actionId == ImeAction.Done ||
                    (e != null && e.KeyCode == Keycode.Enter))
            {
                return RenameFolderOrFileDone();
            }

            return false;
        }

        /// <summary>
        /// Non-empty text commits the rename. It updates the label and the accessibility text,
        /// restores the label view, lets subclasses persist the change through OnRenameControl,
        /// hides the keyboard, and returns false. Empty text keeps the edit box open, shows an
        /// error toast, and returns true.
        /// </summary>
        private bool RenameFolderOrFileDone()
        {
            if (!string.IsNullOrEmpty(editText.Text))
            {
                this.Label = editText.Text;
                textEditFrame.Visibility = ViewStates.Gone;
                labelTextView.Visibility = ViewStates.Visible;
                OnRenameControl(editText.Text);
                BaseUtilities.HideSoftKeyboard(this.MainActivity, this);
                return false;
            }

            BaseUtilities.ShowToast(this.MainActivity, Resource.String.appControl_emptyFolderNameError);
            return true;
        }

        /// <summary>
        /// By default, the new label is saved as custom metadata in AppService.
        /// </summary>
        protected virtual void OnRenameControl(string newLabel)
        {
            this.MainActivity.AppService.UpdateLabelOfCustomMetadata(this, newLabel);
        }

        /// <summary>
        /// The sender must be the PopupMenuItemControl that was tapped, because its ItemId selects
        /// the action. The tile and pin items both call PinApps and differ only in pinToTaskBar.
        /// </summary>
        protected virtual void OnMenuItemClick(object sender, System.EventArgs e)
        {
            int itemId = (sender as PopupMenuItemControl).ItemId;
            if (itemId == Resource.Id.menu_add_to_desktop)
                this.MainActivity.AppService.AddAppsToDesktopView(new System.Collections.Generic.List<IAppUniqueInfo> { this });
            else if (itemId == Resource.Id.menu_uninstall)
                UninstallApp();
            else if (itemId == Resource.Id.menu_rename)
                RenameFolderOrFile();
            else if (itemId == Resource.Id.menu_change_icon)
                UpdateIconForApp();
            else if (itemId == Resource.Id.menu_appInfo)
                this.MainActivity.AppService.DisplayAppDetails(this.PackageName);
            else if (itemId == Resource.Id.menu_share)
                this.MainActivity.FileExplorerService.ShareAsync(new System.Collections.Generic.List<App> { this.ConvertToApp() }, StorageMediaType.FolderAppControl);
            else if (itemId == Resource.Id.menu_tile_app)
                this.MainActivity.AppService.PinApps(new System.Collections.Generic.List<IAppUniqueInfo> { this }, pinToTaskBar: false);
            else if (itemId == Resource.Id.menu_pin_app)
                this.MainActivity.AppService.PinApps(new System.Collections.Generic.List<IAppUniqueInfo> { this }, pinToTaskBar: true);
            else if (itemId == Resource.Id.menu_hideAway)
                this.MainActivity.AppService.HideApp(this.PackageName);
            else if (itemId == Resource.Id.menu_go_to_desktop_location)
                this.MainActivity.AppService.HighlightDesktopApp(this);
            else if (itemId == Resource.Id.menu_removeRecentApp)
                this.MainActivity.AppService.RemoveRecentApp(this);
        }

        /// <summary>
        /// Detaches every handler and listener that Initialize attached, including the shared
        /// KeyboardService event, so the activity does not keep this control alive. It then
        /// disposes the icon views and the timeout handler.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.LauncherActivityInfo = null;
                menu?.SetMenuItemClickedEventHandler(null);
                this.Hover -= BaseUtilities.OnViewHover;
                this.FocusChange -= BaseUtilities.OnFocusChange;

                if (MainActivity != null)
                {
                    if (MainActivity.KeyboardService != null)
                    {
                        MainActivity.KeyboardService.MouseRightClicked -= KeyboardService_MouseRightClicked;
                    }
                }

                this.SetOnLongClickListener(null);
                this.SetOnClickListener(null);
              
                TextIconView?.Dispose();
                IconView?.Dispose();
                handler?.Dispose();
                handler = null;
            }
            this.IsDisposed = true;
            base.Dispose(disposing);
        }
    }
}
