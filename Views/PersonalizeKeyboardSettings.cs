/*
 * Shows one keyboard option, whether the context menu can be reached from the keyboard, and saves
 * changes to it in LauncherSettings. DrawViews inflates the layout straight into this view.
 * InitializeView then looks up the switch, loads its state and subscribes to its changes, so the
 * layout must already be inflated when it runs. Closing the view disposes it: the keyboard button
 * rows are cleared, the switch handler is removed and the switch is disposed.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using System;
namespace Com.TalmeRex.Launcher.WinX.Views
{
	public class PersonalizeKeyboardSettings : PersonalizeSettingsBase
	{
		private static readonly string TAG = $"TalmeRexWinX_{nameof(PersonalizeKeyboardSettings)}";
		#region private fields  	
		private IconizedSwitch makeContextMenuAccessibleViaKeyboardSwitch;
		#endregion

		#region Constructor

		public PersonalizeKeyboardSettings(Context context): base(context) { }

		public PersonalizeKeyboardSettings(Context context, IAttributeSet attrs): base(context, attrs) { }

		public PersonalizeKeyboardSettings(Context context, IAttributeSet attrs, int defStyleAttr): base(context, attrs, defStyleAttr) { }

		protected PersonalizeKeyboardSettings(IntPtr javaReference, JniHandleOwnership transfer): base(javaReference, transfer) { }

		#endregion

		#region Setup Methods

		protected override void DrawViews(Context context)
		{
			base.DrawViews(context);
			LayoutInflater layoutInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
			// If you look closely, you'll actually notice that we're inflating layout into an inflated layout. 
			// We're actually doing a merge while inflating.
			layoutInflater.Inflate(Resource.Layout.personalize_keyboard_settings, this);
			// Fill the parent in both directions and stack the merged children top to bottom.
			LayoutParameters = new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
			Orientation = Orientation.Vertical;
		}

		protected override void InitializeView()
		{
			Log.Info(TAG, "Inside InitializeView");
			makeContextMenuAccessibleViaKeyboardSwitch = FindViewById<IconizedSwitch>(Resource.Id.make_context_menu_accessible_via_keyboard_switch);
			// The stored value is assigned before the handler is attached, so loading it does not
			// write the same value back to the settings.
			makeContextMenuAccessibleViaKeyboardSwitch.Checked = LauncherSettings.MakeContextMenuAccessible;
			makeContextMenuAccessibleViaKeyboardSwitch.CheckedChange += MakeContextMenuAccessibleViaKeyboardSwitch_CheckedChange;
		}

		private void MakeContextMenuAccessibleViaKeyboardSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
		{
			// Reads the switch's current state instead of the event args; both hold the same value
			// at this point.
			LauncherSettings.UpdateMakeContextMenuAccessibleSetting(makeContextMenuAccessibleViaKeyboardSwitch.Checked);
		}

		public override void OnViewClosed()
		{
			// Closing the panel ends its lifetime, so a closed instance should not be shown again.
			Dispose();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Log.Debug(TAG, "Disposing");
				// The keyboard buttons holder's children are cleared first, while the view's
				// hierarchy is still intact for FindViewById.
				RemoveKeyboardButtons();
				// The handler is removed before disposing so the disposed switch no longer
				// references this panel.
				makeContextMenuAccessibleViaKeyboardSwitch.CheckedChange -= MakeContextMenuAccessibleViaKeyboardSwitch_CheckedChange;
				makeContextMenuAccessibleViaKeyboardSwitch?.Dispose();
				Log.Debug(TAG, "Disposed");
			}
			base.Dispose(disposing);
		}

		private void RemoveKeyboardButtons()
		{
			LinearLayout keyboardButtonsHolder = FindViewById<LinearLayout>(Resource.Id.keyboard_buttons_holder);
			keyboardButtonsHolder.DisposeAndRemoveChildren(true);
		}

		#endregion
	}
}
