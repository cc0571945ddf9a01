/*
 * Builds and shows a themed popup menu anchored below a view, combining an app's launcher
 * shortcuts with items described in an XML menu resource. The resource overload of Inflate queries
 * the system LauncherApps service for the package's dynamic and manifest shortcuts, parses the XML
 * into static items split into groups by partition tags, and hands the groups to the private
 * Inflate. That method creates one row control per item, gray dividers between groups, and an
 * id-to-row dictionary for static items. Callers then hide, unhide or disable rows by id and call
 * Show, which sizes and opens a PopupWindow. A static field tracks the single open menu, and
 * DismissMenu disposes the instance.
 */
namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    using Android.Content;
    using Android.Content.PM;
    using Android.Graphics;
    using Android.OS;
    using Android.Views;
    using Android.Widget;
    using Com.TalmeRex.Launcher.WinX.Api;
    using Com.TalmeRex.Launcher.WinX.Data;
    using Com.TalmeRex.Launcher.WinX.Utility;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;

    public class IconizedMenu
    {
        private static readonly string TAG = $"TalmeRexWinX_{nameof(IconizedMenu)}";

        private const string MenuXmlElement_Item = "item";
        private const string MenuXmlElement_Partition = "partition";
        private const string MenuXmlAttribute_Id = "id";
        private const string MenuXmlAttribute_Title = "title";
        private const string MenuXmlAttribute_TitleStringResource = "titleStringResource";
        private const string MenuXmlAttribute_Shortcut = "menuShortcut";
        private const string MenuXmlAttribute_Icon = "icon";

        private MainActivityBase mainActivity;
        private readonly View view;
        private PopupWindow popupWindow;
        private ScrollView popupView;
        /// <summary>
        /// Created by the private Inflate and keyed by each static item's ResourceId; dynamic
        /// shortcut rows are not stored here, so Hide, Unhide, Disable and Show's visibility check
        /// only see static items. It is null until Inflate runs.
        /// </summary>
        private Dictionary<int, PopupMenuItemControl> menuItemIdToMenuItemDictionary;
        /// <summary>
        /// Shared across all instances: Show dismisses whichever menu is recorded here before
        /// recording itself, and DismissMenu and Dispose clear it.
        /// </summary>
        private static IconizedMenu currentMenu;
        /// <summary>
        /// Receives clicks on static rows only; dynamic rows launch their shortcut directly in
        /// OnMenuItemClicked.
        /// </summary>
        private event EventHandler MenuItemClicked;

        public IconizedMenu(MainActivityBase context, View view)
        {
            this.mainActivity = context;
            this.view = view;
        }

        public static void DismissCurrentMenu()
        {
            currentMenu?.DismissMenu();
        }

        public void SetMenuItemClickedEventHandler(EventHandler onMenuItemClickHandler)
        {
            // Assignment replaces any earlier handler instead of adding to it.
            MenuItemClicked = onMenuItemClickHandler;
        }

        public void Inflate(int menuResource, string appPackageName = null)
        {
            // Load all Dynamic Shortcuts from an App alongside other Static Shortcuts
            // ...if app doesn't have app shortcuts this will be an empty list
            var dynamicShortcutList = FetchAppSpecificShortcuts(appPackageName);
            // The dynamic-shortcut group, when present, is added first, so it appears at the top,
            // above the first divider.
            var menuItemDataListGrouping = new List<List<PopupMenuItemDataBase>>();
            if (dynamicShortcutList != null && dynamicShortcutList.Count > 0)
            {
                var appSpecificShortcuts = new List<PopupMenuItemDataBase>();
                menuItemDataListGrouping.Add(appSpecificShortcuts);
                var deviceLauncher = (LauncherApps)mainActivity.GetSystemService(Context.LauncherAppsService);
                foreach (var dynamicShortcut in dynamicShortcutList)
                {
                    var menuItemData = new PopupMenuItemDataDynamic
                    {
                        Title = dynamicShortcut.Label(),
                        ShortcutPackage = dynamicShortcut.Package,
                        ShortcutId = dynamicShortcut.Id,
                        Icon = deviceLauncher.GetShortcutBadgedIconDrawable(dynamicShortcut, 1)
                    };
                    appSpecificShortcuts.Add(menuItemData);
                }
            }

            // Load all Static Shortcuts from the single or group of context menu items
            using var xmlParser = mainActivity.Resources.GetXml(menuResource);
            // Null means the next Read must start a new group; it begins null so the first pass
            // creates the first static group.
            List<PopupMenuItemDataBase> currentGroup = null;
            xmlParser.MoveToContent();
            while (xmlParser.Read())
            {
                // During multiple group initialization (1) partition tag clears current group, (2) item tag initializes new group and then populates with items
                if (currentGroup == null)
                {
                    currentGroup = new List<PopupMenuItemDataBase>();
                    menuItemDataListGrouping.Add(currentGroup);
                }

                // Group creation runs on every Read, including for non-element nodes, so a new
                // group exists as soon as any node follows a partition.
                if (xmlParser.NodeType != XmlNodeType.Element)
                {
                    continue;
                }

                if (string.Equals(MenuXmlElement_Partition, xmlParser.Name))
                {
                    currentGroup = null;
                }

                if (string.Equals(MenuXmlElement_Item, xmlParser.Name))
                {
                    var menuItemData = new PopupMenuItemDataStatic();
                    for (var attrIndex = 0; attrIndex < xmlParser.AttributeCount; attrIndex++)
                    {
                        xmlParser.MoveToAttribute(attrIndex);

                        // Attribute names are matched with a case-insensitive Contains, so the
                        // order of these checks matters: titleStringResource is tested before
                        // title because it also contains that word, and any name containing id is
                        // taken as the id first.
                        if (xmlParser.Name.Contains(MenuXmlAttribute_Id, StringComparison.OrdinalIgnoreCase))
                        {
                            // Turns @2131558424 into 2131558424
                            menuItemData.ResourceId = int.Parse(xmlParser.Value[1..]);
                        }
                        else if (xmlParser.Name.Contains(MenuXmlAttribute_TitleStringResource, StringComparison.OrdinalIgnoreCase))
                        {
                            // Turns @2131558424 into 2131558424
                            menuItemData.Title = mainActivity.GetString(int.Parse(xmlParser.Value[1..]));
                        }
                        else if (xmlParser.Name.Contains(MenuXmlAttribute_Shortcut, StringComparison.OrdinalIgnoreCase))
                        {
                            menuItemData.ShortcutCommand = xmlParser.Value;
                        }
                        else if (xmlParser.Name.Contains(MenuXmlAttribute_Title, StringComparison.OrdinalIgnoreCase))
                        {
                            menuItemData.Title = xmlParser.Value;
                        }
                        else if (xmlParser.Name.Contains(MenuXmlAttribute_Icon, StringComparison.OrdinalIgnoreCase))
                        {
                            // Icons can be either a string (unicode) or a resource id (integer)
                            var iconValue = xmlParser.Value;
                            // The first character is dropped and the rest tried as an integer
                            // string-resource id; e.g. a one-character glyph leaves an empty
                            // remainder, which fails to parse, so the glyph itself becomes the
                            // icon text.
                            if (!string.IsNullOrEmpty(iconValue) && int.TryParse(iconValue[1..], out int resourceId))
                            {
                                menuItemData.IconText = mainActivity.GetString(resourceId);
                            }
                            else
                            {
                                menuItemData.IconText = iconValue;
                            }
                        }
                    }

                    currentGroup.Add(menuItemData);
                }
            }

            Inflate(menuItemDataListGrouping);
        }

        public void Inflate(List<PopupMenuItemDataBase> menuItemData)
        {
            // Wraps a caller-built list as a single group, so no dividers are drawn.
            var groupedMenuItemDataList = new List<List<PopupMenuItemDataBase>>() { menuItemData };
            Inflate(groupedMenuItemDataList);
        }

        private void Inflate(List<List<PopupMenuItemDataBase>> menuItemDataListGrouping)
        {
            // inflate from menuResource and update the theme
            popupView = (ScrollView)mainActivity.LayoutInflater.Inflate(Resource.Layout.PopupMenu, null);
            var linearLayout = popupView.FindViewById<LinearLayout>(Resource.Id.popupMenuLayout);
            UpdateMenuViewToMatchWindowsStyle(linearLayout);
            menuItemIdToMenuItemDictionary = new Dictionary<int, PopupMenuItemControl>();

            // Add the grouped context menu items, using a dotted line as a separation between groups
            var firstGroup = true;
            foreach (var menuItemDataList in menuItemDataListGrouping)
            {
                if (!firstGroup)
                {
                    // Each group after the first is preceded by a 1-pixel-high, full-width gray
                    // line inset by the control margin on both sides.
                    var divider = new LinearLayout(mainActivity);
                    var layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 1);
                    var margin = mainActivity.DeviceConstants.ControlMargin;
                    layoutParams.SetMargins(margin, 0, margin, 0);
                    divider.SetBackgroundColor(Color.Gray);
                    linearLayout.AddView(divider, layoutParams);
                }

                firstGroup = false;
                foreach (var menuItemData in menuItemDataList)
                {
                    if (menuItemData is PopupMenuItemDataStatic staticShortcut)
                    {
                        var viewHolder = new PopupMenuItemControl(mainActivity)
                        {
                            Label = menuItemData.Title,
                            Shortcut = staticShortcut.ShortcutCommand,
                            Icon = staticShortcut.IconText,
                            ItemId = staticShortcut.ResourceId
                        };
                        viewHolder.SetClickedEventHandler(OnMenuItemClicked);
                        linearLayout.AddView(viewHolder);
                        // Dictionary.Add throws on a duplicate ResourceId, so each static item in
                        // one menu needs a distinct id.
                        menuItemIdToMenuItemDictionary.Add(staticShortcut.ResourceId, viewHolder);
                    }
                    else if(menuItemData is PopupMenuItemDataDynamic dynamicShortcut)
                    {
                        // Dynamic rows carry the package and shortcut id so OnMenuItemClicked can
                        // launch them; they are not added to the id dictionary.
                        var viewHolder = new PopupMenuItemControlDynamic(mainActivity)
                        {
                            Label = menuItemData.Title,
                            Icon = dynamicShortcut.Icon,
                            ShortcutPackage = dynamicShortcut.ShortcutPackage,
                            ShortcutId = dynamicShortcut.ShortcutId
                        };
                        viewHolder.SetClickedEventHandler(OnMenuItemClicked);
                        linearLayout.AddView(viewHolder);
                    }
                }
            }
        }

        private void UpdateMenuViewToMatchWindowsStyle(LinearLayout view)
        {
            try
            {
                // Class - Layout
                var viewBackgroundColor = ThemeUtilities.WindowColorWithTransparency;
                // Legacy Windows 10 mode uses square corners (radius 0); otherwise the device's
                // wide radius is used.
                var backgroundColorChangeRadius = mainActivity.LauncherSettings.IsLegacyWindows10Mode ? 0 : mainActivity.DeviceConstants.WideRadius;
                var viewBorderLineColor = ThemeUtilities.OutlineColor1;

                // Set the popup menu color and outline border
                BaseUtilities.SetRoundedViewColorAndRadius(view, viewBackgroundColor, backgroundColorChangeRadius, viewBorderLineColor);
            }
            catch (Exception e)
            {
                // Styling failures are logged, and the menu still builds with the layout's default
                // look.
                Android.Util.Log.Error(TAG, $"UpdateMenuViewToMatchWindowsStyle. Exception: {e}");
            }
        }

        public void Show()
        {
            // Makes sure only one popup menu shown at a time
            currentMenu?.DismissMenu();
            currentMenu = this;

            // If no menu items found, for example if app shortcuts are hidden, then don't show an empty popup
            if (!menuItemIdToMenuItemDictionary.Values.Any(t => t.Visibility == ViewStates.Visible))
            {
                currentMenu.DismissMenu();
                return;
            }

            // Play sound for context menu opening
            view.PlaySoundEffect(SoundEffects.Click);

            // Measure the view items to properly set the height
            popupView.Measure(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            var calculatedHeight = popupView.MeasuredHeight;
            // Height is the measured content height capped at three quarters of the desktop
            // height; e.g. content of 900 px on a 1000 px desktop gives min(900, 750) = 750, and
            // the ScrollView holds the rest.
            var heightBasedOnScreenSize = (int)(mainActivity.WindowsManagerBase.DesktopHeight * .75);
            var height = Math.Min(calculatedHeight, heightBasedOnScreenSize);

            // Popup window, show the list view as drop down
            popupView.Focusable = false;
            popupWindow = new PopupWindow(popupView)
            {
                OutsideTouchable = true,
                Touchable = true,
                Width = popupView.MeasuredWidth,
                Height = height,
                AnimationStyle = Resource.Style.Animation
            };
            // Making the window focusable lets it receive key events, so rows can be reached
            // without touch.
            if (mainActivity.LauncherSettings.MakeContextMenuAccessible)
            {
                popupWindow.Focusable = true;
            }

            popupWindow.SetBackgroundDrawable(BaseUtilities.ConvertBitmapToDrawable(mainActivity, null));

            try
            {
                // Any exception while showing is turned into a toast rather than propagating to
                // the caller.
                popupWindow.ShowAsDropDown(view);
            }
            catch
            {
                BaseUtilities.ShowToast(mainActivity, Resource.String.iconizedMenu_showError);
            }
        }

        private IList<ShortcutInfo> FetchAppSpecificShortcuts(string appPackageName)
        {
            try
            {
                // Ignore shortcuts if this isn't an app menu
                if (string.IsNullOrEmpty(appPackageName))
                {
                    // Inflate treats null the same as an empty list: no shortcut group is built.
                    return null;
                }

                // Load the Dynamic and Static Shortcuts for a given app
                var launcher = (LauncherApps)mainActivity.GetSystemService(Context.LauncherAppsService);
                LauncherApps.ShortcutQuery query = new();
                // Both dynamic and manifest-declared shortcuts are requested, limited to the given
                // package and the current user.
                query.SetQueryFlags(LauncherAppsShortcutQueryFlags.MatchDynamic | LauncherAppsShortcutQueryFlags.MatchManifest);
                query.SetPackage(appPackageName);
                return launcher.GetShortcuts(query, Process.MyUserHandle());
            }
            catch
            {
                // Any failure of the query, including the service cast, yields null, so the menu
                // falls back to its static items.
                return null;
            }
        }

        private void OnMenuItemClicked(object sender, EventArgs e)
        {
            // The sender is the clicked row control, so static-item handlers receive the
            // PopupMenuItemControl and can read its ItemId.
            if(sender is PopupMenuItemControlDynamic dynamicMenuItem)
            {
                mainActivity.AppService.LaunchShortcut(dynamicMenuItem.ShortcutPackage, dynamicMenuItem.ShortcutId);
            }
            else
            {
                MenuItemClicked?.Invoke(sender, new EventArgs());
            }

            // Only the window is dismissed here; the instance is not disposed and stays recorded
            // as the current menu until a later Show or DismissCurrentMenu calls DismissMenu.
            popupWindow.Dismiss();
        }

        public void DismissMenu()
        {
            try
            {
                // Close the window
                popupWindow.Dismiss();
                Dispose();
            }
            catch
            {
                // Supress any unhandled exceptions such as when the popup has already been dismissed
            }
            finally
            {
                currentMenu = null;
            }
        }

        public void HideMenuItem(int menuItemResourceId)
        {
            // Needs Inflate first, since the dictionary is created there; unknown ids, including
            // those of dynamic shortcuts, are ignored.
            if (menuItemIdToMenuItemDictionary.ContainsKey(menuItemResourceId))
            {
                // Gone removes the row from layout, and Show counts only Visible rows when
                // deciding whether to open.
                menuItemIdToMenuItemDictionary[menuItemResourceId].Visibility = ViewStates.Gone;
            }
        }

        public void UnhideMenuItem(int menuItemResourceId)
        {
            if (menuItemIdToMenuItemDictionary.ContainsKey(menuItemResourceId))
            {
                menuItemIdToMenuItemDictionary[menuItemResourceId].Visibility = ViewStates.Visible;
            }
        }

        public void DisableMenuItem(int menuItemResourceId)
        {
            if (menuItemIdToMenuItemDictionary.ContainsKey(menuItemResourceId))
            {
                // Disabling is left to the row control; the row stays Visible and still counts
                // toward Show's check.
                menuItemIdToMenuItemDictionary[menuItemResourceId].Disable();
            }
        }

        private void Dispose()
        {
            // After these steps the instance cannot be inflated or shown again, since mainActivity
            // and the popup view are gone.
            mainActivity = null;
            currentMenu = null;
            // Row children are disposed and removed before the ScrollView that contains them is
            // disposed.
            popupView.FindViewById<LinearLayout>(Resource.Id.popupMenuLayout).DisposeAndRemoveChildren(true);
            popupView.Dispose();
            MenuItemClicked = null;
            menuItemIdToMenuItemDictionary.Clear();
            popupWindow?.Dispose();
        }
    }
}
