/*
 * Runs the launcher's floating search panel. Text typed into the SearchView filters the
 * installed-app list through an adapter. After a pause, query suggestions are fetched on a
 * BackgroundWorker and shown, together with matching search-history entries, as clickable rows. A
 * row of engine buttons opens the escaped query in a browser. The panel resizes in fixed steps
 * through the IResizableControl callbacks, which save the new size to launcher settings.
 * App-service and settings events rebuild the adapter or realign the panel, and Dispose unhooks
 * every event that Initialize subscribed to.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Adapters;
using Com.TalmeRex.Launcher.WinX.Views.Controls;

namespace Com.TalmeRex.Launcher.WinX.Views
{
	public partial class SearchViewLayout : DynamicViewLayoutBase, SearchView.IOnQueryTextListener, IResizableControl
	{
		#region  Private Members

		private static readonly string TAG = $"TalmeRexWinX_{nameof(SearchViewLayout)}";
		private LinearLayout extraSearchOptions;
		private LinearLayout querySuggestionsLayout;
		private LinearLayout verticalDivider;
		private LinearLayout querySuggestionsContainer;
		private ListView resultListView;
		/// <summary>
		/// Unsecured app list loaded by InitializeAdapter; OnQueryTextSubmit checks it before
		/// filtering.
		/// </summary>
		private List<Data.App.App> apps;
		private AppsFilterableAdapter filteredAdapter;
		private SearchView searchTextView;
		private Intent googleNowIntent;
		/// <summary>
		/// Runs OnQueryForSuggestionCallback after the delay posted by OnQueryTextChange; Dispose
		/// disposes it and sets it to null.
		/// </summary>
		private WeakHandler delayHandler;
		/// <summary>
		/// Time of the last text change, which the delayed callback compares against to decide
		/// whether typing has settled.
		/// </summary>
		private DateTime queryChangeDateTime;
		private ResizeControl resizeControl;
		private TransparentDialogFragment dialogFrag;
		private CustomFontTextView resizeButton;
		private CustomFontTextView searchSettingsButton;
		private CustomFontTextView voiceSearchButton;
		private CustomFontTextView closeButton;
		/// <summary>
		/// Lower bound for both width and height in the arrow-key resize methods; OnResetSize does
		/// not apply it.
		/// </summary>
		private int minSearchViewSize;
		private int sizeChangeStep;
		/// <summary>
		/// URL-escaped form of the current query, or empty. It is passed to the suggestion worker
		/// and substituted into the engine URI formats.
		/// </summary>
		private string searchQuery;

		#endregion

		#region  Constructors

		public SearchViewLayout(Context context) : base(context) { }

		public SearchViewLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public SearchViewLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

		protected SearchViewLayout(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

		#endregion

		#region  Protected Members

		/// <summary>
		/// Order matters here. Views are looked up and events subscribed first. The alignment
		/// handler is called once with nulls to apply the current setting immediately. The extra
		/// search buttons are then built, and their builder finishes by applying the theme. The
		/// delay handler is created last.
		/// </summary>
		protected override void Initialize()
		{
			Log.Info(TAG, "Inside Initialize");
			base.Initialize();
			verticalDivider = FindViewById<LinearLayout>(Resource.Id.vertical_divider);
			minSearchViewSize = MainActivityBase.DeviceConstants.MinSearchViewSize;
			sizeChangeStep = MainActivityBase.DeviceConstants.ResizeStep;
			querySuggestionsContainer = FindViewById<LinearLayout>(Resource.Id.query_suggestions_container);
			MainActivityBase.AppService.AppUnhiddenOnBackgroundThread += AppService_HiddenAppsStatusChanged;
			MainActivityBase.AppService.AppLabelChanged += AppService_HiddenAppsStatusChanged;
			MainActivityBase.AppService.AppsRemovedOrAddedAsync += AppService_AppsRemovedOrAddedAsync;
			MainActivityBase.AppService.AppUninstalledBackgroundThread += AppService_AppUninstalled;
			MainActivityBase.LauncherSettings.LauncherStyleChanged += LauncherSettings_AlignWin11AppTrayToStartSettingChanged;
			MainActivityBase.LauncherSettings.AlignWin11AppTrayToStartSettingChanged += LauncherSettings_AlignWin11AppTrayToStartSettingChanged;
			LauncherSettings_AlignWin11AppTrayToStartSettingChanged(null, null);
			InitializeExtraSearchButtons();
			searchTextView = FindViewById<SearchView>(Resource.Id.seachViewTextView);
			closeButton = FindViewById<CustomFontTextView>(Resource.Id.closeButton);
			resizeButton = FindViewById<CustomFontTextView>(Resource.Id.resizeButton);
			searchSettingsButton = FindViewById<CustomFontTextView>(Resource.Id.searchSettingsButton);
			closeButton.ConfigureAsyncButtonHandlers(CloseButton_Click);
			resizeButton.ConfigureAsyncButtonHandlers(OnResizeButtonClicked);
			searchSettingsButton.ConfigureAsyncButtonHandlers(SearchSettingsButton_Click);
			googleNowIntent = new Intent("android.intent.action.VOICE_COMMAND");
			voiceSearchButton = FindViewById<CustomFontTextView>(Resource.Id.voiceSearchButton);
			// The voice button is hidden when no activity on the device can handle the
			// voice-command intent.
			if(MainActivityBase.PermissionsManager.IsIntentCallableForDevice(googleNowIntent))
			{
				voiceSearchButton.ConfigureAsyncButtonHandlers(OnVoiceSearchButtonClick);
			}
			else
			{
				voiceSearchButton.Visibility = ViewStates.Gone;
			}
			searchTextView.SetOnQueryTextListener(this);
			resultListView = FindViewById<ListView>(Resource.Id.resultListView);
			querySuggestionsLayout = FindViewById<LinearLayout>(Resource.Id.query_suggestions_layout);
			InitializeAdapter();
			// The IsDisposed check guards against the delayed callback firing after the view has
			// been disposed.
			Action onQueryForSuggestion = () =>
			{
				if(!IsDisposed)
				{
					OnQueryForSuggestionCallback();
				}
			};
			delayHandler = new WeakHandler(onQueryForSuggestion);
		}

		private void SearchSettingsButton_Click(object sender, EventArgs e)
		{
			try
			{
				// The settings window attaches to the left edge in right-to-left layouts and to
				// the right edge otherwise.
				var affiliation = MainActivityBase.DeviceConstants.IsRtl
					? DesktopAffiliation.Left
					: DesktopAffiliation.Right;
				MainActivityBase.WindowsManagerBase.CreateNewWindowAsync("Personalize",
					"Personalize", affiliation, PersonalizationSettingsKey.SearchView);
			}
			catch(Exception ex)
			{
				Log.Error(TAG, $"SearchSettingsButton_Click. Exception: {ex}");
			}
		}

		private void CloseButton_Click(object sender, EventArgs e)
		{
			bool hidden;
			// Hides the dynamic views; the out flag is not used here.
			Utility.BaseUtilities.UpdateDynamicViewsVisibility(MainActivityBase, null, out hidden, false);
		}

		/// <summary>
		/// Builds one round button per entry in SearchEngineIconResources. Each button is wrapped
		/// in its own LinearLayout so WinXSettingsChanged can style the wrapper. The loop index is
		/// stored in the button's Tag and later selects the matching URI format.
		/// </summary>
		public void InitializeExtraSearchButtons()
		{
			int searchButtonSize = MainActivityBase.DeviceConstants.ButtonSize;
			extraSearchOptions = FindViewById<LinearLayout>(Resource.Id.extra_searchOptions);
			// Tooltips are optional. If the array cannot be loaded, tooltips stays null and the
			// buttons get none; a shorter array leaves the trailing buttons without tooltips.
			string[] tooltips = null;
			try
			{	tooltips = MainActivityBase.Resources.GetTextArray(Resource.Array.search_engine_tooltips);
			}
			catch
			{

			}
			CustomFontTextView2 previousView = null;
			
			var backgroundDrawable = MainActivityBase.GetDrawable(Resource.Drawable.circle_shape_full_grey);
			for(var i = 0; i < BaseConstants.SearchEngineIconResources.Length; i++)
			{
				var params1 = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent){ MarginEnd = MainActivityBase.DeviceConstants.ControlMargin	};
				var layout = new LinearLayout(MainActivityBase){LayoutParameters = params1, Background = backgroundDrawable};
				var textView = new CustomFontTextView2(MainActivityBase){ Id = GenerateViewId(), LayoutParameters = new LinearLayout.LayoutParams(searchButtonSize, searchButtonSize),
					Gravity = GravityFlags.Center, TextSize = MainActivityBase.DeviceConstants.LargeTextSize, Focusable = true
				};
				try
				{
					textView.Text = MainActivityBase.GetString(BaseConstants.SearchEngineIconResources[i]);
				}
				catch
				{
				}

				// Chains NextFocusForwardId so keyboard focus moves through the engine buttons in
				// creation order.
				if(previousView != null)
				{
					previousView.NextFocusForwardId = textView.Id;
				}
				previousView = textView;
				try
				{
					if(tooltips != null && tooltips.Length > i)
					{
						textView.TooltipText = tooltips[i];
					}
				}
				catch
				{

				}

				layout.AddView(textView);
				// OnSearchButtonClick casts this Tag back to an int index into
				// searchEngineUriFormat.
				textView.Tag = i;
				textView.ConfigureAsyncButtonHandlers(OnSearchButtonClick);
				extraSearchOptions.AddView(layout);
			}
			// Applies sizes, colours and corner radii now that extraSearchOptions exists;
			// WinXSettingsChanged does nothing while it is null.
			WinXSettingsChanged(null, null);
		}

		/// <summary>
		/// Any earlier ResizeControl is disposed before a new one is created, so repeated clicks
		/// keep only one alive. The control is initialized with this panel as its
		/// IResizableControl, so its actions arrive in the OnPress and OnResetSize methods below.
		/// Failures show a toast and report the exception.
		/// </summary>
		public async void OnResizeButtonClicked(object sender, EventArgs e)
		{
			await  BaseUtilities.ShowPressEffectAsync((View)sender);
			try
			{
				var tag = "SearchViewResize_fragment";
				resizeControl?.Dispose();
				resizeControl = new ResizeControl(MainActivityBase);
				dialogFrag = new TransparentDialogFragment(resizeControl);
				resizeControl.Initialize(this);
				dialogFrag.Show(MainActivityBase.SupportFragmentManager, tag);
			}
			catch(Exception ex)
			{
				BaseUtilities.ShowToast(MainActivityBase, Resource.String.WhoopsExclamation);
				BaseUtilities.SendEmailForBenignException(MainActivityBase, ex, "Error during SearchViewResizeButtonClick");
			}
		}

		private void OnQueryForSuggestionCallback()
		{
			// A fetch starts only when IsTimeWithinThreshold reports false for the last change
			// time and 450 ms. The worker receives the current searchQuery as its argument, so
			// later edits do not alter what this run fetches.
			if(!BaseUtilities.IsTimeWithinThreshold(queryChangeDateTime, 450, false))
			{
				var searchSuggestionsBackgroundProcess = new BackgroundWorker();
				searchSuggestionsBackgroundProcess.DoWork += BackgroundWorker_DoWork;
				searchSuggestionsBackgroundProcess.RunWorkerCompleted += BackgroundWorker_RunWorkerCompleted;
				searchSuggestionsBackgroundProcess.RunWorkerAsync(searchQuery);
			}
		}

		// Fetches the query suggestions (the XML of the suggest service) off the UI thread: Result = (query, xml or null).
		private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			// The argument is the escaped searchQuery captured when the worker started.
			string query = e.Argument as string;
			string suggestions = null;
			try
			{
				// Nothing is fetched for an empty query or when suggestions are hidden; the result
				// then carries a null suggestion string.
				if(!string.IsNullOrEmpty(query) && !MainActivityBase.LauncherSettings.HideSuggestions)
				{
					// The five-second timeout limits how long the worker thread blocks on the
					// synchronous wait below.
					using var client = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(5) };
					suggestions = client.GetStringAsync("https://suggestqueries.google.com/complete/search?output=toolbar&q=" + query).GetAwaiter().GetResult();
				}
			}
			catch(Exception ex)
			{
				Log.Error(TAG, $"BackgroundWorker_DoWork. Exception: {ex}");
			}
			// The result is set even after an exception, so the completion handler still runs and
			// shows history rows.
			e.Result = new Tuple<string, string>(query, suggestions);
		}

		/// <summary>
		/// Runs when the worker completes. It removes the previous rows, adds history rows, then
		/// adds one row per non-empty suggestion, and finally decides whether the suggestion column
		/// is visible.
		/// </summary>
		private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if(e.Cancelled || e.Error != null || IsDisposed)
			{
				return;
			}

			try
			{
				RemoveExistingQuerySuggestionsClickHandlers();
				XmlDocument doc = new XmlDocument();
				// With a null resolver, no external resources are resolved while the downloaded
				// XML is parsed.
				doc.XmlResolver = null;
				Tuple<string, string> result = e.Result as Tuple<string, string>;
				if(result == null)
				{
					return;
				}
				string suggestions = result.Item2;

				// History matching uses the raw SearchView text, not the escaped searchQuery.
				AddSearchHistoryTermsToSuggestionContainer(searchTextView.Query);

				bool hasSuggestions = false;
				if(!string.IsNullOrEmpty(suggestions))
				{
					doc.LoadXml(suggestions);
					// Selects every suggestion element under CompleteSuggestion children of the
					// root and reads its data attribute as the text.
					var suggestion = doc.DocumentElement.SelectNodes("CompleteSuggestion/suggestion");
					foreach(XmlElement item in suggestion)
					{
						var suggestionText = item.GetAttribute("data");
						if(!string.IsNullOrEmpty(suggestionText))
						{
							hasSuggestions = true;
							AddSuggestedQueryToSuggestionContainer(suggestionText, false);
						}
					}
				}
				// The column is hidden only when no web suggestion was added and history is
				// hidden. For example, with history shown and zero suggestions it stays visible.
				querySuggestionsLayout.Visibility = (!hasSuggestions && MainActivityBase.LauncherSettings.HideSearchHistory) ? ViewStates.Gone : ViewStates.Visible;
				verticalDivider.Visibility = querySuggestionsLayout.Visibility;
			}
			catch
			{
			}
		}

		/// <summary>
		/// The searchHistory flag only selects the icon string that tells history rows apart from
		/// suggestion rows; empty text adds no row.
		/// </summary>
		private void AddSuggestedQueryToSuggestionContainer(string suggestedQuery, bool searchHistory)
		{
			if(!string.IsNullOrEmpty(suggestedQuery))
			{
				var shortcutIconResource = searchHistory ? Resource.String.searchHistory : Resource.String.searchSuggest;
				var searchQueryControl = new KeyboardSettingControl(MainActivityBase){ 
					Description = suggestedQuery, ShortcutIcon = MainActivityBase.GetString(shortcutIconResource) };
				querySuggestionsContainer.AddView(searchQueryControl);
				// The cast works because AddView gives the control default LinearLayout
				// parameters, which are margin parameters, so the margin is set after adding.
				var layoutParams = (ViewGroup.MarginLayoutParams)searchQueryControl.LayoutParameters;
				layoutParams.BottomMargin = MainActivityBase.DeviceConstants.MediumMargin;
				searchQueryControl.ConfigureAsyncButtonHandlers(SearchQueryView_ClickAsync);
			}
		}

		/// <summary>
		/// With no current term, up to 50 entries are added, walking from the end of the history
		/// list backwards. With a term, only entries starting with it are kept, again walked from
		/// the end. The cap is 50 when web suggestions are hidden and 5 otherwise; for example, 8
		/// matches with suggestions on yields the last 5.
		/// </summary>
		private void AddSearchHistoryTermsToSuggestionContainer(string currentSearchTerm = null)
		{
			if(MainActivityBase.LauncherSettings.HideSearchHistory) return;
			var searchHistory = MainActivityBase.LauncherAgnosticSettings.SearchHistory;
			if(searchHistory == null || searchHistory.Count == 0) return;
			if(string.IsNullOrEmpty(currentSearchTerm))
			{
				var count = 0;
				for(var i = searchHistory.Count - 1; i >= 0; i--)
				{
					count++;
					AddSuggestedQueryToSuggestionContainer(searchHistory[i], true);
					if(count >= 50) break;
				}
				return;
			}
			var suggestedSearchHistory = searchHistory.FindAll(t => t.StartsWith(currentSearchTerm));
			if(suggestedSearchHistory == null || suggestedSearchHistory.Count == 0) return;
			var count2 = 0;
			for(var i = suggestedSearchHistory.Count - 1; i >= 0; i--)
			{
				count2++;
				var maxHistoryThreshold = MainActivityBase.LauncherSettings.HideSuggestions ? 50 : 5;
				AddSuggestedQueryToSuggestionContainer(suggestedSearchHistory[i], true);
				if(count2 >= maxHistoryThreshold) break;
			}
		}

		/// <summary>
		/// Copies the row's text into the search box without submitting. The SearchView then raises
		/// OnQueryTextChange, which re-filters the apps and replaces searchQuery with the escaped
		/// text.
		/// </summary>
		public async void SearchQueryView_ClickAsync(object sender, EventArgs e)
		{
			var button = (View)sender;
			await BaseUtilities.ShowPressEffectAsync(button);
			searchQuery = ((KeyboardSettingControl)button).Description;
			searchTextView.SetQuery(searchQuery, false);
		}

        public async void OnVoiceSearchButtonClick(object sender, EventArgs e)
        {
            await BaseUtilities.ShowPressEffectAsync((View)sender);
			MainActivityBase.TryStartActivity(googleNowIntent, Resource.String.searchApplicationNotFound, "Error during OnVoiceSearchButtonClick", true);
        }

        /// <summary>
        /// The history records the raw box text, while the escaped searchQuery fills the {0} slot
        /// of the engine's URI format.
        /// </summary>
        public async void OnSearchButtonClick(object sender, EventArgs e)
        {
			var button = (View)sender;
			await button.ShowPressEffectAsync();
			var engineUri = Utility.BaseConstants.searchEngineUriFormat[(int)button.Tag];
			MainActivityBase.LauncherAgnosticSettings.AddToSearchHistory(searchTextView.Query);
			var query = string.Format(engineUri, searchQuery);
			await BaseUtilities.OpenBrowserAsync(MainActivityBase, query, true);
        }

        /// <summary>
        /// Handles both the launcher-style and tray-alignment events. The panel is centred only in
        /// Windows 11 mode without start alignment; otherwise it aligns to the parent start. The
        /// opposing rule is removed first so the two never coexist, and reassigning
        /// LayoutParameters requests a new layout.
        /// </summary>
        private void LauncherSettings_AlignWin11AppTrayToStartSettingChanged(object sender, EventArgs e)
		{
			var layoutParams = (RelativeLayout.LayoutParams)LayoutParameters;
			if (MainActivityBase.LauncherSettings.IsWindows11Mode && !MainActivityBase.LauncherSettings.AlignWin11AppTrayToStart)
			{
				layoutParams.RemoveRule(LayoutRules.AlignParentStart);
				layoutParams.AddRule(LayoutRules.CenterHorizontal);
			}
			else
			{
				layoutParams.RemoveRule(LayoutRules.CenterHorizontal);
				layoutParams.AddRule(LayoutRules.AlignParentStart);
			}
			LayoutParameters = layoutParams;
		}

		private void AppService_AppUninstalled(object sender, Data.App.AppPackageEventArgs e)
		{
			InitializeAdapter();
		}

		private void AppService_HiddenAppsStatusChanged(object sender, EventArgs e)
		{
			InitializeAdapter();
		}

		private async Task AppService_AppsRemovedOrAddedAsync(object sender, EventArgs e)
		{
			// The zero delay only gives the async handler an await; the rebuild itself is posted
			// to the UI thread.
			await Task.Delay(0);
			InitializeAdapter();
		}

		/// <summary>
		/// Several triggering events come from background threads, so the rebuild is posted to the
		/// UI thread. The new adapter is attached to the list before the previous one is disposed,
		/// so the list never points at a disposed adapter.
		/// </summary>
		private void InitializeAdapter()
		{
			MainActivityBase.RunOnUiThread(() =>
			{
				try
				{
					apps = MainActivityBase.AppService.GetUnsecuredAppPackages();
					var previousAdapter = filteredAdapter;
					filteredAdapter = new AppsFilterableAdapter(MainActivityBase, Resource.Layout.AppsListViewLayout, apps);
					resultListView.OnItemClickListener = filteredAdapter;
					resultListView.Adapter = filteredAdapter;
					DisposeAdapter(previousAdapter);
				}
				catch(Exception ex)
				{
					Log.Error(TAG, $"Error at {nameof(InitializeAdapter)}: {ex}");
				}
			});
		}


		protected override int RecurringIntervalInMilliSeconds => 0;

		/// <summary>
		/// Runs only while the panel is visible. It clears the query unless KeepQueryText is set,
		/// opens the keyboard, and rebuilds the rows from history alone; no web fetch is started
		/// here.
		/// </summary>
		protected override async Task OneTimePopulationWorkAsync()
		{
			Log.Info(TAG, "Inside OneTimePopulationWorkAsync");
			if(Visibility == ViewStates.Visible)
			{
				if(!MainActivityBase.LauncherSettings.KeepQueryText)
				{
					searchQuery = string.Empty;
					searchTextView.SetQuery(searchQuery, false);
				}
				BaseUtilities.ShowSoftKeyboard(MainActivityBase, searchTextView);
				RemoveExistingQuerySuggestionsClickHandlers();
				querySuggestionsLayout.Visibility = MainActivityBase.LauncherSettings.HideSearchHistory
					? ViewStates.Gone
					: ViewStates.Visible;
				verticalDivider.Visibility = querySuggestionsLayout.Visibility;
				AddSearchHistoryTermsToSuggestionContainer(searchTextView.Query);
				await Task.Delay(0);
			}
		}

		protected override async Task<bool> RecurringPopulationWorkAsync()
		{
			await Task.Delay(0);
			// Returns false on every call.
			return false;
		}


		/// <summary>
		/// Filters the app list on every change and shows the engine buttons only for non-empty
		/// text. It stamps the change time before posting the 500 ms delayed callback, which the
		/// debounce check relies on. Returning false leaves the SearchView's own handling in place.
		/// </summary>
		public bool OnQueryTextChange(string newText)
		{
			try
			{
				if(IsDisposed)
				{
					return false;
				}
				filteredAdapter.Filter.InvokeFilter(newText);
				if(!string.IsNullOrEmpty(newText))
				{
					searchQuery = newText.Replace(" ", "+");
					searchQuery = Uri.EscapeDataString(newText);
					extraSearchOptions.Visibility = ViewStates.Visible;
				}
				else
				{
					searchQuery = string.Empty;
					extraSearchOptions.Visibility = ViewStates.Gone;
				}
				queryChangeDateTime = DateTime.Now;
				delayHandler.PostDelayed(500);
			}
			catch(Exception ex)
			{
				Log.Error(TAG, $"Error at {nameof(OnQueryTextChange)}: {ex}");
			}
			return false;
		}


		/// <summary>
		/// On submit, the filter is reapplied only if at least one app matches the query; otherwise
		/// the list keeps its last filtered state.
		/// </summary>
		public bool OnQueryTextSubmit(string query)
		{
			try
			{
				if(IsDisposed)
				{
					return false;
				}
				if(apps.Any(app => app.SearchAppsFilterPredicate(query)))
				{
					filteredAdapter.Filter.InvokeFilter(query);
				}
			}
			catch
			{
			}
			return false;
		}

		protected override void WinXSettingsChanged(object sender, EventArgs e)
		{
			// Returns until InitializeExtraSearchButtons has built the engine buttons; that method
			// calls this one when it finishes.
			if(extraSearchOptions == null) return;
			AdjustLayoutAlignmentRules(DynamicViewAlignment.Center);
			base.WinXSettingsChanged(sender, e);
			var settings = MainActivityBase.LauncherSettings;
			var layoutParams = LayoutParameters;
			layoutParams.Height = settings.SearchViewHeight;
			layoutParams.Width = settings.SearchViewWidth;
			LayoutParameters = layoutParams;
			var searchTextLayout = FindViewById<LinearLayout>(Resource.Id.listview_searchTextViewLayout);
			// Legacy Windows 10 mode uses square corners, with both radii set to 0.
			var narrowRadius = settings.IsLegacyWindows10Mode ? 0 : MainActivityBase.DeviceConstants.NarrowRadius;
			var wideRadius = settings.IsLegacyWindows10Mode ? 0 : MainActivityBase.DeviceConstants.WideRadius;
			BaseUtilities.SetRoundedViewColorAndRadius(this, ThemeUtilities.WindowColor, wideRadius, ThemeUtilities.OutlineColor1);
			verticalDivider.SetBackgroundColor(ThemeUtilities.OutlineColor1);
			// In dark mode without super-dark mode the inner boxes get no outline (null);
			// otherwise they use the first outline colour.
			Color? outlineColor = (!settings.IsSuperDarkModeActive && settings.IsDarkMode) ? (Color?)null : ThemeUtilities.OutlineColor1;
			BaseUtilities.SetRoundedViewColorAndRadius(searchTextLayout, ThemeUtilities.WindowContentColor, narrowRadius, outlineColor);
			var totalExtraSearnchOptions = extraSearchOptions.ChildCount;
			for(var i = 0; i < totalExtraSearnchOptions; i++)
			{
				var childView = (ViewGroup)(extraSearchOptions.GetChildAt(i));
				if(childView != null)
				{
					BaseUtilities.SetRoundedViewColorAndRadius(childView, ThemeUtilities.WindowColorGradient1, narrowRadius, outlineColor);
				}
			}
		}

		public void OnDialogLaunch()
		{
		}

		/// <summary>
		/// Dismissal and disposal each sit in their own try, so a failure in one does not skip the
		/// other.
		/// </summary>
		public void OnDialogDismiss()
		{
			try
			{
				dialogFrag?.Dismiss();
			}
			catch { }
			try
			{
				resizeControl?.Dispose();
			}
			catch { }
		}

		public void OnPressDownArrow()
		{
			try
			{
				var layoutParams = LayoutParameters;
				// Shrinks the height by one step but not below the minimum. For example, height
				// 300, step 20 and minimum 290 gives Max(290, 280) = 290. The layout is updated
				// first and the new value then saved to settings.
				var newHeight = Math.Max(minSearchViewSize, MainActivityBase.LauncherSettings.SearchViewHeight - sizeChangeStep);
				layoutParams.Height = newHeight;
				LayoutParameters = layoutParams;
				MainActivityBase.LauncherSettings.UpdateSearchViewHeight(newHeight);
			}
			catch
			{
			}
		}

		public void OnPressRightArrow()
		{
			try
			{
				var layoutParams = LayoutParameters;
				// Grows the width by one step; the Max only matters when the stored width is
				// already below the minimum.
				var newWidth = Math.Max(minSearchViewSize, MainActivityBase.LauncherSettings.SearchViewWidth + sizeChangeStep);
				layoutParams.Width = newWidth;
				LayoutParameters = layoutParams;
				MainActivityBase.LauncherSettings.UpdateSearchViewWidth(newWidth);
			}
			catch
			{
			}
		}

		public void OnPressLeftArrow()
		{
			try
			{
				var layoutParams = LayoutParameters;
				// Shrinks the width by one step, clamped at minSearchViewSize like the height in
				// OnPressDownArrow.
				var newWidth = Math.Max(minSearchViewSize, MainActivityBase.LauncherSettings.SearchViewWidth - sizeChangeStep);
				layoutParams.Width = newWidth;
				LayoutParameters = layoutParams;
				MainActivityBase.LauncherSettings.UpdateSearchViewWidth(newWidth);
			}
			catch
			{
			}
		}

		public void OnPressUpArrow()
		{
			try
			{
				var layoutParams = LayoutParameters;
				// Grows the height by one step; as with width, the Max applies only when the
				// stored height is below the minimum.
				var newHeight = Math.Max(minSearchViewSize, MainActivityBase.LauncherSettings.SearchViewHeight + sizeChangeStep);
				layoutParams.Height = newHeight;
				LayoutParameters = layoutParams;
				MainActivityBase.LauncherSettings.UpdateSearchViewHeight(newHeight);
			}
			catch
			{
			}
		}

		public void OnResetSize()
		{
			try
			{
				var layoutParams = LayoutParameters;
				// Restores the device default height and width, then saves both so the next
				// WinXSettingsChanged keeps them.
				var newHeight = MainActivityBase.DeviceConstants.DefaultSearchViewHeight;
				layoutParams.Height = newHeight;
				var newWidth = MainActivityBase.DeviceConstants.DefaultSearchViewWidth;
				layoutParams.Width = newWidth;
				LayoutParameters = layoutParams;
				MainActivityBase.LauncherSettings.UpdateSearchViewHeight(newHeight);
				MainActivityBase.LauncherSettings.UpdateSearchViewWidth(newWidth);
			}
			catch { }
		}

		/// <summary>
		/// These flags tell the resize dialog which operations this panel accepts.
		/// </summary>
		bool IResizableControl.SupportSmoothResize => true;
		bool IResizableControl.IsWidthChangeable => true;
		bool IResizableControl.SupportsResettingSize => true;

		/// <summary>
		/// Returns at once if already disposed. Events are unhooked before views are disposed, so a
		/// late app or settings event finds no handler. The adapter is detached from the list
		/// before it is disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(IsDisposed)
			{
				return;
			}
			if(disposing)
			{
				Log.Debug(TAG, $"Disposing");
				delayHandler?.Dispose();
				delayHandler = null;
				MainActivityBase.AppService.AppUnhiddenOnBackgroundThread -= AppService_HiddenAppsStatusChanged;
				MainActivityBase.AppService.AppLabelChanged -= AppService_HiddenAppsStatusChanged;
				MainActivityBase.AppService.AppsRemovedOrAddedAsync -= AppService_AppsRemovedOrAddedAsync;
				MainActivityBase.AppService.AppUninstalledBackgroundThread -= AppService_AppUninstalled;
				MainActivityBase.LauncherSettings.AlignWin11AppTrayToStartSettingChanged -= LauncherSettings_AlignWin11AppTrayToStartSettingChanged;
				MainActivityBase.LauncherSettings.LauncherStyleChanged -= LauncherSettings_AlignWin11AppTrayToStartSettingChanged;
				closeButton.RemoveButtonHandlers(CloseButton_Click);
				searchSettingsButton.RemoveButtonHandlers(SearchSettingsButton_Click);
				resizeButton.RemoveButtonHandlers(OnResizeButtonClicked);
				voiceSearchButton.RemoveButtonHandlers(OnVoiceSearchButtonClick);
				resizeButton?.Dispose();
				voiceSearchButton?.Dispose();
				searchSettingsButton?.Dispose();
				closeButton?.Dispose();
				RemoveSearchButtonHandlers();
				RemoveExistingQuerySuggestionsClickHandlers();
				resizeControl?.Dispose();
				resultListView?.DisposeAndRemoveChildren(false);
				resultListView.Adapter = null;
				resultListView.OnItemClickListener = null;
				DisposeAdapter(filteredAdapter);
				filteredAdapter = null;
				resultListView?.Dispose();
				searchTextView?.SetOnQueryTextListener(null);
				searchTextView?.Dispose();
				Log.Debug(TAG, $"Disposed");
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Each child of extraSearchOptions is a wrapper layout whose first child is the engine
		/// button that holds the click handler.
		/// </summary>
		private void RemoveSearchButtonHandlers()
		{
			var totalCount = extraSearchOptions.ChildCount;
			for(var i = 0;i < totalCount; i++)
			{
				var childLayout = (ViewGroup)(LinearLayout)(extraSearchOptions.GetChildAt(i));
				var button = childLayout.GetChildAt(0);
				button.RemoveButtonHandlers(OnSearchButtonClick);
				button.Dispose();
			}
		}

		private void RemoveExistingQuerySuggestionsClickHandlers()
		{
			// The child count is read before the loop and RemoveAllViews runs only afterwards, so
			// the indices stay valid while each row's handler is removed and the row disposed.
			var totalCount = querySuggestionsContainer.ChildCount;
			for(var i = 0;i < totalCount; i++)
			{
				var button = querySuggestionsContainer.GetChildAt(i);
				button.RemoveButtonHandlers(SearchQueryView_ClickAsync);
				button.Dispose();
			}
			querySuggestionsContainer.RemoveAllViews();
		}

		/// <summary>
		/// Clears the adapter's items, then disposes it; a null adapter is ignored.
		/// </summary>
		private void DisposeAdapter(AppsFilterableAdapter adapter)
		{
			if(adapter != null)
			{
				adapter.Clear();
				adapter.Dispose();
			}
		}
		#endregion
	}
}
