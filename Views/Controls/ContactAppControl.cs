/*
 * Shows one contact as a list row and turns taps into contact actions through the activity's
 * contacts service. Initialize and InitializeLight copy the contact's id, lookup key and favorite
 * flag into fields, which OnClick and the long-press menu then use. The thumbnail comes from the
 * contact's URI when one exists; otherwise the light path draws the label's first letter on a
 * color derived from the id.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Utility;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    public class ContactAppControl : AppControlBase
    {
        private long contactId;
        private string contactLookup;
        private bool isFavorite;

        public ContactAppControl(Context context) : base(context)
        {
        }

        public ContactAppControl(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ContactAppControl(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected ContactAppControl(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Task.Delay(0) is already complete, so the rest of this method runs synchronously on the
        /// caller's thread.
        /// </summary>
        public override async Task LoadImageAsync(App app)
        {
            await Task.Delay(0);
            // Items that are not contacts keep whatever icon the base class set.
            if (app is not ContactApp contactApp)
            {
                return;
            }
            if (!String.IsNullOrEmpty(contactApp.UriString))
            {
                Icon = MainActivity.ContactsService.GetThumbnailDrawable(contactApp.UriString);
            }
        }

        public override void Initialize(App app, bool loadImage = true)
        {
            base.Initialize(app, loadImage);
            InitializeContact(app);
        }

        public override void InitializeLight(App app, bool loadImage = true)
        {
            base.InitializeLight(app, loadImage);
            InitializeContact(app);

            if (app is not ContactApp contactApp)
            {
                return;
            }

            // Only contacts without a thumbnail URI get the letter placeholder: a label "Anna"
            // shows "A" in large text.
            if (String.IsNullOrEmpty(contactApp.UriString))
            {
                if (app.Label != null && app.Label.Length >= 1)
                {
                    TextIcon = app.Label[..1];
                    TextIconView.TextSize = MainActivity.DeviceConstants.LargeTextSize;
                }
                // The background color depends only on contactId, so the same contact gets the
                // same color on every load.
                IconView.SetBackgroundColor(BaseUtilities.GetColorForContactThumbnails(contactApp.contactId));
            }
        }

        protected override void SetCustomConfiguration()
        {
            base.SetCustomConfiguration();
            // Rows span the full width and wrap their height; the label stays on one line and ends
            // with an ellipsis when it is too long.
            this.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            labelTextView.SetHorizontallyScrolling(true);
            labelTextView.Ellipsize = TextUtils.TruncateAt.End;
        }

        /// <summary>
        /// Non-contact items leave the previous id, lookup key and favorite flag unchanged.
        /// </summary>
        private void InitializeContact(App app)
        { 
            if (app is not ContactApp contactApp)
            {
                return;
            }
            contactId = contactApp.contactId;
            contactLookup = contactApp.contactLookup;
            isFavorite = contactApp.IsFavorite;
        }

        public override void OnClick(View v)
        {
            MainActivity.ContactsService.ViewContact(contactId, contactLookup);
        }

        public override bool OnLongClick(View v)
        {
            try
            {
                menu = new IconizedMenu(MainActivity, v);
                // Each menu choice calls one contacts-service action with the stored id or lookup
                // key; unknown item ids do nothing.
                menu.SetMenuItemClickedEventHandler((sender, e) =>
                {
                    var itemId = ((PopupMenuItemControl)sender).ItemId;

                    if (itemId == Resource.Id.menu_edit)
                    {
                        MainActivity.ContactsService.EditContact(contactId, contactLookup);
                        return;
                    }

                    if (itemId == Resource.Id.menu_delete)
                    {
                        DeleteContact();
                        return;
                    }

                    if (itemId == Resource.Id.menu_makeFavorite)
                    {
                        MainActivity.ContactsService.MarkContactAsFavorite(contactLookup, true);
                        return;
                    }

                    if (itemId == Resource.Id.menu_removeFavorite)
                    {
                        MainActivity.ContactsService.MarkContactAsFavorite(contactLookup, false);
                        return;
                    }
                });

                menu.Inflate(Resource.Menu.contactView_menu);

                // The favorite flag captured at initialization decides which of the two favorite
                // items is hidden, so only one of them is ever offered.
                if(isFavorite)
                {
                    menu.HideMenuItem(Resource.Id.menu_makeFavorite);
                }
                else
                {
                    menu.HideMenuItem(Resource.Id.menu_removeFavorite);
                }

                menu.Show();
            }
            catch
            {

            }
            // The long press is always reported as handled, even when building the menu throws.
            return true;
        }

        private void DeleteContact()
        { 
            // Deletion goes by lookup key; the label is passed along with it.
            MainActivity.ContactsService.DeleteContact(contactLookup, Label);
        }
    }
}
