/*
 * Binds mold names to coupling_item_row rows for one ear. Each name becomes an EnumMold, which
 * picks a picture, a localized title and a note. A row shows a tick when its name matches the
 * current mold. It shows a recommended label only when an audiogram exists and the name matches
 * the recommended mold. Both checks reset visibility and accessibility descriptions on every bind,
 * because Android hands back recycled rows that still carry the last item's state.
 */
using System.Collections.Generic;
using Android.App;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Basic.Droid.ApplicationLayer.Managers;
using MobileFitting.Core.BusinessLayer.Configuration;
using ArrayAdapter = Android.Widget.ArrayAdapter;

namespace Basic.Droid.UILayer
{
    public class CouplingSelectionListAdapter : ArrayAdapter<string>
    {
        private readonly IList<string> _couplingList;
        private readonly Activity _context;
        /// <summary>
        /// Compared to each item with an exact, case-sensitive string match; null or empty means no
        /// row gets a tick.
        /// </summary>
        private readonly string _currentMold;
        /// <summary>
        /// Marks a row only together with _isAudiogramExists; null or empty marks none.
        /// </summary>
        private readonly string _recommendedMold;
        private readonly EnumEarSide _earSide;
        private readonly bool _isAudiogramExists;

        /// <summary>
        /// couplingList goes to the base ArrayAdapter, which supplies Count and GetItem, so every
        /// entry must be an EnumMold member name.
        /// </summary>
        public CouplingSelectionListAdapter(Activity context, EnumEarSide earSide,
            IList<string> couplingList, string currentMold, string recommendedMold, bool isAudiogramExist) :
            base(context, Resource.Layout.coupling_item_row, couplingList)
        {
            _context = context;
            _earSide = earSide;
            _couplingList = couplingList;
            _currentMold = currentMold;
            _recommendedMold = recommendedMold;
            _isAudiogramExists = isAudiogramExist;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Reuses the recycled row when one is given; inflating with attachToRoot false lets
            // the ListView add the row itself.
            View view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.coupling_item_row, parent, false);
            var couplingName = GetItem(position);

            var textView = view.FindViewById<TextView>(Resource.Id.couplingTextViewTitle);
            var recommendedView = view.FindViewById<TextView>(Resource.Id.couplingTextViewRecommended);
            var couplingAdditionalText = view.FindViewById<TextView>(Resource.Id.couplingTextViewConsider);
            var tickImage = view.FindViewById<ImageView>(Resource.Id.couplingTickImage);
            var couplingImage = view.FindViewById<ImageView>(Resource.Id.couplingImageView);

            textView.Typeface = FontManager.Instance.Body;
            recommendedView.Typeface = FontManager.Instance.Body;
            couplingAdditionalText.Typeface = FontManager.Instance.Body;

            textView.Text = couplingName;
            // Enum.Parse is case-sensitive here and throws ArgumentException for a name that is
            // not an EnumMold member, e.g. "OpenDome" parses but "Open" does not.
            EnumMold mold = (EnumMold)System.Enum.Parse(typeof(EnumMold), couplingName);
            // Only the three fitted molds set the picture and note. Any other value, such as
            // Unknown, keeps the raw name as title and leaves the image and note as the inflated
            // or recycled row had them.
            switch (mold)
            {
                case EnumMold.Occluded:
                    couplingImage.SetImageResource(Resource.Drawable.coupling_occluded);
                    textView.Text = _context.Resources.GetString(Resource.String.FF_Coupling_Occluded);
                    couplingAdditionalText.Text = _context.Resources.GetString(Resource.String.FF_PhysicianNeeded);
                    break;
                case EnumMold.Vented:
                    couplingImage.SetImageResource(Resource.Drawable.coupling_semi_open);
                    textView.Text = _context.Resources.GetString(Resource.String.FF_Coupling_SemiOpen);
                    couplingAdditionalText.Text = _context.Resources.GetString(Resource.String.FF_Venting);
                    break;
                case EnumMold.OpenDome:
                    couplingImage.SetImageResource(Resource.Drawable.coupling_open);
                    textView.Text = _context.Resources.GetString(Resource.String.FF_Coupling_Open);
                    couplingAdditionalText.Text = _context.Resources.GetString(Resource.String.FF_Venting);
                    break;
            }

            // Builds an automation id of the form EarSide_Title_RecLabel, e.g. "Left_" plus the
            // localized occluded title plus "_" plus the Fslbl_Coupling_Rec string.
            textView.ContentDescription = _earSide.ToString() + "_" + GetMoldTextForAutomation(mold) + "_" + _context.GetString(Resource.String.Fslbl_Coupling_Rec);
            // Both branches set visibility and description so a recycled row never keeps the
            // previous item's tick; Invisible keeps the tick's space so the row layout does not
            // shift.
            if (!string.IsNullOrEmpty(_currentMold) && couplingName.Equals(_currentMold))
            {
                tickImage.Visibility = ViewStates.Visible;
                tickImage.ContentDescription = _earSide.ToString() + "_" + couplingName;
            }
            else
            {
                tickImage.Visibility = ViewStates.Invisible;
                tickImage.ContentDescription = "";
            }
            // The recommendation stays hidden whenever no audiogram exists, even when the name
            // matches.
            if (_isAudiogramExists && !string.IsNullOrEmpty(_recommendedMold) && couplingName.Equals(_recommendedMold))
            {
                recommendedView.Visibility = ViewStates.Visible;
                recommendedView.ContentDescription = _earSide.ToString() + "_" + couplingName;
            }
            else
            {
                recommendedView.Visibility = ViewStates.Invisible;
                recommendedView.ContentDescription = "";
            }
            return view;
        }

        /// <summary>
        /// Maps a mold to the same localized titles as GetView, plus FF_Coupling_Default for
        /// Unknown; any unlisted value yields an empty string.
        /// </summary>
        private string GetMoldTextForAutomation(EnumMold mold)
        {
            string text = string.Empty;
            switch (mold)
            {
                case EnumMold.Occluded:
                    text = _context.Resources.GetString(Resource.String.FF_Coupling_Occluded);
                    break;
                case EnumMold.Vented:
                    text = _context.Resources.GetString(Resource.String.FF_Coupling_SemiOpen);
                    break;
                case EnumMold.Unknown:
                    text = _context.Resources.GetString(Resource.String.FF_Coupling_Default);
                    break;
                case EnumMold.OpenDome:
                    text = _context.Resources.GetString(Resource.String.FF_Coupling_Open);
                    break;
            }
            return text;
        }
    }
}
