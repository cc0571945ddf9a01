/*
 * Shows the installed icon packs as radio buttons, plus a default entry whose package name is
 * empty, and saves the user's choice in the launcher settings. Each refresh loads the packs from
 * the icon pack service, checks the button for the saved package and highlights the button for the
 * package the service is using now. Clicking a pack stores it and, when it differs from the pack
 * in use, flags the service for disposal and asks to restart the launcher. A long click opens a
 * per-pack menu. An app-uninstall event raised on a background thread rebuilds the list on the UI
 * thread when a listed pack is removed, and Dispose detaches every handler and the subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using Java.Lang;
using Exception = System.Exception;
using Orientation = Android.Widget.Orientation;

namespace Com.TalmeRex.Launcher.WinX.Views
{
    /// <summary>
    /// Personalize icons : lets the user pick the icon pack used by the launcher
    /// </summary>
    public class PersonalizeIconsSettings : PersonalizeSettingsBase
    {
        private static readonly string TAG = "TalmeRexWinX_" + nameof(PersonalizeIconsSettings);

        private TextView iconPacksMessageView;
        private RadioGroup iconPacksRadioGroup;
        private IconizedButton downloadIconPacksButton;
        /// <summary>
        /// Holds the list from the last refresh. The uninstall handler checks it to decide whether
        /// a rebuild is needed, and each refresh replaces it.
        /// </summary>
        private IList<IconPackApp> iconPacks;

        /// <summary>
        /// All constructors must have same signature as base to avoid crash when inflating from xml
        /// NB : Android does not use the Kotlin nullable annotation concept thus warnings generated
        /// </summary>
        public PersonalizeIconsSettings(Android.Content.Context context) : base(context)
        {
        }

        public PersonalizeIconsSettings(Android.Content.Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public PersonalizeIconsSettings(Android.Content.Context context, IAttributeSet attrs, int defStyleAttr) : base(
            context, attrs, defStyleAttr)
        {
        }

        protected PersonalizeIconsSettings(nint javaReference, Android.Runtime.JniHandleOwnership transfer) : base(
            javaReference, transfer)
        {
        }

        /// <summary>
        /// Inflates the layout into this view itself, then makes the view fill its parent and stack
        /// its children vertically.
        /// </summary>
        protected override void DrawViews(Android.Content.Context context)
        {
            base.DrawViews(context);
            ((LayoutInflater) context.GetSystemService(Android.Content.Context.LayoutInflaterService))
                .Inflate(Resource.Layout.view_settings_personalize_icons, this);
            LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            Orientation = Orientation.Vertical;
        }

        /// <summary>
        /// The lookups find views that DrawViews inflated. The list is built before the uninstall
        /// subscription is made, so the handler never sees a null list.
        /// </summary>
        protected override void InitializeView()
        {
            Log.Info(TAG, "Inside InitializeView");
            iconPacksMessageView = FindViewById<TextView>(Resource.Id.tvIconPacksMessage);
            iconPacksRadioGroup = FindViewById<RadioGroup>(Resource.Id.rgIconPacks);
            downloadIconPacksButton = FindViewById<IconizedButton>(Resource.Id.btnDownloadIconPacks);
            BaseUtilities.ConfigureAsyncButtonHandlers(downloadIconPacksButton, DownloadIconPacksButton_Click);

            RefreshIconPacksRadioButtonsView();
            // Passing false to the same method in Dispose removes this subscription.
            RegisterOrUnRegisterEvents(true);
        }

        private void DownloadIconPacksButton_Click(object sender, System.EventArgs e)
        {
            BaseUtilities.OpenBrowserAsync(MainActivity, "https://play.google.com/store/search?q=icon+packs", false);
        }

        /// <summary>
        /// Rebuilds the whole group from scratch. It is called at setup and again, on the UI
        /// thread, after a listed pack is uninstalled.
        /// </summary>
        private void RefreshIconPacksRadioButtonsView()
        {
            iconPacks = MainActivity.IconPackService.LoadInstalledIconPacks();
            var messageId = iconPacks.Count > 0
                ? Resource.String.message_IconPacksAvailable
                : Resource.String.message_NoIconPacksInstalled;
            iconPacksMessageView.Text = MainActivity.GetString(messageId);
            // Clearing first stops repeated refreshes from stacking duplicate buttons.
            iconPacksRadioGroup.RemoveAllViews();

            // Added first, so the default entry is always at the top. Its Tag is an empty string:
            // long click ignores it, and click stores the empty string as the choice.
            var defaultRadioButton = CreateRadioButtonAndAddToRadioGroup(new IconPackApp
            {
                PackageName = string.Empty,
                Label = MainActivity.GetString(Resource.String.share_target_default)
            });

            // A null setting is replaced by an empty string and written back, so the default
            // button, whose package name is empty, matches it.
            var xidIconPackPackageName = MainActivity.LauncherSettings.IconAppPackage ??
                                         (MainActivity.LauncherSettings.IconAppPackage = string.Empty);
            var packageNameInUse = MainActivity.IconPackService.IconPackPackageNameInUse;
            // Both start at the default button, so if no pack matches, the default is checked and
            // highlighted. For example, with saved "a.b", in-use "c.d" and packs [a.b, c.d], a.b
            // is checked and c.d is highlighted.
            RadioButton xidRadioButton = defaultRadioButton;
            RadioButton packageRadioButton = xidRadioButton;
            foreach (var iconPack in iconPacks)
            {
                var iconPackRadioButton = CreateRadioButtonAndAddToRadioGroup(iconPack);
                if (iconPack.PackageName == xidIconPackPackageName)
                {
                    xidRadioButton = iconPackRadioButton;
                }

                if (iconPack.PackageName == packageNameInUse)
                {
                    packageRadioButton = iconPackRadioButton;
                }
            }

            // The checked and highlighted buttons differ when a new pack has been saved but the
            // launcher has not restarted yet.
            xidRadioButton.Checked = true;
            packageRadioButton.SetBackgroundColor(ThemeUtilities.WindowColorGradient2);
        }

        private void RegisterOrUnRegisterEvents(bool register)
        {
            if (register)
            {
                // The event fires on a background thread, which is why the handler moves the UI
                // work to the UI thread.
                MainActivity.AppService.AppUninstalledBackgroundThread += AppService_AppUninstalled;
            }
            else
            {
                MainActivity.AppService.AppUninstalledBackgroundThread -= AppService_AppUninstalled;
            }
        }

        private void AppService_AppUninstalled(object sender, AppPackageEventArgs e)
        {
            try
            {
                // Only uninstalls of packages in the current list trigger a rebuild. Other apps
                // are ignored.
                if (iconPacks.Any(t => t.PackageName == e.PackageName))
                {
                    MainActivity.RunOnUiThread(() => { RefreshIconPacksRadioButtonsView(); });
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Creates and returns a <see cref="RadioButton"/> using an <see cref="IconPackApp"/> object.
        /// </summary>
        /// <param name="iconPackApp">The <see cref="IconPackApp"/> object.</param>
        /// <returns>The created <see cref="RadioButton"/>.</returns>
        private RadioButton CreateRadioButtonAndAddToRadioGroup(IconPackApp iconPackApp)
        {
            // Tag carries the package name, which the click and long-click handlers read back.
            var iconPackRadioButton = new RadioButton(MainActivity)
            {
                Text = iconPackApp.Label,
                LayoutParameters =
                    new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent),
                Tag = iconPackApp.PackageName,
                TextAlignment = TextAlignment.ViewStart
            };

            iconPackRadioButton.SetTextColor(ThemeUtilities.MyTextColor);

            // A pack's icon is scaled to a square of AppSize and drawn at the start side. Entries
            // without an icon, such as the default, show only text.
            var icon = iconPackApp.Icon;
            if (icon != null)
            {
                var appSize = MainActivity.DeviceConstants.AppSize;
                icon.SetBounds(0, 0, appSize, appSize);
                iconPackRadioButton.SetCompoundDrawablesRelative(icon, null, null, null);
                iconPackRadioButton.CompoundDrawablePadding = MainActivity.DeviceConstants.TinyMargin;
            }

            var textPadding = MainActivity.DeviceConstants.TinyMargin;
            iconPackRadioButton.SetPaddingRelative(0, textPadding, 0, textPadding);
            // Click goes through the async helper and long click is attached directly.
            // RemoveIconPacksEventHandlers undoes both in the same way.
            BaseUtilities.ConfigureAsyncButtonHandlers(iconPackRadioButton, IconPackRadioButton_Click);
            iconPackRadioButton.LongClick += IconPackRadioButton_LongClick;
            iconPacksRadioGroup.AddView(iconPackRadioButton);
            return iconPackRadioButton;
        }

        private void IconPackRadioButton_LongClick(object sender, View.LongClickEventArgs e)
        {
            var radioButton = (RadioButton)sender;
            var packageName = (string)radioButton.Tag;
            // The default entry has an empty Tag, so it gets no menu.
            if (string.IsNullOrEmpty(packageName))
            {
                return;
            }

            var iconizedMenu = new IconizedMenu(MainActivity, radioButton);
            iconizedMenu.Inflate(Resource.Menu.participant_iconpack_longclick_xid);
            // The menu_Pin item is hidden only when the service is operational and this pack is
            // the one it is using now.
            if (MainActivity.IconPackService.IsOperational &&
                MainActivity.IconPackService.IconPackPackageNameInUse == packageName)
            {
                iconizedMenu.HideMenuItem(Resource.Id.menu_Pin);
            }

            // Each action works on the packageName captured from the pressed button.
            iconizedMenu.SetMenuItemClickedEventHandler((a, r) =>
            {
                var menuItemControl = (PopupMenuItemControl)a;
                var menuId = menuItemControl.ItemId;
                switch (menuId)
                {
                    case Resource.Id.menu_ViewDetails:
                        MainActivity.AppService.DisplayAppDetails(packageName);
                        break;
                    case Resource.Id.menu_Share:
                    {
                        var app = new App {PackageName = packageName, AppType = AppType.Normal};
                        MainActivity.FileExplorerService.ShareAsync(
                            new List<App> {app}, StorageMediaType.Apps);
                        break;
                    }
                    case Resource.Id.menu_Launch:
                        MainActivity.AppService.LaunchApp(string.Empty, packageName);
                        break;
                    case Resource.Id.menu_Pin:
                        MainActivity.AppService.UninstallApp(packageName);
                        break;
                }
            });
            iconizedMenu.Show();
        }

        /// <summary>
        /// Handles the click event of an icon pack radio button.
        /// </summary>
        private void IconPackRadioButton_Click(object sender, System.EventArgs e)
        {
            var radioButton = (RadioButton)sender;
            var packName = (string)radioButton.Tag;
            // Checks the button explicitly so the group reflects the click before any restart
            // prompt.
            radioButton.Checked = true;
            // The default button's Tag is empty, not null, so it passes this check and saves the
            // empty string.
            if (packName != null)
            {
                MainActivity.LauncherSettings.SetIconAppPackage(packName);
                // The prompt appears only when the choice differs from the pack in use. Picking
                // the in-use pack again just saves it.
                if (MainActivity.IconPackService.IconPackPackageNameInUse != packName)
                {
                    // this gets disposed during restart process
                    MainActivity.IconPackServiceNeedsDisposingBeforeRestart = true;
                    BaseUtilities.ShowConfirmationDialogForRestartingLauncher(MainActivity,
                        Resource.String.action_IconsChangesRestart);
                }
            }
        }

        /// <summary>
        /// Closing the view disposes it, which detaches its handlers and the uninstall
        /// subscription.
        /// </summary>
        public override void OnViewClosed()
        {
            Dispose();
        }

        /// <summary>
        /// Handlers are detached only on explicit disposal, and the base class is disposed last.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Log.Debug(TAG, "Disposing");
                BaseUtilities.RemoveButtonHandlers(downloadIconPacksButton, DownloadIconPacksButton_Click);
                downloadIconPacksButton?.Dispose();
                RemoveIconPacksEventHandlers();
                RegisterOrUnRegisterEvents(false);
                Log.Debug(TAG, "Disposed");
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Visits every child of the group, default included, and removes the click and long-click
        /// handlers added when each button was created.
        /// </summary>
        private void RemoveIconPacksEventHandlers()
        {
            var childCount = iconPacksRadioGroup.ChildCount;
            for (var i = 0; i < childCount; i++)
            {
                var childView = iconPacksRadioGroup.GetChildAt(i);
                BaseUtilities.RemoveButtonHandlers(childView, IconPackRadioButton_Click);
                childView.LongClick -= IconPackRadioButton_LongClick;
            }
        }
    }
}
