/*
 * Draws an editable audiogram grid sized from the view's own Width and Height. It has vertical
 * lines at the center of each slider column, horizontal rows, two gradient bands split four rows
 * below the top, and ring markers joined by a path at six audiogram frequencies. DrawGridOnCanvas
 * must run after layout, because it reads Width and Height. It always builds left-ear colors;
 * SetColor recolors the path and the lower gradient and clears any plotted points.
 * DrawPathOnCanvas does nothing until the grid has been set, and OnDraw paints only after that.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

using Basic.Core.BusinessLayer.DataStructures;

using MobileFitting.Core.BusinessLayer.Configuration;

namespace Basic.Droid.UILayer
{
    public class AudiogramReentryCanvasView : View
    {
        #region Private Fields

        /// <summary>
        /// Ring centers from the latest DrawPathOnCanvas; SetColor replaces the list with an empty
        /// one.
        /// </summary>
        private List<PointF> _dataPoints;
        private float _endY;

        private Paint _gradPaintDisabled;
        private Paint _gradPaintEnabled;
        private Paint _paintLine;
        private Paint _paintPath;
        private bool _parametersSet;
        /// <summary>
        /// Readonly and assigned in every constructor; SetColor and DrawPathOnCanvas reset and
        /// rebuild it.
        /// </summary>
        private readonly Path _path;
        private int _radius;
        private float _startX;
        private float _startY;
        /// <summary>
        /// dB value covered by one grid row; DrawPathOnCanvas divides audiogram values by it.
        /// </summary>
        private int _step;
        private float _stepLengthX;
        private float _stepLengthY;
        private float _YAt20dB;

        #endregion Private Fields

        #region Protected Constructors

        protected AudiogramReentryCanvasView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            InitializePaint();
            _path = new Path();
        }

        #endregion Protected Constructors

        #region Public Constructors

        public AudiogramReentryCanvasView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            InitializePaint();
            _path = new Path();
        }

        public AudiogramReentryCanvasView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            InitializePaint();
            _path = new Path();
        }

        public AudiogramReentryCanvasView(Context context) : base(context)
        {
            InitializePaint();
            _path = new Path();
        }

        #endregion Public Constructors

        #region Private Methods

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
        /// Example: Height 400, radius 10, heightDivider 19 give _startY 11, _endY 390,
        /// _stepLengthY 380 / 19 = 20 and _YAt20dB 91. Width 600 with 6 sliders gives 100 px
        /// columns.
        /// </summary>
        internal void DrawGridOnCanvas(int radius, int step, float heightDivider, int noOfSliders)
        {
            _radius = radius;
            _step = step;
            _startX = 0;
            _startY = radius + 1;
            _endY = Height - radius;

            // The float cast keeps the column width from being truncated by integer division.
            _stepLengthX = (float)Width / noOfSliders;
            // Height and radius are ints, so the numerator is an int; dividing it by the float
            // heightDivider gives a float row height.
            _stepLengthY = ((Height - (2 * radius))) / heightDivider;
            _YAt20dB = _startY + 4f * _stepLengthY;

            // The lower band always starts with left-ear colors here; a later SetColor call
            // rebuilds it for the chosen ear.
            var enabledStartColor = new Color(Android.Support.V4.Content.ContextCompat.GetColor(Context, Resource.Color.LeftEarEnabled));
            var enabledEndColor = new Color(Android.Support.V4.Content.ContextCompat.GetColor(Context, Resource.Color.LeftEarEnabled1));

            _gradPaintEnabled.SetShader(new LinearGradient(_startX, _YAt20dB, _startX, _endY, enabledStartColor, enabledEndColor, Shader.TileMode.Clamp));
            _gradPaintDisabled.SetShader(new LinearGradient(_startX, _startY, _startX, _YAt20dB,
                new Color(Android.Support.V4.Content.ContextCompat.GetColor(Context, Resource.Color.LeftRightDisabledColor)),
                new Color(Android.Support.V4.Content.ContextCompat.GetColor(Context, Resource.Color.LeftRightDisabledColor1)),
                Shader.TileMode.Clamp));

            _parametersSet = true;
        }

        protected override void OnDraw(Canvas canvas)
        {
            if (_parametersSet)
            {
                canvas.DrawRect(_startX, _startY, Width, _YAt20dB, _gradPaintDisabled);
                canvas.DrawRect(_startX, _YAt20dB, Width, _endY, _gradPaintEnabled);

                _paintLine.Color = Color.White;
                _paintLine.StrokeWidth = 2;

                // Vertical lines sit at column centers, each drawn one pixel left. Example with
                // 100 px columns and Width 600: 50, 150 … 550; 650 ends the loop.
                for (float posX = _startX + (_stepLengthX * 0.5f), iStepper = 0; posX <= Width; posX += _stepLengthX, iStepper++)
                {
                    canvas.DrawLine(posX - 1, _startY, posX - 1, _endY, _paintLine);
                }

                // Rows start at _radius, one pixel above _startY, and each is drawn at posY + 1,
                // so the first line lands exactly on _startY. The gray/white and 2 px/1 px choices
                // follow the same rules as the grid's upper band and row parity.
                for (float posY = _radius, iStepper = 0; posY <= _endY + 1; posY += _stepLengthY, iStepper++)
                {
                    if (posY <= _YAt20dB)
                    {
                        _paintLine.Color = Color.Gray;
                    }
                    else
                    {
                        _paintLine.Color = Color.White;
                    }
                    if (iStepper % 2 == 0)
                    {
                        _paintLine.StrokeWidth = 2;
                    }
                    else
                    {
                        _paintLine.StrokeWidth = 1;
                    }
                    canvas.DrawLine(_startX, posY + 1, Width, posY + 1, _paintLine);
                }

                // Each data point gets a ring of radius _radius - 2, drawn with the stroke-only
                // path paint.
                if (_dataPoints != null && _dataPoints.Count() > 0)
                {
                    foreach (var pt in _dataPoints)
                    {
                        canvas.DrawCircle(pt.X, pt.Y, _radius - 2, _paintPath);
                    }
                }

                if (_path != null)
                {
                    canvas.DrawPath(_path, _paintPath);
                }
            }
            base.OnDraw(canvas);
        }

        /// <summary>
        /// Clears the path and the points as well as recoloring, so a plotted audiogram disappears
        /// until DrawPathOnCanvas runs again.
        /// </summary>
        internal void SetColor(EnumEarSide earSide)
        {
            _path.Reset();
            _dataPoints = new List<PointF>();

            var enabledStartColor = earSide == EnumEarSide.Left ?
            new Color(Android.Support.V4.Content.ContextCompat.GetColor(Context, Resource.Color.LeftEarEnabled)) :
            new Color(Android.Support.V4.Content.ContextCompat.GetColor(Context, Resource.Color.RightEarEnabled));
            var enabledEndColor = earSide == EnumEarSide.Left ?
                new Color(Android.Support.V4.Content.ContextCompat.GetColor(Context, Resource.Color.LeftEarEnabled1)) :
                new Color(Android.Support.V4.Content.ContextCompat.GetColor(Context, Resource.Color.RightEarEnabled1));

            _paintPath.Color = earSide == EnumEarSide.Left ? new Color(Android.Support.V4.Content.ContextCompat.GetColor(Context, Resource.Color.LeftEar)) :
            new Color(Android.Support.V4.Content.ContextCompat.GetColor(Context, Resource.Color.RightEar));
            // Before DrawGridOnCanvas the band coordinates are unset, so only the paint colors
            // change here.
            if (_parametersSet)
            {
                _gradPaintEnabled.SetShader(new LinearGradient(_startX, _YAt20dB, _startX, _endY, enabledStartColor, enabledEndColor, Shader.TileMode.Clamp));
            }
        }

        /// <summary>
        /// The six values map to columns 0 to 5, from 250 Hz to 8 kHz. A value of -1 gets no ring
        /// and is bridged by the path. Before the grid is set the call changes nothing.
        /// </summary>
        internal void DrawPathOnCanvas(Audiogram audiogram)
        {
            if (_parametersSet)
            {
                _path.Reset();

                _dataPoints = new List<PointF>();

                var audiogramValue = new int[] { audiogram.Frequency250Hz , audiogram.Frequency500Hz,
                            audiogram.Frequency1KHz, audiogram.Frequency2KHz,
                            audiogram.Frequency4KHz, audiogram.Frequency8KHz };
                bool sw = false;
                for (int i = 0; i < audiogramValue.Length; i++)
                {
                    if (audiogramValue[i] != -1)
                    {
                        // Center of column i. For example, column 2 with 100 px columns gives x
                        // 250.
                        var posX = _startX + _stepLengthX * i + _stepLengthX / 2;
                        // Integer division rounds down to whole grid rows. Example: value 45 with
                        // _step 10 gives 4 rows, so y = 11 + 4 × 20 = 91; 49 lands on the same
                        // row. _step must not be zero, because integer division by zero throws.
                        var posY = _startY + _stepLengthY * (audiogramValue[i] / _step);
                        _dataPoints.Add(new PointF(posX, posY));
                        if (!sw)
                        {
                            _path.MoveTo(posX, posY);
                            sw = true;
                        }
                        else _path.LineTo(posX, posY);
                    }
                }
            }
        }

        #endregion Internal Methods
    }
}
