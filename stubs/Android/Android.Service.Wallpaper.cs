// Stand-in for Android.Service.Wallpaper of Mono.Android and the system's part of a live wallpaper:
// the live wallpaper chooser (WallpaperManager.ActionLiveWallpaperChooser) is a dialog that offers the
// wallpaper services the launcher's manifest declares (intent filter WallpaperService.ServiceInterface,
// meta-data WallpaperService.ServiceMetaData naming its <wallpaper> xml); a tap on one's label binds it:
// its engine gets a surface of the screen's size and is made visible; its "Settings" entry starts the
// settings activity the xml names. A still wallpaper set later unbinds it (the engine is hidden, then
// destroyed). The frame the engine posted last is StandIn.Device.LiveWallpaperSurface.
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using StandIn;

namespace Android.Service.Wallpaper
{
    public abstract partial class WallpaperService : Android.App.Service
    {
        public const string ServiceInterface = "android.service.wallpaper.WallpaperService";
        public const string ServiceMetaData = "android.service.wallpaper";

        public override IBinder OnBind(Intent intent) => new Binder();

        public abstract Engine OnCreateEngine();

        public partial class Engine : Java.Lang.Object
        {
            public Engine(WallpaperService self) { }

            public virtual ISurfaceHolder SurfaceHolder { get; private set; }

            public virtual bool IsVisible { get; private set; }

            public virtual void OnCreate(ISurfaceHolder surfaceHolder) { }

            public virtual void OnDestroy() { }

            public virtual void OnVisibilityChanged(bool visible) { }

            public virtual void OnSurfaceCreated(ISurfaceHolder holder) { }

            public virtual void OnSurfaceChanged(ISurfaceHolder holder, [Android.Runtime.GeneratedEnum] Format format, int width, int height) { }

            public virtual void OnSurfaceDestroyed(ISurfaceHolder holder) { }

            /// <summary>The system attaches the engine to its surface, in Android's order: created, surface created and sized, visible.</summary>
            internal void Attach(StandIn.Surface surface)
            {
                SurfaceHolder = surface;
                OnCreate(surface);
                OnSurfaceCreated(surface);
                OnSurfaceChanged(surface, Format.Rgba8888, surface.Width, surface.Height);
                IsVisible = true;
                OnVisibilityChanged(true);
            }

            /// <summary>The system lets go of the engine: hidden, its surface destroyed, then the engine.</summary>
            internal void Detach()
            {
                if (IsVisible)
                {
                    IsVisible = false;
                    OnVisibilityChanged(false);
                }
                ((StandIn.Surface)SurfaceHolder).Release();
                OnSurfaceDestroyed(SurfaceHolder);
                OnDestroy();
            }
        }
    }
}

namespace Android.Graphics
{
    public enum Format
    {
        Unknown = 0,
        Rgba8888 = 1,
    }
}

namespace Android.Views
{
    /// <summary>A surface's owner: a canvas to draw a frame on, and the frame posted to the screen.</summary>
    public partial interface ISurfaceHolder
    {
        Canvas LockCanvas();

        void UnlockCanvasAndPost(Canvas canvas);
    }
}

namespace StandIn
{
    /// <summary>A surface of the screen: frames are drawn on its back buffer and posted to its front one.</summary>
    public sealed class Surface : Java.Lang.Object, ISurfaceHolder
    {
        private readonly object gate = new();
        private readonly Bitmap back, front;
        private bool released;

        internal Surface(int width, int height)
        {
            back = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
            front = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
        }

        public int Width => front.Width;

        public int Height => front.Height;

        /// <summary>What the screen shows: the frame posted last.</summary>
        public Bitmap Posted => front;

        /// <summary>A canvas over the back buffer; null once the surface is gone, as on Android.</summary>
        public Canvas LockCanvas()
        {
            Monitor.Enter(gate);
            if (released)
            {
                Monitor.Exit(gate);
                return null;
            }
            return new Canvas(back);
        }

        public void UnlockCanvasAndPost(Canvas canvas)
        {
            Array.Copy(back.Pixels, front.Pixels, back.Pixels.Length);
            Monitor.Exit(gate);
        }

        internal void Release()
        {
            lock (gate)
            {
                released = true;
            }
        }
    }

    public static partial class Device
    {
        private static Android.Service.Wallpaper.WallpaperService liveWallpaper;
        private static Android.Service.Wallpaper.WallpaperService.Engine liveWallpaperEngine;

        /// <summary>The surface of the live wallpaper bound; null while the wallpaper is a still one.</summary>
        public static Surface LiveWallpaperSurface { get; private set; }

        /// <summary>The wallpaper services the launcher's manifest declares: label, class and settings activity.</summary>
        private static List<(string Label, string Service, string Settings)> DeclaredWallpapers()
        {
            string manifest = System.IO.Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml");
            if (!File.Exists(manifest))
            {
                return new();
            }
            XNamespace android = "http://schemas.android.com/apk/res/android";
            XElement application = XDocument.Load(manifest).Root.Element("application");
            string Text(string value) => value == null ? null : Android.Content.Res.Values.Text(Android.Content.Res.Values.Resolve(value, "string"));
            return application.Elements("service")
                .Where(s => s.Elements("intent-filter").Elements("action").Any(a => (string)a.Attribute(android + "name") == Android.Service.Wallpaper.WallpaperService.ServiceInterface))
                .Select(s =>
                {
                    string xml = (string)s.Elements("meta-data").FirstOrDefault(m => (string)m.Attribute(android + "name") == Android.Service.Wallpaper.WallpaperService.ServiceMetaData)?.Attribute(android + "resource");
                    string file = Android.Content.Res.Values.Reference(xml) is var (_, name) ? ResourceTable.PathOf("xml", name) : null;
                    string settings = file == null ? null : (string)XDocument.Load(file).Root.Attribute(android + "settingsActivity");
                    return (Text((string)s.Attribute(android + "label") ?? (string)application.Attribute(android + "label")), (string)s.Attribute(android + "name"), settings);
                })
                .ToList();
        }

        /// <summary>The system's live wallpaper chooser, as another app launched: a dialog of the declared wallpapers.</summary>
        internal static void ShowLiveWallpaperChooser(Intent intent)
        {
            lock (Launches)
            {
                Launches.Add(new Intent(intent));
            }
            Looper.MainLooper.Enqueue(null, () =>
            {
                var dialog = new Dialog(Application);
                dialog.SetTitle("Live wallpapers");
                var list = new LinearLayout(Application) { Orientation = Android.Widget.Orientation.Vertical };
                foreach (var (label, service, settings) in DeclaredWallpapers())
                {
                    var choose = new TextView(Application) { Text = label };
                    choose.Click += (_, _) =>
                    {
                        dialog.Dismiss();
                        BindLiveWallpaper(new ComponentName(Config.PackageName, service));
                    };
                    list.AddView(choose);
                    if (settings != null)
                    {
                        var open = new TextView(Application) { Text = "Settings" };
                        open.Click += (_, _) =>
                        {
                            dialog.Dismiss();
                            Application.StartActivity(new Intent().SetComponent(new ComponentName(Config.PackageName, settings)).AddFlags(ActivityFlags.NewTask));
                        };
                        list.AddView(open);
                    }
                }
                dialog.SetContentView(list);
                dialog.Show();
            }, 0);
        }

        /// <summary>Binds a wallpaper service (on the UI thread): created, bound, its engine given a surface of the screen's size and shown.</summary>
        private static void BindLiveWallpaper(ComponentName component)
        {
            UnbindLiveWallpaper();
            Intent intent = new Intent(Android.Service.Wallpaper.WallpaperService.ServiceInterface).SetComponent(component);
            System.Type type = ResolveOwn(intent, typeof(Android.Service.Wallpaper.WallpaperService));
            var service = (Android.Service.Wallpaper.WallpaperService)Activator.CreateInstance(type);
            service.Attach(Application);
            RunningServices.Add(service);
            service.OnCreate();
            service.OnBind(intent);
            liveWallpaper = service;
            LiveWallpaperSurface = new Surface(Config.ScreenWidth, Config.ScreenHeight);
            liveWallpaperEngine = service.OnCreateEngine();
            liveWallpaperEngine.Attach(LiveWallpaperSurface);
        }

        /// <summary>Lets go of the live wallpaper, if one is bound (on the UI thread): its engine hidden and destroyed, then the service.</summary>
        public static void UnbindLiveWallpaper()
        {
            if (liveWallpaper == null)
            {
                return;
            }
            liveWallpaperEngine.Detach();
            RunningServices.Remove(liveWallpaper);
            liveWallpaper.OnDestroy();
            liveWallpaper = null;
            liveWallpaperEngine = null;
            LiveWallpaperSurface = null;
        }
    }
}
