/*
 * Lets the user pick a color three ways: tapping a thumbnail in a grid of predefined colors,
 * dragging red, green and blue sliders, or typing a hex value. Grid taps and slider moves set
 * SelectedColor, and every path ends in InitializeCustomColorSection, which parses a color string
 * and brings the preview swatch, sliders, hex labels, text field and grid highlight in line with
 * it. Initialize must be called once after inflation and before any interaction, because it finds
 * the child views, creates the dictionary and attaches the listeners. The grid's column count is
 * recomputed on each draw from the measured width.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Com.TalmeRex.Launcher.WinX.Api;
using Com.TalmeRex.Launcher.WinX.Utility;
using static Com.TalmeRex.Launcher.WinX.Utility.BaseUtilities;

namespace Com.TalmeRex.Launcher.WinX.Views.Controls
{
    public class ColorPickerControl : LinearLayout, SeekBar.IOnSeekBarChangeListener
    {
        #region Data Member Variable

        /// <summary>
        /// Maps each predefined color string to its thumbnail so the current color can be found and
        /// highlighted; a list holding the same string twice makes Add throw.
        /// </summary>
        private Dictionary<string, ThumbnailColorControl> colorDictionary;
        protected MainActivityBase mainActivity;

        private IList<string> colorList;
        /// <summary>
        /// The highlighted thumbnail, or null when SelectedColor matches no predefined entry.
        /// </summary>
        private ThumbnailColorControl selectedColorView;
        private LinearLayout selectedColorPalatte;
        private AppCompatSeekBar redColorBar;
        private TextView redColorView;
        private AppCompatSeekBar greenColorBar;
        private TextView greenColorView;
        private TextView blueColorView;
        private EditableTextControl colorEditControl;
        private AppCompatSeekBar blueColorBar;
        private GridLayout colorsContainer;
        /// <summary>
        /// The value the dialog reads when OK is pressed.
        /// </summary>
        public string SelectedColor { get; private set; }

        #endregion Data Member Variable

        #region Constructor

        public ColorPickerControl(Context context)
            : base(context)
        {
            DrawViews(context);
        }

        public ColorPickerControl(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            DrawViews(context);
        }

        public ColorPickerControl(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            DrawViews(context);
        }

        protected ColorPickerControl(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
        #endregion Constructor

        #region Views Initialization

        private void DrawViews(Context context)
        {
            // Inflates with the shared activity's inflater rather than the context passed in.
            var view = ((LayoutInflater)MainActivityBase.MainActivityInstance
                         .GetSystemService(Context.LayoutInflaterService))
                         .Inflate(Resource.Layout.ColorPickerControl, this);
        }

        #endregion Views Initialization

        #region Instance Methods

        /// <summary>
        /// Child views and listeners are set up before the grid is populated and the custom section
        /// is filled, since that step needs both the seek bars and the dictionary.
        /// </summary>
        public void Initialize(MainActivityBase mainActivity, IList<string> colorList, string selectedColorInHex)
        {
            this.mainActivity = mainActivity;
            colorDictionary = new Dictionary<string, ThumbnailColorControl>();

            this.colorList = colorList;
            SelectedColor = selectedColorInHex;

            selectedColorPalatte = FindViewById<LinearLayout>(Resource.Id.selectedColorPalatte1);
            redColorBar = FindViewById<AppCompatSeekBar>(Resource.Id.redColorBar);
            redColorView = FindViewById<TextView>(Resource.Id.redColor);
            greenColorBar = FindViewById<AppCompatSeekBar>(Resource.Id.greenColorBar);
            greenColorView = FindViewById<TextView>(Resource.Id.greenColor);
            blueColorBar = FindViewById<AppCompatSeekBar>(Resource.Id.blueColorBar);
            blueColorView = FindViewById<TextView>(Resource.Id.blueColor);
            colorEditControl = FindViewById<EditableTextControl>(Resource.Id.colorEditControl);
            // Typed text goes through ColorChangeCallBack, which returns true when the value was
            // applied and false after showing an error toast.
            colorEditControl.CallbackOnEditComplete = ColorChangeCallBack;

            redColorBar.SetOnSeekBarChangeListener(this);
            greenColorBar.SetOnSeekBarChangeListener(this);
            blueColorBar.SetOnSeekBarChangeListener(this);

            PopulatePredefinedColors();
            InitializeCustomColorSection(SelectedColor);
        }

        private void InitializeCustomColorSection(string colorString)
        {
            try
            {
                // ParseColor throws on a string it cannot read, and the empty catch then leaves
                // every view as it was.
                var selectedColor = Color.ParseColor(colorString);
                selectedColorPalatte.SetBackgroundColor(selectedColor);
                // Setting Progress re-enters OnProgressChanged, which rebuilds SelectedColor from
                // all three bars and calls back here; the inequality checks end the re-entry once
                // the bars match. For example, bars at 0,0,0 and "#FF0000": red is set to 255, the
                // nested pass finds all bars equal, and it only refreshes the labels, text and
                // highlight.
                if (redColorBar.Progress != selectedColor.R)
                {
                    redColorBar.Progress = selectedColor.R;
                }

                if (greenColorBar.Progress != selectedColor.G)
                {
                    greenColorBar.Progress = selectedColor.G;
                }

                if (blueColorBar.Progress != selectedColor.B)
                {
                    blueColorBar.Progress = selectedColor.B;
                }

                // Each channel is shown as two uppercase hex digits, e.g. 255 as "FF" and 10 as
                // "0A", inserted into the format string from resources.
                redColorView.Text = string.Format(mainActivity.GetString(Resource.String.colorPickerDialog_redTintFormat), $"{(int)selectedColor.R:X2}");
                greenColorView.Text = string.Format(mainActivity.GetString(Resource.String.colorPickerDialog_greenTintFormat), $"{(int)selectedColor.G:X2}");
                blueColorView.Text = string.Format(mainActivity.GetString(Resource.String.colorPickerDialog_blueTintFormat), $"{(int)selectedColor.B:X2}");

                // The text field shows the string as passed in, not a reformatted value.
                colorEditControl.CurrentValue = colorString;

                // Runs last, after the nested slider callbacks have updated SelectedColor.
                MarkMatchingPredefinedColorPaletteSelected();
            }
            catch
            {
            }
        }

        private void PopulatePredefinedColors()
        {
            colorDictionary.Clear();
            colorsContainer = FindViewById<GridLayout>(Resource.Id.colorsGridLayout);

            var colorCount = colorList.Count;

            for (var i = 0; i < colorCount; i++)
            {
                var colorView = new ThumbnailColorControl(mainActivity);
                var color = colorList[i];
                colorView.Initialize(color);
                colorsContainer.AddView(colorView);
                colorView.Click += ColorView_Click;

                // Exact string comparison, so "#ff0000" does not match "#FF0000".
                if (SelectedColor == color)
                {
                    colorView.Selected = true;
                    selectedColorView = colorView;
                }

                colorDictionary.Add(color, colorView);
            }

            // This is a no-op until the control has been measured; DispatchDraw repeats it once a
            // width exists.
            SetGridColumnCount();
        }

        private void ColorView_Click(object sender, EventArgs e)
        {
            // The local variable shadows the field, so "this." marks the field that tracks the
            // highlighted thumbnail.
            var selectedColorView = (ThumbnailColorControl)sender;

            if (this.selectedColorView is not null)
            {
                this.selectedColorView.Selected = false;
            }

            this.selectedColorView = selectedColorView;
            this.selectedColorView.Selected = true;

            // The thumbnail's color becomes the selection before the sliders, labels and text
            // follow it.
            SelectedColor = selectedColorView.ThemeColor;
            InitializeCustomColorSection(SelectedColor);
        }

        protected override void DispatchDraw(Canvas canvas)
        {
            base.DispatchDraw(canvas);
            // The width is known only after layout, so the columns are recomputed on every draw.
            SetGridColumnCount();
        }

        private void MarkMatchingPredefinedColorPaletteSelected()
        {
            if (selectedColorView is not null)
            {
                selectedColorView.Selected = false;
                selectedColorView = null;
            }

            // Any old highlight is cleared first, then only an exact key match is highlighted.
            if (colorDictionary.ContainsKey(SelectedColor))
            {
                var matchingColorView = colorDictionary[SelectedColor];
                matchingColorView.Selected = true;
                selectedColorView = matchingColorView;
            }
        }

        protected void SetGridColumnCount()
        {
            if (MeasuredWidth == 0)
                return;

            // The usable width is the measured width minus the wide margin on both sides, e.g.
            // 1080 - 2 × 48 = 984.
            int containerWidth = MeasuredWidth - (2 * mainActivity.DeviceConstants.WideMargin);
            var thumbnailSize = mainActivity.DeviceConstants.ThumbnailPalatteSize;
            var gridLayout = FindViewById<GridLayout>(Resource.Id.colorsGridLayout);

            BaseUtilities.OrganizeGridLayoutColumns(gridLayout, containerWidth, thumbnailSize);
        }

        private bool ColorChangeCallBack(string newColorValue)
        {
            try
            {
                // Text without '#' gets one prepended, so "FF8800" becomes "#FF8800"; text already
                // containing '#' is left unchanged.
                newColorValue = newColorValue.Trim();
                if (!newColorValue.Contains('#'))
                {
                    newColorValue = '#' + newColorValue;
                }

                // Parsing first means an invalid value throws before any view changes, which leads
                // to the toast and a false result.
                Color.ParseColor(newColorValue);
                InitializeCustomColorSection(newColorValue);
                return true;
            }
            catch
            {
                BaseUtilities.ShowToast(mainActivity, Resource.String.colorPickerDialog_editColorInvalid);
                return false;
            }
        }

        #endregion Instance Methods

        #region SeekBarChange Event Handlers

        void SeekBar.IOnSeekBarChangeListener.OnProgressChanged(SeekBar seekBar, int progress, bool fromUser)
        {
            // The color is rebuilt from all three bars, not only the one that moved, and fromUser
            // is ignored, so changes made in code land here too.
            var newColor = Color.Rgb(redColorBar.Progress, greenColorBar.Progress, blueColorBar.Progress);
            SelectedColor = newColor.GetHexString(true);
            InitializeCustomColorSection(SelectedColor);
        }

        void SeekBar.IOnSeekBarChangeListener.OnStartTrackingTouch(SeekBar seekBar)
        {}

        void SeekBar.IOnSeekBarChangeListener.OnStopTrackingTouch(SeekBar seekBar)
        {}

        #endregion SeekBarChange Event Handlers

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                colorEditControl?.Dispose();
                // The listeners are detached before the bars are disposed, so no progress callback
                // reaches this control during teardown.
                redColorBar.SetOnSeekBarChangeListener(null);
                greenColorBar.SetOnSeekBarChangeListener(null);
                blueColorBar.SetOnSeekBarChangeListener(null);
               
                RemovePredefinedColorsEventHandlers();
                redColorBar?.Dispose();
                greenColorBar?.Dispose();
                blueColorBar?.Dispose();
            }

            base.Dispose(disposing);
        }

        private void RemovePredefinedColorsEventHandlers()
        {
            // Each thumbnail is unsubscribed and disposed before the grid container is emptied and
            // disposed.
            foreach (var colorControl in colorDictionary.Values)
            {
                colorControl.Click -= ColorView_Click;
                colorControl.Dispose();
            }

            colorDictionary.Clear();
            colorsContainer?.RemoveAllViews();
            colorsContainer?.Dispose();
        }

        #endregion Dispose
    }
}
