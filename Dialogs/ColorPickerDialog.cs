/*
 * Shows a dialog holding a ColorPickerControl, seeded with a list of predefined colors and a
 * starting hex color, and reports the chosen color through a callback only when OK is pressed. The
 * constructor stores the list, the starting color and the callback. OnCreateView inflates the
 * layout, initializes the picker with those values, wires the two buttons and paints the rounded
 * frame. OK reads the picker's SelectedColor, invokes the callback and dismisses, while Cancel
 * only dismisses. OnDestroyView detaches the handlers and releases the views and the callback.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Utility;
using Com.TalmeRex.Launcher.WinX.Views.Controls;
using ScrollView = Android.Widget.ScrollView;
using static Com.TalmeRex.Launcher.WinX.Utility.MethodExtensions;
using static Com.TalmeRex.Launcher.WinX.Utility.BaseUtilities;

namespace Com.TalmeRex.Launcher.WinX.Dialogs
{
    public class ColorPickerDialog : LauncherDialogBase
    {
        #region Data Member

        private static readonly string TAG = $"X:{nameof(ColorPickerDialog)}";
        private readonly IList<string> colorList;
        private readonly string selectedColor;
        private ScrollView colorPickerDialogView;
        private ColorPickerControl colorPickerControl;
        private Action<string> callBackActionOnSelectionChanged;
        private IconizedButton cancelButton;
        private IconizedButton okButton;

        #endregion Data Member

        #region Constructors

        /// <summary>
        /// Leaves an empty color list, an empty starting color and no callback, so pressing OK
        /// dismisses without reporting anything.
        /// </summary>
        public ColorPickerDialog()
        {
            colorList = new List<string>();
            selectedColor = string.Empty;
        }
        /// <summary>
        /// Used when the runtime wraps an existing Java instance; the readonly list and color stay
        /// unset on this path.
        /// </summary>
        protected ColorPickerDialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The list and callback are kept by reference; selectedColorInHex becomes the picker's
        /// initial SelectedColor.
        /// </summary>
        public ColorPickerDialog(IList<string> colorList, string selectedColorInHex, Action<string> callOnColorChange)
        {
            this.colorList = colorList;

            selectedColor = selectedColorInHex;
            this.callBackActionOnSelectionChanged = callOnColorChange;
        }

        #endregion Constructors

        #region Instance Methods
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                // attachToRoot is false because the dialog framework attaches the returned view
                // itself.
                colorPickerDialogView = (ScrollView)inflater.Inflate(Resource.Layout.ColorPickerDialog, container, false);
                colorPickerControl = colorPickerDialogView.FindViewById<ColorPickerControl>(Resource.Id.colorPickerControl);
                // Must run after inflation, because the picker looks up its child views inside the
                // inflated layout.
                colorPickerControl.Initialize(MainActivity, colorList, selectedColor);


                cancelButton = colorPickerDialogView.FindViewById<IconizedButton>(Resource.Id.cancel_button);
                okButton = colorPickerDialogView.FindViewById<IconizedButton>(Resource.Id.ok_button);

                cancelButton.ConfigureAsyncButtonHandlers(CancelButton_Click);
                okButton.ConfigureAsyncButtonHandlers(OkButton_Click);

                var mainDialogLayout = colorPickerDialogView.FindViewById<RelativeLayout>(Resource.Id.mainDialogLayout);
                // Legacy Windows 10 mode gets square corners (radius 0); otherwise the device's
                // wide radius is used.
                var mainDialogCornerRadius = MainActivity.LauncherSettings.IsLegacyWindows10Mode ? 0 : MainActivity.DeviceConstants.WideRadius;
                mainDialogLayout.SetRoundedViewColorAndRadius(ThemeUtilities.WindowColor, mainDialogCornerRadius, ThemeUtilities.OutlineColor1);

                return colorPickerDialogView;
            }
            catch
            {
                // Any failure during inflation or setup leaves the dialog with no content view
                // instead of throwing.
                return null;
            }
        }

        #endregion Instance Methods

        #region Component Event Handlers

        private void OkButton_Click(object sender, EventArgs e)
        {
            // The picker's value is read at the moment of the tap, so the last grid tap, slider
            // move or text edit wins; a null callback only skips reporting.
            callBackActionOnSelectionChanged?.Invoke(colorPickerControl.SelectedColor);
            Dismiss();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            Dismiss();
        }

        #endregion Component Event Handlers

        #region Dispose

        public override void OnDestroyView()
        {
            // Each button's handler is removed before that button is disposed, and the callback is
            // cleared so nothing retained here can invoke it after teardown.
            cancelButton.RemoveButtonHandlers(CancelButton_Click);
            cancelButton?.Dispose();
            okButton.RemoveButtonHandlers(OkButton_Click);
            okButton?.Dispose();

            colorPickerControl?.Dispose();
            colorPickerControl = null;

            callBackActionOnSelectionChanged = null;
            colorPickerDialogView?.Dispose();
            colorPickerDialogView = null;

            base.OnDestroyView();
        }

        #endregion Dispose
    }
}
