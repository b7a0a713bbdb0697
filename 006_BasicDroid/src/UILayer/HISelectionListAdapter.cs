/*
 * Turns a list of hearing-instrument names into rows for a selection list. Each row shows the name
 * in the ear's colour, a product image found by a resource name derived from the instrument name,
 * and a tick for the current entry. It also shows a label for recommended entries and a graph of
 * the instrument's fitting ranges with the audiogram drawn over it. The constructor resolves three
 * services from the Autofac container, and GetView uses them for every data lookup.
 * UpdateCurrenthiName moves the tick and asks the list to rebind.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Autofac;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.Configuration;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Droid.ApplicationLayer.Managers;
using Foundation.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.Configuration;

namespace Basic.Droid.UILayer
{
    public class HISelectionListAdapter : ArrayAdapter<string>
    {
        private readonly Audiogram _audiogram;
        private readonly Activity _context;
        private readonly Color _earColor;
        private IList<string> _hiList;
        /// <summary>
        /// A quarter of the arrow icon's intrinsic width, passed to DrawGridOnCanvas. For example,
        /// a 48 px wide icon gives 12.
        /// </summary>
        private readonly int _radius;
        private EnumEarSide _earSide;
        private bool _isAudiogramExists = false;
        /// <summary>
        /// Empty or null means no row gets the checked image.
        /// </summary>
        private string _hiCurrent = string.Empty;
        /// <summary>
        /// Names in this list get the visible label in textviewHINew. Membership is tested by exact
        /// string match.
        /// </summary>
        private readonly IList<string> _hiRecommended = new List<string>();

        private IConfigurationManager _configurationManager;
        private IHiDataManager _hiDataManager;
        private IHiBrandNameConverter _hiBrandNameConverter;

        /// <summary>
        /// Resolves the services inside a short-lived lifetime scope that is disposed when the
        /// using block ends. The references stay in the fields for later GetView calls.
        /// </summary>
        private void ResolveContainerObjects()
        {
            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _configurationManager = scope.Resolve<IConfigurationManager>();
                _hiDataManager = scope.Resolve<IHiDataManager>();
                _hiBrandNameConverter = scope.Resolve<IHiBrandNameConverter>();
            }
        }
    
    

        /// <summary>
        /// hiList also goes to the base ArrayAdapter, which supplies GetItem and the row count.
        /// ResolveContainerObjects must run here, because GetView needs all three services.
        /// </summary>
        public HISelectionListAdapter(Activity context, IList<string> hiList, EnumEarSide earSide, string hiCurrent, IList<string> hiRecommended,bool isAudiogramExists, Audiogram audiogram)
            : base(context, Resource.Layout.itemHISelection, hiList)
        {
            _context = context;
            _hiList = hiList;
            _hiCurrent = hiCurrent;
            _hiRecommended = hiRecommended;
            _audiogram = audiogram;
            _earSide = earSide;
            // EnumEarSide.R uses colorEarR. Every other side value falls back to colorEarL.
            _earColor = earSide == EnumEarSide.R ? new Color(ContextCompat.GetColor(_context, Resource.Color.colorEarR)) : new Color(ContextCompat.GetColor(_context, Resource.Color.colorEarL));
            var drawable = ContextCompat.GetDrawable(_context, Resource.Mipmap.imageIconArrow);
            _radius = drawable.IntrinsicWidth / 4;
            _isAudiogramExists = isAudiogramExists;

            ResolveContainerObjects();
        }
    


        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView;
            // A fresh row is inflated on every call, so each view below starts from the layout's
            // defaults before being set.
            view = _context.LayoutInflater.Inflate(Resource.Layout.itemHISelection, parent, false);
            var hiName = GetItem(position);
            var textviewHiName = view.FindViewById<TextView>(Resource.Id.textviewHiName);
            // Joins ear side, instrument name and the localized pre-selected text with
            // underscores.
            textviewHiName.ContentDescription = _earSide + "_" + hiName + "_" + _context.GetString(Resource.String.HISelectionOverviewPreSelected);
            var hiSchallName = view.FindViewById<TextView>(Resource.Id.hi_schall_name);
            var textviewHINew = view.FindViewById<TextView>(Resource.Id.textviewHINew);
            var imageViewChecked = view.FindViewById<ImageView>(Resource.Id.imageViewChecked);
            var hiCanvasView = view.FindViewById<HIGraphCanvasView>(Resource.Id.hiCanvasView);
            var imageViewHi = view.FindViewById<ImageView>(Resource.Id.imageViewHi);
            var imageViewInfo = view.FindViewById<ImageView>(Resource.Id.imageViewInfo);


            textviewHiName.Typeface = FontManager.Instance.BodyBold;
            hiSchallName.Typeface = FontManager.Instance.Body;
            textviewHINew.Typeface = FontManager.Instance.Body;

            textviewHiName.SetTextColor(_earColor);
            textviewHiName.Text = hiName;

            var hiData = _hiDataManager.GetHiDataByName(textviewHiName.Text);
            // The info icon is hidden when the configured brand is the one tested here, or when
            // the instrument's category is anything but Other. It shows only for Other instruments
            // under any other brand.
            if (_configurationManager.GetHiBrand() == EnumHiBrand.WidexCiHx ||
                hiData.Category != (int)MobileFitting.Core.BusinessLayer.DataStructures.HiData.HiCategory.Other)
            {
                imageViewInfo.Visibility = ViewStates.Gone;
            }
            else
            {
                imageViewInfo.Visibility = ViewStates.Visible;
            }
            // The tick appears only for a non-empty current name that equals this row's name
            // exactly, including case.
            if (!string.IsNullOrEmpty(_hiCurrent) && (hiName.Equals(_hiCurrent)))
            {
                imageViewChecked.SetImageResource(Resource.Mipmap.imageChecked);
            }
            else
            {
                imageViewChecked.SetImageDrawable(null);
            }
            imageViewChecked.ContentDescription = _earSide + "_" + hiName;
            if (_hiRecommended.Contains(hiName))
            {
                textviewHINew.Visibility = ViewStates.Visible;
                textviewHINew.ContentDescription = _earSide + "_" + hiName;
            }
            else
            {
                // Invisible, unlike Gone, keeps the label's space, so rows line up whether or not
                // they are recommended.
                textviewHINew.Visibility = ViewStates.Invisible;
                textviewHINew.ContentDescription = "";
            }

            // Drawing is queued with Post, so it runs later on the view's message queue, after
            // GetView has returned the row.
            hiCanvasView.Post(() =>
            {
                hiCanvasView.SetColor(_earSide);
                hiCanvasView.DrawGridOnCanvas(_radius);
                IList<Dictionary<int, float[]>> fittingRangeList = null;
                var hiDataItem = _hiDataManager.GetHiDataByName(hiName);
                // The brand enum is converted to its string name before the fitting ranges are
                // requested for this instrument.
                fittingRangeList = _hiDataManager.GetUiFittingRange(_hiBrandNameConverter.ConvertEnumToString(_configurationManager.GetHiBrand()), hiName, null, false);
                // True only when the item is found, its category is Fun or Fast, and its product
                // group text is not "SP". Otherwise it stays false.
                var isFunFast = false;
                if (hiDataItem != null) {
                    if (hiDataItem.Category == (int)MobileFitting.Core.BusinessLayer.DataStructures.HiData.HiCategory.Fun || hiDataItem.Category == (int)MobileFitting.Core.BusinessLayer.DataStructures.HiData.HiCategory.Fast)
                    {
                        if (hiDataItem.ProductGroupText != EnumProductGroup.SP.ToString())
                        {
                            isFunFast = true;
                        }
                    }
                }

                    // Index 0 is drawn as the primary range. Every later range is drawn with
                    // secondFittingRange set to true.
                    for (var i = 0; i < fittingRangeList.Count; i++)
                {
                        DrawFittingRange(hiCanvasView, fittingRangeList[i], i > 0, isFunFast);
                }
                // The audiogram is drawn after the ranges so it lies on top. The content
                // description lists the thresholds at six frequencies, in the form
                // "side_250:a;500:b;…;8000:f".
                if (_audiogram != null)
                {
                    hiCanvasView.DrawPathOnCanvas(_audiogram);
                    hiCanvasView.ContentDescription = _audiogram.EarSide +
                                                      "_250:" + _audiogram.Frequency250Hz +
                                              ";500:" + _audiogram.Frequency500Hz +
                                              ";1000:" + _audiogram.Frequency1KHz +
                                              ";2000:" + _audiogram.Frequency2KHz +
                                              ";4000:" + _audiogram.Frequency4KHz +
                                              ";8000:" + _audiogram.Frequency8KHz;
                }

                // Requests a redraw so the drawing calls above become visible.
                hiCanvasView.Invalidate();
            });

            // Derives a drawable field name by removing spaces and "@" and turning "-" into "_".
            // For example, "Ab Cd-1" becomes "AbCd_1", which is then looked up by reflection on
            // Resource.Drawable.
            var imageResourceFieldName = hiName.Replace(" ", "").Replace("@", "");
            imageResourceFieldName = imageResourceFieldName.Replace("-", "_");
            var field = typeof(Resource.Drawable).GetField(imageResourceFieldName);
            // Without a matching drawable field, the placeholder image is used. The info icon gets
            // the tick image in both branches.
            if (field != null)
            {
                var resourceId = (int)field.GetValue(null);
                imageViewHi.SetImageResource(resourceId);
                imageViewInfo.SetImageResource(Resource.Mipmap.imageIconTick);
            }
            else
            {
                imageViewHi.SetImageResource(Resource.Drawable.Image_NoImageFound);
                imageViewInfo.SetImageResource(Resource.Mipmap.imageIconTick);
            }

            // Tapping the name looks up the current fragment under the HISelection key. It shows
            // more information only when that fragment is a HISelectionActivity, and does nothing
            // otherwise.
            hiSchallName.Click += (sender, args) =>
            {
                var fMTransactionManager = new FragmentTransactionManager(_context);
                var fragment = fMTransactionManager.GetCurrentFragment(EnumFittingOverviewClick.HISelection.ToString());
                if(fragment is HISelectionActivity) { ((HISelectionActivity)fragment).ShowHIMoreInformation(hiName); }
            };

            return view;
        }

        /// <summary>
        /// Needs the keys 500, 1000, 2000 and 4000; if range is null or any of them is missing,
        /// nothing is drawn. Element 0 of each array builds the first boundary and element 1 the
        /// second. For example, range[500] = {20, 60} puts 20 in the first array and 60 in the
        /// second.
        /// </summary>
        private void DrawFittingRange(HIGraphCanvasView hiGraphCanvas, Dictionary<int, float[]> range, bool secondFittingRange = false, bool isFunFast = false)
        {
            if ((range == null) || !range.ContainsKey(500) || !range.ContainsKey(1000) || !range.ContainsKey(2000) || !range.ContainsKey(4000))
            {
                return;
            }
            hiGraphCanvas.DrawRegionOnCanvas(new[]
            {
                range[500].ElementAt(0), range[1000].ElementAt(0), range[2000].ElementAt(0),
                range[4000].ElementAt(0)
            },
                new[]
                {
                    range[500].ElementAt(1), range[1000].ElementAt(1), range[2000].ElementAt(1),
                    range[4000].ElementAt(1)
                }, secondFittingRange, isFunFast);
        }
        /// <summary>
        /// Stores the new current name and triggers a rebind, so every visible row re-runs the tick
        /// check in GetView.
        /// </summary>
        internal void UpdateCurrenthiName(string hiCurrent)
        {
            _hiCurrent = hiCurrent;
            NotifyDataSetChanged();
        }
      

    }
}
