using Android.Content;
using Android.Graphics;
using Android.Util;
using MobileFitting.Droid.Views.Audiogram;

namespace Basic.Droid.UILayer
{
    /// <summary>
    /// The upright slider of one band of the four-band equalizer, coloured for its ear.
    /// </summary>
    public class FourBandVerticalSeekBar : VerticalSeekBar
    {
        #region Constructors

        public FourBandVerticalSeekBar(Context context) : base(context)
        {
        }

        public FourBandVerticalSeekBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Colours the slider's thumb with the colour of its ear.
        /// </summary>
        public void SetColor(Color earSideColor)
        {
            Thumb?.SetColorFilter(earSideColor, PorterDuff.Mode.SrcIn);
        }

        #endregion
    }
}
