using Android.Views;
using Android.Widget;

namespace Basic.Droid.UILayer
{
    /// <summary>
    /// The marks of a sound profile cell: the tick of the current profile and the text of the recommended one.
    /// </summary>
    public partial class SoundProfileListAdapter
    {
        private void HideAndUnHideTick(ImageView imageViewTick, ViewStates visibility, string hiCluster = null)
        {
            imageViewTick.Visibility = visibility;
            imageViewTick.ContentDescription = hiCluster;
        }

        private void HideAndUnHideRecommendationText(TextView textviewRecommendation, ViewStates visibility, string hiCluster = null)
        {
            textviewRecommendation.Visibility = visibility;
            textviewRecommendation.ContentDescription = hiCluster;
        }
    }
}
