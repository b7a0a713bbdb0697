using Android.App;

namespace Basic.Droid.UILayer
{
    /// <summary>
    /// Base of the app's plain activities (splash, lock, audiogram screens), which have no action bar of their own.
    /// </summary>
    public class BaseActivity : Activity
    {
    }
}
