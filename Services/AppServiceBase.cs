/*
 * Keeps the launcher's in-memory model of installed apps and of the entries placed on the desktop,
 * in desktop folders, on the tile area, on the taskbar and in the recently used list, and saves
 * each list through the main activity's local storage service. LoadApps lists launcher activities
 * for every user profile, lays stored positions and custom labels over them and rebuilds all
 * lists; the getters reload lazily when their list is null. Mutating methods change those shared
 * lists in place, save them and raise events so views can refresh, and several of them do nothing
 * while the app layout is frozen. Other methods launch apps and shortcuts, accept pinned shortcut
 * requests, route activity results for widgets and shortcuts, and handle drag-and-drop onto tiles,
 * the taskbar and folder views. The service reads the static main activity instance, so that
 * instance must exist before construction, and RegisterOrUnRegisterEvents must be called before
 * activity results and notification changes reach it.
 */
using Android.App;
using Android.Appwidget;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Database;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Data.Settings;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Api.Views.Interfaces;
using Com.TalmeRex.Launcher.WinX.FileExplorer;
using Com.TalmeRex.Launcher.WinX.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Com.TalmeRex.Launcher.WinX.Services
{
	/// <summary>
	/// Subclasses hook into LoadApps through the virtual processing methods and AnyOtherProcessing,
	/// and can replace the video set through InitializeYoutubeVideos. Dispose releases the
	/// LauncherApps handle, the cached user handles and all event subscriptions.
	/// </summary>
	public class AppServiceBase : IDisposable
	{
		private static readonly string TAG = $"TalmeRexWinX_{nameof(AppServiceBase)}";

		// properties
		protected MainActivityBase mainActivity => MainActivityBase.MainActivityInstance;
		/// <summary>
		/// System LauncherApps service, used to list activities per profile, start activities and
		/// shortcuts, and read pin requests. Dispose sets it to null, after which LoadApps finds no
		/// activities.
		/// </summary>
		private LauncherApps launcherAppsService = null;

		/// <summary>
		/// Built in the constructor; both are also in defaultDesktopApps, so a desktop with nothing
		/// stored shows them.
		/// </summary>
		protected readonly DesktopApp thisPCDesktopApp;
		protected readonly DesktopApp recycleBinDesktopApp;

		/// <summary>
		/// Fixed ids used as the PackageName of the This PC shortcut and of the two default
		/// folders; folder children point at them through ParentId.
		/// </summary>
		public const string ThisPCPackageName = "{F67CAE96-D637-4048-819C-34C51DED1E9F}";
		private const string WelcomeFolderPackageName = "{012DBD98-648F-446D-B4DE-2713FD3A0766}";
		private const string MicrosoftFolderPackageName = "{B0B9C0A8-EC51-459F-9BA3-38A1168C627F}";
		/// <summary>
		/// Desktop layout used only when storage holds no desktop list; built once in the
		/// constructor, together with the video and install entries parented to the two folders.
		/// </summary>
		private readonly List<DesktopApp> defaultDesktopApps;
		/// <summary>
		/// Packages the user hid, read from storage in LoadApps and saved on every hide or unhide;
		/// apps from other profiles appear here in the suffixed form that LoadApps builds.
		/// </summary>
		private HashSet<string> hiddenAppPackages;
		/// <summary>
		/// Apps whose package is hidden; LoadApps clears and refills this list, and these apps are
		/// kept out of allInstalledApps and out of every placed list.
		/// </summary>
		private readonly List<App> hiddenApps;
		/// <summary>
		/// Every visible launcher activity across profiles, sorted by label;
		/// OnHiddenAppStatusChanged sets it to null so that the next GetAllInstalledApps reloads
		/// everything.
		/// </summary>
		private List<App> allInstalledApps;
		/// <summary>
		/// Protected so subclasses can read the desktop entries; LoadApps replaces the list object,
		/// so references taken before a reload stop seeing changes.
		/// </summary>
		protected List<DesktopApp> desktopApps;
		/// <summary>
		/// Tile entries in display order: SortRank sets the order at load time, and list position
		/// sets it after that (PinApps appends, ShufflePinnedApp reorders).
		/// </summary>
		private List<App> tiledApps;
		/// <summary>
		/// Taskbar entries, ordered and saved the same way as tiledApps.
		/// </summary>
		private List<App> pinnedApps;
		/// <summary>
		/// Most recent first; UpdateRecentlyUsedAppsList moves an app to index 0 and caps the
		/// length at the RecentViewAppsCount setting.
		/// </summary>
		private List<App> recentlyUsedApps;
		/// <summary>
		/// Apps reported by AppUpdated since the last ClearFreshlyInstalledApps; LoadApps does not
		/// rebuild this list and it is not saved here.
		/// </summary>
		private List<App> freshlyInstalledApps;
		/// <summary>
		/// Cache of desktop entries that sit directly inside a secure folder; GetSecuredAppPackages
		/// builds it on demand and ResetSecureAppsList clears it.
		/// </summary>
		private IEnumerable<IAppUniqueInfo> securedAppPackages;
		/// <summary>
		/// Custom labels and icon packs, read from storage once and kept for the life of the
		/// service; each change writes the whole object back.
		/// </summary>
		private AppsCustomMetadata appsCustomMetadata;

		/// <summary>
		/// Maps each profile's serial number to its UserHandle. LoadApps rebuilds it, LaunchApp
		/// uses it to pick the profile to start in, and Dispose disposes the handles.
		/// </summary>
		public Dictionary<long, UserHandle> UserHandleDictionary { get; private set; }

		public int DesktopCount { get; set; }

		// events
		public event AppListEventHandlerAsync DesktopAppsAddedAsync; // called when apps are added to the desktop e.g. tiling all apps or inside of a folder
		public event AppUniqueInfoListEventHandlerAsync DesktopAppsRemovedAsync; // called when apps are moved/removed from the desktop e.g. moved into a folder or deleted
		public event AppUniqueInfoEventHandler RequestToHighlightDesktopApp; // shows the desktop and highlights a particular app
		/// <summary>
		/// Raised by PinApps with only the apps newly added to the tile area.
		/// </summary>
		public event AppListEventHandler AppsTiled;
		/// <summary>
		/// Raised by PinApps with only the apps newly added to the taskbar.
		/// </summary>
		public event AppListEventHandler AppsPinned;
		/// <summary>
		/// Raised by RemoveAppsFromDesktopView with the deleted folders, and by
		/// RemoveShortcutsFromDesktopFolder with the removed shortcut entries.
		/// </summary>
		public event DesktopAppListEventHandler DesktopFoldersOrShortcutsDeleted;
		/// <summary>
		/// Also raised by ResetSecureAppsList, AppUpdated and AppUninstalled; none of these callers
		/// awaits the returned Task.
		/// </summary>
		public event EventHandlerAsync AppsRemovedOrAddedAsync; // occurs when the installed apps are refreshed
		/// <summary>
		/// Raised from a thread-pool task after UnhideApp, so its handlers run off the UI thread.
		/// </summary>
		public event EventHandler AppUnhiddenOnBackgroundThread;
		/// <summary>
		/// Raised from a task started on the UI thread after an uninstall or a hide, so its
		/// handlers run off the UI thread.
		/// </summary>
		public event AppPackageEventHandler AppUninstalledBackgroundThread;
		/// <summary>
		/// Raised when tile order, labels or the secure set change; it carries no detail of what
		/// changed.
		/// </summary>
		public event EventHandler TiledAppsChanged;
		public event EventHandler PinnedAppsChanged;
		/// <summary>
		/// Raised after recents change, and also on every label change and every secure reset.
		/// </summary>
		public event EventHandler RecentlyUsedAppsChanged;
		public event EventHandler AppLabelChanged;
		/// <summary>
		/// Raised by UpdateDesktopAppLocationToLocalStorage when an entry's IsSecure flips, with
		/// its package and the new flag.
		/// </summary>
		public event FolderSecurityEventHandler FolderSecurityChanged;
		/// <summary>
		/// Raised, without awaiting, after a desktop entry's label, position, folder or security
		/// has been updated.
		/// </summary>
		public event AppUniqueInfoEventHandlerAsync DesktopAppChangedAsync;

		/// <summary>
		/// Reads MainActivityInstance for services and strings, so it must run after the main
		/// activity is set up. Builds the default desktop and then calls LoadApps, so every list is
		/// filled before the constructor returns.
		/// </summary>
		public AppServiceBase()
		{
			Android.Util.Log.Info(TAG, "Inside AppService Constructor");
			launcherAppsService = (LauncherApps)mainActivity.GetSystemService(Context.LauncherAppsService);
			hiddenApps = new List<App>();
			// Must run before the WelcomeVideoApps loop below. Because this virtual call is made
			// from a constructor, a subclass override runs before that subclass's own constructor
			// body.
			InitializeYoutubeVideos();
			// This PC sits at grid cell (0,0) and takes its label from the file explorer service.
			thisPCDesktopApp = new DesktopApp { PackageName = ThisPCPackageName, Label = mainActivity.FileExplorerService.ThisPCFolderName, AppType = AppType.SystemFolderShortcut, IconResource = Resource.Drawable.thisPC, GridX = 0, GridY = 0 };
			// The recycle bin uses its folder path as PackageName and the Files media type name as
			// Name; GetFileMetadataAsync and LoadIcon read that Name back through
			// GetStorageMediaType.
			recycleBinDesktopApp = new DesktopApp { PackageName = mainActivity.MemoryService.RecycleBinFolderPath, Label = mainActivity.FileExplorerService.RecycleBinFolderName, AppType = AppType.RecycleBinFolder, Name = StorageMediaType.Files.ToString(), GridX = 1, GridY = 0 };
			// Install placeholders are File entries whose PackageName is a store URL. Their order
			// must match MicrosoftAppPackages, because DesktopAppsProcessing pairs the two arrays
			// by index.
			MicrosoftAppsToInstall = new DesktopApp[]
			{
					new DesktopApp { PackageName = "https://play.google.com/store/apps/details?id=com.microsoft.office.word", Label = "Install Word", AppType = AppType.File },
					new DesktopApp { PackageName = "https://play.google.com/store/apps/details?id=com.microsoft.office.excel", Label = "Install Excel", AppType = AppType.File },
					new DesktopApp { PackageName = "https://play.google.com/store/apps/details?id=com.microsoft.office.powerpoint", Label = "Install PowerPoint", AppType = AppType.File },
					new DesktopApp { PackageName = "https://play.google.com/store/apps/details?id=com.microsoft.office.outlook", Label = "Install Outlook", AppType = AppType.File },
					new DesktopApp { PackageName = "https://play.google.com/store/apps/details?id=com.microsoft.office.onenote", Label = "Install OneNote", AppType = AppType.File },
			};

			// Default layout: row 0 holds This PC and the recycle bin, row 1 three system apps and
			// row 2 two folders. The folder children added below have no grid cell set.
			defaultDesktopApps = new List<DesktopApp>
			{
					thisPCDesktopApp,
					recycleBinDesktopApp,
					new DesktopApp { PackageName = "com.android.chrome",  AppType = AppType.App, GridX = 0, GridY = 1 },
					new DesktopApp { PackageName = "com.android.settings",  AppType = AppType.App, GridX = 1, GridY = 1 },
					new DesktopApp { PackageName = "com.android.vending",  AppType = AppType.App, GridX = 2, GridY = 1 },
					new DesktopApp { GridX = 0, GridY = 2, Label = "Microsoft Office", PackageName = MicrosoftFolderPackageName, AppType = AppType.Folder  },
					new DesktopApp { GridX = 1, GridY = 2, Label = "Welcome", PackageName = WelcomeFolderPackageName, AppType = AppType.Folder },
			};


			// Each welcome video becomes a child of the Welcome folder through ParentId.
			foreach (var video in WelcomeVideoApps.Values)
			{
				video.ParentId = WelcomeFolderPackageName;
				defaultDesktopApps.Add(video);
			}

			// Install placeholders become children of the MicrosoftFolderPackageName folder;
			// DesktopAppsProcessing later swaps each one for the real app when its package is
			// installed.
			foreach (var app in MicrosoftAppsToInstall)
			{
				app.ParentId = MicrosoftFolderPackageName;
				defaultDesktopApps.Add(app);
			}

			// Fills every list now, so the getters need no reload on first use.
			LoadApps();
		}

		/// <summary>
		/// Paired by index with MicrosoftAppsToInstall: entry i is the package that the i-th
		/// placeholder installs.
		/// </summary>
		public string[] MicrosoftAppPackages = { "com.microsoft.office.word", "com.microsoft.office.excel", "com.microsoft.office.powerpoint", "com.microsoft.office.outlook", "com.microsoft.office.onenote" };
		public string[] WelcomeVideoAppsIds = { "com.microsoft.office.word", "com.microsoft.office.excel", "com.microsoft.office.powerpoint", "com.microsoft.office.outlook", "com.microsoft.office.onenote" };

		/// <summary>
		/// Fills the video dictionaries keyed by int: the first entry goes to walkthroughVideoApps
		/// and the rest to welcomeVideoApps, and only the welcome ones are placed on the default
		/// desktop. Labels come from string resources, so mainActivity must be available.
		/// </summary>
		protected virtual void InitializeYoutubeVideos()
		{
			walkthroughVideoApps.Add(1, new DesktopApp { PackageName = "https://youtu.be/wp1POUwLZdU", Label = mainActivity.GetString(Resource.String.helpPage_surfaceDuoShowcase_video), AppType = AppType.File });
			welcomeVideoApps.Add(3, new DesktopApp { PackageName = "https://youtu.be/8i-TmG3js6Q", Label = mainActivity.GetString(Resource.String.helpPage_foldableDevicesSupport_video), AppType = AppType.File });
			welcomeVideoApps.Add(4, new DesktopApp { PackageName = "https://youtu.be/Cl_hAvVq3Ec", Label = mainActivity.GetString(Resource.String.helpPage_dragAndDrop_video), AppType = AppType.File });
			welcomeVideoApps.Add(5, new DesktopApp { PackageName = "https://youtu.be/oh34pCKgKqE", Label = mainActivity.GetString(Resource.String.helpPage_folderSecurity_video), AppType = AppType.File });
			welcomeVideoApps.Add(6, new DesktopApp { PackageName = "https://youtu.be/cYfyxVBokWE", Label = mainActivity.GetString(Resource.String.helpPage_keyboardAndMouse_video), AppType = AppType.File });
		}


		/// <summary>
		/// Gives each of these lists a new empty object. hiddenApps is not replaced here (LoadApps
		/// clears it separately), and freshlyInstalledApps is left untouched.
		/// </summary>
		private void InitializeAppsList()
		{
			UserHandleDictionary = new Dictionary<long, UserHandle>();
			allInstalledApps = new List<App>();
			desktopApps = new List<DesktopApp>();
			tiledApps = new List<App>();
			pinnedApps = new List<App>();
			recentlyUsedApps = new List<App>();
		}

		/// <summary>
		/// Rebuilds every list from the system and from storage. Stored tiled, pinned, desktop and
		/// recent lists supply positions; when storage returns null, defaults or empty lists take
		/// their place. Each launcher activity of each profile becomes an App with the live label
		/// and LauncherActivityInfo, and a stored entry that matches it through FindUniqueItem
		/// receives those live values and joins the matching field list. The stored entries then
		/// pass through the processing hooks, and each list is sorted. All list objects are
		/// replaced, so references held elsewhere go stale.
		/// </summary>
		public void LoadApps()
		{
			InitializeAppsList();
			Intent i = new Intent(Intent.ActionMain, null);
			i.AddCategory(Intent.CategoryLauncher);
			mainActivity.PackageManager.QueryIntentActivities(i, 0);
			IEnumerable<App> loadedTiledApps = mainActivity.LocalStorageService.LoadTiledAppsFromStorage();
			hiddenAppPackages = mainActivity.LocalStorageService.GetHiddenAppsFromStorage();
			// A null stored list means nothing was saved yet, so the package-only defaults are
			// matched instead.
			IEnumerable<App> tiledApps = loadedTiledApps ?? defaultTiledApps;
			IEnumerable<App> pinnedApps = mainActivity.LocalStorageService.LoadPinnedAppsFromStorage() ?? new List<App>();
			List<DesktopApp> desktopApps = mainActivity.LocalStorageService.LoadDesktopAppsFromStorage();
			IEnumerable<App> recentlyUsedApps = (IEnumerable<App>)mainActivity.LocalStorageService.LoadRecentlyUsedAppsFromStorage() ?? new List<App>();
			// Labels from this object can override activity labels below, and the
			// LauncherActivityInfo of each app is handed back to it.
			AppsCustomMetadata appsCustomMetadata = GetAppsCustomMetadata();
			// Applied after reading, so the defaults are used only when storage returned null, not
			// when it returned an empty list.
			desktopApps = desktopApps ?? defaultDesktopApps;

			// hiddenApps keeps the same list object across reloads, unlike the other lists.
			hiddenApps.Clear();
			UserManager userManager = (UserManager)mainActivity.GetSystemService(Context.UserService);
			// The UserManager wrapper is disposed when the loop ends.
			using (userManager)
			{
				UserHandle myUserHandle = Process.MyUserHandle();
				// The serial of the current profile decides which profile counts as main; apps
				// from that profile keep their plain package names.
				long myUserSerialNo = userManager.GetSerialNumberForUser(myUserHandle);

				foreach (UserHandle userHandle in userManager.UserProfiles)
				{
					long userSerialNo = userManager.GetSerialNumberForUser(userHandle);
					bool isUserMain = myUserSerialNo == userSerialNo;
					// Add would throw on a repeated serial; the dictionary was emptied by
					// InitializeAppsList at the start of this load.
					UserHandleDictionary.Add(key: userSerialNo, value: userHandle);

					if (launcherAppsService != null)
					{
						foreach (LauncherActivityInfo launcherActivityInfo in launcherAppsService.GetActivityList(null, userHandle))
						{
							var applicationInfo = launcherActivityInfo.ApplicationInfo;
							// Apps from other profiles get the serial appended: package
							// com.example in the profile with serial 10 becomes "com.example:10".
							// This keeps the same package in two profiles distinct in every list,
							// in storage and in the hidden set.
							string appPackageName = isUserMain ? applicationInfo.PackageName : $"{applicationInfo.PackageName}:{userSerialNo}";
							string appName = launcherActivityInfo.Name;
							var appUniqueInfo = new AppUniqueInfo(appPackageName, appName);
							// The label comes from the custom metadata, which is also given the
							// activity's own label.
							string label = appsCustomMetadata.GetLabel(appUniqueInfo, launcherActivityInfo.Label);
							appsCustomMetadata.SetLauncherActivityInfo(appUniqueInfo, launcherActivityInfo);

							var app = new App
							{
								PackageName = appPackageName,
								Name = appName,
								Label = label,
								LauncherActivityInfo = launcherActivityInfo,
								HasDynamicIcon = DynamicIconApps.Contains(appPackageName)
							};

							// Hidden apps are collected separately and skipped before any stored
							// list is matched, so for this load they are absent from the desktop,
							// tiles, taskbar and recents.
							if (hiddenAppPackages.Contains(appPackageName))
							{
								hiddenApps.Add(app);
								continue;
							}
							allInstalledApps.Add(app);

							// Matching follows FindUniqueItem's rule: same package, and equal
							// names or an empty name on either side.
							DesktopApp installedApp = FindUniqueItem(desktopApps, appUniqueInfo);

							// The stored entry, with its own position fields, is reused only when
							// its AppType equals that of the App built above, whose initializer
							// sets no AppType; CopyAppProperties then refreshes its identity and
							// label.
							if (installedApp != null && installedApp.AppType == app.AppType)
							{
								CopyAppProperties(installedApp, app);
								this.desktopApps.Add(installedApp);
							}

							App tiledApp = FindUniqueItem(tiledApps, appUniqueInfo);
							if (tiledApp != null && tiledApp.AppType == app.AppType)
							{
								CopyAppProperties(tiledApp, app);
								this.tiledApps.Add(tiledApp);
							}

							App pinnedApplication = FindUniqueItem(pinnedApps, appUniqueInfo);
							if (pinnedApplication != null && pinnedApplication.AppType == app.AppType)
							{
								CopyAppProperties(pinnedApplication, app);
								this.pinnedApps.Add(pinnedApplication);
							}

							App recentlyUsedApplication = FindUniqueItem(recentlyUsedApps, appUniqueInfo);
							if (recentlyUsedApplication != null && recentlyUsedApplication.AppType == app.AppType)
							{
								CopyAppProperties(recentlyUsedApplication, app);
								this.recentlyUsedApps.Add(recentlyUsedApplication);
							}
						}
					}
				}
			}

			// Receives the whole stored or default desktop list, not only the matched entries, so
			// folders, files and shortcuts, which have no launcher activity, are added there.
			DesktopAppsProcessing(desktopApps);

			// Stored or default tile entries whose AppType is not None are appended after the
			// matched ones. OrderBy is stable, so entries with equal SortRank keep this insertion
			// order.
			this.tiledApps.AddRange(tiledApps.Where(app => app != null && app.AppType != AppType.None));
			this.tiledApps = this.tiledApps.OrderBy(t => t.SortRank).ToList();
			// Subclass hook, called after the tile list is sorted.
			TiledAppsProcessing(this.tiledApps);

			this.pinnedApps.AddRange(pinnedApps.Where(app => app != null && app.AppType != AppType.None));
			this.pinnedApps = this.pinnedApps.OrderBy(t => t.SortRank).ToList();
			PinnedAppsProcessing(this.pinnedApps);

			// Alphabetical by Label, using the default string comparer.
			this.allInstalledApps = this.allInstalledApps.OrderBy(t => t.Label).ToList();

			this.recentlyUsedApps = this.recentlyUsedApps.OrderBy(t => t.SortRank).ToList();

			// Last hook, called once all lists are built and sorted.
			AnyOtherProcessing();
		}

		/// <summary>
		/// Copies identity and live data from the newly built App onto a stored entry; other fields
		/// of the stored entry, such as SortRank, stay as they were.
		/// </summary>
		private void CopyAppProperties(App targetApp, App sourceApp)
		{
			targetApp.Label = sourceApp.Label;
			targetApp.PackageName = sourceApp.PackageName;
			targetApp.Name = sourceApp.Name;
			targetApp.LauncherActivityInfo = sourceApp.LauncherActivityInfo;
			targetApp.HasDynamicIcon = sourceApp.HasDynamicIcon;
		}

		/// <summary>
		/// Empty hook for subclasses, run at the end of LoadApps.
		/// </summary>
		protected virtual void AnyOtherProcessing()
		{ }

		/// <summary>
		/// Empty hook that receives the sorted tile list from LoadApps.
		/// </summary>
		protected virtual void TiledAppsProcessing(List<App> tiledpApps)
		{ }

		/// <summary>
		/// Empty hook that receives the sorted taskbar list from LoadApps.
		/// </summary>
		protected virtual void PinnedAppsProcessing(List<App> pinnedApps)
		{ }

		/// <summary>
		/// Copies the stored or default desktop entries into this.desktopApps. Entries with AppType
		/// None are dropped, and an install placeholder inside the MicrosoftFolderPackageName
		/// folder is replaced by an App entry once its package is installed. Example: a placeholder
		/// equal to MicrosoftAppsToInstall[2] makes the loop look up MicrosoftAppPackages[2]; if
		/// that package is in allInstalledApps, a new App-type entry in the same folder is added
		/// and the placeholder is not. Ends by moving entries whose folder no longer exists to the
		/// top level.
		/// </summary>
		protected virtual void DesktopAppsProcessing(List<DesktopApp> initialDesktopApps)
		{
			foreach (DesktopApp desktopApp in initialDesktopApps)
			{
				bool shouldAddDesktopAppToList = true;

				if (desktopApp.AppType != AppType.None)
				{
					if (desktopApp.ParentId == MicrosoftFolderPackageName && desktopApp.AppType == AppType.File)
					{
						//iterate through MicrosoftAppsToInstall over here

						for (int i = 0; i < MicrosoftAppPackages.Length; i++)
						{
							// Placeholders are matched by their URL string against the array built
							// in the constructor.
							if (desktopApp.PackageName == MicrosoftAppsToInstall[i].PackageName)
							{
								// allInstalledApps is already filled, because LoadApps calls this
								// method after its enumeration loop. Hidden packages are not in
								// it, so a hidden app keeps its placeholder.
								var app = allInstalledApps.FirstOrDefault(t => t.PackageName == MicrosoftAppPackages[i]);
								if (app != null)
								{
									shouldAddDesktopAppToList = false;
									// The replacement has no grid cell set and takes its label and
									// activity info from the installed app.
									var desktopAppToAdd = new DesktopApp
									{
										PackageName = app.PackageName,
										AppType = AppType.App,
										ParentId = MicrosoftFolderPackageName,
										Label = app.Label,
										LauncherActivityInfo = app.LauncherActivityInfo
									};
									this.desktopApps.Add(desktopAppToAdd);
								}
							}
						}
					}
				}
				else
				{
					shouldAddDesktopAppToList = false;
				}

				if (shouldAddDesktopAppToList)
				{
					this.desktopApps.Add(desktopApp);
				}
			}

			// Runs on the field list after all additions, so folders added in this pass count as
			// existing parents.
			SanitizeDesktopAppsFolderIds(this.desktopApps);
		}

		/// <summary>
		/// True when any desktop entry, folder or not, has this package name.
		/// </summary>
		private bool IsValidDesktopFolder(string folderId)
		{
			return GetDesktopApps().Exists(t => t.PackageName == folderId);
		}

		//When an application is removed from a folder view and it was the last item, the folder package id isn't reset to null.
		//This fixes that issue.
		private void SanitizeDesktopAppsFolderIds(List<DesktopApp> desktopApps)
		{
			// A parent counts as present when any entry in the same list has that PackageName;
			// otherwise the child moves to the top level because its ParentId is cleared.
			foreach (var appInsideFolder in desktopApps.FindAll(t => !string.IsNullOrEmpty(t.ParentId)))
			{
				if (!desktopApps.Any(t => t.PackageName == appInsideFolder.ParentId))
				{
					appInsideFolder.ParentId = null;
				}
			}
		}

		/// <summary>
		/// Lazy getters: each one reloads every list through LoadApps when its own field is null,
		/// then returns the live field list, which callers can change in place.
		/// </summary>
		public List<App> GetAllInstalledApps()
		{
			if (allInstalledApps == null)
			{
				LoadApps();
			}
			return allInstalledApps;
		}

		public List<App> GetAllHiddenApps()
		{
			if (hiddenApps == null)
			{
				LoadApps();
			}
			return hiddenApps;
		}

		/// <summary>
		/// Creates an empty list on first use instead of loading; only AppUpdated fills it.
		/// </summary>
		public List<App> GetFreshlyInstalledApps()
		{
			if (freshlyInstalledApps == null)
			{
				freshlyInstalledApps = new List<App>();
			}
			return freshlyInstalledApps;
		}

		public List<App> GetTiledApps()
		{
			if (tiledApps == null)
			{
				LoadApps();
			}
			return tiledApps;
		}

		public List<App> GetPinnedApps()
		{
			if (pinnedApps == null)
			{
				LoadApps();
			}
			return pinnedApps;
		}

		/// <summary>
		/// Returns a new list of direct children. ParentId is compared by plain string equality, so
		/// null and the empty string are different ids here.
		/// </summary>
		public List<DesktopApp> GetAppsInsideFolder(string currentFolderId)
		{
			var appsInFolder = GetDesktopApps().FindAll(t => t.ParentId == currentFolderId);
			return appsInFolder;
		}

		/// <summary>
		/// Installed apps that are not direct children of a secure folder. A secured entry excludes
		/// an app when the packages match and the secured Name is empty or equal to the app's Name,
		/// so a package-only secured entry excludes every activity of that package.
		/// </summary>
		public List<App> GetUnsecuredAppPackages()
		{
			var securedUniqueAppInfoList = GetSecuredAppPackages();

			return mainActivity.AppService.GetAllInstalledApps().FindAll(t =>
				!securedUniqueAppInfoList.Any(s => s.PackageName == t.PackageName && (string.IsNullOrEmpty(s.Name) || s.Name == t.Name)));
		}

		/// <summary>
		/// The same secure filter applied to the freshly installed list, followed by dropping any
		/// package in the hidden set.
		/// </summary>
		public List<App> GetUnsecuredFreshApps()
		{
			var securedAppPackages = GetSecuredAppPackages();

			return GetFreshlyInstalledApps().FindAll(t =>
				!securedAppPackages.Any(s => s.PackageName == t.PackageName && (string.IsNullOrEmpty(s.Name) || s.Name == t.Name)))
				.FindAll(t => !hiddenAppPackages.Any(s => s == t.PackageName));
		}

		/// <summary>
		/// Filters recents by the secure rule and keeps at most RecentViewAppsCount of them; Take
		/// with zero or a negative count yields none.
		/// </summary>
		public List<App> GetUnsecuredRecentlyUsedApps()
		{
			var securedAppPackages = GetSecuredAppPackages();

			return GetRecentlyUsedApps().Where(t => !securedAppPackages.Any(s => s.PackageName == t.PackageName && (string.IsNullOrEmpty(s.Name) || s.Name == t.Name))).Take(mainActivity.LauncherSettings.RecentViewAppsCount).ToList();
		}

		/// <summary>
		/// Tile list minus secured entries, using the same matching rule.
		/// </summary>
		public List<App> GetUnsecuredTiledApps()
		{
			var securedAppPackages = GetSecuredAppPackages();

			return GetTiledApps().FindAll(t => !securedAppPackages.Any(s => s.PackageName == t.PackageName && (string.IsNullOrEmpty(s.Name) || s.Name == t.Name)));
		}

		/// <summary>
		/// Taskbar list minus secured entries, using the same matching rule.
		/// </summary>
		public List<App> GetUnsecuredPinnedApps()
		{
			var securedAppPackages = GetSecuredAppPackages();

			return mainActivity.AppService.GetPinnedApps().FindAll(t => !securedAppPackages.Any(s => s.PackageName == t.PackageName && (string.IsNullOrEmpty(s.Name) || s.Name == t.Name)));
		}

		/// <summary>
		/// Builds the secure set on first use: first the desktop folders with IsSecure, then every
		/// desktop entry whose ParentId is one of them. Only direct children count, and the folders
		/// themselves are not in the set. The result stays cached until ResetSecureAppsList, so
		/// changes to IsSecure or ParentId need that reset to take effect.
		/// </summary>
		private IEnumerable<IAppUniqueInfo> GetSecuredAppPackages()
		{
			if (securedAppPackages == null)
			{
				//securedApps are first level container
				var securedFolders = GetDesktopApps().FindAll(t => t.AppType == AppType.Folder && t.IsSecure);
				var securedApps = GetDesktopApps().FindAll(t => securedFolders.Any(r => r.PackageName == t.ParentId));
				securedAppPackages = securedApps;

				securedAppPackages = securedAppPackages ?? new List<AppUniqueInfo>();
			}

			return securedAppPackages;
		}

		/// <summary>
		/// Loaded from storage on the first call; later app reloads reuse the same object.
		/// </summary>
		public AppsCustomMetadata GetAppsCustomMetadata()
		{
			if (appsCustomMetadata == null)
			{
				appsCustomMetadata = mainActivity.LocalStorageService.GetAppsCustomMetadataFromStorage();
			}

			return appsCustomMetadata;
		}

		/// <summary>
		/// Only apps that are installed and visible can take an icon pack; the whole metadata
		/// object is then saved. No event is raised here.
		/// </summary>
		public void UpdateIconPackOfCustomMetadata(IAppUniqueInfo appUniqueInfo, string iconPackPackageName, Bitmap newBitmap)
		{
			var app = FindUniqueItem(GetAllInstalledApps(), appUniqueInfo);
			if (app == null)
			{
				return;
			}
			var launcherActivityInfo = app.LauncherActivityInfo;
			AppsCustomMetadata metadata = GetAppsCustomMetadata();
			metadata.AddIconPack(appUniqueInfo, launcherActivityInfo, iconPackPackageName, newBitmap);
			mainActivity.LocalStorageService.SaveAppsCustomMetadataToStorage(metadata);
		}

		/// <summary>
		/// Handles an intent that carries a pin-shortcut request from another app. Pin requests
		/// exist from API level 26, so older devices and null intents are ignored. Invalid requests
		/// and other request types such as widgets are ignored too, and any exception is swallowed.
		/// </summary>
		internal void ProcessShortcutPinning(Intent intent)
		{
			try
			{
				if (intent == null || (int)Build.VERSION.SdkInt < 26)
				{
					return;
				}
				LauncherApps.PinItemRequest request = launcherAppsService.GetPinItemRequest(intent);
				if (request == null || !request.IsValid)
				{
					return;
				}
				if (request.RequestType == PinItemRequestType.Shortcut)
				{
					AcceptShortcutPinning(request);
				}
			}
			catch { }
		}

		/// <summary>
		/// Accepts a pinned shortcut only when the shortcut's target activity belongs to the
		/// package that published it, then stores it on the desktop with its badged icon. The
		/// stored PackageName joins package and shortcut id with "||||": "com.example" and
		/// "compose" give "com.example||||compose".
		/// </summary>
		private void AcceptShortcutPinning(LauncherApps.PinItemRequest pinItemRequest)
		{
			ShortcutInfo shortcutInfo = pinItemRequest.ShortcutInfo;

			if (shortcutInfo.Activity.PackageName != shortcutInfo.Package)
			{
				return; //goodbye imposter.
			}

			// Any exception after this line is caught by ProcessShortcutPinning, with the request
			// already accepted.
			pinItemRequest.Accept();

			var drawable = launcherAppsService.GetShortcutBadgedIconDrawable(shortcutInfo, 1);
			Bitmap bitmapIcon = mainActivity.ConvertDrawableToBitmap(drawable);
			string shortcutLabel = shortcutInfo.Label();

			var packageName = shortcutInfo.Package + "||||" + shortcutInfo.Id;
			AcceptPinDesktopShortcut(packageName, shortcutLabel, bitmapIcon);
		}

		/// <summary>
		/// Starts a published shortcut in the current profile only. Each failure shows a toast; the
		/// first failure in this service's lifetime is also reported through
		/// SendEmailForBenignException, and later ones are not.
		/// </summary>
		public void LaunchShortcut(string shortcutPackage, string shortcutId)
		{
			Exception exception = null;
			try
			{
				UserHandle appUserHandle = Process.MyUserHandle();
				launcherAppsService.StartShortcut(shortcutPackage, shortcutId, null, null, appUserHandle);
			}
			catch (ActivityNotFoundException e)
			{
				exception = e;
				mainActivity.ShowToast(Resource.String.shortcutActivityNotFoundErrorMessage);
			}
			catch (System.Exception e)
			{
				exception = e;
				mainActivity.ShowToast(Resource.String.shortcutLaunchErrorMessage);
			}

			if (exception != null)
			{
				if (!sentEmail)
				{
					sentEmail = true;
					string extraDetails = $"Method:{nameof(AppServiceBase)}.{nameof(LaunchShortcut)}. Package={shortcutPackage}, ShortCutId={shortcutId}";
					mainActivity.SendEmailForBenignException(exception, extraDetails);
				}
			}
		}

		/// <summary>
		/// Set once by LaunchShortcut, so at most one failure report is sent per service instance.
		/// </summary>
		private bool sentEmail = false;

		public void SaveAppsCustomMetadataToStorage()
		{
			var appsCustomMetadata = GetAppsCustomMetadata();
			mainActivity.LocalStorageService.SaveAppsCustomMetadataToStorage(appsCustomMetadata);
		}

		/// <summary>
		/// Saves a trimmed custom label for an installed app and pushes it to every list that shows
		/// the app. Apps missing from allInstalledApps are skipped, but a null label throws at Trim
		/// before that check.
		/// </summary>
		public void UpdateLabelOfCustomMetadata(IAppUniqueInfo appUniqueInfo, string newLabel)
		{
			var app = FindUniqueItem(GetAllInstalledApps(), appUniqueInfo);
			newLabel = newLabel.Trim();

			if (app != null)
			{
				var launcherActivityInfo = app.LauncherActivityInfo;
				AppsCustomMetadata metadata = GetAppsCustomMetadata();
				metadata.AddLabel(appUniqueInfo, launcherActivityInfo, newLabel);
				mainActivity.LocalStorageService.SaveAppsCustomMetadataToStorage(metadata);
				app.Label = newLabel;
				UpdateAppLabelForVariousViews(appUniqueInfo, newLabel);
			}
		}

		/// <summary>
		/// Removes the custom label and saves even when the app is not installed; for an installed
		/// app the label goes back to the activity's own label and the views are updated.
		/// </summary>
		public void RemoveLabelToCustomMetadata(IAppUniqueInfo appUniqueInfo)
		{
			AppsCustomMetadata metadata = GetAppsCustomMetadata();
			metadata.RemoveLabel(appUniqueInfo);
			mainActivity.LocalStorageService.SaveAppsCustomMetadataToStorage(metadata);
			var app = FindUniqueItem(GetAllInstalledApps(), appUniqueInfo);
			if (app != null)
			{
				var label = app.LauncherActivityInfo.Label;
				app.Label = label;
				UpdateAppLabelForVariousViews(appUniqueInfo, label);
			}
		}

		/// <summary>
		/// Removes the icon pack choice and saves; no event is raised here.
		/// </summary>
		public void RemoveIconPackToCustomMetadata(IAppUniqueInfo appUniqueInfo)
		{
			AppsCustomMetadata metadata = GetAppsCustomMetadata();
			metadata.RemoveIconPack(appUniqueInfo);
			mainActivity.LocalStorageService.SaveAppsCustomMetadataToStorage(metadata);
		}

		/// <summary>
		/// Sets the new label on the matching tile, desktop and recents entries, raising the tile
		/// and desktop events only for lists that held the app. RecentlyUsedAppsChanged and
		/// AppLabelChanged are raised on every call. Taskbar entries are not touched here.
		/// </summary>
		private void UpdateAppLabelForVariousViews(IAppUniqueInfo appUniqueInfo, string newLabel)
		{
			// update tiled apps
			var appToUpdate = FindUniqueItem(GetTiledApps(), appUniqueInfo);
			if (appToUpdate != null)
			{
				appToUpdate.Label = newLabel;
				OnTileAppChanged();
			}

			var desktopApp = FindUniqueItem(GetDesktopApps(), appUniqueInfo);
			if (desktopApp != null)
			{
				desktopApp.Label = newLabel;
				OnDesktopAppChanged(appUniqueInfo);
			}

			var recentlyUsedApp = FindUniqueItem(GetRecentlyUsedApps(), appUniqueInfo);
			if (recentlyUsedApp != null)
			{
				recentlyUsedApp.Label = newLabel;
			}

			RecentlyUsedAppsChanged?.Invoke(this, new EventArgs());
			AppLabelChanged?.Invoke(this, new EventArgs());
		}

		public List<App> GetRecentlyUsedApps()
		{
			if (recentlyUsedApps == null)
			{
				LoadApps();
			}
			return recentlyUsedApps;
		}

		/// <summary>
		/// Reloads every list when desktopApps is null; many methods here call this getter rather
		/// than reading the field.
		/// </summary>
		public List<DesktopApp> GetDesktopApps()
		{
			if (desktopApps == null)
			{
				LoadApps();
			}
			return desktopApps;
		}

		/// <summary>
		/// Resolves each identity to an object before raising the add event. An existing desktop
		/// entry wins over an installed app, so moving an entry keeps its folder, grid and security
		/// fields; identities that match neither are dropped silently.
		/// </summary>
		public void AddAppsToDesktopView(IEnumerable<IAppUniqueInfo> appUniqueInfoList, string folderPackage = null)
		{
			if (mainActivity.IsAppLayoutFrozen())
			{
				return;
			}

			var apps = new List<App>();
			foreach (var appUniqueInfo in appUniqueInfoList)
			{
				var app = FindUniqueItem(GetDesktopApps(), appUniqueInfo) ?? (App)FindUniqueItem(GetAllInstalledApps(), appUniqueInfo);

				if (app != null)
				{
					apps.Add(app);
				}
			}

			// apps is a List<App>, so this call binds to the list overload below.
			AddAppsToDesktopView(apps, folderPackage);
		}

		/// <summary>
		/// Only raises DesktopAppsAddedAsync; this method does not change desktopApps or storage
		/// itself. The folder check runs first, so a deleted target folder falls back to the
		/// desktop, and an empty list raises nothing. The handlers' Task is not awaited.
		/// </summary>
		public void AddAppsToDesktopView(List<App> apps, string folderPackage = null)
		{
			//if the folder was deleted while we were moving to it, put us back to desktop
			if (!string.IsNullOrEmpty(folderPackage) && !IsValidDesktopFolder(folderPackage))
			{
				folderPackage = null;
			}

			if (mainActivity.IsAppLayoutFrozen())
			{
				return;
			}

			if (apps.Count > 0)
			{
				DesktopAppsAddedAsync?.Invoke(this, new AppListEventArgs(apps, folderPackage));
			}
		}

		/// <summary>
		/// Shows the desktop and then asks listeners to highlight the entry. An entry inside a
		/// folder is replaced by its folder's id, since the folder is what the desktop shows;
		/// unknown identities raise nothing.
		/// </summary>
		public void HighlightDesktopApp(IAppUniqueInfo appUniqueInfo)
		{
			mainActivity.WindowsManagerBase.ShowDesktop();
			mainActivity.UpdateDynamicViewsVisibility(null, out _);
			var desktopApp = FindUniqueItem(GetDesktopApps(), appUniqueInfo);

			if (desktopApp != null)
			{
				if (!string.IsNullOrEmpty(desktopApp.ParentId))
				{
					IAppUniqueInfo folder = new AppUniqueInfo(desktopApp.ParentId);
					appUniqueInfo = folder;
				}
				RequestToHighlightDesktopApp?.Invoke(this, new AppUniqueInfoEventArgs(appUniqueInfo));
			}
		}

		/// <summary>
		/// Uses FindUniqueItem, so an identity without Name counts as tiled when any activity of
		/// its package is.
		/// </summary>
		public bool IsAppTiled(IAppUniqueInfo appUniqueInfo)
		{
			return FindUniqueItem(GetTiledApps(), appUniqueInfo) != null;
		}

		public bool IsAppPinned(IAppUniqueInfo appUniqueInfo)
		{
			return FindUniqueItem(GetPinnedApps(), appUniqueInfo) != null;
		}

		public bool IsAppOnDesktop(IAppUniqueInfo appUniqueInfo)
		{
			return FindUniqueItem(GetDesktopApps(), appUniqueInfo) != null;
		}

		/// <summary>
		/// Adds apps to the tile area, or to the taskbar when pinToTaskBar is true; the
		/// LockTiledApps setting blocks tile changes only. Apps already present are skipped,
		/// secured ones are skipped with a warning toast, and the rest are resolved to existing
		/// objects. Example: pinning three apps where one is already tiled and one sits in a secure
		/// folder leaves one; the warning shows, that app is appended, saved and announced, and the
		/// tile toast reports 1.
		/// </summary>
		public void PinApps(IEnumerable<IAppUniqueInfo> appUniqueInfoList, bool pinToTaskBar = false)
		{
			if (mainActivity.IsAppLayoutFrozen())
			{
				return;
			}

			if (!pinToTaskBar && mainActivity.LauncherSettings.LockTiledApps)
			{
				return;
			}

			var apps = pinToTaskBar ? GetPinnedApps() : GetTiledApps();
			// Deferred query; the Count calls and the loop below enumerate it, all before apps
			// changes.
			IEnumerable<IAppUniqueInfo> unTiledApps = appUniqueInfoList.Where(appUniqueInfo => FindUniqueItem(apps, appUniqueInfo) == null);

			var totalListOfSecuredAppPackages = GetSecuredAppPackages();

			// Contains uses the items' own equality, not FindUniqueItem's package-and-name rule.
			var alteredListOfUnTiledApps = unTiledApps.Where(t => !totalListOfSecuredAppPackages.Contains(t));

			if (alteredListOfUnTiledApps.Count() < unTiledApps.Count())
			{
				mainActivity.ShowToast(Resource.String.startView_pinnedApps_SecureAppAddWarning);
			}

			var toBeAdded = new List<App>();

			foreach (var appUniq in alteredListOfUnTiledApps)
			{
				// A desktop entry is preferred, then an existing tile, then the installed app, so
				// folders and shortcuts keep their stored fields.
				var app = FindUniqueItem(GetDesktopApps(), appUniq) ?? (App)FindUniqueItem(GetTiledApps(), appUniq) ?? (App)FindUniqueItem(GetAllInstalledApps(), appUniq);

				if (app != null)
				{
					toBeAdded.Add(app);
				}
			}

			if (!toBeAdded.Any())
			{
				return;
			}
			// New items go to the end of the list, so they show last until reordered.
			apps.AddRange(toBeAdded);

			if (pinToTaskBar)
			{
				AppsPinned?.Invoke(this, new AppListEventArgs(toBeAdded, null));
				SavePinnedAppsToStorage();
			}
			else
			{
				AppsTiled?.Invoke(this, new AppListEventArgs(toBeAdded, null));
				SaveTiledAppsToStorage();

				var tiledAppsMessage = string.Format(mainActivity.GetString(Resource.String.app_service_appsTiledFormat), toBeAdded.Count);
				mainActivity.ShowToast(tiledAppsMessage);
			}
		}

		/// <summary>
		/// Removes every recents entry with the package; when the given Name is empty, all
		/// activities of that package go. The list is saved and the event raised even when nothing
		/// matched.
		/// </summary>
		public void RemoveRecentApp(IAppUniqueInfo appUniqueInfo)
		{
			var apps = GetRecentlyUsedApps();
			apps.RemoveAll(t => t.PackageName == appUniqueInfo.PackageName && (string.IsNullOrEmpty(appUniqueInfo.Name) || t.Name == appUniqueInfo.Name));
			mainActivity.LocalStorageService.SaveRecentlyUsedAppsToStorage(apps);
			RecentlyUsedAppsChanged?.Invoke(this, new EventArgs());
		}

		/// <summary>
		/// Launches an app by package and activity name. Packages that are not dual apps start
		/// through LauncherApps in the profile whose serial the parse returns; the rest use the
		/// package's default launch intent, with an explicit component as fallback. Recents and
		/// notification data are keyed by the original appPackageName, including any profile
		/// suffix. Any exception is logged and shown as a toast.
		/// </summary>
		public void LaunchApp(string appName, string appPackageName)
		{
			try
			{
				var packageName = appPackageName.ParsePackageNameForDualApps(out var isDualApp, out var uniqueHandleSerialNo);
				if (!string.IsNullOrEmpty(packageName))
				{
					if (!isDualApp)
					{
						// Without an activity name, the first installed activity of the package is
						// used.
						if (string.IsNullOrEmpty(appName))
						{
							var firstApp = FindAllItems(GetAllInstalledApps(), packageName).FirstOrDefault();
							if (firstApp != null)
							{
								appName = firstApp.Name;
							}
						}
						ComponentName component = appName != null ? new ComponentName(packageName, appName) : null;
						// The serial from the parse selects the profile; the indexer throws when
						// no such serial was loaded, and the outer catch reports that.
						UserHandle userHandle = mainActivity.AppService.UserHandleDictionary[uniqueHandleSerialNo];
						if (userHandle != null)
						{
							// This path returns here, before the recents update further down.
							launcherAppsService.StartMainActivity(component, userHandle, null, null);
							return;
						}
					}

					// With more than one launchable activity, the || below skips the default
					// intent and starts the named component directly. Example: two activities and
					// appName set start only that activity.
					int launchableActivitiesCount = FindAllItems(mainActivity.AppService.GetAllInstalledApps(), packageName).Count();
					var launchIntent = mainActivity.PackageManager.GetLaunchIntentForPackage(packageName);
					// Multi-screen mode asks for a new task in the adjacent window; multi-task
					// also allows a further instance of an already running task.
					if (mainActivity.LauncherSettings.LaunchAppsInMultiScreen)
					{
						launchIntent.AddFlags(ActivityFlags.NewTask | ActivityFlags.LaunchAdjacent);
						if (mainActivity.LauncherSettings.LaunchAppsInMultiTask)
						{
							launchIntent.AddFlags(ActivityFlags.MultipleTask);
						}
					}

					if (launchableActivitiesCount > 1 || !mainActivity.TryStartActivity(launchIntent))
					{
						var secondaryIntent = new Intent(Intent.ActionMain);
						if (!string.IsNullOrEmpty(appName))
						{
							secondaryIntent.SetComponent(new ComponentName(packageName, appName));
							mainActivity.TryStartActivity(secondaryIntent, Resource.String.appLaunchErrorMessage);
						}
					}

					mainActivity.AppService.UpdateRecentlyUsedAppsList(new AppUniqueInfo(appPackageName, appName));
					mainActivity.NotificationDataList.RemoveNotificationData(appPackageName);
				}
			}
			catch (Exception ex)
			{
				Android.Util.Log.Error(TAG, $"LaunchApp. Exception: {ex}");
				mainActivity.ShowToast(Resource.String.appControl_appLaunchError);
			}
		}

		/// <summary>
		/// Moves an app to the front of recents and caps the list length. Apps that are not
		/// installed, or are hidden, are ignored, and an app that is already first returns without
		/// saving. With a cap of 5 and five entries, a new app trims the last entry and is
		/// inserted, leaving 5; an app already in third place is removed first, leaving 4, so
		/// nothing is trimmed. A cap of zero or less clears the list.
		/// </summary>
		public void UpdateRecentlyUsedAppsList(AppUniqueInfo recentlyUsedAppInfo)
		{
			App recentlyUsedApp = FindUniqueItem(GetAllInstalledApps(), recentlyUsedAppInfo);
			if (recentlyUsedApp == null)
			{
				return;
			}

			var recentlyUsedApps = GetRecentlyUsedApps();
			if (recentlyUsedApps.Count > 0 &&
					recentlyUsedApps[0].PackageName == recentlyUsedApp.PackageName)
			{
				if (string.IsNullOrEmpty(recentlyUsedApp.Name) ||
							recentlyUsedApps[0].Name == recentlyUsedApp.Name)
				{
					// nothing to do. the given app has been most recently used and recently used app list is already updated.
					return;
				}
			}

			// Removes earlier entries of the same app, so it appears only once.
			recentlyUsedApps.RemoveAll(t => t.PackageName == recentlyUsedApp.PackageName &&
							(string.IsNullOrEmpty(recentlyUsedApp.Name) || t.Name == recentlyUsedApp.Name));

			if (mainActivity.LauncherSettings.RecentViewAppsCount > 0)
			{
				// The loop leaves room for exactly one insertion at index 0.
				while (recentlyUsedApps.Count >= mainActivity.LauncherSettings.RecentViewAppsCount)
				{
					recentlyUsedApps.RemoveAt(recentlyUsedApps.Count - 1);
				}
				recentlyUsedApps.Insert(0, recentlyUsedApp);
			}
			else
			{
				recentlyUsedApps.Clear();
			}
			mainActivity.LocalStorageService.SaveRecentlyUsedAppsToStorage(recentlyUsedApps);
			RecentlyUsedAppsChanged?.Invoke(this, new EventArgs());
		}

		/// <summary>
		/// Removes entries from the desktop. An entry matches when its identity matches a given one
		/// or its ParentId equals a given package, so deleting a folder also removes its direct
		/// children. Deleted folders are reported and unpinned from tiles and taskbar, subject to
		/// those methods' own checks. The removal event and the save run even when nothing matched,
		/// and a secure entry among the matches resets the secure cache.
		/// </summary>
		public void RemoveAppsFromDesktopView(IEnumerable<IAppUniqueInfo> appUniqueInfoList)
		{
			if (mainActivity.IsAppLayoutFrozen())
			{
				return;
			}
			// Turned into an array once, because the sequence is enumerated for every desktop
			// entry.
			appUniqueInfoList = appUniqueInfoList.ToArray();
			List<DesktopApp> desktopApps = GetDesktopApps();
			var matchedApps = desktopApps.FindAll(t => appUniqueInfoList.Any(r =>
											t.PackageName == r.PackageName && (string.IsNullOrEmpty(t.Name) || string.IsNullOrEmpty(r.Name) || t.Name == r.Name))
											|| appUniqueInfoList.Any(r => r.PackageName == t.ParentId));

			var securedAppW = false;
			//Perform actions on apps in folders ASAP
			if (matchedApps.Count > 0)
			{
				var foldersToDelete = matchedApps.FindAll(app => app.AppType == AppType.Folder);

				//deleted folders
				DesktopFoldersOrShortcutsDeleted?.Invoke(this, new DesktopAppListEventArgs(foldersToDelete));
				//if any of these folders lived in the pinned area, remove them; no orphans allowed
				UnpinApps(foldersToDelete);
				// The second call removes the same folders from the taskbar.
				UnpinApps(foldersToDelete, true);

				if (foldersToDelete.Any(t => t.IsSecure) || matchedApps.Any(t => t.IsSecure))
				{
					securedAppW = true;
				}

				// Removes by package and name; each folder's children were already matched above
				// by ParentId, so they go along with it.
				desktopApps.RemoveAll(t => matchedApps.Any(s => s.PackageName == t.PackageName && (string.IsNullOrEmpty(t.Name) || string.IsNullOrEmpty(s.Name) || t.Name == s.Name)));

			}

			OnDesktopAppsRemoved(appUniqueInfoList);

			if (securedAppW)
			{
				ResetSecureAppsList();
			}
		}

		/// <summary>
		/// Sets the ParentId of matching desktop entries to newFolderId; an id that is not a GUID
		/// means the top level and is stored as an empty string. The source folder is read from the
		/// first matched entry only. Returns false when the layout is frozen or nothing matched,
		/// and true otherwise, including the no-move case with its toast. Afterwards the secure
		/// cache is reset and badge counts refresh for both folders.
		/// </summary>
		public bool MoveAppsToNewFolder(IEnumerable<IAppUniqueInfo> appUniqueInfoList, string newFolderId)
		{
			if (mainActivity.IsAppLayoutFrozen())
			{
				return false;
			}

			var allDeviceDesktopApps = GetDesktopApps();
			string previousFolderPackageName = string.Empty;

			var appsToBeMoved = allDeviceDesktopApps.FindAll(t => appUniqueInfoList.Any(r => t.PackageName == r.PackageName && (string.IsNullOrEmpty(t.Name) || string.IsNullOrEmpty(r.Name) || t.Name == r.Name)));

			if (appsToBeMoved == null || appsToBeMoved.Count <= 0)
			{
				return false;
			}

			// Guid.TryParse also accepts the brace form, so the default folder ids pass; any other
			// string, including null, becomes the top level.
			if (!Guid.TryParse(newFolderId, out Guid testGuid))
			{
				newFolderId = string.Empty;
			}

			previousFolderPackageName = appsToBeMoved[0].ParentId;
			// && binds tighter than ||: the same folder, or both sides empty or null, counts as no
			// move. Example: a previous null and a new "" fail the first test and pass the second.
			if (previousFolderPackageName == newFolderId || string.IsNullOrEmpty(previousFolderPackageName) && string.IsNullOrEmpty(newFolderId))
			{
				mainActivity.ShowToast(Resource.String.app_service_movingTosameLocationMessage);
				return true;
			}

			appsToBeMoved.ForEach(t => t.ParentId = newFolderId);

			/* This handles the edge case where an app is moved into OR out of a app folder from the desktop.
			 We remove the app being moved from the list of apps shown in the desktop view.
			 This is done because in these cases we can't actually move the apps around visually in the desktop, so we
			 need to refresh the desktop view to get the list to rerender */
			if (string.IsNullOrEmpty(previousFolderPackageName) && !string.IsNullOrEmpty(newFolderId))
			{
				// Desktop to folder: raises the removal event, which also saves the desktop list.
				OnDesktopAppsRemoved(appUniqueInfoList);
			}
			else if (!string.IsNullOrEmpty(previousFolderPackageName) && string.IsNullOrEmpty(newFolderId))
			{
				// Folder to desktop: raises the add event with the entries that are now at the top
				// level.
				AddAppsToDesktopView(appUniqueInfoList);
			}
			else
			{
				// Folder to folder: only the stored list changes.
				SaveDesktopAppsToStorage();
			}

			ResetSecureAppsList();
			mainActivity.NotificationDataList.UpdateFolderBadgeCount(previousFolderPackageName);
			mainActivity.NotificationDataList.UpdateFolderBadgeCount(newFolderId);
			return true;
		}

		/// <summary>
		/// For each package in the event, refreshes the badge of every folder that holds a desktop
		/// entry with that package. Task.Delay(0) is already complete, so the await does not yield
		/// and the body runs synchronously on the caller's thread.
		/// </summary>
		private async Task UpdateCorrespondingFolderBadgeCountOnAppNotificationDataChangedAsync(object sender, AppPackageListEventArgs e)
		{
			await Task.Delay(0);
			e.PackageNames.ForEach(t =>
			{
				var allDesktopApps = GetDesktopApps();
				var appsInsideFolder = allDesktopApps.FindAll(r => r.PackageName == t);
				foreach (var app in appsInsideFolder)
				{
					if (!string.IsNullOrEmpty(app.ParentId))
					{
						mainActivity.NotificationDataList.UpdateFolderBadgeCount(app.ParentId);
					}
				}
			});
		}

		/// <summary>
		/// Opens the system app details page for the package and, if that cannot start, the general
		/// application list, passing an error string resource to the second attempt.
		/// </summary>
		public void DisplayAppDetails(string packageName)
		{
			Intent intent = new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings);
			intent.SetData(Android.Net.Uri.Parse("package:" + packageName));
			if (!mainActivity.TryStartActivity(intent))
			{
				intent = new Intent(Android.Provider.Settings.ActionManageApplicationsSettings);
				mainActivity.TryStartActivity(intent, Resource.String.appControl_appsDetailsErrorMessage);
			}
		}

		/// <summary>
		/// Removes desktop entries of any type whose PackageName is exactly one of the given
		/// packages, then saves. Does nothing while any of those packages is still among the
		/// visible installed apps. Only the Shortcut-type entries are reported through
		/// DesktopFoldersOrShortcutsDeleted.
		/// </summary>
		public void RemoveShortcutsFromDesktopFolder(IList<string> packageNames)
		{
			if (GetAllInstalledApps().Any(t => packageNames.Contains(t.PackageName)))
			{
				return;
			}

			var allDeviceDesktopApps = GetDesktopApps();
			var matchedApps = allDeviceDesktopApps.FindAll(t => packageNames.Contains(t.PackageName));

			//Perform actions on apps in folders ASAP
			if (matchedApps.Count > 0)
			{
				var shortcutsToRemove = matchedApps.FindAll(app => app.AppType == AppType.Shortcut);

				//deleted shortcuts
				DesktopFoldersOrShortcutsDeleted?.Invoke(this, new DesktopAppListEventArgs(shortcutsToRemove));

				allDeviceDesktopApps.RemoveAll(t => matchedApps.Any(s => s.PackageName == t.PackageName));

				//delete desktop app from local storage.
				SaveDesktopAppsToStorage();
			}
		}

		/// <summary>
		/// The save helpers write the whole current list; each getter reloads first when its field
		/// is null.
		/// </summary>
		protected void SaveDesktopAppsToStorage()
		{
			var desktopApps = GetDesktopApps();
			mainActivity.LocalStorageService.SaveDesktopAppsToStorage(desktopApps);
		}

		protected void SaveTiledAppsToStorage()
		{
			var tiledApps = GetTiledApps();
			mainActivity.LocalStorageService.SaveTiledAppsToStorage(tiledApps);
		}

		protected void SavePinnedAppsToStorage()
		{
			var pinnedApplications = GetPinnedApps();
			mainActivity.LocalStorageService.SavePinnedAppsToStorage(pinnedApplications);
		}

		/// <summary>
		/// Removes matching apps from the tile area, or from the taskbar when fromTaskBar is true;
		/// an identity without Name removes every activity of its package. The save and the event
		/// happen only when at least one entry was removed. LockTiledApps blocks tile removal but
		/// not taskbar removal.
		/// </summary>
		public void UnpinApps(IEnumerable<IAppUniqueInfo> appUniqueInfoList, bool fromTaskBar = false)
		{
			if (mainActivity.IsAppLayoutFrozen())
			{
				return;
			}

			if (!fromTaskBar && mainActivity.LauncherSettings.LockTiledApps)
			{
				return;
			}

			var apps = fromTaskBar ? GetPinnedApps() : GetTiledApps();

			int oldCount = apps.Count;
			apps.RemoveAll(t => appUniqueInfoList.Any(s => t != null && s.PackageName == t.PackageName && (string.IsNullOrEmpty(s.Name) || s.Name == t.Name)));
			int newCount = apps.Count;

			if (oldCount - newCount > 0)
			{
				if (fromTaskBar)
				{
					OnAppUnpinned();
				}
				else
				{
					OnAppUnTiled();
				}
			}
		}

		/// <summary>
		/// Clears the secure cache so the next query rebuilds it, then raises the broad refresh
		/// events; the async one is not awaited.
		/// </summary>
		private void ResetSecureAppsList()
		{
			securedAppPackages = null;
			AppsRemovedOrAddedAsync?.Invoke(this, new EventArgs());
			TiledAppsChanged?.Invoke(this, new EventArgs());
			PinnedAppsChanged?.Invoke(this, new EventArgs());
			RecentlyUsedAppsChanged?.Invoke(this, new EventArgs());
		}

		/// <summary>
		/// The same update, with the entry placed at grid (1,1), span 1x1 and desktop 1.
		/// </summary>
		public void UpdateAppLocationToLocalStorage(string newLabel, IAppUniqueInfo appUniqueInfo, string parentId,
						bool newIsSecure)
		{
			UpdateDesktopAppLocationToLocalStorage(newLabel, appUniqueInfo, 1, 1, 1, 1, 1, parentId, newIsSecure);
		}

		/// <summary>
		/// Writes the new label, grid cell, span, folder, security and optional desktop index onto
		/// a desktop entry, then saves the desktop, tile and taskbar lists and raises
		/// DesktopAppChangedAsync. Unknown identities change nothing.
		/// </summary>
		public void UpdateDesktopAppLocationToLocalStorage(string newLabel, IAppUniqueInfo appUniqueInfo, int newGridX,
						int newGridY, int newSpanX, int newSpanY, int? desktopId, string parentId, bool newIsSecure)
		{
			var allDesktopApps = GetDesktopApps();
			var desktopApp = FindUniqueItem(allDesktopApps, appUniqueInfo);
			if (desktopApp != null)
			{
				bool changedLabel = desktopApp.Label != newLabel;
				desktopApp.Label = newLabel;

				desktopApp.GridX = newGridX;
				desktopApp.GridY = newGridY;
				desktopApp.SpanX = newSpanX;
				desktopApp.SpanY = newSpanY;

				// A null parentId does not count as a folder change for the badge and cache logic,
				// but the next line still stores it, which moves the entry to the top level.
				bool changedFolder = parentId != null && desktopApp.ParentId != parentId;
				desktopApp.ParentId = parentId;
				bool changedSecurityStatus = desktopApp.IsSecure != newIsSecure;
				desktopApp.IsSecure = newIsSecure;

				if (changedFolder)
				{
					// The badge refresh covers the new parent only.
					mainActivity.NotificationDataList.UpdateFolderBadgeCount(desktopApp.ParentId);
					ResetSecureAppsList();
				}

				// A null desktopId keeps the current desktop.
				if (desktopId.HasValue && desktopApp.DesktopId != desktopId.Value)
				{
					desktopApp.DesktopId = desktopId.Value;
				}

				if (changedLabel || changedSecurityStatus)
				{
					var tiledApp = FindUniqueItem(GetTiledApps(), appUniqueInfo);
					if (tiledApp != null)
					{
						tiledApp.Label = newLabel;
						tiledApp.IsSecure = newIsSecure;
						// When security changed as well, ResetSecureAppsList below raises
						// TiledAppsChanged anyway.
						if (changedLabel && !changedSecurityStatus)
						{
							OnTileAppChanged();
						}
					}
				}

				if (changedSecurityStatus)
				{
					var pinnedApp = FindUniqueItem(GetPinnedApps(), appUniqueInfo);
					if (pinnedApp != null)
					{
						pinnedApp.Label = newLabel;
						pinnedApp.IsSecure = newIsSecure;
					}
					// IsSecure decides which entries are secured, so the cache must be rebuilt.
					ResetSecureAppsList();
					FolderSecurityChanged?.Invoke(this, new FolderSecurityEventArgs(appUniqueInfo.PackageName, newIsSecure));
					mainActivity.NotificationDataList.UpdateFolderBadgeCount(appUniqueInfo.PackageName);
				}

				SaveDesktopAppsToStorage();
				SaveTiledAppsToStorage();
				SavePinnedAppsToStorage();
				OnDesktopAppChanged(appUniqueInfo);
			}
		}

		/// <summary>
		/// Returns the first non-null item with the same PackageName whose Name equals the query's,
		/// with an empty Name on either side acting as a wildcard. Example: query ("com.a", null)
		/// matches ("com.a", "Main"), while ("com.a", "Main") does not match ("com.a", "Other"). A
		/// null list returns default; a null query throws once the list has a non-null item.
		/// </summary>
		public static T FindUniqueItem<T>(IEnumerable<T> listOfItems, IAppUniqueInfo appUniqueInfo)
			where T : IAppUniqueInfo
		{
			if (listOfItems == null)
			{
				return default;
			}

			return listOfItems.FirstOrDefault(t => t != null && t.PackageName == appUniqueInfo.PackageName &&
							(string.IsNullOrEmpty(t.Name) || string.IsNullOrEmpty(appUniqueInfo.Name) || t.Name == appUniqueInfo.Name));
		}

		/// <summary>
		/// All non-null items with the package, ignoring Name; evaluated lazily, with an empty list
		/// for null input.
		/// </summary>
		public static IEnumerable<T> FindAllItems<T>(IEnumerable<T> listOfItems, string packageName)
			where T : IAppUniqueInfo
		{
			if (listOfItems == null)
			{
				return new List<T>();
			}

			return listOfItems.Where(t => t != null && t.PackageName == packageName);
		}

		private void OnDesktopAppChanged(IAppUniqueInfo appUniqueInfo)
		{
			DesktopAppChangedAsync?.Invoke(this, new AppUniqueInfoEventArgs(appUniqueInfo));
		}

		/// <summary>
		/// Moves an entry one place toward the front; at index 0 the new index is -1, which
		/// ShufflePinnedApp rejects.
		/// </summary>
		public void MovePinnedAppUp(IAppUniqueInfo appUniqueInfo, bool fromTaskBar = false)
		{
			if (mainActivity.IsAppLayoutFrozen())
			{
				return;
			}

			var apps = fromTaskBar ? GetPinnedApps() : GetTiledApps();
			var thisApp = FindUniqueItem(apps, appUniqueInfo);

			if (thisApp != null)
			{
				int movingAppOriginalIndex = apps.IndexOf(thisApp);
				int? movingAppNewIndex = null;

				movingAppNewIndex = movingAppOriginalIndex - 1;

				ShufflePinnedApp(apps, thisApp, movingAppOriginalIndex, movingAppNewIndex.Value, fromTaskBar);
			}
		}

		/// <summary>
		/// Moves an entry to the destination entry's index; nothing happens unless both are in the
		/// chosen list.
		/// </summary>
		public void MovePinnedApp(IAppUniqueInfo currentAppUniqueInfo, IAppUniqueInfo destinationAppUniqueInfo, bool fromTaskBar = false)
		{
			if (mainActivity.IsAppLayoutFrozen())
			{
				return;
			}

			var apps = fromTaskBar ? GetPinnedApps() : GetTiledApps();
			var appPackage = FindUniqueItem(apps, currentAppUniqueInfo);
			var destinationAppPackage = FindUniqueItem(apps, destinationAppUniqueInfo);

			if (appPackage != null && destinationAppPackage != null)
			{
				int originalIndex = apps.IndexOf(appPackage);
				int newIndex = apps.IndexOf(destinationAppPackage);

				ShufflePinnedApp(apps, appPackage, originalIndex, newIndex, fromTaskBar);
			}
		}

		/// <summary>
		/// Removes the entry at originalIndex, inserts it at finalIndex, then saves and raises the
		/// list's change event. Removal shifts later items left, so a move down lands after the
		/// destination and a move up lands before it. Example: [A,B,C,D,E] with B moving from 1 to
		/// 3 gives [A,C,D,E] and then [A,C,D,B,E]. A negative target or an unchanged index returns
		/// early, and any exception is swallowed.
		/// </summary>
		private void ShufflePinnedApp(List<App> apps, App pinnedApp, int originalIndex, int finalIndex, bool fromTaskBar = false)
		{
			try
			{
				if (mainActivity.IsAppLayoutFrozen() || apps == null || pinnedApp == null || apps.Count == 0 || finalIndex < 0 || originalIndex == finalIndex)
				{
					return;
				}

				if (pinnedApp != null)
				{
					//remove the tile from our list
					apps.RemoveAt(originalIndex);

					//add it right before or after where it used to be
					apps.Insert(finalIndex, pinnedApp);

					//save the new order
					if (fromTaskBar)
					{
						// Saves the list passed in, which both callers take from the live field.
						mainActivity.LocalStorageService.SavePinnedAppsToStorage(apps);
						OnPinnedAppChanged();
					}
					else
					{
						mainActivity.LocalStorageService.SaveTiledAppsToStorage(apps);
						OnTileAppChanged();
					}

				}
			}
			catch { }
		}

		private void OnTileAppChanged()
		{
			TiledAppsChanged?.Invoke(this, new EventArgs());
		}

		private void OnPinnedAppChanged()
		{
			PinnedAppsChanged?.Invoke(this, new EventArgs());
		}

		/// <summary>
		/// Replaces entries that match any new one by identity, appends the new ones and saves. No
		/// add event is raised, so only storage and the in-memory list change.
		/// </summary>
		public void AddDesktopAppsToLocalStorage(IList<DesktopApp> newApps)
		{
			var allDesktopApps = GetDesktopApps();
			allDesktopApps.RemoveAll(t => FindUniqueItem(newApps ?? new List<DesktopApp>(), t) != null);
			allDesktopApps.AddRange(newApps);
			SaveDesktopAppsToStorage();
		}

		/// <summary>
		/// Raises the removal event without awaiting it and saves the desktop list right after.
		/// </summary>
		private void OnDesktopAppsRemoved(IEnumerable<IAppUniqueInfo> appUniqueInfoList)
		{
			DesktopAppsRemovedAsync?.Invoke(this, new AppUniqueInfoListEventArgs(appUniqueInfoList));
			//the new list of desktopApps needs to be saved ASAP 
			SaveDesktopAppsToStorage();
		}

		private void OnAppUnTiled()
		{
			SaveTiledAppsToStorage();
			OnTileAppChanged();
		}

		private void OnAppUnpinned()
		{
			SavePinnedAppsToStorage();
			OnPinnedAppChanged();
		}

		/// <summary>
		/// Routes activity results by request code. On success, 700 (the picker opened by
		/// AddShortcut) passes the chosen intent to ConfigureShortcut, 800 (the result of that)
		/// builds the shortcut, and 600, 900 and 1300 hand the data to the widget host or add a
		/// configured widget. On any other result, a 600 reply that carries a widget id frees that
		/// id, and 700 or 800 shows a toast.
		/// </summary>
		private void MainActivityBase_ActivityResultCalled(object sender, ActivityResultEventArgs e)
		{
			if (e.ResultCode == Result.Ok)
			{
				switch (e.RequestCode)
				{
					case 600:
						{
							mainActivity.AppWidgetHost.AddPickedWidget(e.Data);
							break;
						}

					case 900:
						{
							CreateAppWidgetAfterConfiguring(e.Data);
							break;
						}

					case 700:
						{
							ConfigureShortcut(e.Data);
							break;
						}

					case 800:
						{
							// CreateShortcut returns a Task that is not awaited; its own try/catch
							// handles failures.
							CreateShortcut(e.Data);
							break;
						}

					case 1300:
						{
							mainActivity.AppWidgetHost.AddWidget(e.Data);
							break;
						}
				}
			}
			else
			{
				if (e.RequestCode == 600
								&& e.Data != null)
				{
					// -1 is the fallback when the extras hold no widget id.
					int widgetId = e.Data.GetIntExtra(AppWidgetManager.ExtraAppwidgetId, -1);
					if (widgetId != -1)
					{
						mainActivity.AppWidgetHost.DeleteAppWidgetId(widgetId);
					}
				}
				else if (e.RequestCode == 800 || e.RequestCode == 700)
				{
					mainActivity.ShowToast(Resource.String.app_service_shortcut_launch_failed);
				}
			}
		}

		/// <summary>
		/// New folder ids are fresh GUID strings, which MoveAppsToNewFolder accepts as folder ids.
		/// The folder reaches the desktop only through DesktopAppsAddedAsync handlers.
		/// </summary>
		public void CreateNewFolder()
		{
			var folder = new App
			{
				PackageName = Guid.NewGuid().ToString(),
				AppType = AppType.Folder,
				Label = mainActivity.GetString(Resource.String.folder_label)
			};
			var apps = new List<App>() { folder };
			AddAppsToDesktopView(apps);
		}

		/// <summary>
		/// Reads the widget id from the returned extras and adds that widget; missing extras show
		/// an error toast, while a missing id still passes -1 on.
		/// </summary>
		private void CreateAppWidgetAfterConfiguring(Intent data)
		{
			if (data != null && data.Extras != null)
			{
				var widgetId = data.Extras.GetInt(AppWidgetManager.ExtraAppwidgetId, -1);
				AddAppWidgetToDesktopView(widgetId);
			}
			else
			{
				mainActivity.ShowToast(Resource.String.widgetCreationErrorMessage);
			}
		}

		/// <summary>
		/// A widget entry carries the provider package from the widget host and the Widget type,
		/// with no folder.
		/// </summary>
		public void AddAppWidgetToDesktopView(int widgetId)
		{
			var newWidget = new App
			{
				PackageName = mainActivity.AppWidgetHost.GetWidgetPackageName(widgetId),
				AppType = AppType.Widget
			};

			var apps = new List<App>() { newWidget };
			AddAppsToDesktopView(apps);
		}

		/// <summary>
		/// Opens the system activity picker for apps that can create shortcuts; its result comes
		/// back with request code 700.
		/// </summary>
		public void AddShortcut()
		{
			if (mainActivity.IsAppLayoutFrozen())
			{
				return;
			}
			var pickShortcutIntent = new Intent(Intent.ActionPickActivity);
			var createShortcutIntent = new Intent(Intent.ActionCreateShortcut);
			pickShortcutIntent.PutExtra(Intent.ExtraIntent, createShortcutIntent);
			mainActivity.TryStartActivityForResult(pickShortcutIntent, 700, Resource.String.shortcutCreationErrorMessage, additionalMessageToLog: "Method:AppService.AddShortcut");
		}

		/// <summary>
		/// Starts the chosen shortcut creator; its result comes back with request code 800.
		/// </summary>
		private void ConfigureShortcut(Intent data)
		{
			mainActivity.TryStartActivityForResult(data, 800, Resource.String.shortcutCreationErrorMessage, additionalMessageToLog: "Method:AppService.ConfigureShortcut");
		}

		/// <summary>
		/// Builds a legacy shortcut from a create-shortcut result. The icon comes from the bitmap
		/// extra, else from the icon resource in the publishing app, else from the installed app
		/// named by the intent's component, and the label falls back to a default string. The
		/// stored PackageName is the shortcut intent serialized with ToUri; when there is no nested
		/// shortcut intent, the result intent itself is used.
		/// </summary>
		private async Task CreateShortcut(Intent intent)
		{
			try
			{
				var appIconResource = (Intent.ShortcutIconResource)intent.GetParcelableExtra(Intent.ExtraShortcutIconResource);
				var bitmapIcon = (Bitmap)intent.GetParcelableExtra(Intent.ExtraShortcutIcon);
				var shortIntent = (Intent)intent.GetParcelableExtra(Intent.ExtraShortcutIntent) ?? intent;
				string shortcutLabel = intent.GetStringExtra(Intent.ExtraShortcutName);

				if (string.IsNullOrEmpty(shortcutLabel))
				{
					shortcutLabel = mainActivity.GetString(Resource.String.shortcut_label);
				}

				if (bitmapIcon == null && appIconResource != null)
				{
					Resources res = null;
					try
					{
						// A failed resource lookup is reported but not fatal; the icon just stays
						// unset.
						res = mainActivity.PackageManager.GetResourcesForApplication(appIconResource.PackageName);
					}
					catch (System.Exception ex)
					{
						mainActivity.SendEmailForBenignException(ex, "Method:AppService.CreateShortcut");
					}

					if (res != null)
					{
						// The full resource name is resolved, so no default type or package is
						// given.
						int iconId = res.GetIdentifier(appIconResource.ResourceName, null, null);
						var drawable = res.GetDrawable(iconId);
						bitmapIcon = mainActivity.ConvertDrawableToBitmap(drawable);
					}
				}

				if (bitmapIcon == null && intent.Component != null && !string.IsNullOrEmpty(intent.Component.PackageName))
				{
					var packageName = intent.Component.PackageName;
					var appModel = GetAllInstalledApps().FirstOrDefault(t => t.PackageName == packageName);
					if (appModel != null)
					{
						bitmapIcon = mainActivity.ConvertDrawableToBitmap(await LoadIcon(appModel));
					}
				}

				if (shortcutLabel != null && shortIntent != null)
				{
					string packageName = shortIntent.ToUri(IntentUriType.None);
					AddShortcutToDesktopView(packageName, shortcutLabel, bitmapIcon);
				}
				else
				{
					mainActivity.ShowToast(Resource.String.app_service_shortcut_launch_failed);
				}
			}
			catch (System.Exception ex)
			{
				mainActivity.ShowToast(Resource.String.app_service_shortcut_launch_failed);
				mainActivity.SendEmailForBenignException(ex, "AppService.CreateShortcut");
			}
		}

		/// <summary>
		/// An empty intent string shows the failure toast instead of adding an entry.
		/// </summary>
		private void AddShortcutToDesktopView(string packageName, string shortcutLabel, Bitmap bitmapIcon)
		{
			if (!string.IsNullOrEmpty(packageName))
			{
				var newShortcut = new App
				{
					Label = shortcutLabel,
					PackageName = packageName,
					AppType = AppType.Shortcut,
					ShortcutBitmap = bitmapIcon
				};
				var apps = new List<App>() { newShortcut };
				AddAppsToDesktopView(apps);
			}
			else
			{
				mainActivity.ShowToast(Resource.String.app_service_shortcut_launch_failed);
			}
		}

		/// <summary>
		/// Places a shortcut to a file explorer item on the desktop or inside parentFolderId. A
		/// SystemFile source becomes SystemFileShortcut, and every other type becomes
		/// SystemFolderShortcut.
		/// </summary>
		public void CreateDesktopShortcut(IAppInfo feControl, string parentFolderId = null)
		{
			if (mainActivity.IsAppLayoutFrozen())
			{
				return;
			}

			var appType = feControl.AppType == AppType.SystemFile ? AppType.SystemFileShortcut : AppType.SystemFolderShortcut;

			var shortcut = new App
			{
				Label = feControl.Label,
				PackageName = feControl.PackageName,
				AppType = appType,
				Name = feControl.Name,
				ShortcutBitmap = feControl.ShortcutBitmap,
				IconResource = feControl.IconResource
			};
			var apps = new List<App>() { shortcut };
			AddAppsToDesktopView(apps, parentFolderId);

			mainActivity.ShowToast(Resource.String.folder_view_createdShortcutOnDesktop);
		}

		/// <summary>
		/// Metadata for file-like entries. Video and store links get fixed icons first; file
		/// shortcuts, folder shortcuts and the recycle bin then ask the file explorer service,
		/// using the media type parsed from Name. Other entries, and null, return null.
		/// </summary>
		public async Task<FileMetadata> GetFileMetadataAsync(App app)
		{
			if (app == null)
			{
				return null;
			}

			var fileSpecialMetadata = GetMetadataForSpecialFiles(app.PackageName);
			if (fileSpecialMetadata != null)
			{
				return fileSpecialMetadata;
			}

			if (app.AppType == AppType.SystemFileShortcut || app.AppType == AppType.SystemFolderShortcut || app.AppType == AppType.RecycleBinFolder)
			{
				var mediaType = app.Name.GetStorageMediaType();
				return await mainActivity.FileExplorerService.GetFileOrFolderMetaDataAsync(mediaType, app.AppType, app.PackageName, app.IconResource, false);
			}

			return null;
		}

		/// <summary>
		/// Chooses by substring of the package name, so any string containing those host names
		/// matches.
		/// </summary>
		private FileMetadata GetMetadataForSpecialFiles(string packageName)
		{
			if (!string.IsNullOrEmpty(packageName))
			{
				if (packageName.Contains("youtu.be"))
				{
					return new FileMetadata
					{
						IconResource = Resource.Drawable.videoFile,
						IsFolder = false
					};
				}

				if (packageName.Contains("play.google.com"))
				{
					return new FileMetadata
					{
						IconResource = Resource.Drawable.apkFile,
						IsFolder = false
					};
				}
			}

			return null;
		}

		/// <summary>
		/// Pin-request shortcuts go straight into the desktop list and storage with desktop 0 and
		/// zero span; Name repeats the label.
		/// </summary>
		private void AcceptPinDesktopShortcut(string packageName, string shortcutLabel, Bitmap bitmapIcon)
		{
			var newShortcut = new DesktopApp
			{
				DesktopId = 0,
				PackageName = packageName,
				Label = shortcutLabel,
				Name = shortcutLabel,
				AppType = AppType.Shortcut,
				SpanX = 0,
				SpanY = 0,
				ShortcutBitmap = bitmapIcon
			};

			var apps = new List<DesktopApp>() { newShortcut };
			AddDesktopAppsToLocalStorage(apps);
		}

		/// <summary>
		/// Returns an icon drawable or null. Launcher apps use the icon pack when it is
		/// operational, else the activity's badged icon. File and folder shortcuts use thumbnails
		/// chosen by media type; media items take their id from the last '/'-separated part of
		/// PackageName, so "x/y/42" gives 42 and a non-numeric part gives 0. Any exception returns
		/// null.
		/// </summary>
		public async Task<Drawable> LoadIcon(App app)
		{
			try
			{
				if (app == null)
				{
					return null;
				}

				if (app.LauncherActivityInfo != null)
				{
					var iconPackService = mainActivity.IconPackService;
					if (iconPackService.IsOperational)
					{
						return iconPackService.FetchIconBitmap(app, app.LauncherActivityInfo);
					}
					else
					{
						// Density 0 requests the default density.
						return app.LauncherActivityInfo.GetBadgedIcon(0);
					}
				}

				if (app.AppType == AppType.SystemFileShortcut ||
					app.AppType == AppType.SystemFolderShortcut)
				{
					var mediaType = app.Name.GetStorageMediaType();
					if (mediaType == StorageMediaType.None || string.IsNullOrEmpty(app.PackageName))
					{
						return null;
					}

					if (mediaType == StorageMediaType.Files)
					{
						return await FileExplorerService.GetThumbnailDrawableFromFilesAsync(mainActivity, app.PackageName);
					}

					// For this media type, thumbnails are fetched only for files, not folders.
					if (mediaType == StorageMediaType.OneDrive && app.AppType == AppType.SystemFileShortcut)
					{
						return await mainActivity.OneDriveService.GetThumbnailDrawableStartThreadedAsync(app.PackageName);
					}

					if (FileExplorerService.IsMediaRelatedFoldersOrFiles(mediaType))
					{
						var packageNameArray = app.PackageName.Split('/');
						long.TryParse(packageNameArray.Length > 0 ? packageNameArray[packageNameArray.Length - 1] : (app.PackageName), out var mediaId);
						return FileExplorerService.GetThumbnailDrawableFromMedia(mainActivity, mediaType, app.PackageName, mediaId);
					}
				}
			}
			catch
			{
				// There is nothing in the exception thats useful for us, just catch it
			}

			return null;
		}

		/// <summary>
		/// Handles a drop onto the tile area or the taskbar. FTP files are rejected with a toast. A
		/// file explorer item without a desktop entry first gets a desktop shortcut, is pinned, and
		/// then has that desktop entry removed again, so only the pin remains. App controls are
		/// pinned directly. Always returns true, even when nothing was pinned.
		/// </summary>
		public bool HandleViewDropForPinnedAppsContainer(DragEvent e, bool pinnedToTaskbar)
		{
			var droppedItem = e.LocalState.JavaCast<View>();
			if (droppedItem is IFileExplorerAppControl fileExplorerAppControl)
			{
				if (fileExplorerAppControl.StorageMediaType == StorageMediaType.Ftp && fileExplorerAppControl.AppType == AppType.SystemFile)
				{
					mainActivity.ShowToast(Resource.String.media_viewer_fileTypeNotSupported);
					return true;
				}

				var desktopApp = (DesktopApp)FindUniqueItem(GetDesktopApps(), fileExplorerAppControl);
				if (desktopApp == null)
				{
					CreateDesktopShortcut(fileExplorerAppControl);
				}

				var appUniqueInfoList = new List<IAppUniqueInfo>() { (IAppUniqueInfo)droppedItem };
				PinApps(appUniqueInfoList, pinnedToTaskbar);

				if (desktopApp == null)
				{
					RemoveAppsFromDesktopView(appUniqueInfoList);
				}
			}
			else if (droppedItem is IAppControlBase appControlBase)
			{
				var appUniqueInfoList = new List<IAppUniqueInfo>() { (IAppUniqueInfo)droppedItem };
				PinApps(appUniqueInfoList, pinnedToTaskbar);
			}
			return true;
		}

		/// <summary>
		/// Handles a drop into a folder view according to the source and target media types: local
		/// files are copied, uploaded or linked; remote-drive and FTP items are downloaded, copied
		/// or linked; app controls are added to a desktop folder. Unsupported pairs show a toast
		/// and return false; every other case, including a caught exception, returns true.
		/// </summary>
		public bool HandleViewDropForFolderView(DragEvent e, IFolderView folderView)
		{
			try
			{
				var droppedItem = e.LocalState.JavaCast<View>();
				if (droppedItem is IFileExplorerAppControl sourceFileAppControl)
				{
					if (sourceFileAppControl.StorageMediaType == StorageMediaType.Files)
					{
						if (folderView.NavigationStep.MediaType == StorageMediaType.Files)
						{
							// The async copy starts without being awaited; its result shows later.
							CopyFileOrFolderAndRefreshFolderViewAsync(folderView, sourceFileAppControl);
						}
						else if (folderView.NavigationStep.MediaType == StorageMediaType.OneDrive)
						{
							mainActivity.OneDriveService.MoveFileOrFolderBetweenCDriveAndOneDriveAndRefreshFolderViewAsync(folderView, sourceFileAppControl, DataTransferAction.UploadToRemoteDrive);
						}
						else if (folderView.NavigationStep.MediaType == StorageMediaType.Ftp)
						{
							mainActivity.FTPService.MoveFileOrFolderBetweenCDriveAndFTPServerAndRefreshFolderViewAsync(folderView, sourceFileAppControl, DataTransferAction.UploadToRemoteDrive);
						}
						else if (folderView.NavigationStep.MediaType == StorageMediaType.FolderAppControl)
						{
							// The folder id is the window id with the media type name removed, so
							// "FolderAppControlabc" gives "abc".
							var packageName = folderView.NavigationStep.WindowViewId.Replace(StorageMediaType.FolderAppControl.ToString(), string.Empty);
							mainActivity.AppService.CreateDesktopShortcut(sourceFileAppControl, packageName);
						}
						else
						{
							mainActivity.ShowToast(Resource.String.media_viewer_fileTypeNotSupported);
							return false;
						}
					}
					else if (sourceFileAppControl.StorageMediaType == StorageMediaType.OneDrive)
					{
						if (folderView.NavigationStep.MediaType == StorageMediaType.Files)
						{
							mainActivity.OneDriveService.MoveFileOrFolderBetweenCDriveAndOneDriveAndRefreshFolderViewAsync(folderView, sourceFileAppControl, DataTransferAction.DownloadFromRemoteDrive);
						}
						else if (folderView.NavigationStep.MediaType == StorageMediaType.OneDrive)
						{
							mainActivity.OneDriveService.MoveFileOrFolderBetweenCDriveAndOneDriveAndRefreshFolderViewAsync(folderView, sourceFileAppControl, DataTransferAction.CopyRemoteDriveToRemoteDrive);
						}
						else if (folderView.NavigationStep.MediaType == StorageMediaType.FolderAppControl)
						{
							var packageName = folderView.NavigationStep.WindowViewId.Replace(StorageMediaType.FolderAppControl.ToString(), string.Empty);
							mainActivity.AppService.CreateDesktopShortcut(sourceFileAppControl, packageName);
						}
						else
						{
							mainActivity.ShowToast(Resource.String.media_viewer_fileTypeNotSupported);
							return false;
						}
					}
					else if (sourceFileAppControl.StorageMediaType == StorageMediaType.Ftp)
					{
						if (folderView.NavigationStep.MediaType == StorageMediaType.Files)
						{
							mainActivity.FTPService.MoveFileOrFolderBetweenCDriveAndFTPServerAndRefreshFolderViewAsync(folderView, sourceFileAppControl, DataTransferAction.DownloadFromRemoteDrive);
						}
						else if (folderView.NavigationStep.MediaType == StorageMediaType.FolderAppControl)
						{
							// FTP files cannot become shortcuts here; FTP folders can.
							if (sourceFileAppControl.AppType == AppType.SystemFile)
							{
								mainActivity.ShowToast(Resource.String.media_viewer_fileTypeNotSupported);
								return false;
							}
							var packageName = folderView.NavigationStep.WindowViewId.Replace(StorageMediaType.FolderAppControl.ToString(), string.Empty);
							mainActivity.AppService.CreateDesktopShortcut(sourceFileAppControl, packageName);
						}
						else
						{
							mainActivity.ShowToast(Resource.String.media_viewer_fileTypeNotSupported);
							return false;
						}
					}
				}
				else if (droppedItem is IAppControlBase)
				{
					if (folderView.NavigationStep.MediaType != StorageMediaType.FolderAppControl)
					{
						mainActivity.ShowToast(Resource.String.media_viewer_fileTypeNotSupported);
						return false;
					}
					var folderPackage = folderView.WindowViewId.Replace(StorageMediaType.FolderAppControl.ToString(), string.Empty);
					// The desktop folder's own name stands for the top level, so it maps to null.
					if (folderPackage == mainActivity.GetString(Resource.String.fileExplorer_desktopFolder))
					{
						folderPackage = null;
					}

					mainActivity.AppService.AddAppsToDesktopView(new List<IAppUniqueInfo>() { (IAppUniqueInfo)droppedItem }, folderPackage);
				}
			}
			catch (System.Exception ex)
			{
				Android.Util.Log.Error(TAG, $"HandleAppDrop. Exception: {ex}");
			}
			return true;
		}

		/// <summary>
		/// Copies a local file or folder into the folder view's path, then refreshes local folder
		/// views on success or shows a toast on failure.
		/// </summary>
		private async Task CopyFileOrFolderAndRefreshFolderViewAsync(IFolderView folderView, IFileExplorerAppControl sourceFileAppControl)
		{
			var destinationPath = FileExplorerService.GetPackageNameFromWindowIdForDesktopFolder(folderView.NavigationStep.MediaType, folderView.NavigationStep.WindowViewId);
			var result = await mainActivity.FileExplorerService.MoveConventionalFileOrFolderToNewFolderAsync(sourceFileAppControl.PackageName, destinationPath, ClipboardExpectedAction.Copy);
			if (result.FileActionState == FileActionState.Succeeded)
			{
				mainActivity.FileExplorerService.InvokeConventionalFolderUpdated(StorageMediaType.Files);
			}
			else
			{
				mainActivity.ShowToast(Resource.String.media_viewer_operation_failed);
			}
		}

		/// <summary>
		/// Reorders when a tile is dropped on another tile (tiles from the recently used view
		/// excepted), or a pinned control on a pinned control that is not a tile. Any other drop is
		/// treated as a drop on the container and pins the item. Returns true in every case.
		/// </summary>
		public bool HandleViewDropForPinnedAppControl(DragEvent e, IPinnedAppControl dragReceiver, bool pinnedToTaskbar)
		{
			var draggedView = e.LocalState.JavaCast<View>();

			//If the draggedView is a TiledAppControl
			if (draggedView is ITiledAppControl tiledAppControl)
			{
				//appControl for recently used view doesn't have the pinned to taskbar functionality
				if (!tiledAppControl.IsRecentlyUsedApp && dragReceiver is ITiledAppControl)
				{
					// dragging a pinned application onto a tile app control, which means we're moving it
					MovePinnedApp(tiledAppControl, dragReceiver, pinnedToTaskbar);
					return true;
				}
			}
			else
			{
				//If the draggedView is a PinnedAppControl
				if (draggedView is IPinnedAppControl pinnedAppControl && !(dragReceiver is ITiledAppControl))
				{
					// dragging a pinned application onto a pinned app control, which means we're moving it
					MovePinnedApp(pinnedAppControl, dragReceiver, pinnedToTaskbar);
					return true;
				}
			}


			//App dragged from inside folder to a pinned container
			HandleViewDropForPinnedAppsContainer(e, pinnedToTaskbar);

			return true;
		}

		/// <summary>
		/// Subscribes or unsubscribes the activity-result and notification handlers. C# events
		/// accept the same handler twice, so calls with true should alternate with false to avoid
		/// handling each event twice.
		/// </summary>
		public void RegisterOrUnRegisterEvents(bool register)
		{
			if (register)
			{
				if (mainActivity != null)
				{
					mainActivity.ActivityResultCalled += MainActivityBase_ActivityResultCalled;

					if (mainActivity.NotificationDataList != null)
					{
						mainActivity.NotificationDataList.NotificationDataChangedAsync += UpdateCorrespondingFolderBadgeCountOnAppNotificationDataChangedAsync;
					}
				}
			}
			else
			{
				if (mainActivity != null)
				{
					mainActivity.ActivityResultCalled -= MainActivityBase_ActivityResultCalled;
					if (mainActivity.NotificationDataList != null)
					{
						mainActivity.NotificationDataList.NotificationDataChangedAsync -= UpdateCorrespondingFolderBadgeCountOnAppNotificationDataChangedAsync;
					}
				}
			}
		}


		#region Dispose Start

		private bool disposedValue = false;

		/// <summary>
		/// Runs once: unregisters handlers, releases LauncherApps, clears every event and disposes
		/// the cached UserHandles. Afterwards launcherAppsService is null, so a later LoadApps
		/// finds no activities.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				if (disposing)
				{
					Android.Util.Log.Debug(TAG, "Disposing");
					RegisterOrUnRegisterEvents(false);
					launcherAppsService?.Dispose();
					launcherAppsService = null;

					DesktopAppChangedAsync = null;
					DesktopAppsAddedAsync = null;
					DesktopAppsRemovedAsync = null;
					RequestToHighlightDesktopApp = null;
					AppsTiled = null;
					AppsPinned = null;
					DesktopFoldersOrShortcutsDeleted = null;
					AppsRemovedOrAddedAsync = null;
					AppUnhiddenOnBackgroundThread = null;
					AppUninstalledBackgroundThread = null;
					TiledAppsChanged = null;
					PinnedAppsChanged = null;
					RecentlyUsedAppsChanged = null;
					AppLabelChanged = null;
					FolderSecurityChanged = null;
					DesktopAppChangedAsync = null;

					if (UserHandleDictionary != null)
					{
						foreach (var item in UserHandleDictionary.Values)
						{
							item.Dispose();
						}
						UserHandleDictionary.Clear();
						UserHandleDictionary = null;
					}
					securedAppPackages = null;
					Android.Util.Log.Debug(TAG, "Disposed");
				}

				disposedValue = true;
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion

		/// <summary>
		/// Takes a package that was installed or updated and adds it to freshlyInstalledApps when
		/// the loaded list already contains it and it is not there yet. It then asks the main
		/// activity to restart its static services and raises AppsRemovedOrAddedAsync. The lookup
		/// uses the list as currently loaded; this method does not reload it.
		/// </summary>
		public void AppUpdated(string package)
		{
			if (freshlyInstalledApps == null)
			{
				freshlyInstalledApps = new List<App>();
			}

			var newApp = allInstalledApps.Find(t => t.PackageName == package);
			var oldAppWithSamePackageName = freshlyInstalledApps.Find(t => t.PackageName == package);

			if (newApp != null && oldAppWithSamePackageName == null)
			{
				freshlyInstalledApps.Add(newApp);
			}

			mainActivity.AllStaticServicesNeedsDisposingBeforeRestartForAllScreens(true, true);
			AppsRemovedOrAddedAsync?.Invoke(this, new EventArgs());
		}
		/// <summary>
		/// Drops the package from freshlyInstalledApps, restarts static services, raises the
		/// refresh event and removes leftover desktop entries through
		/// OnAppUninstalledOnBackgroundThread.
		/// </summary>
		public void AppUninstalled(string package)
		{
			if (freshlyInstalledApps == null)
			{
				freshlyInstalledApps = new List<App>();
			}

			var matchingApp = freshlyInstalledApps.Find(item => item.PackageName == package);
			if (matchingApp != null)
			{
				freshlyInstalledApps.Remove(matchingApp);
			}
			mainActivity.AllStaticServicesNeedsDisposingBeforeRestartForAllScreens(true, true);
			AppsRemovedOrAddedAsync?.Invoke(this, new EventArgs());
			OnAppUninstalledOnBackgroundThread(package);
		}

		/// <summary>
		/// Empties the list; it does not reset the field to null.
		/// </summary>
		public void ClearFreshlyInstalledApps()
		{
			freshlyInstalledApps.Clear();
		}

		/// <summary>
		/// Strips any profile suffix from the package and opens the system uninstall screen, asking
		/// for a result.
		/// </summary>
		public void UninstallApp(string packageName)
		{
			var actualPackageName = packageName.ParsePackageNameForDualApps(out bool _, out _);

			Intent intent = new Intent(Intent.ActionUninstallPackage);
			intent.SetData(Android.Net.Uri.Parse("package:" + actualPackageName));
			intent.PutExtra(Intent.ExtraReturnResult, true);
			mainActivity.TryStartActivity(intent);
		}

		/// <summary>
		/// On the UI thread, removes desktop entries for the package, then raises
		/// AppUninstalledBackgroundThread from a thread-pool task.
		/// </summary>
		private void OnAppUninstalledOnBackgroundThread(string package)
		{
			mainActivity.RunOnUiThread(() =>
			{
				var packageList = new List<string>();
				packageList.Add(package);

				RemoveShortcutsFromDesktopFolder(packageList);

				Task.Factory.StartNew(() =>
				{
					AppUninstalledBackgroundThread?.Invoke(this, new AppPackageEventArgs(package));
				});
			});
		}
		/// <summary>
		/// Null or empty packages never count as hidden; other names must match the stored form,
		/// including any profile suffix.
		/// </summary>
		public bool IsCurrentAppHidden(string appPackage)
		{
			return !string.IsNullOrEmpty(appPackage) &&
							hiddenAppPackages.Contains(appPackage);
		}

		/// <summary>
		/// HashSet.Add ignores a repeated package, but the save and events below still run.
		/// </summary>
		public void HideApp(string appPackage)
		{
			hiddenAppPackages.Add(appPackage);
			OnHiddenAppStatusChanged(appPackage, hidden: true);
		}

		public void UnhideApp(string appPackage)
		{
			hiddenAppPackages.Remove(appPackage);
			OnHiddenAppStatusChanged(appPackage, hidden: false);
		}

		/// <summary>
		/// Saves the hidden set and sets allInstalledApps to null, so the next GetAllInstalledApps
		/// rebuilds every list with the new set. Hiding reuses the uninstall path to clear desktop
		/// entries, and unhiding raises its event on a thread-pool task. Notification data is then
		/// refreshed for the package.
		/// </summary>
		private void OnHiddenAppStatusChanged(string package, bool hidden)
		{
			mainActivity.LocalStorageService.SaveHiddenAppsToStorage(hiddenAppPackages);
			allInstalledApps = null;

			if (hidden)
			{
				OnAppUninstalledOnBackgroundThread(package);
			}
			else
			{
				OnAppUnhiddenOnBackgroundThread();
			}
			mainActivity.NotificationDataList.InvokeNotificationDataListChangedEvent(new List<string> { package });
		}

		private void OnAppUnhiddenOnBackgroundThread()
		{
			Task.Factory.StartNew(() =>
			{
				AppUnhiddenOnBackgroundThread?.Invoke(this, new EventArgs());
			});
		}

		/// <summary>
		/// The async delegate variants return a Task; the events that use them are raised without
		/// awaiting it.
		/// </summary>
		public delegate void AppEventHandler(object sender, AppEventArgs e);
		public delegate Task AppEventHandlerAsync(object sender, AppEventArgs e);

		public delegate void AppListEventHandler(object sender, AppListEventArgs e);
		public delegate Task AppListEventHandlerAsync(object sender, AppListEventArgs e);

		public delegate void AppPackageEventHandler(object sender, AppPackageEventArgs e);

		public delegate void AppUniqueInfoEventHandler(object sender, AppUniqueInfoEventArgs e);
		public delegate Task AppUniqueInfoEventHandlerAsync(object sender, AppUniqueInfoEventArgs e);

		public delegate Task AppUniqueInfoListEventHandlerAsync(object sender, AppUniqueInfoListEventArgs e);


		public delegate void DesktopAppEventHandler(object sender, DesktopAppEventArgs e);
		public delegate void DesktopAppListEventHandler(object sender, DesktopAppListEventArgs e);


		public delegate Task EventHandlerAsync(object sender, EventArgs e);

		public delegate void FolderSecurityEventHandler(object sender, FolderSecurityEventArgs e);

		/// <summary>
		/// Install placeholders, set once in the constructor; their order is tied to
		/// MicrosoftAppPackages.
		/// </summary>
		public DesktopApp[] MicrosoftAppsToInstall { get; }

		/// <summary>
		/// Filled by InitializeYoutubeVideos; the constructor does not place these entries on the
		/// desktop.
		/// </summary>
		private Dictionary<int, DesktopApp> walkthroughVideoApps = new Dictionary<int, DesktopApp>();
		public Dictionary<int, DesktopApp> WalkthroughVideoApps
		{
			get
			{
				return walkthroughVideoApps;
			}
			private set
			{
				walkthroughVideoApps = value;
			}
		}

		/// <summary>
		/// Video entries keyed by int; the constructor parents every value to the Welcome folder
		/// and adds it to the default desktop.
		/// </summary>
		private Dictionary<int, DesktopApp> welcomeVideoApps = new Dictionary<int, DesktopApp>();
		public Dictionary<int, DesktopApp> WelcomeVideoApps
		{
			get
			{
				return welcomeVideoApps;
			}
			private set
			{
				welcomeVideoApps = value;
			}
		}

		private List<DesktopApp> versionReleaseVideoApps = new List<DesktopApp>();
		public List<DesktopApp> VersionReleaseVideoApps
		{
			get
			{
				return versionReleaseVideoApps;
			}
			private set
			{
				versionReleaseVideoApps = value;
			}
		}

		/// <summary>
		/// Packages whose App gets HasDynamicIcon. They are compared with the package name as
		/// LoadApps builds it, so only apps in the main profile match.
		/// </summary>
		private HashSet<string> DynamicIconApps { get; } = new HashSet<string> { "com.samsung.android.calendar", "com.sec.android.app.clockpackage" };

		#region default tiled apps

		/// <summary>
		/// Package-only tile entries, used when storage returns no tiled list. Their Name is empty,
		/// so during LoadApps each one matches the first activity found for its package.
		/// </summary>
		private readonly List<App> defaultTiledApps =
		new List<App>
		{
			new App{ PackageName="com.android.vending", AppType=AppType.App },
			new App{ PackageName="com.whatsapp", AppType=AppType.App },
			new App{ PackageName="com.android.camera", AppType=AppType.App },
			new App{ PackageName="com.android.camera2", AppType=AppType.App },
			new App{ PackageName="com.sec.android.app.camera", AppType=AppType.App },
			new App{ PackageName="com.android.dialer", AppType=AppType.App },
			new App{ PackageName="com.google.android.dialer", AppType=AppType.App },
			new App{ PackageName="com.samsung.android.dialer", AppType=AppType.App },
			new App{ PackageName="com.android.mms", AppType=AppType.App },
			new App{ PackageName="com.google.android.apps.messaging", AppType=AppType.App },
			new App{ PackageName="com.samsung.android.messaging", AppType=AppType.App },
		};

		#endregion
	}
}
