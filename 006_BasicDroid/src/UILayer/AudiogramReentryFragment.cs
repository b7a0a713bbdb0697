/*
 * Shows a hearing-test chart for one ear at a time, lets the user switch ears, and lets them move
 * on to entering a new audiogram. On view creation it resolves services from the Autofac
 * container, inflates the layout, styles the labels, selects the ear given in the fragment
 * arguments and loads both ears' audiograms for the customer id in the host activity's intent.
 * Drawing the grid and the dB axis labels waits for a posted callback, because both need the
 * measured height of the canvas container. Changing the radio group redraws the canvas and the six
 * frequency value labels for that ear. The action bar's right button hands the chosen ear to the
 * host activity.
 */
using System;

using Autofac;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V4.Content;
using Android.Content.PM;

using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Droid.ApplicationLayer.Managers;
using Basic.Droid.ApplicationLayer.Utilities;

using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.Logger;

using MobileFitting.Core.BusinessLayer.Configuration;

namespace Basic.Droid.UILayer
{
    /// <summary>
    /// The host activity must implement IFittingCommunication and derive from BaseFragmentActivity,
    /// because OnAttach and HandleActionBar cast Activity to these types directly.
    /// </summary>
    [Activity(Label = "AudiogramReentryActivity", ScreenOrientation = ScreenOrientation.Landscape, Theme = "@android:style/Theme.Holo.Light.NoActionBar")]
    public class AudiogramReentryFragment : BaseFragment
    {
        #region Constants and Fields


        /// <summary>
        /// Tag passed with every log message from this screen.
        /// </summary>
        private const string LogTag = "AudiogramReentryFragment";

        /// <summary>
        /// Index 0 holds the right ear and index 1 the left ear. PopulateAudiogramData fills them,
        /// and SetRightEarView and SetLeftEarView read them. An entry stays null if loading threw
        /// or returned nothing.
        /// </summary>
        private readonly Audiogram[] _audiogram = new Audiogram[2];

        /// <summary>
        /// Header text size in sp. It starts from the graph-scale dimension and drops by one on
        /// each pass of FitXAxisUnitToTextView until the first header fits.
        /// </summary>
        private float _actualtextSize;
        private ApplicationUtils _applicationUtils;
        private TextView _btnActionBarLeft, _btnActionBarRight;

        private AudiogramReentryCanvasView _canvasView;
        private IConfigurationManager _configurationManager;
        private ICustomerDataManager _customerDataManager;

        private IFittingCommunication _dataPass;

        private EnumEarSide _earSide;

        private RelativeLayout _extraActionBarLayout;
        /// <summary>
        /// Set in OnAttach and cleared in OnDetach, so the callback posted in Initialize can skip
        /// its work once the fragment has detached and Activity is no longer available.
        /// </summary>
        private bool _isAttached;

        private RelativeLayout _layoutCanvasContainer;
        private LinearLayout _layoutYAxis;
        private LinearLayout _layoutValFreq;

        private ILogger _logger;
        private RadioButton _rdBtnLeft, _rdBtnRight;
        private RadioGroup _rdGrpEarSide;

        /// <summary>
        /// Top of the dB scale, read from configuration, with 90 used when configuration returns 0.
        /// It sets both the number of grid rows and the number of axis labels.
        /// </summary>
        private int _seekMaxValue;

        /// <summary>
        /// Read from MFApplication in OnCreateView. It picks the action bar variant and decides
        /// whether the tablet adjustments run.
        /// </summary>
        private bool _singlePane;
        /// <summary>
        /// Spacing of the Y axis labels in dB.
        /// </summary>
        private const int _step10 = 10;
        /// <summary>
        /// Spacing of the canvas grid rows in dB.
        /// </summary>
        private const int _step5 = 5;
        private TextView _txt250HzHead;
        private TextView _txt500HzHead;
        private TextView _txt1KHzHead;
        private TextView _txt2KHzHead;
        private TextView _txt4KHzHead;
        private TextView _txt8KHzHead;

        private TextView _txt250HzTail;
        private TextView _txt500HzTail;
        private TextView _txt1KHzTail;
        private TextView _txt2KHzTail;
        private TextView _txt4KHzTail;
        private TextView _txt8KHzTail;

        private TextView _txt250HzVal;
        private TextView _txt500HzVal;
        private TextView _txt1KHzVal;
        private TextView _txt2KHzVal;
        private TextView _txt4KHzVal;
        private TextView _txt8KHzVal;

        private TextView _txtActionBarTitle;
        private TextView _txtYAxisUnit;

        #endregion


        #region Methods And Event Handlers

        //uses autofac IoC container 
        private void ResolveContainerObjects()
        {
            // Must run before anything else in OnCreateView, because the logger, configuration
            // manager, customer data manager and utilities stay null until they are resolved here.
            using (ILifetimeScope scope = Foundation.Core.BusinessLayer.Configuration.AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _configurationManager = scope.Resolve<IConfigurationManager>();
                _customerDataManager = scope.Resolve<ICustomerDataManager>();
                _applicationUtils = scope.Resolve<ApplicationUtils>();
                _logger = scope.Resolve<ILogger>();
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Resolution comes first because the log call below and Initialize both use the
            // resolved services.
            ResolveContainerObjects();

            _singlePane = MFApplication.AppInstance.SinglePane;

            _logger.Log(LogTag, "Audiogram re-entry screen");

            View view = inflater.Inflate(Resource.Layout.audiogram_reentry, container, false);
            // Runs before Initialize but uses only Activity and _singlePane, not the inflated
            // views.
            HandleActionBar();
            Initialize(view);
            return view;
        }

        #region Lifecycle

        /// <summary>
        /// Copies the Checked state of the ear buttons into their Selected state, the same pairing
        /// the CheckedChange handler maintains. If neither button is checked, nothing changes.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();

            if (_rdBtnLeft.Checked)
            {
                _rdBtnRight.Selected = false;
                _rdBtnLeft.Selected = true;
            }

            if (_rdBtnRight.Checked)
            {
                _rdBtnRight.Selected = true;
                _rdBtnLeft.Selected = false;
            }
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);

            _isAttached = true;

            // Throws InvalidCastException if the host activity does not implement
            // IFittingCommunication.
            _dataPass = (IFittingCommunication)Activity;
        }


        public override void OnDetach()
        {
            base.OnDetach();

            _isAttached = false;
        }
        #endregion

        #region Headers

        /// <summary>
        /// In single pane the bar gets a back icon and both flags false. Otherwise no icon is
        /// passed (-1) and both flags are true. Both variants use the same title and right-button
        /// text.
        /// </summary>
        public void HandleActionBar()
        {
            if (_singlePane)
            {
                ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.str_head_audiogram_new), Resource.Drawable.back,
                    GetString(Resource.String.str_right_audiogram_load), false, false);
            }
            else
            {
                ((BaseFragmentActivity)Activity).InitializeActionBar(GetString(Resource.String.str_head_audiogram_new), -1,
                    GetString(Resource.String.str_right_audiogram_load), true, true);
            }

        }

        public void HandleActionBarEvents(BaseFragmentActivity.ActionBarButtonClicks actionBarButtonClicks)
        {
            // Left goes back through the host activity. Right and RightDetail both start a new
            // audiogram entry. LeftDetail does nothing.
            switch (actionBarButtonClicks)
            {
                case BaseFragmentActivity.ActionBarButtonClicks.Left:
                    {

                        _dataPass.OnBackClick();
                    }
                    break;

                case BaseFragmentActivity.ActionBarButtonClicks.Right:
                case BaseFragmentActivity.ActionBarButtonClicks.RightDetail:
                    {
                        // Reads the ear from the radio group at click time. If neither button is
                        // checked, _earSide keeps whatever value it last held.
                        switch (_rdGrpEarSide.CheckedRadioButtonId)
                        {
                            case Resource.Id.rd_btn_left:
                                _earSide = EnumEarSide.Left;

                                break;
                            case Resource.Id.rd_btn_right:
                                _earSide = EnumEarSide.Right;

                                break;
                        }

                        var bundle = new Bundle();
                        bundle.PutInt("EarSide", (int)_earSide);
                        // Forwards the AfterCloseSession flag this fragment received, defaulting
                        // to false, so the next screen sees the same value.
                        bundle.PutBoolean("AfterCloseSession", Arguments.GetBoolean("AfterCloseSession", false));

                        // The host activity decides which screen comes next; this fragment only
                        // supplies the ear and the flag in the bundle.
                        _dataPass.OnFittingClick(EnumFittingOverviewClick.AudiogramNew, false, bundle);

                        break;
                    }
                case BaseFragmentActivity.ActionBarButtonClicks.LeftDetail:
                    break;
            }
        }
        #endregion

        #region Initialization

        private void Initialize(View view)
        {
            // View lookups must come first, because styling, the tablet adjustments and the radio
            // group setup all use these fields.
            FindViewReferences(view);

            StyleViews();

            if (!_singlePane)
            {
                UiManipulationsForTab();
            }


            // A missing EarSide argument means left. Any value other than left's selects the right
            // button.
            var earside = Arguments.GetInt("EarSide", (int)EnumEarSide.Left);

            // The CheckedChange handler is attached further down, so this initial check does not
            // redraw anything. SetCanvas in the posted callback draws the chosen ear instead.
            _rdGrpEarSide.Check(earside == (int)EnumEarSide.Left ? Resource.Id.rd_btn_left : Resource.Id.rd_btn_right);

            _rdGrpEarSide.ContentDescription = GetString(Resource.String.str_head_audiogram_new) + "_Reentry";

            // Posted so it runs after layout, when the container height that SetYAxis uses is
            // known. PopulateAudiogramData below runs synchronously before this callback, so
            // _audiogram is already filled when SetCanvas draws.
            _layoutCanvasContainer.Post(() =>
            {
                if (!_isAttached) return;

                Drawable colorDrawable = ContextCompat.GetDrawable(Activity, Resource.Drawable.bg_img_button);

                // Half the width of the button drawable becomes the grid inset radius; for
                // example, a 40 px drawable gives a radius of 20.
                var radius = colorDrawable.IntrinsicWidth / 2;

                _seekMaxValue = _configurationManager.GetAudiogramGridMaxValue();

                _seekMaxValue = (_seekMaxValue == 0) ? 90 : _seekMaxValue;

                SetCanvas(radius);
                SetYAxis(radius);
            });

            PopulateAudiogramData();

            //RadioButton left and right
            _rdGrpEarSide.CheckedChange += (object sender, RadioGroup.CheckedChangeEventArgs e) =>
            {
                // Keeps Selected in step with the checked button, then recolors the labels and
                // redraws the canvas for that ear.
                switch (_rdGrpEarSide.CheckedRadioButtonId)
                {
                    case Resource.Id.rd_btn_left:
                        _rdBtnRight.Selected = false;
                        _rdBtnLeft.Selected = true;
                        SetLeftEarView();
                        break;
                    case Resource.Id.rd_btn_right:
                        _rdBtnRight.Selected = true;
                        _rdBtnLeft.Selected = false;
                        SetRightEarView();
                        break;
                }
            };
        }

        private void FindViewReferences(View view)
        {
            _txtActionBarTitle = view.FindViewById<TextView>(Resource.Id.txt_headertitle);
            _btnActionBarLeft = view.FindViewById<TextView>(Resource.Id.txt_lhb_header);
            _btnActionBarRight = view.FindViewById<TextView>(Resource.Id.txt_rhb_header);

            _rdGrpEarSide = view.FindViewById<RadioGroup>(Resource.Id.rd_grp_side);

            _rdBtnRight = view.FindViewById<RadioButton>(Resource.Id.rd_btn_right);
            _rdBtnLeft = view.FindViewById<RadioButton>(Resource.Id.rd_btn_left);

            _txt250HzHead = view.FindViewById<TextView>(Resource.Id.txt_frequency250_hz_head);
            _txt500HzHead = view.FindViewById<TextView>(Resource.Id.txt_frequency500_hz_head);
            _txt1KHzHead = view.FindViewById<TextView>(Resource.Id.txt_frequency1_k_hz_head);
            _txt2KHzHead = view.FindViewById<TextView>(Resource.Id.txt_frequency2_k_hz_head);
            _txt4KHzHead = view.FindViewById<TextView>(Resource.Id.txt_frequency4_k_hz_head);
            _txt8KHzHead = view.FindViewById<TextView>(Resource.Id.txt_frequency8_k_hz_head);

            _txt250HzVal = view.FindViewById<TextView>(Resource.Id.txt_frequency250_hz_val);
            _txt500HzVal = view.FindViewById<TextView>(Resource.Id.txt_frequency500_hz_val);
            _txt1KHzVal = view.FindViewById<TextView>(Resource.Id.txt_frequency1_k_hz_val);
            _txt2KHzVal = view.FindViewById<TextView>(Resource.Id.txt_frequency2_k_hz_val);
            _txt4KHzVal = view.FindViewById<TextView>(Resource.Id.txt_frequency4_k_hz_val);
            _txt8KHzVal = view.FindViewById<TextView>(Resource.Id.txt_frequency8_k_hz_val);

            _txt250HzTail = view.FindViewById<TextView>(Resource.Id.txt_frequency250_hz_tail);
            _txt500HzTail = view.FindViewById<TextView>(Resource.Id.txt_frequency500_hz_tail);
            _txt1KHzTail = view.FindViewById<TextView>(Resource.Id.txt_frequency1_k_hz_tail);
            _txt2KHzTail = view.FindViewById<TextView>(Resource.Id.txt_frequency2_k_hz_tail);
            _txt4KHzTail = view.FindViewById<TextView>(Resource.Id.txt_frequency4_k_hz_tail);
            _txt8KHzTail = view.FindViewById<TextView>(Resource.Id.txt_frequency8_k_hz_tail);

            _layoutValFreq = view.FindViewById<LinearLayout>(Resource.Id.layout_val_freq);
            _layoutYAxis = view.FindViewById<LinearLayout>(Resource.Id.layout_yaxis);
            _txtYAxisUnit = view.FindViewById<TextView>(Resource.Id.txt_yXaxis_unit_val);

            _layoutCanvasContainer = view.FindViewById<RelativeLayout>(Resource.Id.layout_canvas_container);
            _canvasView = view.FindViewById<AudiogramReentryCanvasView>(Resource.Id.canvas_reentry);

            _extraActionBarLayout = view.FindViewById<RelativeLayout>(Resource.Id.layout_extra_actionbar);
            // The extra action bar in the layout is always hidden on this screen.
            _extraActionBarLayout.Visibility = ViewStates.Gone;

        }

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

            // Value gets reduced gradually until copy fits
            _actualtextSize = _applicationUtils.PixelsToSp(Activity, _txt250HzHead.Context.Resources.GetDimension(Resource.Dimension.textsize_level_graphScale));

            // Starts from the pixel dimension converted to sp above. The fitting is posted, so it
            // runs after the headers have been laid out.
            FitXAxisUnitToTextView();

        }
        #endregion

        #region Methods

        private void SetCanvas(int radius)
        {
            // Number of grid rows. With a maximum of 90 and a step of 5 this is 18; the division
            // is done on integers before the result becomes a float, so a maximum of 92 also gives
            // 18.
            float yAxisUnitOnCanvasHeight = _seekMaxValue / _step5;
            // One column for each frequency from 250 Hz to 8 kHz.
            var xAxisUnits = 6;
            _canvasView.DrawGridOnCanvas(radius, _step5, yAxisUnitOnCanvasHeight, xAxisUnits);

            // Draws the path for whichever ear the radio group has checked, which Initialize set
            // from the arguments.
            switch (_rdGrpEarSide.CheckedRadioButtonId)
            {
                case Resource.Id.rd_btn_left:
                    SetLeftEarView();
                    break;
                case Resource.Id.rd_btn_right:
                    SetRightEarView();
                    break;
            }

            _canvasView.Invalidate();
        }

        //based on screen height, we create these many textview's the corresponding params we give
        //at run time
        private void SetYAxis(int radius)
        {
            var yAsixMargin = _txtYAxisUnit.LayoutParameters as LinearLayout.LayoutParams;

            var parentLayout = _layoutValFreq.Parent as LinearLayout;
            // Lines the unit label's top up with the parent row that holds the frequency values.
            yAsixMargin.TopMargin = parentLayout.Top + parentLayout.PaddingTop; // align with the values 250 500 ... 

            var colorDrawable = ContextCompat.GetDrawable(Activity, Resource.Drawable.bg_img_button);
            //mimic these attributes based on first grid point on the canvas
            var layoutYAxis = _layoutYAxis.LayoutParameters as LinearLayout.LayoutParams;
            // Moves the label column down by a third of the button drawable's width.
            layoutYAxis.TopMargin = (colorDrawable.IntrinsicWidth) / 3;

            //for 10 db sound value
            var layoutHeight = (_layoutCanvasContainer.Height - (2 * radius)) / (_seekMaxValue / _step10);
            // Each label is as tall as one 10 dB step of the usable height: the container height
            // minus the radius at top and bottom, divided by max/10. Example with 560 px, radius
            // 20 and max 90: (560 - 40) / 9 = 57 px, since integer division drops the remainder.
            LinearLayout.LayoutParams textParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, layoutHeight);
            textParams.Gravity = GravityFlags.Right;

            // The loop includes both ends, so a maximum of 90 gives 10 labels reading 0 to 90. The
            // labels are appended to the axis layout, so each call adds a full set.
            for (var i = 0; i <= (_seekMaxValue / _step10); i++)
            {
                TextView yAsixTextView = new TextView(Activity);
                yAsixTextView.LayoutParameters = textParams;
                yAsixTextView.SetIncludeFontPadding(false);
                // Turning off font padding and using a negative top padding moves the digits up
                // inside their rows.
                yAsixTextView.SetPadding(0, -2, 0, 0);
                // Sets the paint size directly in pixels, from the dimension resource.
                yAsixTextView.Paint.TextSize = Resources.GetDimensionPixelSize(Resource.Dimension.textsize_level_graphScale_yaxis);
                yAsixTextView.SetTextColor(new Color((ContextCompat.GetColor(Activity, Resource.Color.text_common))));
                yAsixTextView.Typeface = FontManager.Instance.Body;
                yAsixTextView.Text = Convert.ToString(i * _step10);
                _layoutYAxis.AddView(yAsixTextView);
            }

        }

        //based on the customerId values for audiogram are populated
        private void PopulateAudiogramData()
        {
            _logger.Log(LogTag, "Populate audiogram data start");

            // A missing extra becomes an empty id, which is still passed to the data manager.
            var cutomerId = Activity.Intent.GetStringExtra("CustomerId") ?? "";

            // If the first call throws, neither entry is set; if the second throws, only the right
            // ear is filled. Null entries show blank labels and no path.
            try
            {
                _audiogram[0] = _customerDataManager.GetAudiogram(cutomerId, EnumEarSide.Right);
                _audiogram[1] = _customerDataManager.GetAudiogram(cutomerId, EnumEarSide.Left);
            }
            catch (Exception)
            {

            }

            _logger.Log(LogTag, "Populate audiogram data end");
        }

        // Set Text and color for Right Ear
        private void SetRightEarView()
        {
            // The right ear's value labels use the BTE_light color, and the canvas gets its
            // right-ear color before drawing.
            SetTextColorToValFreq(new Color(ContextCompat.GetColor(Activity, Resource.Color.BTE_light)));
            _canvasView.SetColor(EnumEarSide.Right);

            // A path is drawn only when data exists, while SetTextToValFreq still runs and clears
            // the labels for null.
            if (_audiogram[0] != null)
            {
                _canvasView.DrawPathOnCanvas(_audiogram[0]);
            }

            SetTextToValFreq(_audiogram[0]);
            _canvasView.Invalidate();
        }

        // Set Text, color for Left Ear
        private void SetLeftEarView()
        {
            // Same steps as the right ear, using the ITE_light color and index 1.
            SetTextColorToValFreq(new Color(ContextCompat.GetColor(Activity, Resource.Color.ITE_light)));
            _canvasView.SetColor(EnumEarSide.Left);

            if (_audiogram[1] != null)
            {
                _canvasView.DrawPathOnCanvas(_audiogram[1]);
            }

            SetTextToValFreq(_audiogram[1]);
            _canvasView.Invalidate();
        }

        //sets Typeface to textviews
        public void ApplyTextViewTypeface(TextView tView)
        {
            tView.Typeface = FontManager.Instance.Body;
        }

        //sets textcolor to multiple textviews
        private void SetTextColorToValFreq(Color textColor)
        {
            _txt250HzVal.SetTextColor(textColor);
            _txt500HzVal.SetTextColor(textColor);
            _txt1KHzVal.SetTextColor(textColor);
            _txt2KHzVal.SetTextColor(textColor);
            _txt4KHzVal.SetTextColor(textColor);
            _txt8KHzVal.SetTextColor(textColor);
        }

        //sets text to multiple textviews
        private void SetTextToValFreq(Audiogram audiogram)
        {
            // Null clears all six value labels.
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

            // -1 marks a frequency with no value and shows as empty. Any other number gets a unit
            // appended; for example, 45 becomes "45 dB".
            _txt250HzVal.Text = (audiogram.Frequency250Hz == -1) ? "" : (audiogram.Frequency250Hz + " dB");
            _txt500HzVal.Text = (audiogram.Frequency500Hz == -1) ? "" : (audiogram.Frequency500Hz + " dB");
            _txt1KHzVal.Text = (audiogram.Frequency1KHz == -1) ? "" : (audiogram.Frequency1KHz + " dB");
            _txt2KHzVal.Text = (audiogram.Frequency2KHz == -1) ? "" : (audiogram.Frequency2KHz + " dB");
            _txt4KHzVal.Text = (audiogram.Frequency4KHz == -1) ? "" : (audiogram.Frequency4KHz + " dB");
            _txt8KHzVal.Text = (audiogram.Frequency8KHz == -1) ? "" : (audiogram.Frequency8KHz + " dB");
        }

        public void FitXAxisUnitToTextView()
        {
            // Posted so the header already has a Layout. If Layout is still null, the pass ends
            // without applying any size.
            _txt250HzHead.Post(() =>
            {
                if (_txt250HzHead.Layout != null)
                {
                    // Iteratively shrink the textsize till gets fit the layout
                    if (_txt250HzHead.Layout.GetEllipsisStart(0) > 0)
                    {
                        _txt250HzHead.TextSize = _actualtextSize -= 1;
                        FitXAxisUnitToTextView();
                    }
                    else
                    {
                        // Only the 250 Hz header is measured. The size that fits it is applied to
                        // all 18 header, tail and value labels so they match.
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
                    }
                }
            });
        }

        private void UiManipulationsForTab()
        {
            // Runs only in the tablet layout; Initialize calls it when not in single pane.
            SetViewStyle setViewStyle = new SetViewStyle(Activity);
            setViewStyle.SetRadioGroupWidth(_rdGrpEarSide);
        }

        #endregion
        #endregion


    }
}
