/*
 * Lets the user pick, rotate or reset a custom image for one item, identified by the Id of the
 * IconChangeSettingData passed to Initialize. Initialize must be called after construction,
 * because it looks up the views and wires the buttons. Picking starts an image selection through
 * the main activity. The result arrives through the activity's ActivityResultCalled event, which
 * every subscribed instance receives, and the static SelectedFolderId decides which instance
 * handles it. Rotate, reset and a decoded pick all go through MakeCallToCallbackFunction, which
 * updates the data, refreshes the preview and button states, and notifies the owner.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Data;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Utility;
using System;
using System.IO;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    public class IconChangeSettingControl : LinearLayout
    {
        private static readonly string TAG = "TalmeRexWinX_" + typeof(IconChangeSettingControl).Name;
        /// <summary>
        /// Static, so all instances share it; it holds the DataId of the control whose pick button
        /// was pressed last. Example: controls with Ids 3 and 7 both receive the result, but after
        /// a tap on 7 it holds 7, so only that control processes the image.
        /// </summary>
        private static int SelectedFolderId;
        protected MainActivityBase mainActivity;
        private IconChangeSettingData iconChangeSettingData;

        //ui
        private TextView iconHeaderTextView;
        private IconizedButton changeIconButton, rotateIconButton, changeIconResetButton;
        private ImageView selectedIconView;

        /// <summary>
        /// Throws until Initialize has supplied the data.
        /// </summary>
        public int DataId => iconChangeSettingData.Id;

        public IconChangeSettingControl(Context context) : base(context)
        {
            DrawViews(context);
        }

        public IconChangeSettingControl(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            DrawViews(context);
        }

        public IconChangeSettingControl(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            DrawViews(context);
        }

        protected IconChangeSettingControl(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        private void DrawViews(Context context)
        {
            //inflate the view
            mainActivity = (MainActivityBase)context;
            LayoutInflater layoutInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            layoutInflater.Inflate(Resource.Layout.IconChangeSettingControl, this);

            Orientation = Orientation.Vertical;
        }

        public void Initialize(IconChangeSettingData settingData)
        {
            Log.Info(TAG, "Inside Initialize");

            iconChangeSettingData = settingData;

            //find the views of the inflated layout
            iconHeaderTextView = FindViewById<TextView>(Resource.Id.iconHeaderTextView);
            changeIconButton = FindViewById<IconizedButton>(Resource.Id.changeIconButton);
            rotateIconButton = FindViewById<IconizedButton>(Resource.Id.rotateIconButton);
            selectedIconView = FindViewById<ImageView>(Resource.Id.selectedIconView);

            changeIconResetButton = FindViewById<IconizedButton>(Resource.Id.changeIconResetButton);

            //show the current icon
            SetSelectedIconInView();

            // Zero means there is no header resource, so the header is hidden.
            if (settingData.HeaderTextResource == 0)
            {
                iconHeaderTextView.Visibility = ViewStates.Gone;
            }
            else
            {
                iconHeaderTextView.Text = mainActivity.GetString(settingData.HeaderTextResource);
            }

            //add handlers
            BaseUtilities.ConfigureAsyncButtonHandlers(changeIconButton, ChangeIconButton_Click);
            BaseUtilities.ConfigureAsyncButtonHandlers(rotateIconButton, RotateIconButton_Click);
            BaseUtilities.ConfigureAsyncButtonHandlers(changeIconResetButton, ChangeIconResetButton_Click);
            // Removed again in Dispose; while subscribed, the activity keeps a reference to this
            // handler and therefore to this control.
            mainActivity.ActivityResultCalled += MainActivity_ActivityResultCalled;
        }

        //event handlers
        private void RotateIconButton_Click(object sender, EventArgs e)
        {
            // Rotates the current image by 90 degrees; the button is enabled only when an image
            // exists, as set in SetSelectedIconInView.
            var newBitmap = BaseUtilities.RotateBitmap(iconChangeSettingData.CurrentImage, 90, true);
            MakeCallToCallbackFunction(newBitmap);
        }

        private void ChangeIconResetButton_Click(object sender, EventArgs e)
        {
            // Passing null clears the custom image, so the preview falls back to the default icon
            // and reset and rotate become disabled.
            if (iconChangeSettingData.CurrentImage != null)
            {
                //make the change permanent
                MakeCallToCallbackFunction(null);
            }
        }

        private void ChangeIconButton_Click(object sender, EventArgs e)
        {
            SelectedFolderId = DataId;
            // The request code passed here must match the one checked in
            // MainActivity_ActivityResultCalled, or the result is ignored.
            mainActivity.WinXWallpaperService.SelectImage(1200);
        }

        private void MainActivity_ActivityResultCalled(object sender, ActivityResultEventArgs e)
        {
            if (e.RequestCode == 1200 && DataId == SelectedFolderId)
            {
                // A null result Intent carries no image, so nothing changes.
                if (e.Data == null)
                {
                    return;
                }
                try
                {
                    Android.Net.Uri imageUri = e.Data.Data;
                    // The using block closes the content stream after decoding, also when decoding
                    // or scaling throws.
                    using (Stream imageFileStream = mainActivity.ContentResolver.OpenInputStream(imageUri))
                    {
                        var bitMap = BitmapFactory.DecodeStream(imageFileStream);
                        // The decoded image is scaled for icon use before it is stored and passed
                        // on.
                        var scaledBitMap = BaseUtilities.CreateScaledBitmapForAppIcon(mainActivity, bitMap, true);
                        MakeCallToCallbackFunction(scaledBitMap);
                    }
                }
                catch (Exception ex)
                {
                    // An exception anywhere in the block above shows a toast and sends a report
                    // instead of propagating.
                    BaseUtilities.ShowToast(mainActivity, Resource.String.quick_action_errorMessage);
                    BaseUtilities.SendEmailForBenignException(mainActivity, ex, "Method:IconChangeSettingControl.MainActivity_ActivityResultCalled");
                }
            }
        }

        private void MakeCallToCallbackFunction(Bitmap newBitmap)
        {
            // Order matters: the data is updated before the preview is refreshed, because
            // SetSelectedIconInView reads CurrentImage. The owner then receives the Id and the new
            // bitmap, with null meaning reset.
            iconChangeSettingData.CurrentImage = newBitmap;
            SetSelectedIconInView();
            iconChangeSettingData.CallbackFunction(DataId, newBitmap);

            //prompt for restart
            if (iconChangeSettingData.StartLauncher)
            {
                // The restart confirmation appears only when the data's StartLauncher flag is set.
                BaseUtilities.ShowConfirmationDialogForRestartingLauncher(mainActivity, Resource.String.personalize_restartLauncherToUpdateIconPackMessage);
            }
        }

        private void SetSelectedIconInView()
        {
            // Null means there is no custom image: the default resource is shown, and reset and
            // rotate are disabled because both need an image.
            if (iconChangeSettingData.CurrentImage == null)
            {
                selectedIconView.SetImageResource(iconChangeSettingData.DefaultIconResource);
                changeIconResetButton.Enabled = false;
                rotateIconButton.Enabled = false;
            }
            else
            {
                selectedIconView.SetImageBitmap(iconChangeSettingData.CurrentImage);
                changeIconResetButton.Enabled = true;
                rotateIconButton.Enabled = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Log.Debug(TAG, "Disposing");

                // Unsubscribing first stops the activity from delivering results to a disposed
                // control.
                mainActivity.ActivityResultCalled -= MainActivity_ActivityResultCalled;

                BaseUtilities.RemoveButtonHandlers(changeIconButton, ChangeIconButton_Click);
                changeIconButton?.Dispose();

                BaseUtilities.RemoveButtonHandlers(changeIconResetButton, ChangeIconResetButton_Click);
                changeIconResetButton?.Dispose();

                BaseUtilities.RemoveButtonHandlers(rotateIconButton, RotateIconButton_Click);
                rotateIconButton?.Dispose();

                selectedIconView?.Dispose();
                selectedIconView = null;

                iconChangeSettingData = null;
                mainActivity = null;

                Log.Debug(TAG, "Disposed");
            }
            base.Dispose(disposing);
        }
    }
}
