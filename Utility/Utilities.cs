/*
 * Static helpers that turn device status into the glyph strings or resource ids shown in the
 * launcher's status bar: Wi-Fi signal, Do Not Disturb or ringer state, screen brightness percent
 * and battery level. Most service reads sit in try/catch blocks and fall back to a neutral value
 * (network-available warning, normal ringer, 50 percent) instead of throwing. The Wi-Fi overload
 * that takes the activity only resolves a signal strength, then hands it to the enum overload for
 * the string lookup.
 */
using Android.Media;
using Android.Provider;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX;
using Com.TalmeRex.Launcher.WinX.Data.Wifi;
using Com.TalmeRex.Launcher.WinX.Services;
using System;
using static Com.TalmeRex.Launcher.WinX.Resource;
using BatteryState = Xamarin.Essentials.BatteryState;

namespace Com.TalmeRex.Launcher.WinX.Utility
{
	public static class Utilities
	{
		private static readonly string TAG = "TalmeRexWinX_" + nameof(Utilities);

		public static int[] DynamicViewsList =
		{
			Id.button_titleButton_1, Id.button_titleButton_2,  Id.button_titleButton_3,  Id.button_dragDropHelp,
			Id.textView_miniApps_recentLabel, Id.textView_appDropLabel, Id.textView_drawerFilterLabel, Id.imageButton_clearSearchView,
			 Id.button_viewpager_launcher_right, Id.button_viewpager_launcher_left, Id.imageButton_editAppMode_Search, Id.search_bar,
			Id.headerbar, Id.appPageView, Id.textView_appName, Id.textView_batteryPercent
		};

		/// <summary>
		/// Displays WiFi String icon for the signal level. Looks up the scan level. Cascades to airplane mode and off icons if
		/// the device is not connected or wifi is not enabled. 
		/// </summary>
		public static string GetIconTextForWifiSignal(MainActivityBase mainActivity)
		{
			LauncherWifiService launcherWifiService = mainActivity.LauncherWifiService;
			WifiSignalStrength signalStrength;

			try
			{
				// A null service and a null current network both become NetworkAvailable, which
				// the overload below shows as the warning glyph.
				if (launcherWifiService != null)
				{
					WifiNetwork current = launcherWifiService.GetCurrentNetWork();
					signalStrength = current == null ? WifiSignalStrength.NetworkAvailable : current.SignalStrength;
				}
				else
				{
					signalStrength = WifiSignalStrength.NetworkAvailable;
				}
			}
			catch
			{
				signalStrength = WifiSignalStrength.NetworkAvailable;
			}

			return GetIconTextForWifiSignal(signalStrength);
		}

		public static string GetIconTextForWifiSignal(WifiSignalStrength signalStrength)
		{
			int resourceIcon;

			// Excellent, Good and Fair map to icon_wifi_1, 2 and 3 in that order. NetworkAvailable
			// and any unlisted value, AirplaneMode aside, get the warning glyph.
			switch (signalStrength)
			{
				case WifiSignalStrength.AirplaneMode:
					resourceIcon = Resource.String.icon_airplaneMode;
					break;
				case WifiSignalStrength.Excellent:
					resourceIcon = Resource.String.icon_wifi_1;
					break;
				case WifiSignalStrength.Good:
					resourceIcon = Resource.String.icon_wifi_2;
					break;
				case WifiSignalStrength.Fair:
					resourceIcon = Resource.String.icon_wifi_3;
					break;
				case WifiSignalStrength.NetworkAvailable:
					resourceIcon = Resource.String.icon_wifi_warning;
					break;
				default:
					resourceIcon = Resource.String.icon_wifi_warning;
					break;
			}

			// Uses the static activity instance rather than a passed-in activity, so this overload
			// needs MainActivity.MainActivityInstance to be set.
			return MainActivity.MainActivityInstance.GetString(resourceIcon);
		}

		public static string GetIconTextForVolumeButton(MainActivityBase mainActivity)
		{
			RingerMode ringerMode;
			int resource;

			//First, check for DND
			try
			{
				// Do Not Disturb takes priority over the ringer mode, but it is checked only when
				// the permissions manager reports the change-launcher intent exists. An exception
				// here skips straight to the ringer check.
				if (mainActivity.PermissionsManager.DoesChangeLauncherIntentExistOnDevice() && BaseUtilities.IsDoNotDisturbModeOn((Android.App.NotificationManager)mainActivity.GetSystemService(Android.Content.Context.NotificationService)))
				{
					return mainActivity.GetString(Resource.String.icon_doNotDisturbOn);
				}
			}
			catch { }


			// Normal is the fallback when the audio service is null, or when the cast or the read
			// throws, which gives icon_volume_2.
			ringerMode = RingerMode.Normal;
			try
			{
				if (((MainActivity)mainActivity).LauncherAudioService != null)
				{
					ringerMode = ((MainActivity)mainActivity).LauncherAudioService.RingerMode;
				}
			}
			catch { }

			switch (ringerMode)
			{
				case RingerMode.Normal:
					resource = Resource.String.icon_volume_2;
					break;
				case RingerMode.Silent:
					resource = Resource.String.icon_volume_mute;
					break;
				case RingerMode.Vibrate:
					resource = Resource.String.icon_volume_vibrate;
					break;
				default:
					resource = Resource.String.icon_volume_2;
					break;
			}
			return mainActivity.GetString(resource);
		}

		public static int GetScreenBrightnessPercentage(MainActivityBase mainActivity)
		{
			try
			{
				int _currentBrightness = BaseUtilities.GetSystemInt(mainActivity, Settings.System.ScreenBrightness);

				// Hands the current reading to the settings before the maximum is read back for
				// the division below.
				mainActivity.LauncherSettings.UpdateBrightnessMaxScore(_currentBrightness);

				// Integer math. For example, a reading of 128 with a maximum of 255 gives 12800 /
				// 255 = 50. A zero maximum throws DivideByZeroException, and the catch turns it
				// into 50.
				return _currentBrightness * 100 / mainActivity.LauncherSettings.GetBrightnessMaxScore();
			}
			catch
			{
				return 50;
			}
		}

		public static int GetIconResourceForBatteryPercent()
		{
			//User is connected or full when charging state
			BatteryState state = BaseUtilities.BatteryState;
			bool chargingState = state == BatteryState.Charging || state == BatteryState.Full;
			int batteryPercent = BaseUtilities.BatteryCharge;

			// Charging or Full is checked first, so a charging device shows the charging glyph
			// whatever its level. Otherwise the first matching bound wins: below 5 gives the
			// warning icon, each 10-point band from 5 up to 95 maps to icon_battery_1 through 9,
			// and 95 or more gives full. For example, 42 fails the < 35 test but passes < 45,
			// giving icon_battery_4.
			if (chargingState)
			{
				return Resource.String.icon_batteryCharging;
			}
			else if (batteryPercent < 5)
			{
				return Resource.String.icon_batteryWarning;
			}
			else if (batteryPercent < 15)
			{
				return Resource.String.icon_battery_1;
			}
			else if (batteryPercent < 25)
			{
				return Resource.String.icon_battery_2;
			}
			else if (batteryPercent < 35)
			{
				return Resource.String.icon_battery_3;
			}
			else if (batteryPercent < 45)
			{
				return Resource.String.icon_battery_4;
			}
			else if (batteryPercent < 55)
			{
				return Resource.String.icon_battery_5;
			}
			else if (batteryPercent < 65)
			{
				return Resource.String.icon_battery_6;
			}
			else if (batteryPercent < 75)
			{
				return Resource.String.icon_battery_7;
			}
			else if (batteryPercent < 85)
			{
				return Resource.String.icon_battery_8;
			}
			else if (batteryPercent < 95)
			{
				return Resource.String.icon_battery_9;
			}
			else
			{
				return Resource.String.icon_batteryFull;
			}
		}
	}
}
