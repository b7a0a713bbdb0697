/*
 * Sizes views as fractions of the activity's screen width in pixels: text buttons get a third of
 * it, radio groups the width divided by 2.5, and both are centred horizontally.
 */
using Android.App;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Basic.Droid.ApplicationLayer.Utilities
{
    public class SetViewStyle 
    {
        private readonly Activity _activity;

        public SetViewStyle(Activity activity) 
        {
            _activity = activity;
        }

        public void SetButtonWidth(TextView textView)
        {             
            // The cast requires the view's parent to be a LinearLayout. The params are assigned
            // back to the view so the new width and gravity take effect.
            var buttonParams = (LinearLayout.LayoutParams)textView.LayoutParameters;
            // Integer division truncates: a 1000 px screen gives 333 px.
            buttonParams.Width = (ScreenWidth() / 3);
            buttonParams.Gravity = GravityFlags.CenterHorizontal;
            textView.LayoutParameters = buttonParams;
        }

        public void SetRadioGroupWidth(RadioGroup radioGroup) 
        {          
            var buttonParams = (LinearLayout.LayoutParams)radioGroup.LayoutParameters;
            // The division is done in double and then truncated, so a 1080 px screen gives 432 px
            // and a 1000 px screen gives 400 px.
            buttonParams.Width = (int)(ScreenWidth() / 2.5);
            buttonParams.Gravity = GravityFlags.CenterHorizontal;
            radioGroup.LayoutParameters = buttonParams;
        } 

        /// <summary>
        /// Fills a DisplayMetrics from the activity's default display on each call and returns its
        /// width in pixels.
        /// </summary>
        public int ScreenWidth() 
        {
            var metrics = new DisplayMetrics();
            _activity.WindowManager.DefaultDisplay.GetMetrics(metrics);
            return metrics.WidthPixels;
        }
    }
}
