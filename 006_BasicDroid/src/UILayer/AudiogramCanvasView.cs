/*
 * Draws an audiogram background as two gradient bands split at a threshold row, with horizontal
 * grid lines every step and a polyline through supplied points on top. DrawGridOnCanvas must run
 * first: it stores the geometry, builds both gradient shaders and sets the flag that lets OnDraw
 * paint anything beyond the base view. DrawPathOnCanvas rebuilds the shared Path that OnDraw
 * strokes last. Neither method calls Invalidate, so new content appears on the view's next draw
 * pass. The ear side picks the color resources for the path stroke and the lower gradient.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

using MobileFitting.Core.BusinessLayer.Configuration;

namespace Basic.Droid.UILayer
{
    public class AudiogramCanvasView : View
    {
        #region Private Fields

        private EnumEarSide _earSide;

        private Paint _gradPaintDisabled;
        private Paint _gradPaintEnabled;
        /// <summary>
        /// Used as the bottom y coordinate of the grid, not as a height measured from _startY.
        /// </summary>
        private float _height;
        private Paint _paintLine;
        private Paint _paintPath;
        /// <summary>
        /// Stays false until DrawGridOnCanvas has run, and keeps OnDraw from using unset geometry
        /// and shaderless paints.
        /// </summary>
        private bool _parametersSet;
        /// <summary>
        /// Readonly, so each constructor must assign it; OnDraw and DrawPathOnCanvas share this one
        /// instance.
        /// </summary>
        private readonly Path _path;
        private bool _pureTone;
        private float _startX;
        private float _startY;
        private float _stepLength;
        /// <summary>
        /// Used as the right x coordinate of every rectangle and line, so content spans from
        /// _startX to this x rather than _startX plus width.
        /// </summary>
        private int _width;
        /// <summary>
        /// Boundary row between the upper (disabled) band and the lower (enabled) band;
        /// DrawGridOnCanvas sets it.
        /// </summary>
        private float _YAt20dB;

        #endregion Private Fields

        #region Protected Constructors

        protected AudiogramCanvasView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            // The runtime wrapping constructor still needs paints and a path, because OnDraw and
            // the internal methods use them on any instance.
            InitializePaint();
            _path = new Path();
        }

        #endregion Protected Constructors

        #region Public Constructors

        public AudiogramCanvasView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            InitializePaint();
            _path = new Path();
        }

        public AudiogramCanvasView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            InitializePaint();
            _path = new Path();
        }

        public AudiogramCanvasView(Context context) : base(context)
        {
            InitializePaint();
            _path = new Path();
        }

        #endregion Public Constructors

        #region Private Methods

        /// <summary>
        /// _paintLine gets its color and width per line inside OnDraw, and the two gradient paints
        /// get their shaders later in DrawGridOnCanvas; only the path paint is fully set here.
        /// </summary>
        private void InitializePaint()
        {
            _paintLine = new Paint();

            _paintPath = new Paint(PaintFlags.AntiAlias);
            _paintPath.SetStyle(Paint.Style.Stroke);
            _paintPath.StrokeJoin = Paint.Join.Round;
            _paintPath.Dither = true;
            _paintPath.StrokeWidth = 4;

            _gradPaintEnabled = new Paint();
            _gradPaintDisabled = new Paint();
        }

        #endregion Private Methods

        #region Internal Methods

        /// <summary>
        /// Example: startY 10 and stepLength 20 without pure tone give a threshold row at 90, so
        /// the upper band covers y 10 to 90. With pure tone the threshold equals startY and the
        /// upper band has zero height.
        /// </summary>
        internal void DrawGridOnCanvas(EnumEarSide earSidePos, float startX, float startY, float stepLength, int width, float height, bool pureTone)
        {
            _earSide = earSidePos;
            _startX = startX;
            _startY = startY;
            _stepLength = stepLength;
            _width = width;
            _height = height;
            _pureTone = pureTone;

            if (!pureTone) _YAt20dB = startY + 4f * stepLength;
            else _YAt20dB = startY;

            _paintPath.Color = _earSide == EnumEarSide.Left ?
            new Color(Android.Support.V4.Content.ContextCompat.GetColor(Context, Resource.Color.LeftEar)) :
            new Color(Android.Support.V4.Content.ContextCompat.GetColor(Context, Resource.Color.RightEar));

            var enabledStartColor = _earSide == EnumEarSide.Left ?
                new Color(Android.Support.V4.Content.ContextCompat.GetColor(Context, Resource.Color.LeftEarEnabled)) :
                new Color(Android.Support.V4.Content.ContextCompat.GetColor(Context, Resource.Color.RightEarEnabled));
            var enabledEndColor = _earSide == EnumEarSide.Left ?
                new Color(Android.Support.V4.Content.ContextCompat.GetColor(Context, Resource.Color.LeftEarEnabled1)) :
                new Color(Android.Support.V4.Content.ContextCompat.GetColor(Context, Resource.Color.RightEarEnabled1));

            // The upper band's gradient runs from startY down to the threshold row with the two
            // disabled colors.
            _gradPaintDisabled.SetShader(new LinearGradient(startX, startY, startX, _YAt20dB,
                new Color(Android.Support.V4.Content.ContextCompat.GetColor(Context, Resource.Color.LeftRightDisabledColor)),
                new Color(Android.Support.V4.Content.ContextCompat.GetColor(Context, Resource.Color.LeftRightDisabledColor1)),
                Shader.TileMode.Clamp));

            // In pure tone mode the enabled colors are swapped, so the lower band starts with the
            // end color at the top.
            if(!pureTone)_gradPaintEnabled.SetShader(new LinearGradient(startX, _YAt20dB, startX, height, enabledStartColor, enabledEndColor, Shader.TileMode.Clamp));
            else _gradPaintEnabled.SetShader(new LinearGradient(startX, _YAt20dB, startX, height, enabledEndColor, enabledStartColor, Shader.TileMode.Clamp));

            // Set last, so OnDraw only runs its drawing branch once both shaders exist.
            _parametersSet = true;
        }

        protected override void OnDraw(Canvas canvas)
        {
            if (_parametersSet)
            {
                canvas.DrawRect(_startX, _startY, _width, _YAt20dB, _gradPaintDisabled);
                canvas.DrawRect(_startX, _YAt20dB, _width, _height, _gradPaintEnabled);

                // iStepper is a float counter that counts the lines. Example: startY 10, step 20,
                // height 200 gives lines at 10, 30 … 190; 210 exceeds 201, which ends the loop.
                for (float posY = _startY, iStepper = 0; posY <= _height + 1; posY += _stepLength, iStepper++)
                {
                    if (!_pureTone)
                    {
                        // The comparison uses posY, not the drawn y of posY + 1, so the line on
                        // the threshold row itself is gray.
                        if(posY <= _YAt20dB)
                        {
                            _paintLine.Color = Color.Gray;
                        }
                        else
                        {
                            _paintLine.Color = Color.White;
                        }
                        // Alternate rows change thickness: even-indexed rows are 2 px and
                        // odd-indexed rows are 1 px.
                        if (iStepper % 2 == 0)
                        {
                            _paintLine.StrokeWidth = 2;
                        }
                        else
                        {
                            _paintLine.StrokeWidth = 1;
                        }
                    }
                    else
                    {
                        _paintLine.Color = Color.White;
                        _paintLine.StrokeWidth = 2;
                    }

                    // Each line is drawn one pixel below its computed row.
                    canvas.DrawLine(_startX, posY + 1, _width, posY + 1, _paintLine);
                }

                if (_path != null)
                {
                    // The path is stroked after the bands and the grid, so it stays on top.
                    canvas.DrawPath(_path, _paintPath);
                }
            }
            base.OnDraw(canvas);
        }

        /// <summary>
        /// Clears the path and then connects the kept points in array order. A point is skipped
        /// only when both X and Y are -1. The first kept point starts the path and every later one
        /// adds a straight segment, so skipped entries are bridged by a direct line. An empty or
        /// all-skipped array leaves an empty path.
        /// </summary>
        internal void DrawPathOnCanvas(Point[] dataPoints)
        {
            _path.Reset();

            bool sw = false;
            foreach (var pt in dataPoints)
            {
                if (pt.X != -1 || pt.Y != -1)
                {
                    if (!sw)
                    {
                        _path.MoveTo(pt.X, pt.Y);
                        sw = true;
                    }
                    else _path.LineTo(pt.X, pt.Y);
                }
            }
        }

        #endregion Internal Methods
    }
}
