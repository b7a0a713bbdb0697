// Stands in for Android (Mono.Android): Android.Views.Display, the device's screen; its metrics are the app's
// Resources.DisplayMetrics.
using Android.Util;

namespace Android.Views
{
    public class Display : Java.Lang.Object
    {
        private readonly DisplayMetrics _metrics;

        internal Display(DisplayMetrics metrics)
        {
            _metrics = metrics;
        }

        /// <summary>
        /// Android's real metrics include system bars that GetMetrics omits; here both give the
        /// same values.
        /// </summary>
        public void GetRealMetrics(DisplayMetrics outMetrics) => GetMetrics(outMetrics);

        public void GetMetrics(DisplayMetrics outMetrics)
        {
            outMetrics.Density = _metrics.Density;
            outMetrics.ScaledDensity = _metrics.ScaledDensity;
            outMetrics.DensityDpi = _metrics.DensityDpi;
            outMetrics.WidthPixels = _metrics.WidthPixels;
            outMetrics.HeightPixels = _metrics.HeightPixels;
            outMetrics.Xdpi = _metrics.Xdpi;
            outMetrics.Ydpi = _metrics.Ydpi;
        }
    }
}
