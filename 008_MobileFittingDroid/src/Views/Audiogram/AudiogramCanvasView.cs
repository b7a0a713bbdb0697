/*
 * Draws an audiogram background on an Android view. It paints two vertical gradient bands split at
 * one horizontal boundary, horizontal grid lines spaced one step apart, and a stroked path in the
 * ear's colour. OnDraw draws nothing of its own until DrawGridOnCanvas has stored the geometry,
 * chosen colours by ear side and built the gradient shaders. DrawPathOnCanvas rebuilds the single
 * shared Path from data points. Neither method asks for a redraw itself, so changes appear at the
 * next OnDraw.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using MobileFitting.Core.BusinessLayer.Configuration;
using Color = Android.Graphics.Color;
using Point = Android.Graphics.Point;

namespace MobileFitting.Droid.Views.Audiogram
{
    public class AudiogramCanvasView : View
    {
        #region Constructors

        /// <summary>
        /// Xamarin.Android calls this constructor when it wraps an existing Java instance. All four
        /// constructors run the same paint setup and create the path.
        /// </summary>
        protected AudiogramCanvasView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            InitializePaint();
            _path = new Path();
        }

        public AudiogramCanvasView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            InitializePaint();
            _path = new Path();
        }

        public AudiogramCanvasView(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            InitializePaint();
            _path = new Path();
        }

        public AudiogramCanvasView(Context context)
            : base(context)
        {
            InitializePaint();
            _path = new Path();
        }

        #endregion

        #region Variables

        private Paint _gradPaintDisabled;
        private Paint _gradPaintEnabled;

        private float _height;
        private Paint _paintLine;

        private Paint _paintPath;

        /// <summary>
        /// Set only by DrawGridOnCanvas. Until then OnDraw skips the gradients, grid and path.
        /// </summary>
        private bool _parametersSet;

        private readonly Path _path;

        private bool _pureTone;
        private float _startX;
        private float _startY;

        private float _stepLength;
        /// <summary>
        /// Used as the right-hand x coordinate of rectangles and lines, not as a width measured
        /// from _startX.
        /// </summary>
        private int _width;

        /// <summary>
        /// The boundary between the gray upper band and the coloured lower band. It is also where
        /// the grid lines switch from gray to white.
        /// </summary>
        private float _YAt20dB;

        #endregion

        #region Private functions

        /// <summary>
        /// The line paint gets its colour and width per line in OnDraw. The gradient paints get
        /// their shaders in DrawGridOnCanvas.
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

		/// <summary>
		/// Do a initial draw of the grid on the canvas
		/// </summary>
		internal void DrawGridOnCanvas(EnumEarSide earSide, float startX, float startY, float stepLength,
            int width, float height, bool pureTone)
        {
            _startX = startX;
            _startY = startY;
            _stepLength = stepLength;
            _width = width;
            _height = height;
            _pureTone = pureTone;

            if (!pureTone)
                _YAt20dB = startY + 4 * stepLength;
            else
                _YAt20dB = startY;

            _paintPath.Color = earSide == EnumEarSide.Right
                ? new Color(ContextCompat.GetColor(Context, Resource.Color.RightEar_Color))
                : new Color(ContextCompat.GetColor(Context, Resource.Color.LeftEar_Color));

            var gradientTopColor = earSide == EnumEarSide.Right
                ? new Color(ContextCompat.GetColor(Context, Resource.Color.RightEar_GradientTop))
                : new Color(ContextCompat.GetColor(Context, Resource.Color.LeftEar_GradientTop));

            var gradientBottomColor = earSide == EnumEarSide.Right
                ? new Color(ContextCompat.GetColor(Context, Resource.Color.RightEar_GradientBottom))
                : new Color(ContextCompat.GetColor(Context, Resource.Color.LeftEar_GradientBottom));

            // The gray gradient runs from startY down to the boundary and is clamped outside that
            // range.
            _gradPaintDisabled.SetShader(new LinearGradient(startX,
                startY,
                startX,
                _YAt20dB,
                new Color(ContextCompat.GetColor(Context, Resource.Color.Gray_GradientTop)),
                new Color(ContextCompat.GetColor(Context, Resource.Color.Gray_GradienBottom)),
                Shader.TileMode.Clamp));

            if (!pureTone)
            {
                _gradPaintEnabled.SetShader(new LinearGradient(startX,
                    _YAt20dB,
                    startX,
                    height,
                    gradientTopColor,
                    gradientBottomColor,
                    Shader.TileMode.Clamp));
            }
            else
            {
                // Pure-tone mode swaps the two colours, so the bottom colour appears at the
                // boundary and the top colour at the view's height.
                _gradPaintEnabled.SetShader(new LinearGradient(startX,
                    _YAt20dB,
                    startX,
                    height,
                    gradientBottomColor,
                    gradientTopColor,
                    Shader.TileMode.Clamp));
            }

            _parametersSet = true;
        }

        #endregion

        #region Protected/internal functions

        protected override void OnDraw(Canvas canvas)
        {
            if (_parametersSet)
            {
                //Draw the two gradients
                canvas.DrawRect(_startX, _startY, _width, _YAt20dB, _gradPaintDisabled);
                // The coloured band fills from the boundary down to _height, drawn after and below
                // the gray band.
                canvas.DrawRect(_startX, _YAt20dB, _width, _height, _gradPaintEnabled);

                //Draw horizontal lines
                var y = _startY;
                var count = 0;
                // Lines are drawn from startY in steps while y stays within _height + 1. For
                // example startY 0, step 20 and height 100 give lines at 0, 20, 40, 60, 80 and
                // 100.
                while (y <= _height + 1)
                {
                    if (!_pureTone)
                    {
                        // Lines at or above the boundary are gray and lines below it are white.
                        if (y <= _YAt20dB)
                        {
                            _paintLine.Color = Color.Gray;
                        }
                        else
                        {
                            _paintLine.Color = Color.White;
                        }
                        // Lines alternate between 2 and 1 pixels wide, starting thick at startY.
                        // Pure-tone mode uses uniform 2-pixel white lines.
                        if (count % 2 == 0)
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

                    // Each line is offset one pixel below its nominal y.
                    canvas.DrawLine(_startX, y + 1, _width, y + 1, _paintLine);
                    y += _stepLength;
                    count++;
                }


                // The path is drawn last so it sits on top of the bands and grid.
                if (_path != null)
                    canvas.DrawPath(_path, _paintPath);
            }

            base.OnDraw(canvas);
        }

        internal void DrawPathOnCanvas(Point[] dataPoints)
        {
            // Reset clears the previous curve, so each call replaces the path rather than adding
            // to it.
            _path.Reset();


            var isDrawn = false;
            foreach (var dataPoint in dataPoints)
            {
                // Points at (-1, -1) are skipped. The next valid point is joined by LineTo, so a
                // skipped point leaves a straight segment rather than a gap. For example A, (-1,
                // -1), B draws A to B.
                if (dataPoint.X == -1 && dataPoint.Y == -1)
                {
                    continue;
                }

                if (!isDrawn)
                {
                    // The first valid point starts the path. If every point is skipped, or the
                    // array is empty, the path stays empty.
                    _path.MoveTo(dataPoint.X, dataPoint.Y);
                    isDrawn = true;
                }
                else
                {
                    _path.LineTo(dataPoint.X, dataPoint.Y);
                }
            }
        }

        #endregion
    }
}
