/*
 * Shows a stored audiogram one ear at a time. OnCreate resolves services and inflates the layout,
 * then Initialize looks up and styles views, attaches handlers, picks the ear from the "EarSide"
 * extra and loads both ears' audiograms for the "CustomerId" extra. Sizing of the grid and Y-axis
 * is posted to the canvas container so that it runs after layout, when real heights exist. The ear
 * radio group switches the plot color, the drawn path and the bottom dB labels. The Edit button
 * opens AudiogramInputActivity for a result, and whatever comes back is passed straight on to this
 * activity's caller before it finishes.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Autofac;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Droid.ApplicationLayer.Utilities;
using Basic.Droid.ApplicationLayer.Managers;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.Logger;
using MobileFitting.Core.BusinessLayer.Configuration;
using Object = Java.Lang.Object;

namespace Basic.Droid.UILayer
{
    [Activity(Label = "AudiogramReentryActivity", Theme = "@android:style/Theme.Holo.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Landscape)]
    public class AudiogramReentryActivity : BaseActivity
    {
        #region ATTRIBUTES

        private const string LogTag = "AudiogramReentryActivity";

        #region Private

        /// <summary>
        /// Slot of the right ear in _audiogram; PopulateAudiogramData and SetRightEarView both rely
        /// on it.
        /// </summary>
        private const int _rightEarIndex = 0;

        /// <summary>
        /// Slot of the left ear in _audiogram; PopulateAudiogramData and SetLeftEarView both rely
        /// on it.
        /// </summary>
        private const int _leftEarIndex = 1;

        /// <summary>
        /// Current label size in sp. StyleViews sets it, and FitXAxisUnitToTextView lowers it by 1
        /// on each pass until the 250 Hz header no longer ellipsizes.
        /// </summary>
        private float _actualtextSize;

        private ApplicationUtils _applicationUtils;

        //ActionBar
        private TextView _btnActionBarLeft;

        private TextView _btnActionBarRight;

        private AudiogramReentryCanvasView _canvasView;

        private IConfigurationManager _configurationManager;

        private ICustomerDataManager _customerDataManager;

        private RelativeLayout _layoutCanvasContainer;

        private LinearLayout _layoutValFreq;

        private LinearLayout _layoutYAxis;

        private ILogger _logger;

        private RadioButton _rdBtnLeft;

        private RadioButton _rdBtnRight;

        private RadioGroup _rdGrpEarSide;

        /// <summary>
        /// Top of the dB scale, taken from configuration. A configured 0 becomes 90, and both the
        /// grid divisions and the Y-axis label count come from it.
        /// </summary>
        private int _seekMaxValue;

        /// <summary>
        /// One entry per ear, indexed by _rightEarIndex and _leftEarIndex. An entry stays null when
        /// loading fails, and the view setters then draw no path and show blank labels.
        /// </summary>
        private readonly Audiogram[] _audiogram = new Audiogram[2];

        //Graph Head Fields
        private TextView _txt250HzHead;

        private TextView _txt500HzHead;

        private TextView _txt1KHzHead;

        private TextView _txt2KHzHead;

        private TextView _txt4KHzHead;

        private TextView _txt8KHzHead;

        //Graph Val Fields
        private TextView _txt250HzTail;

        private TextView _txt500HzTail;

        private TextView _txt1KHzTail;

        private TextView _txt2KHzTail;

        private TextView _txt4KHzTail;

        private TextView _txt8KHzTail;

        //Bottom Frequency Values
        private TextView _txt250HzVal;

        private TextView _txt500HzVal;

        private TextView _txt1KHzVal;

        private TextView _txt2KHzVal;

        private TextView _txt4KHzVal;

        private TextView _txt8KHzVal;

        private TextView _txtActionBarTitle;

        private TextView _txtYAxisUnit;

        /// <summary>
        /// Spacing in dB between Y-axis labels, so a maximum of 90 gives labels at 0, 10, ... 90.
        /// </summary>
        private readonly int _step10 = 10;

        /// <summary>
        /// Spacing in dB between grid divisions passed to the canvas, so a maximum of 90 gives 18
        /// divisions.
        /// </summary>
        private readonly int _step5 = 5;

        #endregion Private

        #endregion ATTRIBUTES

        #region PRIVATE METHODS

        /// <summary>
        /// The services are kept in fields after the child scope is disposed. OnCreate must call
        /// this before anything else, because _logger is used on the very next line.
        /// </summary>
        private void ResolveContainerObjects()
        {
            using (var childContainer = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _configurationManager = childContainer.Resolve<IConfigurationManager>();
                _customerDataManager = childContainer.Resolve<ICustomerDataManager>();
                _applicationUtils = childContainer.Resolve<ApplicationUtils>();
                _logger = childContainer.Resolve<ILogger>();
            }
        }

        #endregion PRIVATE METHODS

        #region PROTECTED METHODS

        /// <summary>
        /// Order matters here. Services come first because the logger runs right away, and the
        /// layout must be inflated before Initialize calls FindViewById.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            ResolveContainerObjects();

            _logger.Log(LogTag, "Audiogram re-entry screen");
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.activity_audiogram_re_entry);

            Initialize();
        }

        #endregion PROTECTED METHODS

        #region Private Methods

        // Initialize the fields and elements in the UI
        private void Initialize()
        {
            // Views must be found before they are styled or given handlers, and both steps come
            // before the radio group is checked below.
            FindViewReferences();
            StyleViews();
            RegisterEventsToView();

            _txtActionBarTitle.Text = GetString(Resource.String.screen_customer_audiogram_title);
            _btnActionBarLeft.SetCompoundDrawablesWithIntrinsicBounds(ContextCompat.GetDrawable(this, Resource.Drawable.icon_mob_back_arrow), null, null, null);
            _btnActionBarRight.Text = GetString(Resource.String.gl_edit);
            // A missing extra reads as 0, so the left ear is shown by default; any non-zero value
            // selects the right ear.
            var earside = Intent.GetIntExtra("EarSide", 0);
            _rdGrpEarSide.Check(earside == 0 ? Resource.Id.rdBtnLeft : Resource.Id.rdBtnRight);

            // Posted so that it runs after the layout pass, when _layoutCanvasContainer.Height is
            // known. It also runs after PopulateAudiogramData, which finishes within OnCreate, so
            // SetCanvas draws the chosen ear with its data already loaded.
            _layoutCanvasContainer.Post(() =>
            {
                var drawable = ContextCompat.GetDrawable(this, Resource.Drawable.point_mob);
                // Half the marker icon's width is used as the point radius, which the grid and
                // Y-axis use to leave room at the top and bottom.
                var circleRadius = drawable.IntrinsicWidth / 2;
                _seekMaxValue = _configurationManager.GetAudiogramGridMaxValue();
                _seekMaxValue = _seekMaxValue == 0 ? 90 : _seekMaxValue;
                SetCanvas(circleRadius);
                SetYAxis(circleRadius);
            });

            PopulateAudiogramData();
        }

        // Find the view references to all the UI elements
        private void FindViewReferences()
        {
            _txtActionBarTitle = FindViewById<TextView>(Resource.Id.txtActionBarTitle);
            _btnActionBarLeft = FindViewById<TextView>(Resource.Id.btnActionBarLeft);
            _btnActionBarRight = FindViewById<TextView>(Resource.Id.btnActionBarRight);

            _rdGrpEarSide = FindViewById<RadioGroup>(Resource.Id.rdGrpEarSide);
            _rdBtnRight = FindViewById<RadioButton>(Resource.Id.rdBtnRight);
            _rdBtnLeft = FindViewById<RadioButton>(Resource.Id.rdBtnLeft);

            _txt250HzHead = FindViewById<TextView>(Resource.Id.txt250HzHead);
            _txt500HzHead = FindViewById<TextView>(Resource.Id.txt500HzHead);
            _txt1KHzHead = FindViewById<TextView>(Resource.Id.txt1KHzHead);
            _txt2KHzHead = FindViewById<TextView>(Resource.Id.txt2KHzHead);
            _txt4KHzHead = FindViewById<TextView>(Resource.Id.txt4KHzHead);
            _txt8KHzHead = FindViewById<TextView>(Resource.Id.txt8KHzHead);

            _txt250HzVal = FindViewById<TextView>(Resource.Id.txt250HzVal);
            _txt500HzVal = FindViewById<TextView>(Resource.Id.txt500HzVal);
            _txt1KHzVal = FindViewById<TextView>(Resource.Id.txt1KHzVal);
            _txt2KHzVal = FindViewById<TextView>(Resource.Id.txt2KHzVal);
            _txt4KHzVal = FindViewById<TextView>(Resource.Id.txt4KHzVal);
            _txt8KHzVal = FindViewById<TextView>(Resource.Id.txt8KHzVal);

            _txt250HzTail = FindViewById<TextView>(Resource.Id.txt250HzTail);
            _txt500HzTail = FindViewById<TextView>(Resource.Id.txt500HzTail);
            _txt1KHzTail = FindViewById<TextView>(Resource.Id.txt1KHzTail);
            _txt2KHzTail = FindViewById<TextView>(Resource.Id.txt2KHzTail);
            _txt4KHzTail = FindViewById<TextView>(Resource.Id.txt4KHzTail);
            _txt8KHzTail = FindViewById<TextView>(Resource.Id.txt8KHzTail);

            _layoutValFreq = FindViewById<LinearLayout>(Resource.Id.layoutValFreq);
            _layoutYAxis = FindViewById<LinearLayout>(Resource.Id.layoutYAxis);
            _txtYAxisUnit = FindViewById<TextView>(Resource.Id.txtYAxisUnit);

            _layoutCanvasContainer = FindViewById<RelativeLayout>(Resource.Id.layoutCanvasContainer);
            _canvasView = FindViewById<AudiogramReentryCanvasView>(Resource.Id.canvasView);
        }

        // Style all the views in the ui
        private void StyleViews()
        {
            _txtActionBarTitle.Typeface = FontManager.Instance.Headline;
            _btnActionBarLeft.Typeface = FontManager.Instance.Body;
            _btnActionBarRight.Typeface = FontManager.Instance.BodyBold;
            _rdBtnRight.Typeface = FontManager.Instance.Body;
            _rdBtnLeft.Typeface = FontManager.Instance.Body;
            _txtYAxisUnit.Typeface = FontManager.Instance.Body;

            ApplyTextViewTypeface(_txt250HzHead);
            ApplyTextViewTypeface(_txt500HzHead);
            ApplyTextViewTypeface(_txt1KHzHead);
            ApplyTextViewTypeface(_txt2KHzHead);
            ApplyTextViewTypeface(_txt4KHzHead);
            ApplyTextViewTypeface(_txt8KHzHead);

            ApplyTextViewTypeface(_txt250HzVal);
            ApplyTextViewTypeface(_txt500HzVal);
            ApplyTextViewTypeface(_txt1KHzVal);
            ApplyTextViewTypeface(_txt2KHzVal);
            ApplyTextViewTypeface(_txt4KHzVal);
            ApplyTextViewTypeface(_txt8KHzVal);

            ApplyTextViewTypeface(_txt250HzTail);
            ApplyTextViewTypeface(_txt500HzTail);
            ApplyTextViewTypeface(_txt1KHzTail);
            ApplyTextViewTypeface(_txt2KHzTail);
            ApplyTextViewTypeface(_txt4KHzTail);
            ApplyTextViewTypeface(_txt8KHzTail);

            // The dimension is read in pixels and converted to sp, because the TextSize setter
            // used in FitXAxisUnitToTextView takes sp.
            _actualtextSize = _applicationUtils.PixelsToSp(this, _txt250HzHead.Context.Resources.GetDimension(Resource.Dimension.consultation_battery_text_size));
            FitXAxisUnitToTextView();
        }

        // Register events and callbacks to the UI elements
        private void RegisterEventsToView()
        {
            _btnActionBarLeft.Click += (a, b) => { OnBackPressed(); };
            // Opens the input screen for the same customer and ear. The result comes back through
            // OnActivityResult.
            _btnActionBarRight.Click += (a, b) =>
            {
                var intentgraph = new Intent(this, typeof(AudiogramInputActivity));
                intentgraph.PutExtra("CustomerId", Intent.GetStringExtra("CustomerId") ?? "");
                // Sends 0 for the left ear and 1 for the right, which matches how Initialize reads
                // "EarSide".
                intentgraph.PutExtra("EarSide", _rdGrpEarSide.CheckedRadioButtonId == Resource.Id.rdBtnLeft ? 0 : 1);
                // The request code 1 is not checked in OnActivityResult, so any result ends this
                // screen.
                StartActivityForResult(intentgraph, 1);
            };
            // Redraws whenever the ear changes. The switch reads CheckedRadioButtonId rather than
            // the event arguments, and any id other than the two buttons is ignored.
            _rdGrpEarSide.CheckedChange += (a, b) =>
            {
                var checkedId = _rdGrpEarSide.CheckedRadioButtonId;
                switch (checkedId)
                {
                    case Resource.Id.rdBtnLeft:
                        SetLeftEarView();
                        break;

                    case Resource.Id.rdBtnRight:
                        SetRightEarView();
                        break;
                }
            };
        }

        // Call the view to draw the chart
        private void SetCanvas(int radius)
        {
            // Integer division runs before the value becomes a float. A maximum of 90 gives 18,
            // and 92 would also give 18, because the remainder is dropped.
            float divisor = _seekMaxValue / _step5;
            // One column for each of the six frequencies from 250 Hz to 8 kHz.
            var xAxisUnits = 6;
            _canvasView.DrawGridOnCanvas(radius, _step5, divisor, xAxisUnits);
            // Draws the selected ear's path over the newly drawn grid.
            var checkedId = _rdGrpEarSide.CheckedRadioButtonId;
            switch (checkedId)
            {
                case Resource.Id.rdBtnLeft:
                    SetLeftEarView();
                    break;

                case Resource.Id.rdBtnRight:
                    SetRightEarView();
                    break;
            }
            _canvasView.Invalidate();
        }

        // Populate the values in the Y-Axis
        private void SetYAxis(int radius)
        {
            // Lines the dB unit label up with the top of the row that holds the frequency values,
            // using the parent's position plus its top padding.
            var layoutparams = _txtYAxisUnit.LayoutParameters as LinearLayout.LayoutParams;
            var valFreqParent = _layoutValFreq.Parent as LinearLayout;
            layoutparams.TopMargin = valFreqParent.Top + valFreqParent.PaddingTop;

            // Pushes the whole Y-axis column down by a third of the marker width so the labels
            // line up with the grid lines.
            var drawable = ContextCompat.GetDrawable(this, Resource.Drawable.point_mob);
            (_layoutYAxis.LayoutParameters as LinearLayout.LayoutParams).TopMargin = drawable.IntrinsicWidth / 3;

            // Gives each label an equal share of the usable height. With a 400 px container, a
            // radius of 10 and a maximum of 90, that is (400 - 20) / 9 = 42 px in integer math.
            var height = (_layoutCanvasContainer.Height - (2 * radius)) / (_seekMaxValue / _step10);

            var txtParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, height)
            {
                Gravity = GravityFlags.Right
            };

            // The bound is inclusive, so there is one more label than there are intervals: a
            // maximum of 90 gives 10 labels, 0 to 90. All of them share txtParams.
            for (var i = 0; i <= _seekMaxValue / _step10; i++)
            {
                var txt = new TextView(this)
                {
                    LayoutParameters = txtParams
                };
                // Font padding is dropped and the top is pulled up by 2 px, so each number sits at
                // the top of its slot, next to its grid line.
                txt.SetIncludeFontPadding(false);
                txt.SetPadding(0, -2, 0, 0);
                // Paint.TextSize is in pixels, so the pixel dimension is used directly without
                // converting to sp.
                txt.Paint.TextSize = Resources.GetDimensionPixelSize(Resource.Dimension.text_size_extra_small);
                txt.SetTextColor(new Color(ContextCompat.GetColor(this, Resource.Color.grey_dark_mob)));
                txt.Typeface = FontManager.Instance.Body;
                txt.Text = Convert.ToString(i * _step10);
                _layoutYAxis.AddView(txt);
            }
        }

        // Populate the audiogram data based on the customer id sent through the intent
        private void PopulateAudiogramData()
        {
            _logger.Log(LogTag, "Populate audiogram data start");
            // A missing customer id becomes an empty string and is still passed to the data
            // manager.
            var customerId = Intent.GetStringExtra("CustomerId") ?? "";
            // Exceptions are swallowed. If the right ear loads and the left throws, only the left
            // entry stays null, and that ear then shows no path and blank labels.
            try
            {
                _audiogram[_rightEarIndex] = _customerDataManager.GetAudiogram(customerId, EnumEarSide.RE);
                _audiogram[_leftEarIndex] = _customerDataManager.GetAudiogram(customerId, EnumEarSide.LE);
            }
            catch (Exception)
            {
                // ignored
            }
            _logger.Log(LogTag, "Populate audiogram data end");
        }

        /// <summary>
        /// Shows the right ear in red: it sets the canvas color, draws the path only when data
        /// exists, and always refreshes the bottom labels, clearing them when the data is null.
        /// </summary>
        private void SetRightEarView()
        {
            SetTextColorToValFreq(new Color(ContextCompat.GetColor(this, Resource.Color.red_mob)));
            _canvasView.SetColor(EnumEarSide.RE);
            if (_audiogram[_rightEarIndex] != null)
            {
                _canvasView.DrawPathOnCanvas(_audiogram[_rightEarIndex]);
            }
            SetTextToValFreq(_audiogram[_rightEarIndex]);
            _canvasView.Invalidate();
        }

        /// <summary>
        /// Shows the left ear in blue, the same way SetRightEarView does for the right ear.
        /// </summary>
        private void SetLeftEarView()
        {
            SetTextColorToValFreq(new Color(ContextCompat.GetColor(this, Resource.Color.blue_mob)));
            _canvasView.SetColor(EnumEarSide.LE);
            if (_audiogram[_leftEarIndex] != null)
            {
                _canvasView.DrawPathOnCanvas(_audiogram[_leftEarIndex]);
            }
            SetTextToValFreq(_audiogram[_leftEarIndex]);
            _canvasView.Invalidate();
        }

        /// <summary>
        /// Applies the body font. StyleViews calls it for all 18 frequency header, tail and value
        /// labels.
        /// </summary>
        public void ApplyTextViewTypeface(TextView tView)
        {
            tView.Typeface = FontManager.Instance.Body;
        }

        // Set the values in the bottom frequency textviews to the selected textcolor
        private void SetTextColorToValFreq(Color textColor)
        {
            _txt250HzVal.SetTextColor(textColor);
            _txt500HzVal.SetTextColor(textColor);
            _txt1KHzVal.SetTextColor(textColor);
            _txt2KHzVal.SetTextColor(textColor);
            _txt4KHzVal.SetTextColor(textColor);
            _txt8KHzVal.SetTextColor(textColor);
        }

        // Set the  values in the bottom frequency textviews to the frequency values populated from the audiogram
        private void SetTextToValFreq(Audiogram audiogram)
        {
            // With no audiogram every label is blanked, so no text from the other ear is left on
            // screen.
            if (audiogram == null)
            {
                _txt250HzVal.Text = "";
                _txt500HzVal.Text = "";
                _txt1KHzVal.Text = "";
                _txt2KHzVal.Text = "";
                _txt4KHzVal.Text = "";
                _txt8KHzVal.Text = "";
                return;
            }

            // A value of -1 marks a frequency with no value and shows as blank; otherwise 35, for
            // example, shows as "35 dB".
            _txt250HzVal.Text = audiogram.Frequency250Hz == -1 ? "" : audiogram.Frequency250Hz + " dB";
            _txt500HzVal.Text = audiogram.Frequency500Hz == -1 ? "" : audiogram.Frequency500Hz + " dB";
            _txt1KHzVal.Text = audiogram.Frequency1KHz == -1 ? "" : audiogram.Frequency1KHz + " dB";
            _txt2KHzVal.Text = audiogram.Frequency2KHz == -1 ? "" : audiogram.Frequency2KHz + " dB";
            _txt4KHzVal.Text = audiogram.Frequency4KHz == -1 ? "" : audiogram.Frequency4KHz + " dB";
            _txt8KHzVal.Text = audiogram.Frequency8KHz == -1 ? "" : audiogram.Frequency8KHz + " dB";
        }

        // Scale the values in the X-Axis Unit textviews
        public void FitXAxisUnitToTextView()
        {
            // Posted so the header's text layout exists before it is checked. Each shrink posts
            // itself again, which gives one measurement per pass.
            _txt250HzHead.Post(() =>
            {
                // With no layout yet the method stops, and none of the sizes below are applied on
                // this pass.
                if (_txt250HzHead.Layout == null)
                {
                    return;
                }

                // Only the 250 Hz header is measured. If its first line is ellipsized the size
                // drops by 1 sp and the check runs again, so 14 sp becomes 13, then 12, until the
                // text fits.
                if (_txt250HzHead.Layout.GetEllipsisStart(0) > 0)
                {
                    _txt250HzHead.TextSize = --_actualtextSize;
                    FitXAxisUnitToTextView();
                    return;
                }

                // Once the 250 Hz header fits, its final size is copied to all 18 labels so the
                // header, tail and value rows match.
                _txt250HzHead.TextSize = _actualtextSize;
                _txt500HzHead.TextSize = _actualtextSize;
                _txt1KHzHead.TextSize = _actualtextSize;
                _txt2KHzHead.TextSize = _actualtextSize;
                _txt4KHzHead.TextSize = _actualtextSize;
                _txt8KHzHead.TextSize = _actualtextSize;

                _txt250HzTail.TextSize = _actualtextSize;
                _txt500HzTail.TextSize = _actualtextSize;
                _txt1KHzTail.TextSize = _actualtextSize;
                _txt2KHzTail.TextSize = _actualtextSize;
                _txt4KHzTail.TextSize = _actualtextSize;
                _txt8KHzTail.TextSize = _actualtextSize;

                _txt250HzVal.TextSize = _actualtextSize;
                _txt500HzVal.TextSize = _actualtextSize;
                _txt1KHzVal.TextSize = _actualtextSize;
                _txt2KHzVal.TextSize = _actualtextSize;
                _txt4KHzVal.TextSize = _actualtextSize;
                _txt8KHzVal.TextSize = _actualtextSize;
            });
        }

        /// <summary>
        /// The result from the input screen is handed unchanged to this activity's caller, and this
        /// screen closes instead of reloading.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            SetResult(resultCode, data);
            Finish();
        }

        #endregion
    }
}
