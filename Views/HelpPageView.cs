/*
 * Builds a help window: the constructors inflate view_help_page, and InitializeWindowAsync then
 * fills three video sections with DemoAppControl entries and appends one collapsible
 * question-and-answer entry for each faq element in the HelpData XML resource. MainActivity, Shell
 * and roundedCornerRadius are set only in InitializeWindowAsync, and the section and FAQ builders
 * read them, so that call must come first. Clicking the page or its FAQ container refreshes the
 * dynamic views and brings this window's shell to the front. OnViewClosed disposes the view, and
 * the dispose step clears the children of the four containers.
 */
using System.Xml;

using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using Com.TalmeRex.Launcher.WinX.Api.Views.Interfaces;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;

namespace Com.TalmeRex.Launcher.WinX.Views
{
    public class HelpPageView : LinearLayout, IWindow
    {
        private LinearLayout expandableControlContainer;
        private ExpandableControl introductionVideoSection;
        private ExpandableControl walkthroughVideoSection;
        private ExpandableControl versionReleaseVideoSection;

        private static readonly string TAG = string.Concat(BaseUtilities.LogTagPrefix, nameof(HelpPageView));

        public MainActivityBase MainActivity { get; private set; }

        public IWindowView Shell { get; private set; }

        public string WindowViewId { get; private set; }

        public HelpPageView(Context context) : base(context)
        {
            DrawViews(context);
        }

        public HelpPageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            DrawViews(context);
        }

        public HelpPageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            DrawViews(context);
        }

        /// <summary>
        /// This constructor skips DrawViews, so an instance created this way has no inflated
        /// layout.
        /// </summary>
        protected HelpPageView(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        private void DrawViews(Context context)
        {
            // The layout is inflated with this view as root, so its children attach directly to
            // this LinearLayout.
            LayoutInflater inflater = context.GetSystemService("layout_inflater").JavaCast<LayoutInflater>();
            _ = inflater.Inflate(Resource.Layout.view_help_page, this);

            // The page fills its parent, stacks children vertically and does not take focus.
            LayoutParameters = new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            Orientation = Android.Widget.Orientation.Vertical;
            Focusable = false;
        }

        async Task<bool> IWindow.TryToActOnBackbuttonPressAsync()
        {
            await Task.Delay(0);
            // This always returns false; the page takes no back-press action of its own.
            return false;
        }

        public async Task InitializeWindowAsync(IWindowView shell, string windowId, object input)
        {
            Shell = shell;
            // The hosting Context must be a MainActivity, or the cast throws InvalidCastException.
            MainActivity = (MainActivity)Context;
            // The radius is 0 in legacy Windows 10 mode and ControlMargin otherwise; it must be
            // set before the section initializers below read it.
            roundedCornerRadius = MainActivity.LauncherSettings.IsLegacyWindows10Mode ? 0 : MainActivity.DeviceConstants.ControlMargin;
            WindowViewId = windowId;

            InitializeIntroductionVideoSection();
            InitializeWalkthroughVideoSection();
            InitializeVersionReleaseVideoSection();

            expandableControlContainer = FindViewById<LinearLayout>(Resource.Id.expandableControlContainer);
            // The container and the page both route clicks to HelpView_Click.
            expandableControlContainer.Click += HelpView_Click;
            Click += HelpView_Click;

            // One FAQ entry is appended for each parsed element, in document order.
            List<HelpData> helpDataList = ParseHelpDataXml();
            foreach (HelpData helpData in helpDataList)
            {
                InflateQuerySection(expandableControlContainer, helpData);
            }

            await Task.Delay(0);
        }

        private void InitializeIntroductionVideoSection()
        {
            introductionVideoSection = FindViewById<ExpandableControl>(Resource.Id.videoIntroductionSection);

            Dictionary<int, Data.App.DesktopApp> welcomeVideoApps = MainActivity.AppService.WelcomeVideoApps;
            // Only the dictionary's values are used, in the dictionary's enumeration order.
            InitializeVideoSection(MainActivity, introductionVideoSection, welcomeVideoApps.Values, roundedCornerRadius);
        }

        private void InitializeWalkthroughVideoSection()
        {
            walkthroughVideoSection = FindViewById<ExpandableControl>(Resource.Id.videoWalkthroughSection);

            Dictionary<int, Data.App.DesktopApp> walkthroughVideoApps = MainActivity.AppService.WalkthroughVideoApps;
            InitializeVideoSection(MainActivity, walkthroughVideoSection, walkthroughVideoApps.Values, roundedCornerRadius);
        }

        private void InitializeVersionReleaseVideoSection()
        {
            versionReleaseVideoSection = FindViewById<ExpandableControl>(Resource.Id.videoVersionReleaseSection);

            List<Data.App.DesktopApp> videoApps = MainActivity.AppService.VersionReleaseVideoApps;
            // The version-release section is hidden when its list is null or empty.
            if (videoApps is not null && videoApps.Count > 0)
            {
                InitializeVideoSection(MainActivity, versionReleaseVideoSection, videoApps, roundedCornerRadius);
            }
            else
            {
                versionReleaseVideoSection.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// The same helper serves all three video sections despite its parameter name: it sets the
        /// rounded background, then adds one DemoAppControl per app.
        /// </summary>
        private static void InitializeVideoSection(MainActivityBase mainActivity,
                                                   ExpandableControl videoIntroductionSection,
                                                   IEnumerable<Data.App.DesktopApp> videoApps,
                                                   int roundedCornerRadius)
        {
            // Initialize video intro section background
            BaseUtilities.SetRoundedViewColorAndRadius(videoIntroductionSection, ThemeUtilities.WindowColorGradient1, roundedCornerRadius, ThemeUtilities.OutlineColor1);

            foreach (Data.App.DesktopApp app in videoApps)
            {
                DemoAppControl demoAppControl = new(mainActivity);
                demoAppControl.Initialize(app, true);
                videoIntroductionSection.AddView(demoAppControl);
            }
        }

        public async Task UpdateWindowInputAsync(object input)
        {
            await Task.Delay(0);
        }

        private void HelpView_Click(object sender,
                                    EventArgs e)
        {
            // The out result of the visibility update is discarded.
            BaseUtilities.UpdateDynamicViewsVisibility(MainActivity, null, out _);
            // The click brings this window's shell in front of the others.
            MainActivity.WindowsManagerBase.BringWindowToFront(Shell);
        }

        private class HelpData
        {
            public string Question { get; set; }

            public string Answer { get; set; }
        }

        private List<HelpData> ParseHelpDataXml()
        {
            int helpDataXMLResourceId = Resource.Xml.HelpData;
            List<HelpData> helpDataList = [];

            // The XmlReader comes from the compiled XML resource and is disposed when the using
            // block ends.
            using (XmlReader xmlReader = MainActivity.Resources.GetXml(helpDataXMLResourceId))
            {
                // MoveToContent skips the prolog, then Read visits each node in turn.
                xmlReader.MoveToContent();
                while (xmlReader.Read())
                {
                    if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.Name == "faq")
                    {
                        HelpData helpDataObject = new();

                        // Attribute names are matched by case-insensitive substring, and a name
                        // containing "question" is checked first; for faq question="Q" answer="A"
                        // the result is Question "Q" and Answer "A".
                        for (int i = 0; i < xmlReader.AttributeCount; i++)
                        {
                            xmlReader.MoveToAttribute(i);

                            if (xmlReader.Name.Contains("question", StringComparison.OrdinalIgnoreCase))
                            {
                                helpDataObject.Question = xmlReader.Value;
                            }
                            else if (xmlReader.Name.Contains("answer", StringComparison.OrdinalIgnoreCase))
                            {
                                helpDataObject.Answer = xmlReader.Value;
                            }
                        }

                        // An element missing either attribute is still added, with that property
                        // left null.
                        helpDataList.Add(helpDataObject);
                    }
                }
            }

            return helpDataList;
        }

        private void InflateQuerySection(LinearLayout container,
                                         HelpData helpData)
        {
            // Each entry spans the width, wraps its height and is separated from the next by a
            // ControlMargin bottom margin.
            LinearLayout.LayoutParams expandableControlLayoutParams = new(ViewGroup.LayoutParams.MatchParent,
                                                                          ViewGroup.LayoutParams.WrapContent)
            {
                BottomMargin = MainActivity.DeviceConstants.ControlMargin
            };

            ExpandableControl expandableControl = new(Context)
            {
                LayoutParameters = expandableControlLayoutParams,
                ButtonText = helpData.Question,
                TextSize = MainActivity.DeviceConstants.TextSize
            };
            // The drawable background is set first; SetRoundedViewColorAndRadius is applied to the
            // same control further down.
            expandableControl.SetBackgroundResource(Resource.Drawable.control_bg);

            int padding = MainActivity.DeviceConstants.ControlMargin;
            expandableControl.SetPaddingRelative(padding, padding, padding, padding);
            container.AddView(expandableControl);

            TextView textView = new(Context)
            {
                Text = helpData.Answer,
                TextSize = MainActivity.DeviceConstants.SmallTextSize,
                TextAlignment = TextAlignment.ViewStart
            };
            textView.SetTextColor(ThemeUtilities.MyDullTextColor);
            textView.SetPaddingRelative(padding, padding, padding, padding);
            BaseUtilities.SetRoundedViewColorAndRadius(expandableControl, ThemeUtilities.WindowColorGradient1, roundedCornerRadius, ThemeUtilities.OutlineColor1);
            // The answer TextView becomes a child of the expandable control, under its question
            // text.
            expandableControl.AddView(textView);

            // Expand is set to false after the answer is added, so each entry starts collapsed.
            expandableControl.Expand = false;
        }

        void IWindow.OnMoveBackOrMinimizeShell()
        {
        }

        public void OnViewClosed()
        {
            // Closing the view disposes it right away.
            Dispose();
        }

        #region IDisposable Support

        private bool isDisposed;
        /// <summary>
        /// This field is assigned in InitializeWindowAsync and read by the section and FAQ
        /// builders.
        /// </summary>
        private int roundedCornerRadius;

        protected override void Dispose(bool disposing)
        {
            if (isDisposed)
            {
                return;
            }

            if (disposing)
            {
                // Dispose of disposable objects that are local to this class
                Log.Debug(TAG, "Disposing");

                // These containers are assigned in InitializeWindowAsync, so that call must have
                // run before a disposing call reaches here.
                introductionVideoSection.DisposeAndRemoveChildren(true);
                walkthroughVideoSection.DisposeAndRemoveChildren(true);
                versionReleaseVideoSection.DisposeAndRemoveChildren(true);
                expandableControlContainer.DisposeAndRemoveChildren(true);
                Log.Debug(TAG, "Disposed");
            }

            // The flag is set even when disposing is false, so any later call returns at the
            // guard.
            isDisposed = true;
            base.Dispose(disposing);
        }

        #endregion

    }
}
