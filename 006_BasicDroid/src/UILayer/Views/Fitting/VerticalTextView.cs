/*
 * A TextView that lays out its text normally and then presents it turned a quarter turn, reading
 * top to bottom. OnMeasure swaps the measured width and height, and OnDraw rotates the canvas to
 * match before drawing the text layout in white.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Basic.Droid.ApplicationLayer.Managers;

namespace Basic.Droid.UILayer.Views.Fitting
{
    //Xamarin doesn't support a VertTextView control.
    public class VerticalTextView : TextView
    {
        private Context _context;

        public VerticalTextView(System.IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public VerticalTextView(Context context)
            : base(context)
        {
            _context = context;
        }

        public VerticalTextView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {

        }

        public VerticalTextView(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {

        }

        public VerticalTextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
            : base(context, attrs, defStyleAttr, defStyleRes)
        {

        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            // Swaps the base measurement: text measured 200 wide and 40 tall reports 40 wide and
            // 200 tall.
            SetMeasuredDimension(MeasuredHeight, MeasuredWidth);
        }

        protected override void OnDraw(Canvas canvas)
        {
            // Forces white text on the shared paint, ignoring any text colour set on the view, and
            // carries over the current drawable state.
            TextPaint textPaint = Paint;
            textPaint.Color = Color.White;
            textPaint.DrawableState = GetDrawableState();

            canvas.Save();
            // Moves the origin to the right edge, then rotates 90 degrees clockwise so the text's
            // x axis runs down the view. The next translate applies padding in the rotated frame.
            // base.OnDraw is not called, so only the text layout is painted here.
            canvas.Translate(Width, 0);
            canvas.Rotate(90);
            canvas.Translate(CompoundPaddingLeft, CompoundPaddingTop);
            Layout.Draw(canvas);
            canvas.Restore();
        }
    }
}
