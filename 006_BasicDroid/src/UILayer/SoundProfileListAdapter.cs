/*
 * Binds sound profile cluster names into grid cells for one ear. Each cell gets its name, a
 * description and an icon, both looked up by reflection from resource names built out of the
 * cluster name. The current cluster gets a tick, the recommended one gets a text label, and cells
 * are dimmed or removed by instrument category, mold and product group. The grid view calls
 * MeasureItems during layout so cells in a row get equal heights.
 */
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using MobileFitting.Core.BusinessLayer.Configuration;
using Basic.Droid.ApplicationLayer.Managers;

namespace Basic.Droid.UILayer
{
    public partial class SoundProfileListAdapter : ArrayAdapter<string>
    {
        /// <summary>
        /// Cluster values arrive as ints. They are cast to EnumCluster and compared with row text
        /// by enum name.
        /// </summary>
        private readonly int _clusterCurrent;
        /// <summary>
        /// Position boundary for the Other-category mold rules. A value of -1 turns those rules
        /// off.
        /// </summary>
        private readonly int _clusterInstant;
        private readonly int _clusterRecommended;
        private readonly Dictionary<EnumCluster, float> _clustersForRecommended;
        private readonly Activity _context;
        private readonly Color _earColor;
        private readonly EnumEarSide _earSide;
        private readonly IList<string> _hiList;
        private MobileFitting.Core.BusinessLayer.DataStructures.HiData.HiCategory _hiCategory;
        private string _mold;
        private string _productGroup;
        /// <summary>
        /// Highest visible positions: Fun cells above position 3 are removed, and Fast cells above
        /// position 2.
        /// </summary>
        private const int FunMaxClutser = 3;
        private const int FastMaxCluster = 2;

        public SoundProfileListAdapter(Activity context, IList<string> hiList, EnumEarSide earSide, int clusterInstant,
                                       int clusterCurrent, int clusterRecommended, Dictionary<EnumCluster, float> clustersForRecommended,
                                       MobileFitting.Core.BusinessLayer.DataStructures.HiData.HiCategory hiCategory, string productGroupText, string mold = null)
            : base(context, Resource.Layout.itemSoundProfile, hiList)
        {
            _context = context;
            _hiList = hiList;
            _earSide = earSide;
            _earColor = _earSide == EnumEarSide.R ? new Color(ContextCompat.GetColor(_context, Resource.Color.colorEarR)) : new Color(ContextCompat.GetColor(_context, Resource.Color.colorEarL));
            _clusterInstant = clusterInstant;
            _clusterCurrent = clusterCurrent;
            _clusterRecommended = clusterRecommended;
            _clustersForRecommended = clustersForRecommended;
            _mold = mold;
            _hiCategory = hiCategory;
            _productGroup = productGroupText;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView;
            if (view == null)
            {
                view = _context.LayoutInflater.Inflate(Resource.Layout.itemSoundProfile, parent, false);
            }
            var hiCluster = GetItem(position);
            var soundProfileView = view.FindViewById<SoundProfileItemView>(Resource.Id.soundProfileView);
            var textviewCluster = view.FindViewById<TextView>(Resource.Id.textviewCluster);
            var textviewRecommendtion = view.FindViewById<TextView>(Resource.Id.textviewRecommendationText);
            var imageViewTick = view.FindViewById<ImageView>(Resource.Id.imageViewTick);
            var imageViewArrowLeft = view.FindViewById<ImageView>(Resource.Id.imageViewArrowLeft);
            var textViewDescription = view.FindViewById<TextView>(Resource.Id.textviewDescription);
            var imageViewArrowRight = view.FindViewById<ImageView>(Resource.Id.imageViewArrowRight);

            textviewCluster.Typeface = FontManager.Instance.BodyBold;
            textViewDescription.Typeface = FontManager.Instance.Body;
            textviewCluster.SetTextColor(_earColor);
            textViewDescription.SetTextColor(_earColor);
            textviewCluster.Text = hiCluster;

            // A recycled cell may carry dimming or hiding from another position, so these
            // properties are reset before the rules below run again.
            soundProfileView.Alpha = 1;
            soundProfileView.Visibility = ViewStates.Visible;
            soundProfileView.Background = null;
            textviewCluster.Enabled = true;

            HideClusterOnMoldType(soundProfileView, textviewCluster, position);

            // Casts the stored int to EnumCluster and compares its name with the row's text, so
            // the tick shows only on the matching cell.
            if (((EnumCluster)_clusterCurrent).ToString().Equals(hiCluster))
            {
                HideAndUnHideTick(imageViewTick, ViewStates.Visible, hiCluster);
            }
            else
            {
                HideAndUnHideTick(imageViewTick, ViewStates.Invisible);
            }
            if (((EnumCluster)_clusterRecommended).ToString().Equals(hiCluster))
            {
                HideAndUnHideRecommendationText(textviewRecommendtion, ViewStates.Visible, hiCluster);
            }
            else
            {
                HideAndUnHideRecommendationText(textviewRecommendtion, ViewStates.Invisible);
            }
            textviewRecommendtion.Typeface = FontManager.Instance.Body;

            var ear = _earSide == EnumEarSide.R ? "R" : "L";
            // Every "P" in the cluster name is replaced by the ear letter. For example, "P2" on
            // the right ear gives "Icon_Recommendation_Cluster_R2". Each cluster name needs a
            // matching drawable field, because the GetField result is used directly.
            var resourceName = "Icon_Recommendation_Cluster_" + hiCluster.Replace("P", ear);
            var icon = (int)typeof(Resource.Drawable)
                .GetField(resourceName).GetValue(null);
            imageViewArrowLeft.SetImageResource(icon);

            // The description is looked up as the string resource "SoundProfile_<cluster>Desc";
            // this field must also exist for every cluster.
            var descriptionResourceName = "SoundProfile_" + hiCluster + "Desc";
            var description = (int)typeof(Resource.String)
                .GetField(descriptionResourceName).GetValue(null);
            textViewDescription.Text = _context.Resources.GetString(description);

            return view;
        }

        /// <summary>
        /// Dims a cell to half opacity on a white background and disables its text. The cell stays
        /// visible and keeps its place in the grid.
        /// </summary>
        private void HideCell(SoundProfileItemView soundProfileView, TextView cluster)
        {
            soundProfileView.SetBackgroundResource(Resource.Color.colorWhite);
            soundProfileView.Alpha = 0.5f;
            cluster.Enabled = false;
        }

        private void HideClusterOnMoldType(SoundProfileItemView soundProfileItemView, TextView cluster, int position)
        {

            if (_hiCategory == MobileFitting.Core.BusinessLayer.DataStructures.HiData.HiCategory.Other)
            {
                // For Other instruments, CIC dims positions before _clusterInstant and ITE dims
                // positions from it onward. For example, with 2, CIC dims 0 and 1 and ITE dims 2
                // onward.
                if (_mold != null && _clusterInstant != -1)
                {
                    if (
                        (_mold == EnumMold.CIC.ToString() && position < _clusterInstant) ||
                        (_mold == EnumMold.ITE.ToString() && position >= _clusterInstant)
                    )
                    {
                        HideCell(soundProfileItemView, cluster);
                    }
                }
            }
            else if (_hiCategory == MobileFitting.Core.BusinessLayer.DataStructures.HiData.HiCategory.Fun)
            {

                // Fun removes every cell from position 4 on, using Gone so it takes no space.
                if (position > FunMaxClutser)
                {
                    soundProfileItemView.Visibility = ViewStates.Gone;
                }

                if (_hiCategory == MobileFitting.Core.BusinessLayer.DataStructures.HiData.HiCategory.Fun)
                {

                    if (EnumMold.ITE.ToString() == _mold)
                    {
                        
                        // && binds tighter than ||. So with an ITE mold, product group P dims
                        // every position except 3, and SP dims only position 0.
                        if (EnumProductGroup.P.ToString() == _productGroup && position != 3 || (EnumProductGroup.SP.ToString() == _productGroup && position == 0))
                        {
                            HideCell(soundProfileItemView, cluster);
                        }
                        
                    }
                }



            }
            else if (_hiCategory == MobileFitting.Core.BusinessLayer.DataStructures.HiData.HiCategory.Fast)
            {
                // Fast removes every cell from position 3 on.
                if (position > FastMaxCluster)
                {
                    soundProfileItemView.Visibility = ViewStates.Gone;
                }
            }
        }

        /// <summary>
        /// Inflates one cell and measures it once per position, at the exact column width and an
        /// unspecified height. Each Measure runs SoundProfileItemView.OnMeasure, which records the
        /// tallest height for that position's row. The layout's root must be a SoundProfileItemView
        /// for the cast inside the loop.
        /// </summary>
        internal void MeasureItems(int columnWidth)
        {
            var parent = (ViewGroup)_context.LayoutInflater.Inflate(Resource.Layout.itemSoundProfile, null);
            var widthMeasureSpec = View.MeasureSpec.MakeMeasureSpec(
                columnWidth, MeasureSpecMode.Exactly);
            var heightMeasureSpec = View.MeasureSpec.MakeMeasureSpec(
                0, MeasureSpecMode.Unspecified);
            for (var i = 0; i < _hiList.Count; i++)
            {
                var item = _hiList[i];
                var view = (SoundProfileItemView)parent;

                // Only the position changes between passes. RequestLayout makes sure the following
                // Measure call is not skipped.
                view.SetPosition(i);
                view.RequestLayout();
                view.Measure(widthMeasureSpec, heightMeasureSpec);
            }
        }
    }
}
