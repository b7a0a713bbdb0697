using Android.Support.V4.App;

namespace Basic.Droid.UILayer
{
    /// <summary>
    /// Base of the app's fragments.
    /// </summary>
    public class BaseFragment : Fragment
    {
        /// <summary>
        /// The text of a string resource.
        /// </summary>
        public string GetStringResource(int resId)
        {
            return Resources.GetString(resId);
        }
    }
}
