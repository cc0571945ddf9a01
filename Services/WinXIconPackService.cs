using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using AndroidX.Fragment.App;
using Com.TalmeRex.Launcher.WinX.Data.App;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using System;
using System.IO;

namespace Com.TalmeRex.Launcher.WinX.Services
{
	public class WinXIconPackService : IconPackService
	{
		private static readonly string TAG = "TalmeRexWinX_" + nameof(WinXIconPackService);

		public event EventHandler AppIconPackChanged;

		/// <summary>
		/// mainActivity is used here, so the base constructor must already have set it. Dispose
		/// removes this handler again.
		/// </summary>
		public WinXIconPackService()
		{
			mainActivity.ActivityResultCalled += MainActivity_ActivityResultCalled;
		}


		public override void ShowIconChangeDialogForIndividualApps(IAppUniqueInfo appUniqueInfo, LauncherActivityInfo launcherActivityInfo)
		{
			try
			{
				//Must be subscribed with billing to change the icon for an app
				if (!mainActivity.BillingService.DoesUserHaveActiveSubscription(true))
				{
					return;
				}

				string iconChangeDialog_fragment = "iconChangeDialog_fragment";
				new IconChangeDialog(appUniqueInfo, launcherActivityInfo, IconChangeDialogResultCallback).Show(mainActivity.SupportFragmentManager, iconChangeDialog_fragment);
			}
			catch (Exception ex)
			{
				// Failures are reported rather than rethrown, so opening the dialog never throws
				// to the caller.
				BaseUtilities.SendEmailForBenignException(mainActivity, ex, "Error during ShowIconChangeDialogForIndividualApps");
			}
		}

		/// <summary>
		/// A change is applied only when the pack differs from the stored one, or when it is the
		/// custom-image name. Each picked image is new even though it arrives under that same name.
		/// </summary>
		private void IconChangeDialogResultCallback(IAppUniqueInfo appUniqueInfo, string iconPackPackageName, Bitmap newBitmap)
		{
			//Update the metadata with new bitmap
			if (mainActivity.AppService.GetAppsCustomMetadata().GetIconPackPackageName(appUniqueInfo) != iconPackPackageName ||
				iconPackPackageName == "Unknown.D4582FC2-293E-47E7-820D-F7852EE6D1C0")
			{
				mainActivity.AppService.UpdateIconPackOfCustomMetadata(appUniqueInfo, iconPackPackageName, newBitmap);

				AppIconPackChanged?.Invoke(this, new EventArgs());

				//Shut down both services since they want them to reload
				mainActivity.AppServiceNeedsDisposingBeforeRestart = true;
				mainActivity.IconPackServiceNeedsDisposingBeforeRestart = true;

				// The new icon takes effect only after the launcher restarts, because both
				// services were flagged for disposal above.
				BaseUtilities.ShowConfirmationDialogForRestartingLauncher(mainActivity, Resource.String.personalize_restartLauncherToUpdateIconPackMessage);
			}
		}

		private void MainActivity_ActivityResultCalled(object sender, ActivityResultEventArgs e)
		{
			/*
			 * CurrentAppUniqueInfoForIconChange holds the app selected for the icon change, because a new picture
			 * is picked through an intent and its result arrives here.
			 * 
			 * The picked image is scaled into an app icon and passed to IconChangeDialogResultCallback with the
			 * custom icon package name.
			 */
			if (e.RequestCode == (int)ActivityRequestCodes.PickImage && e.ResultCode == Result.Ok && e.Data != null && CurrentAppUniqueInfoForIconChange != null)
			{
				try
				{
					Android.Net.Uri imageUri = e.Data.Data;

					//Read the picked image and turn it into an app icon bitmap
					using (Stream stream = mainActivity.ContentResolver.OpenInputStream(imageUri))
					{
						// BitmapFactory returns null if the stream can't be decoded; any exception
						// that follows lands in the catch below.
						Bitmap selectedBitmap = BitmapFactory.DecodeStream(stream);
						Bitmap bitmap = BaseUtilities.CreateScaledBitmapForAppIcon(mainActivity, selectedBitmap, true);

						// This literal must stay identical to the one in
						// IconChangeDialogResultCallback. Otherwise a second custom image for the
						// same app would be skipped.
						IconChangeDialogResultCallback(CurrentAppUniqueInfoForIconChange, "Unknown.D4582FC2-293E-47E7-820D-F7852EE6D1C0", bitmap);
					}
				}
				catch (Exception exception)
				{
					BaseUtilities.ShowToast(mainActivity, Resource.String.quick_action_errorMessage);
					BaseUtilities.SendEmailForBenignException(mainActivity, exception, nameof(IconPackService) + "." + nameof(MainActivity_ActivityResultCalled));
				}
				finally
				{
					// This is cleared on success and on failure, so a later, unrelated image pick
					// is never applied to this app.
					CurrentAppUniqueInfoForIconChange = null;
				}
			}
		}


		/// <summary>
		/// The handler on mainActivity is unhooked first, so the activity stops calling into this
		/// service once it is disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				if (disposing)
				{
					if (mainActivity != null)
					{
						mainActivity.ActivityResultCalled -= MainActivity_ActivityResultCalled;
					}

					AppIconPackChanged = null;

					base.Dispose(disposing);
				}
			}
		}
	}
}
