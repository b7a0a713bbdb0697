/*
 * Draws a filled tab at the left edge of the view: a bar 6.5 dp wide whose middle juts out into a
 * triangle reaching twice that width. Both constructors store the context and run Init, which
 * prepares the paint, the reusable path and the pixel width that OnDraw uses on every draw.
 * SetActiveStepColor replaces the resource colour, and the new colour is used the next time OnDraw
 * runs.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Graphics;

using Android.Support.V4.Content;

namespace Basic.Droid.UILayer
{
    public class ActiveStepCustomView: View
    {
        private Paint _paint;
        private Path _path;
        private Context _context;

        private float _width;

        public ActiveStepCustomView(Context context): base(context)
        {
            _context = context;
            Init();
        }

        public ActiveStepCustomView(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs)
        {
            _context = context;
            Init();
        }

        private void Init()
        {
            _paint = new Paint(PaintFlags.AntiAlias);
			_paint.Color = new Android.Graphics.Color(ContextCompat.GetColor(_context, Resource.Color.baseButtonBG));
            _paint.SetStyle(Paint.Style.Fill);
            _paint.StrokeWidth = _context.Resources.GetDimension(Resource.Dimension.horizontal_arrow_button_width);

            _path = new Path();

            // The 6.5 dp value is converted to pixels by display density, for example about 13 px
            // at density 2.0, and the tip reaches twice this.
            _width = DipToPixels(6.5f);
        }

        public void SetActiveStepColor(Android.Graphics.Color activeStepColor)
        {
            _paint.Color = activeStepColor;
        }

        protected override void OnDraw(Android.Graphics.Canvas canvas) 
        {
            base.OnDraw(canvas);

            float height = canvas.Height;

            // The path is cleared on every draw so the outline is rebuilt rather than added to the
            // previous one.
            _path.Reset();
            _path.MoveTo(0, 0);
            _path.LineTo(0, height);           
            _path.LineTo(_width, height);
            // With a height of 160 the notch runs from y 50 to y 30 with the tip at y 40, so the
            // point sits at a quarter of the height, not at the middle.
            _path.LineTo(_width, (height / 2 + height / 8) / 2);
            _path.LineTo(_width * 2, (height / 2) / 2);
            _path.LineTo(_width, (height / 2 - height / 8) / 2);
            _path.LineTo(_width, 0);
            _path.LineTo(0, 0);

            canvas.DrawPath(_path, _paint);
        }

        public float DipToPixels(float dipValue)
        {
            DisplayMetrics metrics = _context.Resources.DisplayMetrics;
            return TypedValue.ApplyDimension(ComplexUnitType.Dip, dipValue, metrics);
        }

    }
}
