// Stands in for Android (Mono.Android): Android.Database.ContentObserver, told when content it watches changes
// (registered through ContentResolver.RegisterContentObserver).
using Android.OS;

namespace Android.Database
{
    public abstract class ContentObserver : Java.Lang.Object
    {
        /// <summary>
        /// The handler is ignored; Android posts OnChange to it.
        /// </summary>
        protected ContentObserver(Handler handler)
        {
        }

        public virtual void OnChange(bool selfChange)
        {
        }
    }
}
