// The stand-in device's host program: boots the device from its configuration, installs the
// launcher assembly, runs the UI thread, starts the MainLauncher activity and answers the device's
// input (dump, tap, longtap, drag, swipe, pinch, type, key, answer, install, uninstall, quit) as text, for the console and for the tests alike.
using StackFrame = System.Diagnostics.StackFrame;
using StackTrace = System.Diagnostics.StackTrace;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

namespace StandIn
{
    public sealed class DeviceHost
    {
        private static int booted;
        private readonly List<string> events = new();
        private Handler ui;
        private int toastsSeen, launchesSeen;

        /// <summary>How long a command waits for the UI thread to become idle.</summary>
        public int IdleTimeoutMillis { get; set; } = 10000;

        /// <summary>The pool threads already busy before the app started (a test runner's), not waited for.</summary>
        private long poolBaseline;

        /// <summary>The launcher's assembly, installed on the device.</summary>
        public Assembly App { get; private set; }

        /// <summary>The app's activity marked [Activity(MainLauncher = true)]; null if it has none.</summary>
        public System.Type MainActivity { get; private set; }

        public bool Stopped { get; private set; }

        public string Boot(string configPath, string dataDir) =>
            Boot(DeviceConfig.Load(configPath ?? Path.Combine(AppContext.BaseDirectory, "device.json")), dataDir);

        /// <summary>Boots the device (once per process: there is one UI thread), installs the launcher and starts its main activity.</summary>
        public string Boot(DeviceConfig config, string dataDir)
        {
            if (Interlocked.Exchange(ref booted, 1) == 1)
            {
                throw new InvalidOperationException("The stand-in device is already booted in this process.");
            }
            poolBaseline = Math.Max(0, BackgroundWork());
            Device.Boot(config, dataDir);
            Looper.MainLooper.UnhandledException += (_, e) => Note("exception: " + Describe(e));
            TaskScheduler.UnobservedTaskException += (_, e) => Note("exception in a task nobody awaits: " + Describe(e.Exception.InnerExceptions.Count == 1 ? e.Exception.InnerException : e.Exception));
            ui = new Handler(Looper.MainLooper);
            new Thread(() =>
            {
                Looper.PrepareMainLooper();
                Looper.Loop();
            }) { IsBackground = true, Name = "main" }.Start();
            App = Assembly.Load("WinX");
            MainActivity = TypesOf(App).FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && !t.IsAbstract
                && t.GetCustomAttributes(typeof(ActivityAttribute), false).OfType<ActivityAttribute>().Any(a => a.MainLauncher));
            var lines = new List<string>
            {
                $"device: {Device.Config.ScreenWidth}x{Device.Config.ScreenHeight} density {Device.Config.Density}, {Device.Config.Apps.Count} apps, data {Device.DataDir}",
            };
            Run(() =>
            {
                Device.Install(App);
                Device.BindNotificationListeners();
                if (MainActivity != null)
                {
                    Device.StartMainActivity();
                }
            });
            lines.Add($"installed {App.GetName().Name} as {Device.Config.PackageName}");
            string idle = WaitIdle(IdleTimeoutMillis * 3);
            if (MainActivity == null)
            {
                lines.Add("no activity: the WinX assembly has no [Activity(MainLauncher = true)] class, nothing started");
            }
            else
            {
                lines.Add(OnUi(() => Device.Activities.Any(a => a.GetType() == MainActivity))
                    ? "started " + MainActivity.FullName
                    : "error: " + MainActivity.FullName + " did not start");
            }
            return Answer(string.Join(System.Environment.NewLine, lines), idle);
        }

        /// <summary>Runs one command line and returns its answer (null for an empty line).</summary>
        public string Execute(string line)
        {
            line = line?.Trim() ?? "quit";
            if (line.Length == 0)
            {
                return null;
            }
            if (Stopped)
            {
                return "error: the device is off";
            }
            int space = line.IndexOf(' ');
            string command = (space < 0 ? line : line[..space]).ToLowerInvariant();
            string arg = space < 0 ? "" : line[(space + 1)..].Trim();
            try
            {
                switch (command)
                {
                    case "dump":
                        return Dump();
                    case "tap":
                        return arg.Length == 0 ? $"error: {command} needs an ID or a TEXT" : Tap(arg);
                    case "longtap":
                        int inside = arg.LastIndexOf(" in ", StringComparison.Ordinal);
                        return arg.Length == 0 ? $"error: {command} needs an ID or a TEXT"
                            : inside > 0 && OnUi(() => Find(arg[(inside + 4)..].Trim())) is View within ? Tap(arg[..inside].Trim(), true, within) : Tap(arg, true);
                    case "drag":
                        int quote = arg.StartsWith('"') ? arg.IndexOf('"', 1) : -1; // a FROM with spaces is quoted: drag "Play Store" Folder
                        string[] ends = quote > 0 ? new[] { arg[1..quote], arg[(quote + 1)..].Trim() } : arg.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                        return ends.Length < 2 || ends[1].Length == 0 ? "error: drag needs FROM and TO (id names or texts, quoted where they hold a space)" : DragTo(ends[0], ends[1].Length > 1 && ends[1].StartsWith('"') && ends[1].EndsWith('"') ? ends[1][1..^1] : ends[1]);
                    case "swipe":
                        string[] swipe = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                        bool nudge = swipe.Length > 2 && swipe[^1].Equals("short", StringComparison.OrdinalIgnoreCase);
                        int sides = swipe.Length - 2 - (nudge ? 1 : 0);
                        return swipe.Length < 2 || sides > 1 ? "error: swipe needs an ID and a direction (left, right, up, down), then may name the side it starts at, and short" : Swipe(swipe[0], swipe[1], sides == 1 ? swipe[2] : null, nudge);
                    case "pinch":
                        string[] pinch = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                        return pinch.Length != 2 ? "error: pinch needs an ID and in or out" : Pinch(pinch[0], pinch[1]);
                    case "answer":
                        string[] answer = arg.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                        return answer.Length == 0 ? "error: answer needs ok or cancel (and a FILE for ok)" : AnswerLaunch(answer[0], answer.Length > 1 ? answer[1] : null);
                    case "install":
                        string[] install = arg.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                        return install.Length < 2 ? "error: install needs a PACKAGE and a LABEL" : Install(install[0], install[1]);
                    case "uninstall":
                        return arg.Length == 0 ? "error: uninstall needs a PACKAGE" : Install(arg, null);
                    case "type":
                        int gap = arg.IndexOf(' ');
                        return arg.Length == 0 ? "error: type needs an ID and a TEXT" : Type(gap < 0 ? arg : arg[..gap], gap < 0 ? "" : arg[(gap + 1)..]);
                    case "key":
                        return arg.Length == 0 ? "error: key needs a key name (back, home, menu...)" : Key(arg);
                    case "quit":
                        return Quit();
                    default:
                        return $"error: unknown command '{command}' (dump, tap ID|TEXT, longtap ID|TEXT [in ID], drag FROM TO (\"NAME\" with spaces), swipe ID DIRECTION [SIDE] [short], pinch ID in|out, type ID TEXT, key NAME, answer ok|cancel [FILE], install PACKAGE LABEL, uninstall PACKAGE, quit)";
                }
            }
            catch (Exception e)
            {
                return "error: " + Describe(e);
            }
        }

        /// <summary>The visible view tree of the activity in front and of the open dialogs and popups, one line a view.</summary>
        public string Dump()
        {
            string idle = WaitIdle(IdleTimeoutMillis);
            string text = OnUi(() =>
            {
                var sb = new StringBuilder();
                foreach (var window in Windows().Reverse())
                {
                    sb.AppendLine(window.Header);
                    if (window.Owner is AlertDialog alert)
                    {
                        if (!string.IsNullOrEmpty(alert.Message))
                        {
                            sb.AppendLine("  message " + Quote(alert.Message));
                        }
                        foreach (string button in alert.ButtonTexts)
                        {
                            sb.AppendLine("  button " + Quote(button));
                        }
                    }
                    foreach (var (view, depth) in Visible(window.Root))
                    {
                        sb.Append(' ', 2 * depth).AppendLine(Line(view));
                    }
                }
                if (Device.OtherAppInFront is Intent other)
                {
                    sb.AppendLine("another app in front: " + other + " (key home or key back returns to the launcher)");
                }
                else
                {
                    sb.AppendLine(Wallpaper());
                }
                return sb.Length == 0 ? "(nothing on the screen)" : sb.ToString().TrimEnd();
            });
            return Answer(text, idle);
        }

        /// <summary>The wallpaper behind the launcher: a still one by its size and the colour at its centre, a live one by its service and the frame it posted last.</summary>
        private static string Wallpaper() => Device.LiveWallpaperSurface is Surface surface
            ? $"wallpaper live {Device.RunningServices.OfType<Android.Service.Wallpaper.WallpaperService>().FirstOrDefault()?.GetType().FullName}, frame {Picture(surface.Posted)}"
            : "wallpaper still " + Picture(((Android.Graphics.Drawables.BitmapDrawable)Android.App.WallpaperManager.GetInstance(Device.Application).Drawable).Bitmap);

        /// <summary>A bitmap as the dump shows it: its size and the colour (#AARRGGBB) at its centre.</summary>
        private static string Picture(Android.Graphics.Bitmap bitmap) => $"{bitmap.Width}x{bitmap.Height} centre #{bitmap.GetPixel(bitmap.Width / 2, bitmap.Height / 2):x8}";

        /// <summary>A tap (or long tap) on the view whose id name or text is <paramref name="key"/> (of those <paramref name="within"/> a view, if given).</summary>
        public string Tap(string key, bool longTap = false, View within = null)
        {
            WaitIdle(IdleTimeoutMillis);
            object target = OnUi(() => Find(key, within));
            if (target is string error)
            {
                return Answer(error, null);
            }
            if (target is (AlertDialog alert, string button))
            {
                Run(() => alert.PressButton(button));
                return Answer("ok", WaitIdle(IdleTimeoutMillis));
            }
            var view = (View)target;
            if (!OnUi(() => view.Enabled))
            {
                return Answer($"error: '{key}' is disabled", null);
            }
            bool handled = false;
            if (!Run(() => handled = longTap ? view.PerformLongClick() : (view.HasOnClickListeners || view is CompoundButton) && view.PerformClick()))
            {
                return Answer("ok", WaitIdle(IdleTimeoutMillis));
            }
            if (!handled)
            {
                handled = Touch(view, longTap);
            }
            if (!handled)
            {
                Run(() => handled = ClickAncestors(view, longTap));
            }
            if (!handled)
            {
                handled = Touch(view, longTap, true);
            }
            if (longTap)
            {
                Run(() =>
                {
                    if (StandIn.Drag.IsActive)
                    {
                        var (x, y) = Centre(view);
                        DropAt(view, x, y); // the finger is lifted where it was: a drag the long press started ends there
                    }
                });
            }
            return Answer(handled ? "ok" : "ok (nothing handled it)", WaitIdle(IdleTimeoutMillis));
        }

        /// <summary>
        /// A drag: a finger held on FROM's centre past the long-press time (the app starts its drag, or the view
        /// follows the finger), moved to TO's centre and lifted there, so the drop lands on what lies under it.
        /// </summary>
        public string DragTo(string from, string to)
        {
            object source = FindView(from, "drag");
            if (source is not View view)
            {
                return Answer((string)source, null);
            }
            long down = System.Environment.TickCount64;
            float x = 0, y = 0;
            View taker = null;
            Run(() =>
            {
                (x, y) = Centre(view);
                for (View v = view; v != null && taker == null; v = v.Parent as View)
                {
                    if (v.DispatchTouchEvent(Event(down, MotionEventActions.Down, x, y, v)))
                    {
                        taker = v; // the view under the finger takes it, else the one below it
                    }
                }
            });
            Thread.Sleep(ViewConfiguration.LongPressTimeout + 100);
            WaitIdle(IdleTimeoutMillis);
            if ((taker == null || taker is AdapterView) && !StandIn.Drag.IsActive)
            {
                Run(() =>
                {
                    if (!view.PerformLongClick()) // a list long-presses the item under the finger
                    {
                        ClickAncestors(view, true);
                    }
                });
                WaitIdle(IdleTimeoutMillis);
            }
            object target = OnUi(() => Find(to));
            if (target is not View end)
            {
                Run(() =>
                {
                    taker?.DispatchTouchEvent(Event(down, MotionEventActions.Cancel, x, y, taker));
                    StandIn.Drag.Cancel();
                });
                return Answer(target as string ?? $"error: '{to}' is a dialog button, nothing drops on it", WaitIdle(IdleTimeoutMillis));
            }
            float tx = 0, ty = 0;
            Run(() => (tx, ty) = Centre(end));
            if (StandIn.Drag.IsActive)
            {
                Thread.Sleep(800); // the finger travels to TO
                bool dropped = false;
                Run(() =>
                {
                    taker?.DispatchTouchEvent(Event(down, MotionEventActions.Cancel, x, y, taker)); // the drag has the finger now
                    dropped = DropAt(end, tx, ty);
                });
                return Answer(dropped ? "ok" : "ok (the drop was not taken)", WaitIdle(IdleTimeoutMillis));
            }
            if (taker == null || taker is AdapterView)
            {
                Run(() => taker?.DispatchTouchEvent(Event(down, MotionEventActions.Cancel, x, y, taker)));
                return Answer($"error: nothing on '{from}' starts a drag", WaitIdle(IdleTimeoutMillis));
            }
            View holder = OnUi(() => taker.Parent as View);
            View Follower() => OnUi(() => taker.Parent != null ? taker : holder); // a view removed under the finger: its group gets the rest, as on Android
            const int steps = 8;
            for (int i = 0; i <= steps; i++) // the held finger reports where it is, then travels
            {
                float mx = x + (tx - x) * i / steps, my = y + (ty - y) * i / steps;
                View follower = Follower();
                Run(() => follower.DispatchTouchEvent(Event(down, MotionEventActions.Move, mx, my, follower)));
                Thread.Sleep(10);
            }
            View lifted = Follower();
            Run(() => lifted.DispatchTouchEvent(Event(down, MotionEventActions.Up, tx, ty, lifted)));
            return Answer("ok", WaitIdle(IdleTimeoutMillis));
        }

        /// <summary>
        /// A fling across the view: a finger put down at its centre and moved quickly 40% of its size that way before it
        /// lifts; <paramref name="side"/> given, it starts at that side's edge (a twentieth of the view in) and runs along
        /// it, over the view's middle, or away from it. A short one moves a fiftieth of the view, at most 8 dp less a pixel: under the touch slop.
        /// </summary>
        public string Swipe(string key, string direction, string side = null, bool nudge = false)
        {
            var (dx, dy) = direction.ToLowerInvariant() switch { "left" => (-1, 0), "right" => (1, 0), "up" => (0, -1), "down" => (0, 1), _ => (0, 0) };
            if (dx == 0 && dy == 0)
            {
                return Answer($"error: unknown direction '{direction}' (left, right, up, down)", null);
            }
            var (sx, sy) = side?.ToLowerInvariant() switch { null => (0, 0), "left" => (-1, 0), "right" => (1, 0), "top" => (0, -1), "bottom" => (0, 1), _ => (2, 2) };
            if (sx == 2)
            {
                return Answer($"error: unknown side '{side}' (left, right, top, bottom)", null);
            }
            object target = FindView(key, "swipe");
            if (target is not View view)
            {
                return Answer((string)target, null);
            }
            long down = System.Environment.TickCount64;
            float x = 0, y = 0, distanceX = 0, distanceY = 0;
            bool handled = false;
            Run(() =>
            {
                (x, y) = Centre(view);
                if (side != null)
                {
                    (x, y) = (x + (sx != 0 ? sx * 0.45f : -dx * 0.2f) * view.Width, y + (sy != 0 ? sy * 0.45f : -dy * 0.2f) * view.Height);
                }
                float slop = 8 * view.Resources.DisplayMetrics.Density - 1; // under Android's touch slop, 8 dp, on any view
                (distanceX, distanceY) = nudge ? (dx * Math.Min(view.Width / 50f, slop), dy * Math.Min(view.Height / 50f, slop)) : (dx * view.Width * 0.4f, dy * view.Height * 0.4f);
                handled = view.DispatchTouchEvent(Event(down, MotionEventActions.Down, x, y, view));
            });
            if (!handled)
            {
                return Answer($"error: '{key}' takes no touch", WaitIdle(IdleTimeoutMillis));
            }
            const int steps = 5;
            for (int i = 1; i <= steps; i++)
            {
                float mx = x + distanceX * i / steps, my = y + distanceY * i / steps;
                Thread.Sleep(10);
                Run(() => view.DispatchTouchEvent(Event(down, MotionEventActions.Move, mx, my, view)));
            }
            Run(() => view.DispatchTouchEvent(Event(down, MotionEventActions.Up, x + distanceX, y + distanceY, view)));
            return Answer("ok", WaitIdle(IdleTimeoutMillis));
        }

        /// <summary>Two fingers on the view, either side of its centre, moved apart (out: zoom in) or together (in), then lifted.</summary>
        public string Pinch(string key, string direction)
        {
            bool apart = direction.Equals("out", StringComparison.OrdinalIgnoreCase);
            if (!apart && !direction.Equals("in", StringComparison.OrdinalIgnoreCase))
            {
                return Answer($"error: pinch is in or out, not '{direction}'", null);
            }
            object target = FindView(key, "pinch");
            if (target is not View view)
            {
                return Answer((string)target, null);
            }
            long down = System.Environment.TickCount64;
            float x = 0, y = 0, near = 0, far = 0;
            Run(() => (x, y, near, far) = (Centre(view).X, Centre(view).Y, view.Width * 0.1f, view.Width * 0.35f));
            float from = apart ? near : far, to = apart ? far : near;
            bool handled = false;
            Run(() => handled = view.DispatchTouchEvent(Event(down, MotionEventActions.Down, x - from, y, view)));
            if (!handled)
            {
                return Answer($"error: '{key}' takes no touch", WaitIdle(IdleTimeoutMillis));
            }
            var second = (MotionEventActions)((int)MotionEventActions.PointerDown | 1 << (int)MotionEventActions.PointerIdShift);
            Run(() => view.DispatchTouchEvent(Fingers(down, second, x, y, from, view)));
            const int steps = 5;
            for (int i = 1; i <= steps; i++)
            {
                float spread = from + (to - from) * i / steps;
                Thread.Sleep(10);
                Run(() => view.DispatchTouchEvent(Fingers(down, MotionEventActions.Move, x, y, spread, view)));
            }
            var lift = (MotionEventActions)((int)MotionEventActions.PointerUp | 1 << (int)MotionEventActions.PointerIdShift);
            Run(() => view.DispatchTouchEvent(Fingers(down, lift, x, y, to, view)));
            Run(() => view.DispatchTouchEvent(Event(down, MotionEventActions.Up, x - to, y, view)));
            return Answer("ok", WaitIdle(IdleTimeoutMillis));
        }

        /// <summary>A touch of two fingers level with each other, <paramref name="spread"/> either side of a point of the screen, in the view's coordinates.</summary>
        private static MotionEvent Fingers(long downTime, MotionEventActions action, float x, float y, float spread, View view)
        {
            var (left, top, _, _) = Bounds(view);
            var ids = new[] { new MotionEvent.PointerProperties { Id = 0 }, new MotionEvent.PointerProperties { Id = 1 } };
            var at = new[] { new MotionEvent.PointerCoords { X = x - spread, Y = y }, new MotionEvent.PointerCoords { X = x + spread, Y = y } };
            MotionEvent e = MotionEvent.Obtain(downTime, System.Environment.TickCount64, action, 2, ids, at, MetaKeyStates.None, 0, 1, 1, 0, 0, InputSourceType.Touchscreen, 0);
            e.OffsetLocation(-left, -top);
            return e;
        }

        /// <summary>The other app that the launcher started for a result answers: ok (with FILE as the result's data, the content URI a document picker gives) or cancel.</summary>
        public string AnswerLaunch(string result, string file)
        {
            bool ok = result.Equals("ok", StringComparison.OrdinalIgnoreCase);
            if (!ok && !result.Equals("cancel", StringComparison.OrdinalIgnoreCase))
            {
                return Answer($"error: answer is ok or cancel, not '{result}'", null);
            }
            WaitIdle(IdleTimeoutMillis);
            if (file != null && !File.Exists(file))
            {
                return Answer($"error: no file '{file}'", null);
            }
            Intent launch = Device.AwaitingResult;
            if (launch == null)
            {
                return Answer("error: no app was started for a result", null);
            }
            Intent data = file == null ? null : new Intent().SetData(Device.Pick(Path.GetFullPath(file)));
            Device.SendResult(launch, ok ? Result.Ok : Result.Canceled, data);
            return Answer("ok", WaitIdle(IdleTimeoutMillis));
        }

        /// <summary>Another app installed (LABEL given) or removed while the launcher runs: Android's package broadcast goes out.</summary>
        public string Install(string package, string label)
        {
            WaitIdle(IdleTimeoutMillis);
            if (label == null && Device.FindApp(package) == null)
            {
                return Answer($"error: '{package}' is not installed", null);
            }
            Device.InstallApp(package, label == null ? null : new AppConfig { Package = package, Label = label, Activity = package + ".MainActivity", InstallTime = DateTime.UtcNow });
            return Answer("ok", WaitIdle(IdleTimeoutMillis));
        }

        /// <summary>
        /// The dragging finger lifted at a point of the screen over a view: the frontmost view there that accepted the
        /// drag gets the drop (the view, one drawn over it, or the nearest one below it); where none did, the drag
        /// ends unaccepted. The drop's result.
        /// </summary>
        private static bool DropAt(View at, float x, float y)
        {
            View target = Visible(at).Select(v => v.View).LastOrDefault(v => StandIn.Drag.Accepts(v) && Contains(v, x, y));
            for (View v = at; target == null && v != null; v = v.Parent as View)
            {
                target = StandIn.Drag.Accepts(v) ? v : null;
            }
            if (target == null)
            {
                StandIn.Drag.Cancel();
                return false;
            }
            var (left, top, _, _) = Bounds(target);
            return StandIn.Drag.Drop(target, x - left, y - top);
        }

        /// <summary>Where a view is on the screen: its left, top, width and height.</summary>
        private static (float X, float Y, float Width, float Height) Bounds(View view)
        {
            int[] at = new int[2];
            view.GetLocationOnScreen(at);
            return (at[0], at[1], view.Width, view.Height);
        }

        private static (float X, float Y) Centre(View view)
        {
            var (left, top, width, height) = Bounds(view);
            return (left + width / 2f, top + height / 2f);
        }

        private static bool Contains(View view, float x, float y)
        {
            var (left, top, width, height) = Bounds(view);
            return x >= left && x < left + width && y >= top && y < top + height;
        }

        /// <summary>A touch event at a point of the screen (RawX, RawY), in the coordinates of the view it goes to (GetX, GetY).</summary>
        private static MotionEvent Event(long downTime, MotionEventActions action, float x, float y, View view)
        {
            MotionEvent e = MotionEvent.Obtain(downTime, System.Environment.TickCount64, action, x, y, MetaKeyStates.None);
            var (left, top, _, _) = Bounds(view);
            e.OffsetLocation(-left, -top);
            return e;
        }

        /// <summary>Sets the text of the text field whose id name (or text, or hint) is <paramref name="key"/>.</summary>
        public string Type(string key, string text)
        {
            WaitIdle(IdleTimeoutMillis);
            object target = OnUi(() => Find(key));
            if (target is string error)
            {
                return Answer(error, null);
            }
            EditText field = OnUi(() => target as EditText ?? (target is ViewGroup group ? Visible(group).Select(v => v.View).OfType<EditText>().FirstOrDefault() : null));
            if (field == null)
            {
                return Answer($"error: '{key}' is not a text field", null);
            }
            Run(() =>
            {
                field.RequestFocus();
                field.Text = text;
            });
            return Answer("ok", WaitIdle(IdleTimeoutMillis));
        }

        /// <summary>A key press: back, home (the launcher gets ACTION_MAIN + CATEGORY_HOME, as Android delivers it), or any Keycode name.</summary>
        public string Key(string name)
        {
            WaitIdle(IdleTimeoutMillis);
            switch (name.ToLowerInvariant())
            {
                case "home":
                    if (MainActivity == null)
                    {
                        return Answer("error: no home activity is installed", null);
                    }
                    Run(() =>
                    {
                        Device.LeaveOtherApp(); // the app in front goes to the background: the launcher restarts and starts
                        Activity home = Device.Activities.LastOrDefault(a => a.GetType() == MainActivity);
                        foreach (Activity above in Device.Activities.SkipWhile(a => home != null && a != home).Skip(home != null ? 1 : 0).ToList())
                        {
                            above.Finish();
                        }
                        Device.Application.StartActivity(new Intent(Device.Application, MainActivity).SetAction(Intent.ActionMain).AddCategory(Intent.CategoryHome).AddFlags(ActivityFlags.NewTask));
                    });
                    break;
                case "back":
                    Run(() =>
                    {
                        if (Device.OtherAppInFront is Intent other)
                        {
                            if (Device.AwaitingResult != other || !Device.SendResult(other, Result.Canceled))
                            {
                                Device.ReturnFromOtherApp(); // back leaves the other app: the launcher restarts, starts and resumes
                            }
                        }
                        else if (PopupWindow.Showing.LastOrDefault(p => p.Focusable) is PopupWindow popup)
                        {
                            popup.Dismiss();
                        }
                        else if (TopDialog() is Dialog dialog)
                        {
                            dialog.OnBackPressed();
                        }
                        else
                        {
                            Press(Keycode.Back);
                        }
                    });
                    break;
                default:
                    string[] chord = name.Split('+');
                    var meta = MetaKeyStates.None;
                    var held = new List<Keycode>();
                    foreach (string modifier in chord[..^1])
                    {
                        switch (modifier.ToLowerInvariant())
                        {
                            case "ctrl":
                                (meta, held) = (meta | MetaKeyStates.CtrlOn, held.Append(Keycode.CtrlLeft).ToList());
                                break;
                            case "shift":
                                (meta, held) = (meta | MetaKeyStates.ShiftOn, held.Append(Keycode.ShiftLeft).ToList());
                                break;
                            case "alt":
                                (meta, held) = (meta | MetaKeyStates.AltOn, held.Append(Keycode.AltLeft).ToList());
                                break;
                            default:
                                return Answer($"error: unknown modifier '{modifier}' (ctrl, shift, alt)", null);
                        }
                    }
                    string last = chord[^1];
                    if (!Enum.TryParse(last.Replace("_", ""), true, out Keycode code) || code == Keycode.Unknown || int.TryParse(last, out _))
                    {
                        return Answer($"error: unknown key '{name}'", null);
                    }
                    Run(() => Press(code, meta, held));
                    break;
            }
            return Answer("ok", WaitIdle(IdleTimeoutMillis));
        }

        public string Quit()
        {
            Stopped = true;
            Looper.MainLooper.Quit();
            return "bye";
        }

        /// <summary>Waits until the UI thread is idle and the app's background work (thread pool) is done, as the
        /// app posts its results back to the UI thread; an error line if the UI thread is not idle within the time.</summary>
        public string WaitIdle(int timeoutMillis)
        {
            long deadline = System.Environment.TickCount64 + timeoutMillis;
            int stillPool = 0;
            while (true)
            {
                int left = (int)Math.Max(0, deadline - System.Environment.TickCount64);
                if (!Looper.MainLooper.WaitUntilIdle(Math.Max(left, 100)))
                {
                    return $"error: the UI thread is still busy after {timeoutMillis / 1000.0:0.#} s";
                }
                if (BackgroundWork() <= poolBaseline || left == 0)
                {
                    return null;
                }
                long completed = ThreadPool.CompletedWorkItemCount;
                Thread.Sleep(20);
                stillPool = ThreadPool.PendingWorkItemCount == 0 && ThreadPool.CompletedWorkItemCount == completed ? stillPool + 1 : 0;
                if (stillPool >= 25)
                {
                    return null; // the pool's busy threads are not the app's (a test runner's): nothing has moved for half a second
                }
            }
        }

        /// <summary>The thread pool's work items that run or wait, but for the caller's own (a test runs on the pool).</summary>
        private static long BackgroundWork()
        {
            ThreadPool.GetMaxThreads(out int max, out _);
            ThreadPool.GetAvailableThreads(out int available, out _);
            return max - available - (Thread.CurrentThread.IsThreadPoolThread ? 1 : 0) + ThreadPool.PendingWorkItemCount;
        }

        /// <summary>Runs a function on the UI thread and returns its result; its exception is thrown here.</summary>
        public T OnUi<T>(Func<T> function)
        {
            T result = default;
            Exception error = null;
            Post(() =>
            {
                try
                {
                    result = function();
                }
                catch (Exception e)
                {
                    error = e;
                }
            });
            if (error != null)
            {
                ExceptionDispatchInfo.Throw(error);
            }
            return result;
        }

        /// <summary>Runs the app's code on the UI thread; what it throws goes to the looper's UnhandledException, as on the device.
        /// False if it threw.</summary>
        private bool Run(Action action)
        {
            bool completed = false;
            Post(() =>
            {
                action();
                completed = true;
            });
            return completed;
        }

        private void Post(Action action)
        {
            if (Looper.MainLooper.IsCurrentThread)
            {
                action();
                return;
            }
            var done = new ManualResetEventSlim();
            ui.Post(() =>
            {
                try
                {
                    action();
                }
                finally
                {
                    done.Set();
                }
            });
            if (!done.Wait(IdleTimeoutMillis * 3))
            {
                throw new TimeoutException("the UI thread is busy");
            }
        }

        private void Note(string line)
        {
            lock (events)
            {
                events.Add(line);
            }
        }

        /// <summary>The answer, then what happened meanwhile: the app's exceptions, its toasts, the other apps it launched, a UI thread that stays busy.</summary>
        private string Answer(string text, string idle)
        {
            var lines = new List<string> { text };
            for (int i = 0; i < 2; i++)
            {
                GC.Collect(); // the tasks that failed unobserved are finalized and reported
                GC.WaitForPendingFinalizers();
            }
            lock (events)
            {
                lines.AddRange(events);
                events.Clear();
            }
            lock (Toast.Shown)
            {
                lines.AddRange(Toast.Shown.Skip(toastsSeen).Select(t => "toast: " + Quote(t)));
                toastsSeen = Toast.Shown.Count;
            }
            lock (Device.Launches)
            {
                lines.AddRange(Device.Launches.Skip(launchesSeen).Select(i => "launched: " + i));
                launchesSeen = Device.Launches.Count;
            }
            if (idle != null)
            {
                lines.Add(idle);
            }
            return string.Join(System.Environment.NewLine, lines);
        }

        private static Dialog TopDialog()
        {
            lock (Device.OpenDialogs)
            {
                return Device.OpenDialogs.LastOrDefault();
            }
        }

        /// <summary>The windows on the screen, the topmost first: popups, dialogs, the activity in front.</summary>
        private static IEnumerable<(string Header, View Root, object Owner)> Windows()
        {
            if (Device.OtherAppInFront != null)
            {
                yield break; // another app's activity covers the launcher's windows
            }
            foreach (PopupWindow popup in PopupWindow.Showing.Reverse().Where(p => p.ContentView != null))
            {
                yield return ("popup " + popup.GetType().Name, popup.ContentView, popup);
            }
            List<Dialog> dialogs;
            lock (Device.OpenDialogs)
            {
                dialogs = Device.OpenDialogs.AsEnumerable().Reverse().ToList();
            }
            foreach (Dialog dialog in dialogs)
            {
                yield return ("dialog " + dialog.GetType().Name + (string.IsNullOrEmpty(dialog.Title) ? "" : " " + Quote(dialog.Title)), dialog.Window.DecorView, dialog);
            }
            if (Device.Activities.LastOrDefault() is Activity activity)
            {
                yield return ("activity " + activity.GetType().FullName, activity.Window.DecorView, activity);
            }
        }

        /// <summary>The visible views below a window's root (the root itself only if it is a popup's content), parents first.</summary>
        private static IEnumerable<(View View, int Depth)> Visible(View root)
        {
            var stack = new Stack<(View, int)>();
            if (root.Parent == null && root is ViewGroup decor && root.GetType().DeclaringType == typeof(Window))
            {
                for (int i = decor.ChildCount - 1; i >= 0; i--)
                {
                    stack.Push((decor.GetChildAt(i), 1));
                }
            }
            else
            {
                stack.Push((root, 1));
            }
            while (stack.Count > 0)
            {
                var (view, depth) = stack.Pop();
                if (view == null || view.Visibility != ViewStates.Visible)
                {
                    continue;
                }
                yield return (view, depth);
                if (view is ViewGroup group)
                {
                    for (int i = group.ChildCount - 1; i >= 0; i--)
                    {
                        View child = group.GetChildAt(i);
                        if (group is AndroidX.ViewPager.Widget.ViewPager && (child.GetX() >= group.Width || child.GetX() + child.Width <= 0))
                        {
                            continue; // a page beside the one the pager shows is off the screen
                        }
                        stack.Push((child, depth + 1));
                    }
                }
            }
        }

        private static string IdName(View view) => view.Id > 0 ? ResourceTable.NameOf(view.Id) : null;

        private static string Line(View view)
        {
            var sb = new StringBuilder(view.GetType().Name);
            if (IdName(view) is string id)
            {
                sb.Append(" #").Append(id);
            }
            if (view is TextView text)
            {
                if (text.Text.Length > 0)
                {
                    sb.Append(' ').Append(Quote(text.Text));
                }
                if (text is EditText && !string.IsNullOrEmpty(text.Hint))
                {
                    sb.Append(" hint=").Append(Quote(text.Hint));
                }
            }
            if (!string.IsNullOrEmpty(view.ContentDescription))
            {
                sb.Append(" desc=").Append(Quote(view.ContentDescription));
            }
            if (view is ImageView { Drawable: Android.Graphics.Drawables.BitmapDrawable { Bitmap: { } bitmap } })
            {
                sb.Append(" bitmap ").Append(Picture(bitmap));
            }
            if (view is ProgressBar progress)
            {
                sb.Append($" progress={progress.Progress}/{progress.Max}");
            }
            if (view is CompoundButton compound)
            {
                sb.Append(compound.Checked ? " checked" : " unchecked");
            }
            if (!view.Enabled)
            {
                sb.Append(" disabled");
            }
            if (view.Selected)
            {
                sb.Append(" selected");
            }
            if (view.IsFocused)
            {
                sb.Append(" focused");
            }
            return sb.ToString();
        }

        /// <summary>Once the UI thread is idle, the view that a key names, or the error line to answer (a dialog button does not <paramref name="verb"/>).</summary>
        private object FindView(string key, string verb)
        {
            WaitIdle(IdleTimeoutMillis);
            object target = OnUi(() => Find(key));
            return target is View or string ? target : $"error: '{key}' is a dialog button, it does not {verb}";
        }

        /// <summary>The view (or alert dialog button) that a key names, in the topmost window that has one (NAME#N: the Nth
        /// of the views NAME matches there, in dump order); an error line if none.</summary>
        private static object Find(string key, View within = null)
        {
            if (Device.OtherAppInFront is Intent other)
            {
                return $"error: another app is in front ({other.Component?.PackageName ?? other.Package ?? other.Action}): key home or key back first";
            }
            key = System.Text.RegularExpressions.Regex.Replace(key, @"\\u([0-9a-f]{4})", m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString()); // a glyph as the dump writes it
            var windows = Windows().ToList();
            var nth = System.Text.RegularExpressions.Regex.Match(key, @"^(.+)#([1-9][0-9]*)$"); // NAME#N: the Nth of the views NAME matches
            foreach (var comparison in new[] { StringComparison.Ordinal, StringComparison.OrdinalIgnoreCase })
            {
                bool behindDialog = false;
                foreach (var window in windows)
                {
                    var views = Visible(window.Root).Select(v => v.View).Where(v => within == null || IsAncestor(within, v)).ToList();
                    bool Id(View v, string name) => string.Equals(IdName(v), name, comparison);
                    bool Text(View v, string name) => string.Equals((v as TextView)?.Text.Trim(), name, comparison)
                        || string.Equals(v.ContentDescription, name, comparison) || (v is EditText e && string.Equals(e.Hint, name, comparison));
                    object found = InFront(views.Where(v => Id(v, key))) ?? InFront(views.Where(v => Text(v, key)));
                    if (found == null && nth.Success && views.Where(v => Id(v, nth.Groups[1].Value) || Text(v, nth.Groups[1].Value)).ToList() is { Count: > 0 } same)
                    {
                        found = same.ElementAtOrDefault(int.Parse(nth.Groups[2].Value) - 1) ?? (object)$"error: {same.Count} views '{nth.Groups[1].Value}' on the screen, no '{key}'";
                    }
                    if (found == null && window.Owner is AlertDialog alert && alert.ButtonTexts.FirstOrDefault(b => string.Equals(b, key, comparison)) is string button)
                    {
                        found = (alert, button);
                    }
                    if (found != null)
                    {
                        return behindDialog && found is not string ? $"error: '{key}' is behind an open dialog" : found;
                    }
                    behindDialog |= window.Owner is Dialog;
                }
            }
            return $"error: no view '{key}' on the screen";
        }

        /// <summary>
        /// Of the views that match, in drawing order, the one in front: the first, unless one drawn later lies over it
        /// (a panel or window over the desktop, the window on top over the one below). Null if none matches.
        /// </summary>
        private static View InFront(IEnumerable<View> matches)
        {
            View front = null;
            foreach (View view in matches)
            {
                if (front == null || Overlaps(view, front) && !IsAncestor(front, view))
                {
                    front = view;
                }
            }
            return front;
        }

        /// <summary>Whether <paramref name="view"/> is <paramref name="of"/> or holds it (a part of a view is not in front of it).</summary>
        private static bool IsAncestor(View view, View of)
        {
            for (View v = of; v != null; v = v.Parent as View)
            {
                if (v == view)
                {
                    return true;
                }
            }
            return false;
        }

        private static bool Overlaps(View a, View b)
        {
            var (ax, ay, aw, ah) = Bounds(a);
            var (bx, by, bw, bh) = Bounds(b);
            return ax < bx + bw && bx < ax + aw && ay < by + bh && by < ay + ah;
        }

        /// <summary>A touch on the view itself, at its centre: down, then up (after the long-press time for a long tap).</summary>
        private bool Touch(View view, bool longTap, bool ancestors = false)
        {
            long downTime = System.Environment.TickCount64;
            float x = 0, y = 0;
            View taker = null;
            Run(() =>
            {
                (x, y) = Centre(view);
                // the view under the finger, or (ancestors) the views it lies in, nearest first, as on Android
                for (View v = ancestors ? view.Parent as View : view; v != null && taker == null; v = ancestors ? v.Parent as View : null)
                {
                    if (v.DispatchTouchEvent(Event(downTime, MotionEventActions.Down, x, y, v)))
                    {
                        taker = v;
                    }
                }
            });
            if (taker == null)
            {
                return false;
            }
            Thread.Sleep(longTap ? ViewConfiguration.LongPressTimeout + 100 : ViewConfiguration.TapTimeout);
            Run(() => taker.DispatchTouchEvent(Event(downTime, MotionEventActions.Up, x, y, taker)));
            return true;
        }

        /// <summary>Where the view itself takes no tap: the nearest list item or ancestor that does.</summary>
        private static bool ClickAncestors(View view, bool longTap)
        {
            for (View v = view; v != null; v = v.Parent as View)
            {
                if (v != view && (longTap ? v.PerformLongClick() : v.HasOnClickListeners && v.PerformClick()))
                {
                    return true; // a clickable list item takes the tap itself, as on Android
                }
                if (v.Parent is AdapterView list && !longTap)
                {
                    int position = list.IndexOfChild(v);
                    IAdapter adapter = list switch { AdapterView<IListAdapter> l => l.Adapter, AdapterView<ISpinnerAdapter> s => s.Adapter, _ => null };
                    if (list.PerformItemClick(v, position, adapter?.GetItemId(position) ?? position))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>A key pressed and released on the keyboard, the modifiers (<paramref name="held"/>) held down around it: the dialog in front gets it, else the activity in front.</summary>
        private static void Press(Keycode code, MetaKeyStates meta = MetaKeyStates.None, List<Keycode> held = null)
        {
            held ??= new List<Keycode>();
            var presses = held.Select(k => (KeyEventActions.Down, k)).Append((KeyEventActions.Down, code)).Append((KeyEventActions.Up, code))
                .Concat(held.AsEnumerable().Reverse().Select(k => (KeyEventActions.Up, k)));
            long downTime = System.Environment.TickCount64;
            foreach (var (action, key) in presses)
            {
                var e = meta == MetaKeyStates.None ? new KeyEvent(action, key) : new KeyEvent(downTime, System.Environment.TickCount64, action, key, 0, meta);
                e.Source = InputSourceType.Keyboard; // the device's keyboard
                if (TopDialog() is Dialog dialog)
                {
                    dialog.Window.DecorView.DispatchKeyEvent(e);
                }
                else
                {
                    Device.Activities.LastOrDefault()?.DispatchKeyEvent(e);
                }
            }
        }

        private static IEnumerable<System.Type> TypesOf(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }

        /// <summary>A text in quotes, on one line; icon-font glyphs (private use area) and control characters as \uXXXX.</summary>
        private static string Quote(string text)
        {
            var sb = new StringBuilder("\"");
            foreach (char c in text)
            {
                sb.Append(c switch
                {
                    '\n' => "\\n",
                    '"' or '\\' => "\\" + c,
                    < ' ' or (>= '\uE000' and <= '\uF8FF') => $"\\u{(int)c:x4}",
                    _ => c.ToString(),
                });
            }
            return sb.Append('"').ToString();
        }

        /// <summary>An exception in one line: type, message, where it was thrown and the app's frame nearest to it.</summary>
        private static string Describe(Exception e)
        {
            while (e is TargetInvocationException { InnerException: { } inner })
            {
                e = inner;
            }
            var methods = (new StackTrace(e).GetFrames() ?? Array.Empty<StackFrame>()).Select(f => f.GetMethod()).Where(m => m != null).ToList();
            string where = methods.Count == 0 ? "" : " at " + Name(methods[0]);
            MethodBase app = methods.FirstOrDefault(m => m.DeclaringType?.Assembly.GetName().Name == "WinX");
            if (app != null && app != methods[0])
            {
                where += ", in the app at " + Name(app);
            }
            Exception cause = e.InnerException;
            while (cause?.InnerException != null)
            {
                cause = cause.InnerException;
            }
            return $"{e.GetType().FullName}: {e.Message.ReplaceLineEndings(" ")}{where}" + (cause == null ? "" : "; caused by " + Describe(cause));
        }

        private static string Name(MethodBase method) => method.DeclaringType?.FullName + "." + method.Name;
    }
}
