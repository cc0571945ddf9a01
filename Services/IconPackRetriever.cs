/*
 * Finds installed icon packs. It queries activities that answer the MAIN action with the theme
 * category, and keeps those whose package declares the boolean resource config_iconpack as true.
 * Each match is returned with its package name, icon and label. The only state is the activity
 * reference, which Dispose clears.
 */
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics.Drawables;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;

namespace Com.TalmeRex.Launcher.WinX.Services
{
    public class IconPackRetriever : IDisposable
    {
        // Constant declarations.
        private const string CATEGORY_APEX_THEME = "com.anddoes.launcher.THEME";
        private const string ATTR_SUPPORT_ICON_PACK = "config_iconpack";
        private const string RES_BOOL = "bool";
        private const string RES_ARRAY = "array";

        private const string ICONS = "icon_pack";

        public class IconPackInfo
        {
            public string PackageName { get; set; }
            public Drawable Icon { get; set; }
            public string Label { get; set; }
        }

        private MainActivityBase mainActivity;
        private bool disposedValue;

        public IconPackRetriever(MainActivityBase mainActivity)
        {
            this.mainActivity = mainActivity;
        }

        public List<IconPackInfo> LoadIconPacksInfo()
        {
            var intent = new Intent("android.intent.action.MAIN", null);
            intent.AddCategory(CATEGORY_APEX_THEME);
            var pm = mainActivity.PackageManager;
            // Flag 0 runs a default query. Results come one per matching activity, so a package
            // with two matching activities can appear twice.
            var resolveInfoList = pm.QueryIntentActivities(intent, 0);
            var iconPacksInfo = new List<IconPackInfo>();

            foreach (var resolveInfo in resolveInfoList)
            {
                if (SupportsIconPack(resolveInfo))
                {
                    var info = new IconPackInfo();
                    info.PackageName = resolveInfo.ActivityInfo.PackageName;
                    info.Icon = resolveInfo.ActivityInfo.LoadIcon(pm);
                    info.Label = resolveInfo.ActivityInfo.LoadLabel(pm);
                    iconPacksInfo.Add(info);
                }
            }
            return iconPacksInfo;
        }

        private bool SupportsIconPack(ResolveInfo resolveInfo)
        {
            Resources resources;

            try
            {
                // Opens a context for the other package to read its resources; a package that
                // cannot be loaded counts as unsupported.
                resources = mainActivity.CreatePackageContext(resolveInfo.ActivityInfo.PackageName, PackageContextFlags.IgnoreSecurity).Resources;
            }
            catch
            {
                return false;
            }
            // GetIdentifier returns 0 when the package has no such bool resource, so the pack is
            // rejected; otherwise the declared value decides.
            var id = resources.GetIdentifier(ATTR_SUPPORT_ICON_PACK, RES_BOOL, resolveInfo.ActivityInfo.PackageName);
            if (id != 0)
            {
                return resources.GetBoolean(id);
            }
            return false;
        }

        /// <summary>
        /// disposedValue makes repeated calls a no-op, and only the disposing path clears the
        /// activity reference.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    mainActivity = null;
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
