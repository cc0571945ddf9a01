/*
 * Wraps the Android contacts provider for the launcher. It starts the system edit, view and insert
 * screens through intents, deletes or stars contacts by lookup key, and decodes contact
 * thumbnails. It also loads the contact list as sorted ContactApp entries on a background task.
 * Every operation except GetThumbnailDrawable first checks the contacts write permission through
 * the activity's PermissionsManager and returns quietly without it. Deleting or starring a contact
 * raises ContactChangedAsync so listeners can refresh. Dispose drops the activity and all
 * subscribers, so no method should run afterwards.
 */
using System;
using System.CodeDom.Compiler;
using System.Linq;

namespace Com.TalmeRex.Launcher.WinX.Services
{
    public class ContactsService : IDisposable
    {
        private MainActivityBase mainActivity;
        private bool disposedValue;

        /// <summary>
        /// Handlers return a Task, but the event is raised with a plain Invoke that is not awaited,
        /// so the raising method does not wait for any handler to finish.
        /// </summary>
        public delegate System.Threading.Tasks.Task EventHandlerAsync(object sender, EventArgs e);

        public event EventHandlerAsync ContactChangedAsync;

        public ContactsService(MainActivityBase mainActivity)
        {
            this.mainActivity = mainActivity;
        }

        public void EditContact(long contactId, string contactLookup)
        {
            try
            {
                if (!mainActivity.PermissionsManager.CheckContactsWritePermission())
                {
                    return;
                }

                var editContactIntent = new Android.Content.Intent(Android.Content.Intent.ActionEdit);

                // A lookup URI needs both a non-empty lookup key and a non-negative id; otherwise
                // the intent is built but never started, and the call does nothing.
                if (!string.IsNullOrEmpty(contactLookup) && contactId > -1)
                {
                    var lookupUri = Android.Provider.ContactsContract.Contacts.GetLookupUri(contactId, contactLookup);
                    // The single-contact item MIME type, paired with the lookup URI, lets the
                    // system contacts app resolve the edit screen for exactly this contact.
                    editContactIntent.SetDataAndType(lookupUri, "vnd.android.cursor.item/contact");
                    mainActivity.TryStartActivity(editContactIntent, Resource.String.quick_action_errorMessage);
                }
            }
            catch
            { }
        }

        public void ViewContact(long contactId, string contactLookup)
        {
            try
            {
                if (!mainActivity.PermissionsManager.CheckContactsWritePermission())
                {
                    return;
                }

                var viewContactIntent = new Android.Content.Intent(Android.Content.Intent.ActionView);

                // Uses the same guard as EditContact: without a lookup key and a non-negative id,
                // nothing is started.
                if (!string.IsNullOrEmpty(contactLookup) && contactId > -1)
                {
                    var lookupUri = Android.Provider.ContactsContract.Contacts.GetLookupUri(contactId, contactLookup);
                    viewContactIntent.SetDataAndType(lookupUri, "vnd.android.cursor.item/contact");
                    mainActivity.TryStartActivity(viewContactIntent, Resource.String.quick_action_errorMessage);
                }
            }
            catch
            {
                WinX.Utility.BaseUtilities.ShowToast(mainActivity, Resource.String.quick_action_errorMessage);
            }
        }

        public void AddContact()
        {
            try
            {
                if (!mainActivity.PermissionsManager.CheckContactsWritePermission())
                {
                    return;
                }

                var addContactIntent = new Android.Content.Intent(Android.Content.Intent.ActionInsert);
                // The raw_contact directory type together with ActionInsert opens the system's
                // new-contact form, with no fields pre-filled.
                addContactIntent.SetType("vnd.android.cursor.dir/raw_contact");

                mainActivity.TryStartActivity(addContactIntent, Resource.String.quick_action_errorMessage);
            }
            catch
            {
                WinX.Utility.BaseUtilities.ShowToast(mainActivity, Resource.String.quick_action_errorMessage);
            }
        }

        public void DeleteContact(string lookupKey, string contactDisplayName)
        {
            if (!mainActivity.PermissionsManager.CheckContactsWritePermission())
            {
                return;
            }

            // The display name is the first format argument of the confirmation message resource.
            var message = string.Format(mainActivity.GetString(Resource.String.contactsView_deleteContactConfirmationMessageFormat), contactDisplayName);

            // The delete and the change event run only inside the callback handed to the
            // confirmation dialog, so nothing is removed before that callback fires.
            WinX.Utility.BaseUtilities.ShowDialogForConfirmation(mainActivity,
                () =>
                {
                    try
                    {
                        // Addresses the contact by its lookup key appended to ContentLookupUri
                        // rather than by row id, so no id is needed here.
                        var contactUri = Android.Net.Uri.WithAppendedPath(Android.Provider.ContactsContract.Contacts.ContentLookupUri, lookupKey);
                        mainActivity.ContentResolver.Delete(contactUri, null, null);
                        // Raised only after Delete returns without throwing; a failed delete shows
                        // the toast instead.
                        ContactChangedAsync?.Invoke(this, EventArgs.Empty);
                    }
                    catch
                    {
                        WinX.Utility.BaseUtilities.ShowToast(mainActivity, Resource.String.quick_action_errorMessage);
                    }
                },
                null,
                Resource.String.contactsView_deleteContactConfirmationTitle,
                -1,
                0,
                0,
                message);
        }

        public void MarkContactAsFavorite(string lookupKey, bool makeFavorite)
        {
            try
            {
                if (!mainActivity.PermissionsManager.CheckContactsWritePermission())
                {
                    return;
                }

                var updateStarValue = new Android.Content.ContentValues();
                // Starred is stored as an integer: 1 marks a favorite and 0 clears it.
                // GetAllContactsAsync reads it back with the same test for 1.
                updateStarValue.Put(Android.Provider.ContactsContract.Contacts.InterfaceConsts.Starred, makeFavorite ? 1 : 0);

                var contactUri = Android.Net.Uri.WithAppendedPath(Android.Provider.ContactsContract.Contacts.ContentLookupUri, lookupKey);
                // No selection is passed, so the update applies to the contact the lookup URI
                // resolves to.
                mainActivity.ContentResolver.Update(contactUri, updateStarValue, null, null);

                ContactChangedAsync?.Invoke(this, EventArgs.Empty);
            }
            catch
            {
                WinX.Utility.BaseUtilities.ShowToast(mainActivity, Resource.String.quick_action_errorMessage);
            }
        }

        /// <summary>
        /// Returns null for an empty URI string or when decoding yields no bitmap. There is no
        /// catch here, only a finally, so an exception from opening the URI reaches the caller.
        /// </summary>
        public Android.Graphics.Drawables.Drawable GetThumbnailDrawable(string uriString)
        {
            if (string.IsNullOrEmpty(uriString))
            {
                return null;
            }

            var photoUri = Android.Net.Uri.Parse(uriString);
            Android.Content.Res.AssetFileDescriptor apdThumbnail = null;

            try
            {
                apdThumbnail = mainActivity.ContentResolver.OpenAssetFileDescriptor(photoUri, "r");
                var fd = apdThumbnail.FileDescriptor;

                if (fd != null)
                {
                    // inputStream holds the decoded Bitmap read at full size with default options,
                    // or null when the data cannot be decoded.
                    var inputStream = Android.Graphics.BitmapFactory.DecodeFileDescriptor(fd, null, null);

                    if (inputStream == null)
                    {
                        return null;
                    }
                    else
                    {
                        var returnDrawable = WinX.Utility.BaseUtilities.ConvertBitmapToDrawable(mainActivity, inputStream);
                        return returnDrawable;
                    }
                }
            }
            finally
            {
                // The finally block closes the descriptor on every path, including both early
                // returns, and ignores any error from Close.
                if (apdThumbnail != null)
                {
                    try
                    {
                        apdThumbnail.Close();
                    }
                    catch
                    {

                    }
                }
            }

            // Reached only when the descriptor exposes a null FileDescriptor.
            return null;
        }

        /// <summary>
        /// The query runs on a task from Task.Factory.StartNew. The result is an empty list without
        /// permission and null if the query itself throws, so callers must handle both.
        /// </summary>
        public async System.Threading.Tasks.Task<System.Collections.Generic.List<WinX.Data.App.App>> GetAllContactsAsync(WinX.Utility.ContactsDisplayFlag contactsFlag)
        {
            return await System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                try
                {
                    var returnList = new System.Collections.Generic.List<WinX.Data.App.App>();

                    if (!mainActivity.PermissionsManager.CheckContactsWritePermission())
                    {
                        return returnList;
                    }

                    // The projection limits the cursor to these five columns, and each one is
                    // found by name through GetColumnIndex below.
                    var projectionFields = new string[] { Android.Provider.ContactsContract.Contacts.InterfaceConsts.Starred, Android.Provider.ContactsContract.Contacts.InterfaceConsts.DisplayName, Android.Provider.ContactsContract.Contacts.InterfaceConsts.LookupKey, Android.Provider.ContactsContract.Contacts.InterfaceConsts.PhotoThumbnailUri, Android.Provider.ContactsContract.Contacts.InterfaceConsts.Id };
                    // The using declaration disposes the cursor when the lambda returns. A null
                    // cursor just ends the loop, giving an empty list.
                    using var contactsCursor = mainActivity.ContentResolver.Query(Android.Provider.ContactsContract.Contacts.ContentUri, projectionFields, null, null, null);

                    while (contactsCursor != null && contactsCursor.MoveToNext())
                    {
                        // A row that fails to read is skipped by this inner catch, and the loop
                        // moves on to the next row.
                        try
                        {
                            var isFavoriteIndex = contactsCursor.GetInt(contactsCursor.GetColumnIndex(Android.Provider.ContactsContract.Contacts.InterfaceConsts.Starred));
                            // The Starred value counts as a favorite only when it is exactly 1.
                            var isFavorite = isFavoriteIndex == 1;

                            // With the Favorite flag, unstarred rows are dropped; any other flag
                            // keeps every row.
                            if (contactsFlag == WinX.Utility.ContactsDisplayFlag.Favorite && !isFavorite) { continue; }

                            var name = contactsCursor.GetString(contactsCursor.GetColumnIndex(Android.Provider.ContactsContract.Contacts.InterfaceConsts.DisplayName));
                            var lookupKey = contactsCursor.GetString(contactsCursor.GetColumnIndex(Android.Provider.ContactsContract.Contacts.InterfaceConsts.LookupKey));
                            var photoUri = contactsCursor.GetString(contactsCursor.GetColumnIndex(Android.Provider.ContactsContract.Contacts.InterfaceConsts.PhotoThumbnailUri));
                            var contactId = contactsCursor.GetLong(contactsCursor.GetColumnIndex(Android.Provider.ContactsContract.Contacts.InterfaceConsts.Id));

                            // Each contact becomes a ContactApp with an empty package name and
                            // name. UriString holds the thumbnail URI, which is the input
                            // GetThumbnailDrawable takes.
                            returnList.Add(new WinX.Data.App.ContactApp()
                            {
                                Label = name,
                                PackageName = string.Empty,
                                Name = string.Empty,
                                UriString = photoUri,
                                AppType = WinX.Utility.AppType.App,
                                contactId = contactId,
                                contactLookup = lookupKey,
                                IsFavorite = isFavorite
                            });
                        }
                        catch
                        { }
                    }

                    // Sorted by display name after filtering; OrderBy is stable, so equal names
                    // keep their cursor order.
                    return returnList.OrderBy(t => t.Label).ToList();
                }
                catch
                {
                    return null;
                }
            });
        }

        /// <summary>
        /// disposedValue makes repeated calls a no-op, and references are cleared only on the
        /// disposing path.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    mainActivity = null;
                    ContactChangedAsync = null;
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
