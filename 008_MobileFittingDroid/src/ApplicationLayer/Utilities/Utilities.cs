using Android.Graphics.Drawables;
using Android.Support.V4.Content;

namespace MobileFitting.Droid.ApplicationLayer.Utilities
{
    /// <summary>
    /// Helpers for the views of MobileFitting.Droid.
    /// </summary>
    public class Utilities
    {
        /// <summary>
        /// A drawable that shows the pressed image while pressed or focused, else the normal one.
        /// </summary>
        public Drawable GetPressedDrawable(int resId, int pressedResId)
        {
            var context = (Android.Content.Context)AppData.ApplicationContext;
            var drawable = new StateListDrawable();
            drawable.AddState(new[] { global::Android.Resource.Attribute.StatePressed }, ContextCompat.GetDrawable(context, pressedResId));
            drawable.AddState(new[] { global::Android.Resource.Attribute.StateFocused }, ContextCompat.GetDrawable(context, pressedResId));
            // StateListDrawable uses the first state set that matches, so this empty set must stay
            // last; if added earlier it would match every state and the pressed image would never
            // show.
            drawable.AddState(new int[] { }, ContextCompat.GetDrawable(context, resId));
            return drawable;
        }
    }
}
