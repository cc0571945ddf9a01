/*
 * Shows one color setting as a header, a swatch of the current color and a change button.
 * Initialize takes a ColorSettingData, paints the swatch from its SelectedColor and wires the
 * button, and a tap opens the picker through ColorPickerManager with the data's color list and
 * current color. When the picker reports a choice, the color is written back into the data object,
 * the swatch is repainted, and the data's callback receives the setting's Id and the new color.
 * Dispose drops the references and detaches the button handler.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Data;
using Com.TalmeRex.Launcher.WinX.Services;
using Com.TalmeRex.Launcher.WinX.Utility;
using static Com.TalmeRex.Launcher.WinX.Utility.MethodExtensions;
using static Com.TalmeRex.Launcher.WinX.Utility.BaseUtilities;
using AndroidX.AppCompat.App;
using Com.TalmeRex.Launcher.WinX.Dialogs;
using Com.TalmeRex.Launcher.WinX.Views;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    public class ColorSettingControl : LinearLayout
    {
        #region Data Member Variable

        private static readonly string TAG = $"TalmeRexWinX_{nameof(ColorSettingControl)}";
        protected MainActivityBase mainActivity;
        private ColorPickerManager colorPickerManager;
        private ColorSettingData colorSettingData;
        private TextView headerTextView;
        private LinearLayout selectedColorPalatte;
        private IconizedButton changeColorButton;

        public string SelectedColor { get; private set; }
        /// <summary>
        /// Reads through colorSettingData, so it is only valid between Initialize and disposal.
        /// </summary>
        public int DataId => colorSettingData.Id;

        #endregion Data Member Variable

        #region Constructors

        public ColorSettingControl(Context context)
            : base(context)
        {
            DrawViews(context);
        }

        public ColorSettingControl(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            DrawViews(context);
        }

        public ColorSettingControl(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            DrawViews(context);
        }

        protected ColorSettingControl(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        #endregion Constructors

        #region Views Initialization

        private void DrawViews(Context context)
        {
            // The context is cast to MainActivityBase, so the control must be created with that
            // activity as its context or the cast throws.
            mainActivity = (MainActivityBase)context;

            var view = ((LayoutInflater)context
                         .GetSystemService(Context.LayoutInflaterService))
                         .Inflate(Resource.Layout.ColorSettingControl, this);

            Orientation = Orientation.Vertical;
        }

        #endregion Views Initialization

        #region Instance Methods

        public void Initialize(ColorSettingData settingData)
        {
            Android.Util.Log.Info(TAG, "Inside Initialize");
            // Each Initialize call creates a new manager.
            colorPickerManager = new ColorPickerManager();
            colorSettingData = settingData;

            headerTextView = FindViewById<TextView>(Resource.Id.HeaderTextView);
            selectedColorPalatte = FindViewById<LinearLayout>(Resource.Id.selectedColorPalatte2);
            changeColorButton = FindViewById<IconizedButton>(Resource.Id.changeColorButton);

            // Needs the swatch lookup above; an unparsable SelectedColor makes ParseColor throw
            // out of Initialize, since nothing here catches it.
            SetSelectedColorInView();

            // A header resource left at its default value hides the header instead of loading a
            // string.
            if (settingData.HeaderTextResource == default)
            {
                headerTextView.Visibility = ViewStates.Gone;
            }
            else
            {
                headerTextView.Text = mainActivity.GetString(settingData.HeaderTextResource);
            }

            changeColorButton.ConfigureAsyncButtonHandlers(ChangeColorButton_Click);
        }

        #endregion Instance Methods

        #region Component Event Handlers

        private void ChangeColorButton_Click(object sender, EventArgs e)
        {
            // The current SelectedColor is passed so the picker opens on the saved color.
            colorPickerManager.ShowColorPickerDialog(colorSettingData.InitialColorList, colorSettingData.SelectedColor, ColorSelectionChangeCallBack);
        }

        private void ColorSelectionChangeCallBack(string selectedColor)
        {
            try
            {
                // The data object is changed in place, so any other holder of the same
                // ColorSettingData sees the new color.
                colorSettingData.SelectedColor = selectedColor;
                SetSelectedColorInView();
                // Errors are swallowed, and a failing step skips the ones after it: an unparsable
                // color is already stored in the data but leaves the swatch and callback
                // untouched.
                colorSettingData?.CallbackFunction?.Invoke(colorSettingData.Id, selectedColor);
            }
            catch
            {
            }
        }

        private void SetSelectedColorInView()
        {
            selectedColorPalatte.SetBackgroundColor(Color.ParseColor(colorSettingData.SelectedColor));
        }

        #endregion Component Event Handlers

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Android.Util.Log.Debug(TAG, "Disposing");

                colorPickerManager = null;
                colorSettingData = null;
                mainActivity = null;

                // The handler is removed before the button is disposed.
                changeColorButton.RemoveButtonHandlers(ChangeColorButton_Click);
                changeColorButton?.Dispose();

                Android.Util.Log.Debug(TAG, "Disposed");
            }

            base.Dispose(disposing);
        }

        #endregion Dispose
    }
}
