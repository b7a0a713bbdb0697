/*
 * Builds an Android view that summarizes pure-tone audiograms for two ear slots. Each present
 * audiogram is drawn on a canvas together with the chosen hearing instrument's fitting range and
 * can be tapped. GetContentView is the entry point: it resolves services from the Autofac
 * container and stores its inputs in fields. CreatePureToneValuesView then picks a layout based on
 * which slots are null and whether the recommendation status is WillNotBenefit. SetCanvas fills
 * each graph in a posted callback, and SetPureToneTextViewLayout builds an instruction placeholder
 * for a missing slot. Every tap handler packs ear side, instrument name and mold into a Bundle and
 * passes it to the hosting context through IFittingCommunication.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Support.V4.Content;
using MobileFitting.Core.BusinessLayer.Configuration;
using Basic.Droid.UILayer.Views.Fitting;
using Autofac;
using Foundation.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DBManager;
using MobileFitting.Core.BusinessLayer.RecommendationEngine;
using Basic.Core.BusinessLayer.DataStructures;
using System.Collections.Generic;
using System.Linq;
using MobileFitting.Core.BusinessLayer.DataStructures;
using Basic.Droid.ApplicationLayer.Managers;

namespace Basic.Droid.UILayer
{
    public class PureToneGraphContent
    {
        /// <summary>
        /// Slots 0 and 1 run in parallel with _hiNames and _molds; GetContentView replaces all
        /// three arrays, and a null slot means no graph for that side.
        /// </summary>
        private Audiogram[] _audiogram = new Audiogram[2];
        /// <summary>
        /// Static, so every instance shares whichever services the most recent GetContentView call
        /// resolved.
        /// </summary>
        private static IConfigurationManager _configurationManager;
        private static IHiBrandNameConverter _hiBrandNameConverter;
        private static IHiDataManager _hiDataManager;
        private string[] _hiNames = new string[2];
        private Context _context;
        private IFittingCommunication _dataPass;        
        private EnumMold[] _molds = new EnumMold[2];
        private EnumRecommendation _recommendationstatus;
        private int _resultCode;

        /// <summary>
        /// The lifetime scope is disposed when the using block ends, but the resolved instances
        /// stay in the static fields and are used later inside posted drawing callbacks.
        /// </summary>
        private static void ResolveContainerObjects()
        {
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _configurationManager = scope.Resolve<IConfigurationManager>();
                _hiDataManager = scope.Resolve<IHiDataManager>();
                _hiBrandNameConverter = scope.Resolve<IHiBrandNameConverter>();
            }
        }

        /// <summary>
        /// The context must implement IFittingCommunication, or the cast throws
        /// InvalidCastException. The three arrays are read at indexes 0 and 1, so each needs at
        /// least two elements. Calling this again on the same instance overwrites the fields that
        /// earlier click handlers read when tapped.
        /// </summary>
        public View GetContentView(Context context, Audiogram[] audiogram, string[] hiNames, EnumMold[] molds, EnumRecommendation recommendationstatus, int resultCode)
        {
            ResolveContainerObjects();
            _context = context;
            _dataPass = (IFittingCommunication)_context;

            _audiogram = audiogram;
            _hiNames = hiNames;
            _molds = molds;
            _resultCode = resultCode;
            _recommendationstatus = recommendationstatus;
            
            return CreatePureToneValuesView();
        }

        /// <summary>
        /// Produces the coloured vertical "pure tone" label that sits at the bottom edge of its row
        /// beside each graph; the caller passes tangerine for slot 0 and ocean for slot 1.
        /// </summary>
        private VerticalTextView GetVerticalTextView(Color earSideColor)
        {
            var vwTextView = new VerticalTextView(_context);
            vwTextView.SetBackgroundColor(earSideColor);
            vwTextView.Text = _context.Resources.GetString(Resource.String.pure_tone);
            var layoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            layoutParams.Gravity = GravityFlags.Bottom;
            vwTextView.LayoutParameters = layoutParams;
            vwTextView.SetPadding(10, 0, 10, 0);
            vwTextView.SetTextColor(new Color(ContextCompat.GetColor(_context, Resource.Color.white)));
            vwTextView.Typeface = FontManager.Instance.Body;
            return vwTextView;
        }

        /// <summary>
        /// Layout outcomes by case: both slots set gives two equal graphs; one slot set gives one
        /// weighted graph, or, under WillNotBenefit, the graph plus an instruction placeholder for
        /// the other side. Both slots null gives two placeholders under WillNotBenefit, otherwise
        /// an empty row.
        /// </summary>
        private View CreatePureToneValuesView()
        {
            var linearLayout = new LinearLayout(_context);
            linearLayout.Orientation = Orientation.Horizontal;

            //if recommended for both earsides
            if (_audiogram[0] != null && _audiogram[1] != null)
            {
                // Each graph gets weight 1, so the two graphs split the free width equally.
                // Returning early skips the slot-1 block below, which would otherwise add a second
                // copy of the right side.
                linearLayout.AddView(GetVerticalTextView(new Color(ContextCompat.GetColor(_context, Resource.Color.tangerine))));
                RelativeLayout relativeLayout1 = SetCanvas(_audiogram[0], 1, _hiNames[0], _molds[0]);
                linearLayout.AddView(relativeLayout1);
                RegisterClickEvent(relativeLayout1, _audiogram[0], _hiNames[0], _molds[0]);

                //line view
                View view = new View(_context)
                {
                    LayoutParameters = new LinearLayout.LayoutParams(2, LinearLayout.LayoutParams.MatchParent)
                };
                view.SetBackgroundResource(Resource.Color.white);
                linearLayout.AddView(view);

                linearLayout.AddView(GetVerticalTextView(new Color(ContextCompat.GetColor(_context, Resource.Color.ocean))));
                RelativeLayout relativeLayout2 = SetCanvas(_audiogram[1], 1, _hiNames[1], _molds[1]);
                linearLayout.AddView(relativeLayout2);
                RegisterClickEvent(relativeLayout2, _audiogram[1], _hiNames[1], _molds[1]);

                return linearLayout;
            }
            //if recommended for only left earside
            else if (_audiogram[0] != null)
            {
                // Under WillNotBenefit the graph keeps weight 1, because the slot-1 block below
                // will add a placeholder that shares the row with it.
                if (_recommendationstatus == EnumRecommendation.WillNotBenefit)
                {
                    linearLayout.AddView(GetVerticalTextView(new Color(ContextCompat.GetColor(_context, Resource.Color.tangerine))));
                    RelativeLayout relativeLayout1 = SetCanvas(_audiogram[0], 1, _hiNames[0], _molds[0]);
                    linearLayout.AddView(relativeLayout1);
                    RegisterClickEvent(relativeLayout1, _audiogram[0], _hiNames[0], _molds[0]);
                }
                else 
                {
                    // The spacer and the graph carry weights 1 and 2 against a sum of 4; the
                    // wrap-content label takes no share.
                    linearLayout.WeightSum = 4;
                    linearLayout.AddView(GetVerticalTextView(new Color(ContextCompat.GetColor(_context, Resource.Color.tangerine))));

                    //right earside invisible view
                    View rightEarSideView = new View(_context)
                    {
                        LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, 1)
                    };
                    linearLayout.AddView(rightEarSideView);

                    linearLayout.AddView(SetCanvas(_audiogram[0], 2, _hiNames[0], _molds[0])); //left earside puretone view
                    // The tap handler goes on the whole row here rather than on the graph, so the
                    // label and spacer are tappable as well.
                    RegisterClickEvent(linearLayout, _audiogram[0], _hiNames[0], _molds[0]);
                }
            }
            //if not recommended for left earside
            else
            {
                if (_recommendationstatus == EnumRecommendation.WillNotBenefit)
                {
                    // A 2px-wide step marker goes before the placeholder, which is built with
                    // EnumEarSide.Right and slot 0's name and mold.
                    ActiveStepCustomView activeStepCustomView = new ActiveStepCustomView(_context);
                    LinearLayout.LayoutParams activeStepLayoutParams = new LinearLayout.LayoutParams(2, LinearLayout.LayoutParams.MatchParent);
                    activeStepCustomView.LayoutParameters = activeStepLayoutParams;
                    linearLayout.AddView(activeStepCustomView);

                    linearLayout.AddView(SetPureToneTextViewLayout(EnumEarSide.Right, _hiNames[0], _molds[0]));
                }
            }

            //if recommended for right earside
            if (_audiogram[1] != null)
            {
                // Reached only when at most one slot is set, because the both-set case has already
                // returned.
                if (_recommendationstatus == EnumRecommendation.WillNotBenefit)
                {
                    //line view
                    View view = new View(_context)
                    {
                        LayoutParameters = new LinearLayout.LayoutParams(2, LinearLayout.LayoutParams.MatchParent)
                    };
                    view.SetBackgroundResource(Resource.Color.white);
                    linearLayout.AddView(view);

                    // Under WillNotBenefit this follows either slot 0's graph or slot 0's
                    // placeholder, so a divider is added first to separate them.
                    linearLayout.AddView(GetVerticalTextView(new Color(ContextCompat.GetColor(_context, Resource.Color.ocean))));
                    RelativeLayout relativeLayout = SetCanvas(_audiogram[1], 1, _hiNames[1], _molds[1]);
                    linearLayout.AddView(relativeLayout);
                    RegisterClickEvent(relativeLayout, _audiogram[1], _hiNames[1], _molds[1]);
                    
                }
                else
                {
                    // Mirrors the slot-0 weighted layout: spacer weight 1 and graph weight 2
                    // against a sum of 4, with the tap handler on the whole row.
                    linearLayout.WeightSum = 4;
                    linearLayout.AddView(GetVerticalTextView(new Color(ContextCompat.GetColor(_context, Resource.Color.ocean))));

                    //left earside invisible view
                    View leftEarSideView = new View(_context)
                    {
                        LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, 1)
                    };
                    linearLayout.AddView(leftEarSideView);

                    linearLayout.AddView(SetCanvas(_audiogram[1], 2, _hiNames[1], _molds[1])); //right earside puretone view
                    RegisterClickEvent(linearLayout, _audiogram[1], _hiNames[1], _molds[1]);
                }
            }
            //if not recommended for right earside
            else
            {
                if (_recommendationstatus == EnumRecommendation.WillNotBenefit)
                {
                    View view = new View(_context)
                    {
                        LayoutParameters = new LinearLayout.LayoutParams(2, LinearLayout.LayoutParams.MatchParent)
                    };
                    view.SetBackgroundResource(Resource.Color.white);
                    linearLayout.AddView(view);
                    // This placeholder is built with EnumEarSide.Left and slot 1's name and mold,
                    // after a 2px white divider.
                    linearLayout.AddView(SetPureToneTextViewLayout(EnumEarSide.Left, _hiNames[1], _molds[1]));
                }
            }

            // For example, slot 0 set, slot 1 null and status WillNotBenefit gives: tangerine
            // label, graph, divider, then the instruction placeholder.
            return linearLayout;
        }

        private RelativeLayout SetCanvas(Audiogram audiogram, int weight, string hiName, EnumMold mold)
        {
            var relativelayout = new RelativeLayout(_context);
            // Width 0 with a weight lets the parent LinearLayout size the graph; the height comes
            // from a dimension resource rather than the content.
            relativelayout.LayoutParameters = new LinearLayout.LayoutParams(0, (int)_context.Resources.GetDimension(Resource.Dimension.instruction_layout_height), weight);
            relativelayout.SetPadding(20, 20, 20, 20);

            PureToneSummaryCanvasView puretoneCanvasView = new PureToneSummaryCanvasView(_context);
            RelativeLayout.LayoutParams layoutParams = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.MatchParent, RelativeLayout.LayoutParams.MatchParent);
            puretoneCanvasView.LayoutParameters = layoutParams;
            relativelayout.AddView(puretoneCanvasView);

            // Post defers the drawing to the UI thread's queue, so it runs after this method has
            // returned the layout. Its closure uses the parameters passed here, not the fields.
            puretoneCanvasView.Post(() =>
            {
                Drawable drawable = ContextCompat.GetDrawable(_context, Resource.Mipmap.graphtick);
                // Integer division of the tick image width; for example, an intrinsic width of 122
                // gives a slice width of 30.
                int sliceWidth = drawable.IntrinsicWidth / 4;

                puretoneCanvasView.SetColor(audiogram.EarSide);
                puretoneCanvasView.DrawGridOnCanvas(sliceWidth);
                if (!string.IsNullOrEmpty(hiName))
                {
                    string productGroup = null;

                    // The product group is looked up by the configured brand's name and the
                    // instrument name; it stays null unless the group matches Phonak_FSP.
                    string hiProdGroup = _hiDataManager.GetProductGroup(_hiBrandNameConverter.ConvertEnumToString(_configurationManager.GetHiBrand()), hiName);
                    if (EnumProductGroup.Phonak_FSP.ToString() == hiProdGroup)
                    {
                        productGroup = mold.ToString();
                        // CIC molds are looked up under the ITC range, so both mold types share
                        // one fitting range.
                        if (mold == EnumMold.CIC)
                        {
                            productGroup = EnumMold.ITC.ToString();
                        }
                    }
                    var dict = _hiDataManager.GetUiFittingRangeWithoutBrand(hiName, productGroup, false);

                    // Only the first dictionary of the result is used; a null result or an empty
                    // sequence leaves it null, and then no region is drawn.
                    Dictionary<int, float[]> selectedRISEPFittingRange = dict?.FirstOrDefault();
                    // All four frequencies must be present, otherwise the region is skipped while
                    // the grid and path are still drawn.
                    if (selectedRISEPFittingRange != null && selectedRISEPFittingRange.ContainsKey(500) && selectedRISEPFittingRange.ContainsKey(1000) && selectedRISEPFittingRange.ContainsKey(2000) && selectedRISEPFittingRange.ContainsKey(4000))
                    {
                        // Element 0 of each frequency's array forms one boundary and element 1 the
                        // other, so each array needs at least two values.
                        puretoneCanvasView.DrawRegionOnCanvas(new float[] { selectedRISEPFittingRange[500].ElementAt(0), selectedRISEPFittingRange[1000].ElementAt(0), selectedRISEPFittingRange[2000].ElementAt(0), selectedRISEPFittingRange[4000].ElementAt(0) },
                            new float[] { selectedRISEPFittingRange[500].ElementAt(1), selectedRISEPFittingRange[1000].ElementAt(1), selectedRISEPFittingRange[2000].ElementAt(1), selectedRISEPFittingRange[4000].ElementAt(1) });
                    }
                }

                if (_audiogram != null)
                {
                    puretoneCanvasView.DrawPathOnCanvas(audiogram);
                }
                // Encodes the ear side and six thresholds as text; for example, Left with all
                // values at 20 gives "Left_250:20;500:20;1000:20;2000:20;4000:20;8000:20".
                puretoneCanvasView.ContentDescription = audiogram.EarSide.ToString() + "_250:" + audiogram.Frequency250Hz + ";500:" + audiogram.Frequency500Hz + ";1000:" + audiogram.Frequency1KHz + ";2000:" + audiogram.Frequency2KHz + ";4000:" + audiogram.Frequency4KHz + ";8000:" + audiogram.Frequency8KHz;
                // Invalidate requests a redraw so the grid, region and path drawn in this callback
                // appear on screen.
                puretoneCanvasView.Invalidate();
            });

            return relativelayout;
        }

        private FrameLayout SetPureToneTextViewLayout(EnumEarSide enumEarSide, string hiName, EnumMold mold)
        {
            var frameLayout = new FrameLayout(_context);
            // Weight 1 lets the placeholder take the same share as a weight-1 graph in the same
            // row.
            frameLayout.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, 1);

            TextView textView = new TextView(_context);
            textView.Text = _context.Resources.GetString(Resource.String.refer_to_instructions);
            textView.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            textView.SetTextAppearance(_context, Resource.Style.instruction_text);
            textView.Typeface = FontManager.Instance.Body;
            textView.Gravity = GravityFlags.Center;
            textView.SetPadding((int)_context.Resources.GetDimension(Resource.Dimension.instruction_text_padding), 0, 10, 0);
            textView.SetBackgroundResource(Resource.Drawable.instruction_disp_bg);

            ActiveStepCustomView activeStepCustomView = new ActiveStepCustomView(_context);
            LinearLayout.LayoutParams activeStepLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.MatchParent);
            activeStepCustomView.LayoutParameters = activeStepLayoutParams;
            frameLayout.AddView(textView);
            // Added after the text, so the step marker is drawn on top of it within the
            // FrameLayout.
            frameLayout.AddView(activeStepCustomView);

            textView.Selected = true;
            textView.Click += (object sender, EventArgs e) =>
            {
                Bundle bundle = new Bundle();
                bundle.PutInt("EarSide", (int)enumEarSide);
                bundle.PutString("HiName", hiName);
                bundle.PutInt("MoldType", (int)mold);
                // ShowInst is set when exactly one slot holds an audiogram. The check reads
                // _audiogram at tap time, not when the handler was created.
                if ((_audiogram[0] != null && _audiogram[1] == null) || (_audiogram[0] == null && _audiogram[1] != null))
                {
                    bundle.PutBoolean("ShowInst", true);
                }
                // Placeholder taps report PureToneInst with true, while graph taps report
                // PureToneTest with false.
                _dataPass.OnFittingClick(EnumFittingOverviewClick.PureToneInst, true, bundle);
            };
            return frameLayout;
        }

        private void RegisterClickEvent(View view, Audiogram audiogram, string hiName, EnumMold mold)
        {
            view.SetBackgroundResource(Resource.Drawable.instruction_disp_bg);
            view.Click += (object sender, EventArgs e) =>
            {
                Bundle bundle = new Bundle();
                bundle.PutInt("EarSide", (int)audiogram.EarSide);
                bundle.PutString("HiName", hiName);
                bundle.PutInt("MoldType", (int)mold);
                // ShowInst is set only when both slots are non-null and the tapped audiogram's Id
                // equals one of them. A single-graph row never sets it.
                if ((_audiogram[0] != null && _audiogram[0].Id == audiogram.Id && _audiogram[1] != null) || (_audiogram[1] != null && audiogram.Id == _audiogram[1].Id && _audiogram[0] != null))
                {
                    bundle.PutBoolean("ShowInst", true);
                }
                _dataPass.OnFittingClick(EnumFittingOverviewClick.PureToneTest, false, bundle);
            };
        }
    }
}
