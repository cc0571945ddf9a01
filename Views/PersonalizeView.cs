/*
 * Shows a personalization window: a ribbon of setting-category buttons on the left and, on the
 * right, one settings page at a time for the selected category. The constructors only inflate the
 * layout; InitializeWindowAsync must run next, because it looks up the containers, builds the
 * ribbon and opens the first page. Ribbon clicks and window input both go through the integer
 * overload of OnRibbonButtonClick. That overload swaps the right-hand page, moves the latch to the
 * new button and records the id in selectedPageId. OnViewClosed unsubscribes from theme changes
 * and closes the open page, then Dispose detaches click handlers and disposes the ribbon buttons.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Api.Views.Interfaces;
using Com.TalmeRex.Launcher.WinX.Data;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Com.TalmeRex.Launcher.WinX.Views
{
    /// <summary>
    /// Implements the window contract, so the shell drives its lifecycle through
    /// InitializeWindowAsync, UpdateWindowInputAsync and OnViewClosed.
    /// </summary>
    public class PersonalizeView : LinearLayout, Api.Views.Interfaces.IWindow
    {
        private static readonly string TAG = "TalmeRexWinX_" + nameof(PersonalizeView);
        public MainActivityBase MainActivity { get; private set; }
        public IWindowView Shell { get; private set; }
        public string WindowViewId { get; private set; }

        /// <summary>
        /// Maps each ButtonId to the name and icon string resources used when the ribbon is built.
        /// Its order does not matter, because ribbonSequencing sets the display order.
        /// </summary>
        private Dictionary<int, ButtonData> ribbonButtonsDataDictionary;
        private LinearLayout ribbonContainer;
        private LinearLayout hamburgerButtonContainer;
        private LinearLayout leftContainer;
        /// <summary>
        /// Holds the created ribbon buttons by id, including the hamburger button. Click handling
        /// uses it to latch and unlatch buttons, and DisposeButtonListeners uses it to detach and
        /// dispose them.
        /// </summary>
        private Dictionary<int, RibbonButtonControl> ribbonButtonViewDictionary;

        /// <summary>
        /// The settings page now shown on the right. It is kept so the next page switch, or
        /// OnViewClosed, can unlatch its button and call its OnViewClosed.
        /// </summary>
        private PersonalizeSettingsBase currentSettingsView;

        /// <summary>
        /// The last page opened. It persists across UpdateWindowInputAsync calls, so null input
        /// reopens this page instead of the default.
        /// </summary>
        private int? selectedPageId;
        /// <summary>
        /// Starts false. The first ExpandOrContractLeftPanel call during initialization flips it to
        /// true, so the ribbon opens collapsed.
        /// </summary>
        private bool leftPanelShrunk = false;

        public PersonalizeView(Context context) : base(context)
        {
            DrawViews(context);
        }

        public PersonalizeView(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs)
        {
            DrawViews(context);
        }

        public PersonalizeView(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            DrawViews(context);
        }

        /// <summary>
        /// Used by the Xamarin runtime to wrap an existing Java object. It does not inflate the
        /// layout, because that view already exists on the Java side.
        /// </summary>
        protected PersonalizeView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {

        }

        /// <summary>
        /// Inflates view_personalize with this view as the parent, so the inflated children attach
        /// directly to it. It then makes the view fill its parent, laid out horizontally.
        /// </summary>
        private void DrawViews(Context context)
        {
            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            var view = inflater.Inflate(Resource.Layout.view_personalize, this);
            LayoutParameters = new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);
            Orientation = Android.Widget.Orientation.Horizontal;
            Focusable = false;
        }

        public async Task InitializeWindowAsync(IWindowView shell, string windowId, object input)
        {
            Log.Info(TAG, "Inside InitializeWindowAsync");
            WindowViewId = windowId;
            Shell = shell;
            // The Context must be the concrete MainActivity type, or this cast throws
            // InvalidCastException. Every later use of MainActivity depends on this assignment.
            MainActivity = (MainActivity)Context;
            ribbonContainer = FindViewById<LinearLayout>(Resource.Id.ribbonContainer);
            hamburgerButtonContainer = FindViewById<LinearLayout>(Resource.Id.hamburgerButtonContainer);
            leftContainer = FindViewById<LinearLayout>(Resource.Id.leftContainer);

            // The ribbon must exist before the input is applied, because opening a page looks the
            // button up in ribbonButtonViewDictionary.
            InitializeRibbonButtons();
            await UpdateWindowInputAsync(input);

            // Clicks on this view or on the ribbon background run PersonalizeView_Click. Dispose
            // removes both handlers.
            Click += PersonalizeView_Click;
            ribbonContainer.Click += PersonalizeView_Click;

            RegisterOrUnRegisterEvents(true);
            // Calls the handler once so the separator gets the current theme colour straight away,
            // not only after the next ThemeColorChanged event.
            OnThemeColorChanged(null, null); // manually call the event handler
        }

        /// <summary>
        /// Input is either null or a boxed int page id. Any other type throws InvalidCastException
        /// at the cast below.
        /// </summary>
        public async Task UpdateWindowInputAsync(object input)
        {
            // Task.Delay(0) returns an already finished task, so the rest of the method runs
            // synchronously.
            await Task.Delay(0);
            int? selectedPageId = null;

            if (input != null)
            {
                selectedPageId = (int)input;
            }

            InitializeRightContainer(selectedPageId);
        }

        /// <summary>
        /// Always answers false and takes no other action on a back press.
        /// </summary>
        async Task<bool> Api.Views.Interfaces.IWindow.TryToActOnBackbuttonPressAsync()
        {
            await Task.Delay(0);

            return false;
        }

        private void InitializeRibbonButtons()
        {
            // Fixes the display order of the ribbon. Ids missing from ribbonButtonsDataDictionary
            // are skipped, such as the fold entry on non-folding devices. Each id may appear only
            // once, or Dictionary.Add in the loop below throws.
            int[] ribbonSequencing = new int[] {
                ButtonId.SETTINGS_HAMBURGER,
                ButtonId.SETTINGS_THEMES,
                ButtonId.SETTINGS_BACKGROUND,
                ButtonId.SETTINGS_DESKTOP,
                ButtonId.SETTINGS_START_PANEL,
                ButtonId.SETTINGS_TASKBAR,
                ButtonId.SETTINGS_FOLD_DEVICE,
                ButtonId.SETTINGS_SEARCH,
                ButtonId.SETTINGS_APPS,
                ButtonId.SETTINGS_WINDOWS,
                ButtonId.SETTINGS_FILE_EXPLORER,
                ButtonId.SETTINGS_TIME,
                ButtonId.SETTINGS_NOTIFICATIONS,
                ButtonId.SETTINGS_GESTURES,
                ButtonId.SETTINGS_ICONS,
                ButtonId.SETTINGS_KEYBOARD,
                ButtonId.SETTINGS_LAUNCHER,
                ButtonId.SETTINGS_PREMIUM,
                ButtonId.SETTINGS_ULTIMATE
            };

            ribbonButtonsDataDictionary = new Dictionary<int, ButtonData>()
            {
                { ButtonId.SETTINGS_HAMBURGER, new ButtonData(){Id = ButtonId.SETTINGS_HAMBURGER, NameResource = Resource.String.hamburger, IconResource = Resource.String.hamburger_icon} },
                { ButtonId.SETTINGS_PREMIUM, new ButtonData(){Id = ButtonId.SETTINGS_PREMIUM, NameResource = Resource.String.premium, IconResource = Resource.String.premium_icon} },
                { ButtonId.SETTINGS_ULTIMATE, new ButtonData(){Id = ButtonId.SETTINGS_ULTIMATE, NameResource = Resource.String.ultimate, IconResource = Resource.String.ultimate_icon} },
                { ButtonId.SETTINGS_ICONS, new ButtonData(){Id = ButtonId.SETTINGS_ICONS, NameResource = Resource.String.icons, IconResource = Resource.String.icons_icon} },
                { ButtonId.SETTINGS_THEMES, new ButtonData(){Id = ButtonId.SETTINGS_THEMES, NameResource = Resource.String.themes, IconResource = Resource.String.theme_icon} },
                { ButtonId.SETTINGS_BACKGROUND, new ButtonData(){Id = ButtonId.SETTINGS_BACKGROUND, NameResource = Resource.String.background, IconResource = Resource.String.background_icon} },
                { ButtonId.SETTINGS_DESKTOP, new ButtonData(){Id = ButtonId.SETTINGS_DESKTOP, NameResource = Resource.String.desktop, IconResource = Resource.String.desktop_icon} },
                { ButtonId.SETTINGS_START_PANEL, new ButtonData(){Id = ButtonId.SETTINGS_START_PANEL, NameResource = Resource.String.start_panel, IconResource = Resource.String.start_icon} },
                { ButtonId.SETTINGS_TASKBAR, new ButtonData(){Id = ButtonId.SETTINGS_TASKBAR, NameResource = Resource.String.taskbar, IconResource = Resource.String.taskbar_icon} },
                { ButtonId.SETTINGS_FOLD_DEVICE, new ButtonData(){Id = ButtonId.SETTINGS_FOLD_DEVICE, NameResource = Resource.String.fold, IconResource = Resource.String.fold_icon} },
                { ButtonId.SETTINGS_SEARCH, new ButtonData(){Id = ButtonId.SETTINGS_SEARCH, NameResource = Resource.String.search, IconResource = Resource.String.search_icon} },
                { ButtonId.SETTINGS_APPS, new ButtonData(){Id = ButtonId.SETTINGS_APPS, NameResource = Resource.String.apps, IconResource = Resource.String.apps_icon} },
                { ButtonId.SETTINGS_WINDOWS, new ButtonData(){Id = ButtonId.SETTINGS_WINDOWS, NameResource = Resource.String.windows, IconResource = Resource.String.windows_icon} },
                { ButtonId.SETTINGS_FILE_EXPLORER, new ButtonData(){Id = ButtonId.SETTINGS_FILE_EXPLORER, NameResource = Resource.String.file_explorer, IconResource = Resource.String.file_explorer_icon} },
                { ButtonId.SETTINGS_KEYBOARD, new ButtonData(){Id = ButtonId.SETTINGS_KEYBOARD, NameResource = Resource.String.keyboard, IconResource = Resource.String.keyboard_icon} },
                { ButtonId.SETTINGS_GESTURES, new ButtonData(){Id = ButtonId.SETTINGS_GESTURES, NameResource = Resource.String.gestures, IconResource = Resource.String.gestures_icon} },
                { ButtonId.SETTINGS_LAUNCHER, new ButtonData(){Id = ButtonId.SETTINGS_LAUNCHER, NameResource = Resource.String.launcher, IconResource = Resource.String.launchericon} },
                { ButtonId.SETTINGS_TIME, new ButtonData(){Id = ButtonId.SETTINGS_TIME, NameResource = Resource.String.time, IconResource = Resource.String.time_icon} },
                { ButtonId.SETTINGS_NOTIFICATIONS, new ButtonData(){Id = ButtonId.SETTINGS_NOTIFICATIONS, NameResource = Resource.String.notifications, IconResource = Resource.String.notifications_icon} }
            };

            // Removing the entry here is enough to hide the button, because the loop below builds
            // buttons only for ids still in the dictionary.
            if (!MainActivity.LauncherAgnosticSettings.IsFoldingDevice)
            {
                // remove fold device const if not a foldable device
                ribbonButtonsDataDictionary.Remove(ButtonId.SETTINGS_FOLD_DEVICE);
            }

            ribbonButtonViewDictionary = new Dictionary<int, RibbonButtonControl>();

            foreach (int ribbonId in ribbonSequencing)
            {
                if (ribbonButtonsDataDictionary.ContainsKey(ribbonId))
                {
                    ButtonData data = ribbonButtonsDataDictionary[ribbonId];
                    // The name and icon are both read as string resources. TagId carries the id
                    // back to the integer OnRibbonButtonClick when the button is pressed.
                    RibbonButtonControl button = new RibbonHorizontalButtonControl(MainActivity)
                    {
                        ButtonIcon = Context.GetString(data.IconResource),
                        ButtonText = Context.GetString(data.NameResource),
                        TagId = data.Id
                    };

                    int tinyMargin = MainActivity.DeviceConstants.TinyMargin;
                    button.SetPaddingRelative(0, tinyMargin, 0, tinyMargin);

                    // The hamburger button goes into its own container above the separator. All
                    // other buttons go into the ribbon container.
                    if (ribbonId == ButtonId.SETTINGS_HAMBURGER)
                    {
                        hamburgerButtonContainer.AddView(button);
                    }
                    else
                    {
                        ribbonContainer.AddView(button);
                    }
                    ribbonButtonViewDictionary.Add(ribbonId, button);

                    // Clicks arrive at the async OnRibbonButtonClick(object, EventArgs).
                    // DisposeButtonListeners removes the same handler.
                    BaseUtilities.ConfigureAsyncButtonHandlers(button, OnRibbonButtonClick);
                }
            }

            // Toggles leftPanelShrunk from its initial false to true, so the ribbon starts
            // narrowed to one button width.
            ExpandOrContractLeftPanel();
        }

        /// <summary>
        /// Picks the page to open in this order: a non-null argument first, then the previously
        /// stored selectedPageId, then SETTINGS_THEMES. For example, a first call with null opens
        /// themes; a later call with null reopens whichever page was last selected.
        /// </summary>
        private void InitializeRightContainer(int? selectedPageId = null)
        {
            if (selectedPageId.HasValue)
            {
                this.selectedPageId = selectedPageId;
            }

            if (!this.selectedPageId.HasValue)
            {
                this.selectedPageId = ButtonId.SETTINGS_THEMES;
            }

            OnRibbonButtonClick(this.selectedPageId.Value);
        }

        /// <summary>
        /// Repaints the separator under the hamburger button with the theme's OutlineColor1. It
        /// runs once during initialization and then on every ThemeColorChanged while registered.
        /// </summary>
        private void OnThemeColorChanged(object sender, EventArgs e)
        {
            var hamburgerSeparator = FindViewById<LinearLayout>(Resource.Id.separatorPanel1);
            hamburgerSeparator.SetBackgroundColor(ThemeUtilities.OutlineColor1);
        }

        /// <summary>
        /// Runs the press effect to completion before switching pages, then hands the button's
        /// TagId to the integer overload.
        /// </summary>
        private async void OnRibbonButtonClick(object sender, EventArgs e)
        {
            RibbonHorizontalButtonControl button = (RibbonHorizontalButtonControl)sender;
            await BaseUtilities.ShowPressEffectAsync(button);
            OnRibbonButtonClick(button.TagId);
        }

        /// <summary>
        /// Handles a page switch both for ribbon clicks and for window input. The hamburger id only
        /// toggles the panel width and leaves the current page and selectedPageId unchanged. Any
        /// exception is passed to SendEmailForBenignException together with the id and is not
        /// rethrown.
        /// </summary>
        private void OnRibbonButtonClick(int buttonId)
        {
            try
            {
                if (buttonId == ButtonId.SETTINGS_HAMBURGER)
                {
                    ExpandOrContractLeftPanel();
                    return;
                }

                var outgoingSettingsView = currentSettingsView;
                // An id with no ribbon button, such as the fold page on a non-folding device,
                // makes this indexer throw KeyNotFoundException. The catch below handles it.
                RibbonButtonControl ribbonButton = ribbonButtonViewDictionary[buttonId];

                if (ribbonButton == null)
                {
                    return;
                }

                // remove the current settings view, if any
                var settingsSliderContainer = FindViewById<LinearLayout>(Resource.Id.rightSettingsContainer);
                settingsSliderContainer?.RemoveAllViews();

                // The outgoing page has already been removed from the container. Its button is
                // found through its AssociatedRibbonButtonId, so the latch moves even when the new
                // page comes from window input rather than a click.
                if (outgoingSettingsView != null)
                {
                    // remove the latch of the previous setting
                    ribbonButtonViewDictionary[outgoingSettingsView.AssociatedRibbonButtonId].Latched = false;
                    // refresh out-going setting view
                    outgoingSettingsView.OnViewClosed();
                }

                // latch the current button
                ribbonButton.Latched = true;

                PersonalizeSettingsBase settingsBase = null;

                // refresh in-coming setting view
                switch (buttonId)
                {
                    // Each ribbon id other than the hamburger has a case here, and every switch
                    // creates a fresh page instance. Settings views are never reused.
                    case ButtonId.SETTINGS_PREMIUM:
                        settingsBase = new PersonalizePremiumSettings(Context);
                        break;
                    case ButtonId.SETTINGS_ULTIMATE:
                        settingsBase = new PersonalizeUltimateSettings(Context);
                        break;
                    case ButtonId.SETTINGS_ICONS:
                        settingsBase = new PersonalizeIconsSettings(Context);
                        break;
                    case ButtonId.SETTINGS_THEMES:
                        settingsBase = new PersonalizeThemeSettings(Context);
                        break;
                    case ButtonId.SETTINGS_BACKGROUND:
                        settingsBase = new PersonalizeBackgroundSettings(Context);
                        break;
                    case ButtonId.SETTINGS_DESKTOP:
                        settingsBase = new PersonalizeDesktopSettings(Context);
                        break;
                    case ButtonId.SETTINGS_START_PANEL:
                        settingsBase = new PersonalizeStartPanelSettings(Context);
                        break;
                    case ButtonId.SETTINGS_TASKBAR:
                        settingsBase = new PersonalizeTaskbarSettings(Context);
                        break;
                    case ButtonId.SETTINGS_FOLD_DEVICE:
                        settingsBase = new PersonalizeFoldDeviceSettings(Context);
                        break;
                    case ButtonId.SETTINGS_SEARCH:
                        settingsBase = new PersonalizeSearchSettings(Context);
                        break;
                    case ButtonId.SETTINGS_APPS:
                        settingsBase = new PersonalizeAppsSettings(Context);
                        break;
                    case ButtonId.SETTINGS_WINDOWS:
                        settingsBase = new PersonalizeWindowsSettings(Context);
                        break;
                    case ButtonId.SETTINGS_FILE_EXPLORER:
                        settingsBase = new PersonalizeFileExplorerSettings(Context);
                        break;
                    case ButtonId.SETTINGS_KEYBOARD:
                        settingsBase = new PersonalizeKeyboardSettings(Context);
                        break;
                    case ButtonId.SETTINGS_GESTURES:
                        settingsBase = new PersonalizeGesturesSettings(Context);
                        break;
                    case ButtonId.SETTINGS_LAUNCHER:
                        settingsBase = new PersonalizeLauncherSettings(Context);
                        break;
                    case ButtonId.SETTINGS_TIME:
                        settingsBase = new PersonalizeTimeSettings(Context);
                        break;
                    case ButtonId.SETTINGS_NOTIFICATIONS:
                        settingsBase = new PersonalizeNotificationsSettings(Context);
                        break;
                }

                selectedPageId = buttonId;

                if (settingsBase != null)
                {
                    // The page is initialized with its id before it is added to the container and
                    // becomes currentSettingsView.
                    settingsBase.Initialize(buttonId);
                    settingsSliderContainer.AddView(settingsBase);
                    currentSettingsView = settingsBase;
                }

                // Any successful switch also raises this window above the others in the shell.
                MainActivity.WindowsManagerBase.BringWindowToFront(Shell);
            }
            catch (Exception ex)
            {
                BaseUtilities.SendEmailForBenignException(MainActivity, ex, $"PersonalizeView.OnRibbonButtonClick, buttonId={buttonId}");
            }
        }

        /// <summary>
        /// Toggles between collapsed and expanded. Collapsed sets the left container to exactly
        /// DeviceConstants.ButtonSize wide, so only the icon column shows. Expanded sets it to
        /// WrapContent, so it sizes to the full buttons. The LayoutParameters are assigned back so
        /// the new width takes effect.
        /// </summary>
        private void ExpandOrContractLeftPanel()
        {
            leftPanelShrunk = !leftPanelShrunk;

            var layoutParams = leftContainer.LayoutParameters;
            int buttonSize = MainActivity.DeviceConstants.ButtonSize;
            layoutParams.Width = leftPanelShrunk ? buttonSize : LayoutParams.WrapContent;
            leftContainer.LayoutParameters = layoutParams;
        }

        private void PersonalizeView_Click(object sender, EventArgs e)
        {
            // The discarded out value is not used here. After this call, the window is raised to
            // the front.
            BaseUtilities.UpdateDynamicViewsVisibility(MainActivity, null, out _, false);
            MainActivity.WindowsManagerBase.BringWindowToFront(Shell);
        }

        /// <summary>
        /// Subscribes or unsubscribes OnThemeColorChanged on the activity's LauncherSettings. It
        /// must run with false before MainActivity is cleared.
        /// </summary>
        private void RegisterOrUnRegisterEvents(bool register)
        {
            if (register)
            {
                MainActivity.LauncherSettings.ThemeColorChanged += OnThemeColorChanged;
            }
            else
            {
                MainActivity.LauncherSettings.ThemeColorChanged -= OnThemeColorChanged;
            }
        }

        void IWindow.OnMoveBackOrMinimizeShell() { /* nothing to do */ }

        /// <summary>
        /// Unregisters the theme handler before Dispose, because Dispose sets MainActivity to null.
        /// The open settings page is closed before this view is disposed.
        /// </summary>
        public void OnViewClosed()
        {
            RegisterOrUnRegisterEvents(false);

            currentSettingsView?.OnViewClosed();
            Dispose();
        }

        /// <summary>
        /// With disposing true, the ribbon buttons' handlers are removed and the buttons disposed.
        /// MainActivity is set to null, and the click handlers added in InitializeWindowAsync are
        /// detached before the base class releases the Java peer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Log.Debug(TAG, "Disposing");
                DisposeButtonListeners();

                MainActivity = null;

                Click -= PersonalizeView_Click;
                ribbonContainer.Click -= PersonalizeView_Click;
                Log.Debug(TAG, "Disposed");
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Removes the handler added by ConfigureAsyncButtonHandlers from each ribbon button, the
        /// hamburger included, then disposes that button.
        /// </summary>
        private void DisposeButtonListeners()
        {
            foreach (var button in ribbonButtonViewDictionary.Values)
            {
                BaseUtilities.RemoveButtonHandlers(button, OnRibbonButtonClick);
                button.Dispose();
            }
        }
    }
}
