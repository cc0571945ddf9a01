/*
 * Opens the color picker dialog on the shared main activity. A selected color that Android cannot
 * parse is first replaced with the first color in the list. Any failure is logged and shown as a
 * toast instead of being thrown.
 */
using System;
using System.CodeDom.Compiler;

namespace Com.TalmeRex.Launcher.WinX.Services {
    public class ColorPickerManager {
        private static readonly string TAG = "TalmeRexWinX_" + typeof(ColorPickerManager).Name;

        /// <summary>
        /// Reads the static activity instance on each access, so the manager keeps no activity
        /// reference of its own.
        /// </summary>
        private MainActivityBase MainActivity { get { return MainActivityBase.MainActivityInstance; } }

        public ColorPickerManager() {

        }

        public void ShowColorPickerDialog(System.Collections.Generic.IList<string> colorList, string selectedColorInHex, System.Action<string> callOnColorChange) {
            try {
                // If ParseColor throws, colorList[0] is used instead; with an empty list the
                // unparseable value is passed on unchanged.
                try {
                    Android.Graphics.Color.ParseColor(selectedColorInHex);
                } catch {
                    if (colorList.Count > 0) {
                        selectedColorInHex = colorList[0];
                    }
                }

                string id = "colorpicker_fragment";
                var colorPickerDialog = new Dialogs.ColorPickerDialog(colorList, selectedColorInHex, callOnColorChange);
                colorPickerDialog.Show(MainActivity.SupportFragmentManager, id);
            } catch (Exception ex) {
                Android.Util.Log.Error(TAG, $"ShowColorPickerDialog. Exception: {ex}");
                WinX.Utility.BaseUtilities.ShowToast(MainActivity, Resource.String.colorPickerDialog_error);
            }
        }
    }
}
