/*
 * Builds an Android view that summarises one or two audiograms side by side. Each audiogram is
 * drawn on a canvas with its threshold path and, when a hearing-instrument name is given, a shaded
 * fitting range. GetContentView resolves services from the Autofac container and stores the
 * caller's context and arrays. CreateAudiogramValuesView then lays out the panels: SetCanvas
 * builds each panel and defers its drawing, and RegisterClickEvent makes a panel report a retry
 * request back to the context.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Autofac;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.Configuration;
using System;
using System.Linq;

namespace Basic.Droid.UILayer
{
    public class AudiogramGraphContent
    {
        /// <summary>
        /// These arrays are replaced by the caller's arrays in GetContentView; slots 0 and 1 of the
        /// audiogram, name and mold arrays belong together.
        /// </summary>
        Audiogram[] _audiogram = new Audiogram[2];
        string[] _hiNames = new string[2];
        EnumMold[] _molds = new EnumMold[2];
        IConfigurationManager _configurationManager;
        Context _context;
        IHiDataManager _hiDataManager;
        IHiBrandNameConverter _hiBrandNameConverter;
        IFittingCommunication _dataPass;

        /// <summary>
        /// The scope is disposed when the using block ends, but the resolved instances stay in
        /// fields and are used later, including inside the deferred drawing callback.
        /// </summary>
        void ResolveContainerObjects()
        {
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _configurationManager = scope.Resolve<IConfigurationManager>();
                _hiDataManager = scope.Resolve<IHiDataManager>();
                _hiBrandNameConverter = scope.Resolve<IHiBrandNameConverter>();
            }
        }

        public View GetContentView(Context context, Audiogram[] audiogram, int resultCode, string[] hiNames, EnumMold[] molds)
        {
            ResolveContainerObjects();

            _context = context;
            // The cast throws InvalidCastException if the context does not implement
            // IFittingCommunication, so a wrong caller fails here rather than at the first click.
            _dataPass = (IFittingCommunication)_context;

            // Each array needs at least two elements, because CreateAudiogramValuesView reads
            // indexes 0 and 1 of all three arrays.
            _audiogram = audiogram;
            _hiNames = hiNames;
            _molds = molds;

            return CreateAudiogramValuesView();
        }

        View CreateAudiogramValuesView()
        {
            LinearLayout rootView = new LinearLayout(_context);
            rootView.Orientation = Android.Widget.Orientation.Horizontal;

            // With both audiograms there are two panels of weight 1 and a 2-pixel divider, and no
            // WeightSum is set, so each panel gets half of the remaining width.
            if (_audiogram[0] != null && _audiogram[1] != null)
            {
                var audiogramView = SetCanvas(_audiogram[0], 1, _hiNames[0], _molds[0]);
                rootView.AddView(audiogramView);
                RegisterClickEvent(audiogramView, _audiogram[0]);

                var viewDivider = new View(_context);
                viewDivider.LayoutParameters = new LinearLayout.LayoutParams(2, LinearLayout.LayoutParams.MatchParent);
                viewDivider.SetBackgroundResource(Resource.Color.mobilefitting_view_divider);
                rootView.AddView(viewDivider);

                audiogramView = SetCanvas(_audiogram[1], 1, _hiNames[1], _molds[1]);
                rootView.AddView(audiogramView);
                RegisterClickEvent(audiogramView, _audiogram[1]);
            }
            else if (_audiogram[0] != null)
            {
                // With one audiogram, the WeightSum is 4: a spacer takes 1 part and the panel 2,
                // so the panel is half as wide, starts a quarter in and leaves the last quarter
                // empty. If neither audiogram is present, an empty row is returned.
                rootView.WeightSum = 4;
                var viewDivider = new View(_context);
                viewDivider.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, 1);
                rootView.AddView(viewDivider);
                rootView.AddView(SetCanvas(_audiogram[0], 2, _hiNames[0], _molds[0]));
                // The click is registered on the whole row, so tapping the spacer also sends the
                // retry request.
                RegisterClickEvent(rootView, _audiogram[0]);
            }
            else if (_audiogram[1] != null)
            {
                rootView.WeightSum = 4;
                var viewDivider = new View(_context);
                viewDivider.LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, 1);
                rootView.AddView(viewDivider);
                rootView.AddView(SetCanvas(_audiogram[1], 2, _hiNames[1], _molds[1]));
                RegisterClickEvent(rootView, _audiogram[1]);
            }

            return rootView;
        }

        RelativeLayout SetCanvas(Audiogram audiogram, float weight, string hiName, EnumMold mold)
        {
            RelativeLayout layout = new RelativeLayout(_context);

            // Any ear side other than Right gets the left id.
            if (audiogram.EarSide == EnumEarSide.Right)
            {
                layout.Id = Resource.Id.RightAudiogram;
            }
            else
            {
                layout.Id = Resource.Id.LeftAudiogram;
            }
            // Set content description
            layout.ContentDescription = "250," + audiogram.Frequency250Hz + ";500," + audiogram.Frequency500Hz + ";1000," + audiogram.Frequency1KHz + ";2000," + audiogram.Frequency2KHz + ";4000," + audiogram.Frequency4KHz + ";8000," + audiogram.Frequency8KHz;

            // Width 0 with a weight lets the parent LinearLayout share out the width; the padding
            // values are pixels.
            layout.LayoutParameters = new LinearLayout.LayoutParams(0, (int)_context.Resources.GetDimension(Resource.Dimension.mobilefitting_audiogram_summary_layout_height), weight);
            layout.SetPadding(20, 20, 20, 20);

            // the audiogram summary graph (AudiogramSummaryCanvasView) is PureToneSummaryCanvasView: the same calls, 500 Hz to 4 kHz
            var audiogramCanvasView = new PureToneSummaryCanvasView(_context);
            var lp = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.MatchParent, RelativeLayout.LayoutParams.MatchParent);

            audiogramCanvasView.LayoutParameters = lp;

            layout.AddView(audiogramCanvasView);

            // Post queues the drawing on the UI thread to run after the canvas has been added to
            // the layout, instead of drawing it straight away.
            audiogramCanvasView.Post(() =>
            {
                Drawable drawable = ContextCompat.GetDrawable(_context, Resource.Drawable.mobilefitting_bmp_grid_cross);
                // A grid cell is a quarter of the drawable's intrinsic width, so an 80-pixel
                // drawable gives 20.
                var gridWidth = drawable.IntrinsicWidth / 4;
                audiogramCanvasView.SetColor(audiogram.EarSide);
                audiogramCanvasView.DrawGridOnCanvas(gridWidth);
                audiogramCanvasView.DrawPathOnCanvas(audiogram);
                audiogramCanvasView.Invalidate();
                if (!string.IsNullOrEmpty(hiName))
                {
                    string hiBrandName = null;
                    // Only the Dome mold passes a brand name, which is the enum's name; every
                    // other mold passes null.
                    if (mold == EnumMold.Dome)
                    {
                        hiBrandName = mold.ToString();
                    }
                    var FittingRangeList = _hiDataManager.GetUiFittingRangeWithoutBrand(hiName, hiBrandName, false);
                    // Only the first range is used; a null or empty list gives null and no region
                    // is drawn.
                    var FittingRange = FittingRangeList?.FirstOrDefault();
                    // All four frequencies must be present. Element 0 of each value fills the
                    // first array and element 1 the second, in the order 500, 1000, 2000, 4000;
                    // for example, 500 mapped to [20, 60] puts 20 into the first array and 60 into
                    // the second.
                    if (FittingRange != null && FittingRange.ContainsKey(500) && FittingRange.ContainsKey(1000) && FittingRange.ContainsKey(2000) && FittingRange.ContainsKey(4000))
                    {
                        audiogramCanvasView.DrawRegionOnCanvas(new float[]
                        {
                            FittingRange[500].ElementAt(0),
                            FittingRange[1000].ElementAt(0),
                            FittingRange[2000].ElementAt(0),
                            FittingRange[4000].ElementAt(0)
                        }, new float[] {
                            FittingRange[500].ElementAt(1),
                            FittingRange[1000].ElementAt(1),
                            FittingRange[2000].ElementAt(1),
                            FittingRange[4000].ElementAt(1)
                        });
                    }
                }
            });

            return layout;
        }

        void RegisterClickEvent(View view, Audiogram audiogram)
        {
            view.SetBackgroundResource(Resource.Drawable.selectable_background_mobilefitting);
            view.Click += (object sender, EventArgs e) =>
            {
                Bundle bundle = new Bundle();
                // The ear side is sent as its integer value under the key "EarSide", so the
                // receiver knows which ear to retry.
                bundle.PutInt("EarSide", (int)audiogram.EarSide);
                _dataPass.OnFittingClick(EnumFittingOverviewClick.AudiogramRetry, false, bundle);
            };
        }
    }
}
