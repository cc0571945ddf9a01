/*
 * Loads the appfilter XML of an installed Android icon pack and uses it to produce launcher app
 * icons. An icon is either a drawable the pack maps to the app's component, or the app's own icon
 * composited with the pack's back, mask and upon layers. PrepareIconPackOrThrow fills shared state
 * for one pack at a time: the pack's resources, the component-to-drawable dictionary, the layer
 * name lists, the scale factor and the support flags. TryInitializeIconPack wraps that call and
 * clears the state on failure. Because only one pack is loaded at once, the constructor and
 * FetchBitmapFromIconPack switch packs temporarily and then reload the in-use pack. The service
 * also listens for uninstalls so it can offer a restart when the active pack is removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Utility;
using ICSharpCode.SharpZipLib.Zip;
using Java.Interop;
using Xamarin.Essentials;

namespace Com.TalmeRex.Launcher.WinX.Services
{
    /// <summary>
    /// Holds the parse state of exactly one icon pack at a time, so any method that loads a
    /// different pack must reload IconPackPackageNameInUse afterwards.
    /// </summary>
    public class IconPackService : IDisposable
    {
        #region Constructor

        public IconPackService()
        {
            // Fixed at construction; every themed icon is rendered as a square of this size.
            appIconSize = mainActivity.DeviceConstants.AppDefaultSize;

            RegisterOrUnRegisterEvents(true);

            var launcherSettings = mainActivity.LauncherSettings;
            // A null setting is replaced by an empty string, both locally and in the settings
            // object, so later comparisons with IconPackPackageNameInUse never see null.
            IconPackPackageNameInUse = launcherSettings.IconAppPackage ?? (launcherSettings.IconAppPackage = string.Empty);

            var appsCustomMetadata = mainActivity.AppService.GetAppsCustomMetadata();
            var empwered = appsCustomMetadata.RegroupAppsCustomMetadataPivotOnIconPackPackage(true);
            bool anyBitmapUpdated = false;

            foreach (var iconPackPackageToIconpackAppPair in empwered)
            {
                var iconPackPackageName = iconPackPackageToIconpackAppPair.Key;

                // Each initialization overwrites the shared parse state, so every group is
                // rendered with its own pack loaded. Groups whose pack fails to load, for example
                // because it is no longer installed, are skipped and their entries are left
                // untouched.
                var initializeSuccessful = TryInitializeIconPack(iconPackPackageName);
                if (!initializeSuccessful)
                {
                    continue;
                }

                iconPackPackageToIconpackAppPair.Value.ForEach(t =>
                {
                    var appUniqueInfo = new AppUniqueInfo(t.PackageName, t.Name);

                    var isOriginalIconPack = t.IconPackPackageName == IconPackPackageNameInUse;
                    if (isOriginalIconPack)
                    {
                        //  This can happen when user selects another iconpack, changes few icons
                        //  Then select original iconpack again without saving the settings & implictly we restart the launcher 
                        mainActivity.AppService.RemoveIconPackToCustomMetadata(appUniqueInfo);
                    }
                    else
                    {
                        // Re-renders the custom icon from the pack that is currently loaded for
                        // this group and stores it on the metadata entry.
                        var iconBitmap = GetIconBitmap(appUniqueInfo, t.LauncherActivityInfo, t.IconPackPackageName);
                        t.IconBitmap = iconBitmap;
                        anyBitmapUpdated = true;
                    }
                });
            }

            // Storage is written once, after all groups, and only when at least one bitmap was
            // replaced.
            if (anyBitmapUpdated)
            {
                mainActivity.AppService.SaveAppsCustomMetadataToStorage();
            }

            // Must run last, because the loop leaves whichever group pack it loaded last. This
            // reloads the in-use pack and sets IsOperational; an empty name gives false with
            // cleared state.
            IsOperational = TryInitializeIconPack(IconPackPackageNameInUse);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Skips re-initialization when the requested pack is the in-use one. Otherwise it loads
        /// the requested pack, renders the icon, and then reloads the in-use pack. Returns null
        /// when the requested pack cannot be loaded.
        /// </summary>
        public Bitmap FetchBitmapFromIconPack(string iconPackPackageName, IAppUniqueInfo appUniqueInfo, LauncherActivityInfo activityInfo)
        {
            var initializeSuccessful = iconPackPackageName == IconPackPackageNameInUse || TryInitializeIconPack(iconPackPackageName);

            Bitmap icon = null;
            if (initializeSuccessful)
            {
                icon = GetIconBitmap(appUniqueInfo, activityInfo, iconPackPackageName);
            }

            if (iconPackPackageName != IconPackPackageNameInUse)
            {
                //  Restore the iconpack, as we have overridden it
                IsOperational = TryInitializeIconPack(IconPackPackageNameInUse);
            }

            return icon;
        }

        /// <summary>
        /// The event is raised on a background thread, so the dialog is posted to the UI thread.
        /// Any exception is swallowed, so the handler does not throw back into the event source.
        /// </summary>
        private void AppService_AppUninstalled(object sender, AppPackageEventArgs e)
        {
            try
            {
                // Prompts only when the removed package is the active pack and that pack had
                // loaded successfully.
                if (mainActivity.IconPackService.IsOperational && IconPackPackageNameInUse == e.PackageName)
                {
                    mainActivity.RunOnUiThread(() =>
                    {
                        BaseUtilities.ShowConfirmationDialogForRestartingLauncher(mainActivity, Resource.String.personalize_restartLauncherOnUninstallMessage);
                    });
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// An icon the user picked and stored in the custom metadata takes precedence. Otherwise
        /// the icon is rendered with the in-use pack.
        /// </summary>
        public Drawable FetchIconBitmap(IAppUniqueInfo appUniqueInfo, LauncherActivityInfo activityInfo)
        {
            var drawable = mainActivity.AppService.GetAppsCustomMetadata().GetDrawable(appUniqueInfo);
            if (drawable != null)
            {
                return BaseUtilities.ConvertBitmapToDrawable(mainActivity, drawable);
            }

            var iconPackPackageName = IconPackPackageNameInUse;
            var icon = GetIconBitmap(appUniqueInfo, activityInfo, iconPackPackageName);
            return BaseUtilities.ConvertBitmapToDrawable(mainActivity, icon);
        }

        /// <summary>
        /// The order is: explicit appfilter mapping, then a themed version of the app's badged
        /// icon, then the plain badged icon. A null appUniqueInfo yields null.
        /// </summary>
        private Bitmap GetIconBitmap(IAppUniqueInfo appUniqueInfo, LauncherActivityInfo activityInfo, string iconPackPackageName)
        {
            if (appUniqueInfo != null)
            {
                //  First try iconPack specific icons
                var icon = GetBitmapFromIconPackIcons(appUniqueInfo, iconPackPackageName);
                if (icon != null)
                {
                    return icon;
                }

                //  Then try themed ones
                var drawable = activityInfo.GetBadgedIcon(0);
                // A density of 0 passed to GetBadgedIcon requests the default density.
                var unthemedIcon = BaseUtilities.ConvertDrawableToBitmap(mainActivity, drawable);
                icon = GetThemedBitmap(unthemedIcon, iconPackPackageName);
                // Falls back to the unthemed bitmap if theming yields null.
                return icon ?? unthemedIcon;
            }

            return null;
        }

        /// <summary>
        /// The lookup uses the dictionary built from the currently loaded appfilter, so
        /// iconPackPackageName must name the pack whose resources are loaded. An empty name returns
        /// null.
        /// </summary>
        private Bitmap GetBitmapFromIconPackIcons(IAppUniqueInfo appUniqueInfo, string iconPackPackageName)
        {
            if (string.IsNullOrEmpty(iconPackPackageName))
            {
                return null;
            }

            if (string.IsNullOrEmpty(iconPackPackageName))
            {
                iconPackPackageName = IconPackPackageNameInUse;
            }

            // An empty string means the pack has no mapping for this component.
            var drawableName = FindMatchingDrawableStringInDictonary(appUniqueInfo);

            if (!string.IsNullOrEmpty(drawableName))
            {
                // GetIdentifier returns 0 when the pack has no drawable with that name, in which
                // case the method falls through to null.
                var id = iconPackResources.GetIdentifier(drawableName, RES_DRAWABLE, iconPackPackageName);
                if (id != 0)
                {
                    return BitmapFactory.DecodeResource(iconPackResources, id);
                }
            }

            return null;
        }

        /// <summary>
        /// Returns true only when a non-empty name was parsed without an exception. A pack without
        /// an appfilter resource still counts as success, with no mappings and no layers.
        /// NameNotFoundException, which is thrown when the package is not installed, is expected
        /// and is not reported; any other exception is sent through the benign-exception helper.
        /// </summary>
        private bool TryInitializeIconPack(string iconPackPackageName)
        {
            var isSuccessful = false;

            try
            {
                if (!string.IsNullOrEmpty(iconPackPackageName))
                {
                    PrepareIconPackOrThrow(iconPackPackageName);
                    isSuccessful = true;
                }
                else
                {
                    ClearPrivateObjects();
                }
            }
            catch (Exception e)
            {
                ClearPrivateObjects();
                if (!(e is PackageManager.NameNotFoundException))
                {
                    BaseUtilities.SendEmailForBenignException(mainActivity, e, nameof(IconPackService) + ".InitializeIconPack, " + nameof(iconPackPackageName) + ": " + iconPackPackageName);
                }
            }

            return isSuccessful;
        }

        /// <summary>
        /// Resets the parse state to its defaults: no mappings, no layers, a scale factor of 1 and
        /// all flags false. iconPackResources and paint are not touched.
        /// </summary>
        private void ClearPrivateObjects()
        {
            appToDrawableDictionary.Clear();

            appFilterIconsBack.Clear();
            appFilterIconsMask.Clear();
            appFilterIconsUpon.Clear();

            appFilterScaleFactor = 1.0f;

            supportIconBack = false;
            supportIconMask = false;
            supportIconUpon = false;
            multipleIconBack = false;
            multipleIconMask = false;
            multipleIconUpon = false;
        }

        /// <summary>
        /// CreatePackageContext throws NameNotFoundException for a package that is not installed.
        /// The state is cleared first, so a throw partway through parsing leaves no half-filled
        /// state once the caller clears it again.
        /// </summary>
        private void PrepareIconPackOrThrow(string iconPackPackageName)
        {
            ClearPrivateObjects();

            Context appCtx = mainActivity.CreatePackageContext(iconPackPackageName, PackageContextFlags.IgnoreSecurity);
            iconPackResources = appCtx.Resources;

            // When there is no appfilter resource, the method returns with cleared state, and the
            // support flags stay false.
            int appFilterId = iconPackResources.GetIdentifier(APPFILTER, RES_XML, iconPackPackageName);
            if (appFilterId == 0)
            {
                return;
            }

            using (var parser = iconPackResources.GetXml(appFilterId))
            {
                // MoveToContent skips the XML declaration and other leading nodes; Read then
                // visits each node in turn and only Element nodes are handled.
                parser.MoveToContent();
                while (parser.Read())
                {
                    var currentEventType = parser.NodeType;

                    if (currentEventType == System.Xml.XmlNodeType.Element)
                    {
                        var tag = parser.Name;

                        switch (tag)
                        {
                            case ATTR_ITEM:
                                string? component = null;
                                string? drawable = null;

                                for (int i = 0; i < parser.AttributeCount; i++)
                                {
                                    parser.MoveToAttribute(i);

                                    if (parser.Name == COMPONENT)
                                    {
                                        component = parser.Value;
                                    }
                                    else if (parser.Name == RES_DRAWABLE)
                                    {
                                        drawable = parser.Value;
                                    }
                                }

                                // Items lacking either attribute are ignored. The continue
                                // statements here apply to the enclosing while loop, so parsing
                                // moves on to the next node.
                                if (string.IsNullOrEmpty(component) || string.IsNullOrEmpty(drawable))
                                {
                                    continue;
                                }

                                var componentName = GetComponentNameFromXmlAttribute(component);
                                if (componentName == null)
                                {
                                    continue;
                                }
                                // The key is a plain concatenation. For example, package
                                // "com.example" with class "com.example.Main" gives
                                // "com.examplecom.example.Main".
                                var key = CreateKeyForDictionary(componentName.PackageName, componentName.ClassName);
                                // When an appfilter lists the same component twice, the first
                                // drawable wins.
                                if (appToDrawableDictionary.ContainsKey(key))
                                {
                                    continue;
                                }
                                appToDrawableDictionary.Add(key, drawable);

                                break;
                            case ATTR_ICON_BACK:
                                for (int i = 0; i < parser.AttributeCount; i++)
                                {
                                    parser.MoveToAttribute(i);

                                    // Only the attribute names in ATTR_IMGS are read. Layer names
                                    // are added in attribute order, and each element adds up to
                                    // five.
                                    if (ATTR_IMGS.Any(t => parser.Name == t))
                                    {
                                        var iconBack = parser.Value;

                                        if (!string.IsNullOrEmpty(iconBack))
                                        {
                                            appFilterIconsBack.Add(iconBack);
                                        }
                                    }
                                }
                                break;
                            case ATTR_ICON_MASK:
                                for (int i = 0; i < parser.AttributeCount; i++)
                                {
                                    parser.MoveToAttribute(i);

                                    if (ATTR_IMGS.Any(t => parser.Name == t))
                                    {
                                        var iconMask = parser.Value;

                                        if (!string.IsNullOrEmpty(iconMask))
                                        {
                                            appFilterIconsMask.Add(iconMask);
                                        }
                                    }
                                }
                                break;
                            case ATTR_ICON_UPON:
                                for (int i = 0; i < parser.AttributeCount; i++)
                                {
                                    parser.MoveToAttribute(i);

                                    if (ATTR_IMGS.Any(t => parser.Name == t))
                                    {
                                        var iconUpon = parser.Value;

                                        if (!string.IsNullOrEmpty(iconUpon))
                                        {
                                            appFilterIconsUpon.Add(iconUpon);
                                        }
                                    }
                                }
                                break;
                            case ATTR_SCALE:
                                //  This item allows us to override the default scale factor of the full icon,
                                //  allowing us to resize icons for particular launchers that may need it.
                                for (int i = 0; i < parser.AttributeCount; i++)
                                {
                                    parser.MoveToAttribute(i);

                                    if (parser.Name == ATTR_FACTOR)
                                    {
                                        // The value is parsed with the invariant culture, so "0.8"
                                        // reads the same under any device locale. A malformed
                                        // value throws, and TryInitializeIconPack catches it. When
                                        // several factor attributes appear, the last one wins.
                                        appFilterScaleFactor = float.Parse(parser.Value, System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                }
                                break;
                        }
                    }
                }
            }

            supportIconBack = appFilterIconsBack.Count > 0;
            supportIconMask = appFilterIconsMask.Count > 0;
            supportIconUpon = appFilterIconsUpon.Count > 0;

            // When a list has more than one layer, each icon gets a randomly chosen layer from it
            // instead of the first.
            multipleIconBack = appFilterIconsBack.Count > 1;
            multipleIconMask = appFilterIconsMask.Count > 1;
            multipleIconUpon = appFilterIconsUpon.Count > 1;

            SetPaints();
        }

        /// <summary>
        /// Extracts the text between braces before unflattening. For example,
        /// "ComponentInfo{com.example/com.example.Main}" becomes "com.example/com.example.Main",
        /// which UnflattenFromString splits at the slash. Without '{', startIndex is -1 and the
        /// text from the start up to '}' is kept. Without '}', the text runs to the end. A result
        /// with no slash unflattens to null, and the caller then skips the item.
        /// </summary>
        private ComponentName GetComponentNameFromXmlAttribute(string xmlAttribute)
        {
            var startIndex = xmlAttribute.IndexOf('{'); // { is U+007B
            var endIndex = xmlAttribute.IndexOf('}');
            if (endIndex < 0)
            {
                endIndex = xmlAttribute.Length;
            }
            if (endIndex > startIndex)
            {
                xmlAttribute = xmlAttribute.Substring(startIndex + 1, endIndex - startIndex - 1);
            }

            return ComponentName.UnflattenFromString(xmlAttribute);
        }

        private void SetPaints()
        {
            paint = new Paint(PaintFlags.FilterBitmap) { AntiAlias = true };
        }

        private string FindMatchingDrawableStringInDictonary(IAppUniqueInfo appUniqueInfo)
        {
            if (appUniqueInfo != null)
            {
                // The package name is passed through ParsePackageNameForDualApps before the key is
                // built. Null info or a missing key yields an empty string.
                var key = CreateKeyForDictionary(appUniqueInfo.PackageName.ParsePackageNameForDualApps(out _, out _), appUniqueInfo.Name);
                if (appToDrawableDictionary.ContainsKey(key))
                {
                    return appToDrawableDictionary[key];
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Public and static, so code outside the class can build keys in the same no-separator
        /// form.
        /// </summary>
        public static string CreateKeyForDictionary(string packageName, string className)
        {
            return packageName + className;
        }

        /// <summary>
        /// Copies each retriever entry into an IconPackApp and sorts the packs by Label. ToList
        /// materializes the list before the retriever is disposed.
        /// </summary>
        public IList<IconPackApp> LoadInstalledIconPacks()
        {
            var result = new List<IconPackApp>();
            using (var retriever = new IconPackRetriever(mainActivity))
            {
                var iconPacks = retriever.LoadIconPacksInfo();

                foreach (var info in iconPacks)
                {
                    IconPackApp pack = new IconPackApp
                    {
                        PackageName = info.PackageName,
                        Label = info.Label,
                        Icon = info.Icon
                    };
                    result.Add(pack);
                }

                return result.OrderBy(t => t.Label).ToList();
            }
        }

        /// <summary>
        /// Composites onto a new appIconSize square. The back layer is scaled to the full size, the
        /// app icon is scaled by the appfilter factor and centered, the mask erases parts of the
        /// app icon, and the upon layer is drawn on top. With no pack name and no operational pack,
        /// the input is returned unchanged. Layer bitmaps are decoded on every call and recycled
        /// after drawing.
        /// </summary>
        public Bitmap GetThemedBitmap(Bitmap appIcon, string iconPackPackageName = null)
        {
            if (appIcon == null)
            {
                return null;
            }

            var noIconPackNull = string.IsNullOrEmpty(iconPackPackageName);
            if (noIconPackNull && !IsOperational)
            {
                return appIcon;
            }

            if (string.IsNullOrEmpty(iconPackPackageName))
            {
                iconPackPackageName = IconPackPackageNameInUse;
            }

            Bitmap iconBack = null;

            if (supportIconBack)
            {
                // Indexing [0] is valid here because supportIconBack is true only when the list is
                // non-empty; the same holds for the upon and mask lists below.
                var iconBackString = multipleIconBack ? RandomItem(appFilterIconsBack) : appFilterIconsBack[0];

                var id = iconPackResources.GetIdentifier(iconBackString, RES_DRAWABLE, iconPackPackageName);
                if (id != 0)
                {
                    iconBack = BitmapFactory.DecodeResource(iconPackResources, id);
                }
            }

            Bitmap iconUpon = null;

            if (supportIconUpon)
            {
                var iconUponString = multipleIconUpon ? RandomItem(appFilterIconsUpon) : appFilterIconsUpon[0];

                var id = iconPackResources.GetIdentifier(iconUponString, RES_DRAWABLE, iconPackPackageName);
                if (id != 0)
                {
                    iconUpon = BitmapFactory.DecodeResource(iconPackResources, id);
                }
            }

            Bitmap iconMask = null;
            if (supportIconMask)
            {
                var iconMaskString = multipleIconMask ? RandomItem(appFilterIconsMask) : appFilterIconsMask[0];

                var id = iconPackResources.GetIdentifier(iconMaskString, RES_DRAWABLE, iconPackPackageName);
                if (id != 0)
                {
                    iconMask = BitmapFactory.DecodeResource(iconPackResources, id);
                }
            }

            var icon = Bitmap.CreateBitmap(appIconSize, appIconSize, Bitmap.Config.Argb8888);
            Canvas canvas = new Canvas(icon);
            if (iconBack != null)
            {
                canvas.DrawBitmap(iconBack, GetResizeMatrix(iconBack, appIconSize, appIconSize), paint);

                iconBack.Recycle();
            }

            // Example: with appIconSize 192 and factor 0.8, the width is 153 (153.6 truncated) and
            // dxdy is 96 - 76 = 20, so the app icon occupies pixels 20 to 172.
            var iconMaskActualWidth = (int)(appIconSize * appFilterScaleFactor);
            var dxdy = (appIconSize / 2) - (iconMaskActualWidth / 2);

            if (iconMask != null)
            {
                // The app icon is drawn onto its own bitmap, so the mask erases only the app icon
                // and not the back layer already on the canvas.
                Bitmap appIconCopy = Bitmap.CreateBitmap(appIconSize, appIconSize, Bitmap.Config.Argb8888);
                Canvas maskedAppIconCanvas = new Canvas(appIconCopy);
                maskedAppIconCanvas.DrawBitmap(appIcon, GetResizeTranslateMatrix(appIcon, iconMaskActualWidth, iconMaskActualWidth, dxdy, dxdy), paint);

                //  Convert to PorterDuffMode for the icon not to show scaled version from bottom left
                paint.SetXfermode(new PorterDuffXfermode(PorterDuff.Mode.DstOut));
                // With DstOut, pixels of the copy survive where the mask is transparent and are
                // removed where the mask is opaque.
                maskedAppIconCanvas.DrawBitmap(iconMask, GetResizeMatrix(iconMask, appIconSize, appIconSize), paint);
                // Resets the transfer mode, so later draws with the same paint composite normally.
                paint.SetXfermode(null);
                iconMask.Recycle();

                canvas.DrawBitmap(appIconCopy, 0, 0, paint);
                appIconCopy.Recycle();
            }
            else
            {
                canvas.DrawBitmap(appIcon, GetResizeTranslateMatrix(appIcon, iconMaskActualWidth, iconMaskActualWidth, dxdy, dxdy), paint);
            }

            if (iconUpon != null)
            {
                canvas.DrawBitmap(iconUpon, GetResizeMatrix(iconUpon, appIconSize, appIconSize), paint);
            }

            if (iconUpon != null)
            {
                iconUpon.Recycle();
            }

            return icon;
        }

        /// <summary>
        /// Random.Next(count) returns a value from 0 to count - 1, so the list must be non-empty,
        /// which the multiple flags guarantee.
        /// </summary>
        private T RandomItem<T>(List<T> list)
        {
            return list[random.Next(list.Count)];
        }

        private Matrix GetResizeMatrix(Bitmap bm, int newWidth, int newHeight)
        {
            return GetResizeTranslateMatrix(bm, newWidth, newHeight, 0, 0);
        }

        /// <summary>
        /// Scales first and then translates. For example, a 100x100 bitmap resized to 153 gets a
        /// scale of 1.53 and is then shifted by dx, dy. The returned matrix is a single static
        /// instance, so each result must be used before the next call resets it.
        /// </summary>
        private Matrix GetResizeTranslateMatrix(Bitmap bm, int newWidth, int newHeight, float dx, float dy)
        {
            var width = bm.Width;
            var height = bm.Height;
            float scaleWidth = ((float)newWidth) / width;
            float scaleHeight = ((float)newHeight) / height;
            // CREATE A MATRIX FOR THE MANIPULATION
            matrix.Reset();

            // RESIZE THE BIT MAP
            matrix.PostScale(scaleWidth, scaleHeight);

            // TRANSLATE THE BIT MAP
            matrix.PostTranslate(dx, dy);

            return matrix;
        }

        /// <summary>
        /// Does nothing in this class; it is virtual so subclasses can supply the dialog.
        /// </summary>
        public virtual void ShowIconChangeDialogForIndividualApps(IAppUniqueInfo appUniqueInfo, LauncherActivityInfo launcherActivityInfo)
        {
        }

        /// <summary>
        /// Does nothing while the main activity or its AppService is unavailable. The constructor
        /// registers the handler and Dispose unregisters it.
        /// </summary>
        public virtual void RegisterOrUnRegisterEvents(bool register)
        {
            if (mainActivity == null || mainActivity.AppService == null)
            {
                return;
            }

            if (register)
            {
                mainActivity.AppService.AppUninstalledBackgroundThread += AppService_AppUninstalled;
            }
            else
            {
                mainActivity.AppService.AppUninstalledBackgroundThread -= AppService_AppUninstalled;
            }
        }

        #endregion

        #region Props, constants & private members
        public const string UnknownIconPackForManualIcons = "Unknown.D4582FC2-293E-47E7-820D-F7852EE6D1C0";

        private readonly int appIconSize;
        private bool supportIconBack = false;
        private bool supportIconMask = false;
        private bool supportIconUpon = false;
        private bool multipleIconBack = false;
        private bool multipleIconMask = false;
        private bool multipleIconUpon = false;

        private const string COMPONENT = "component";
        public const string RES_DRAWABLE = "drawable";
        private const string RES_XML = "xml";
        private const string APPFILTER = "appfilter";
        private const string ATTR_ITEM = "item";
        private const string ATTR_SCALE = "scale";
        private const string ATTR_FACTOR = "factor";
        private const string ATTR_ICON_BACK = "iconback";
        private const string ATTR_ICON_MASK = "iconmask";
        private const string ATTR_ICON_UPON = "iconupon";
        /// <summary>
        /// Only these five attribute names are read from the iconback, iconmask and iconupon
        /// elements.
        /// </summary>
        private static readonly string[] ATTR_IMGS = new[] { "img1", "img2", "img3", "img4", "img5" };

        private Android.Content.Res.Resources iconPackResources;
        private readonly IDictionary<string, string> appToDrawableDictionary = new Dictionary<string, string>();
        private readonly List<string> appFilterIconsBack = new List<string>(5);
        private readonly List<string> appFilterIconsMask = new List<string>(5);
        private readonly List<string> appFilterIconsUpon = new List<string>(5);
        private float appFilterScaleFactor = 1.0f;
        /// <summary>
        /// Static, so one instance is shared by every IconPackService.
        /// </summary>
        private static readonly Matrix matrix = new Matrix();
        private readonly Random random = new Random();
        private Paint paint;

        public string IconPackPackageNameInUse { get; private set; }

        public bool IsOperational { get; private set; }

        public IAppUniqueInfo CurrentAppUniqueInfoForIconChange { get; set; }

        protected bool disposedValue;

        /// <summary>
        /// Resolves the global activity instance on every access, so it is not captured at
        /// construction.
        /// </summary>
        protected MainActivityBase mainActivity => MainActivityBase.MainActivityInstance;

        /// <summary>
        /// Only unregisters the uninstall handler; the parse state is left as it is. The
        /// disposedValue guard makes repeated calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    RegisterOrUnRegisterEvents(false);
                }

                disposedValue = true;
            }
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
