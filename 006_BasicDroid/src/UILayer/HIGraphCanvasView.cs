/*
 * Draws an audiogram chart with six frequency columns from 250 Hz to 8 kHz and dB rows from 0 at
 * the top down to 120. It shows shaded target regions, an ear-colored line and an ear icon at each
 * measured value. SetColor picks colors and decodes the ear bitmap, and it must come before
 * DrawGridOnCanvas, which computes geometry from the laid-out size and scales that bitmap.
 * DrawRegionOnCanvas and DrawPathOnCanvas then build paths and points in pixel space. OnDraw
 * paints them back to front: regions, grid and labels, info icon, ear icons, then the line. The
 * methods only update fields, so redraws rely on the caller invalidating the view.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Droid.ApplicationLayer.Managers;
using MobileFitting.Core.BusinessLayer.Configuration;
using Path = Android.Graphics.Path;
using static Android.Views.View;

namespace Basic.Droid.UILayer
{
    public class HIGraphCanvasView : View
    {
        private float _actualHeight;
        private float _actualWidth;
        private List<PointF> _dataPoints;
        private float _endY;
        private Paint _paintLine;
        private Paint _paintText;
        private Paint _paintPath;
        private Paint _paintDottedLine;
        private Paint _paintRegion;
        private Paint _paintSecondRegion;
        private Paint _painThirdReigon;
        private bool _parametersSet;
        /// <summary>
        /// The measured-value line. SetColor resets it, so DrawPathOnCanvas must run again after a
        /// color change.
        /// </summary>
        private Path _path;
        /// <summary>
        /// The three shaded polygons are rebuilt by SetRegion and created once in InitializePaint,
        /// so OnDraw can draw them even while empty.
        /// </summary>
        private Path _region;
        private Path _secondRegion;
        private Path _thirdRegion;
        private int _radius;
        /// <summary>
        /// Set by every DrawRegionOnCanvas call; it controls both storing and drawing the info
        /// icon.
        /// </summary>
        private bool _isFunFast;
        private float _startX;
        private float _startY;
        private float _stepLengthX;
        private float _stepLengthY;
        private float _iconX;
        private float _iconY;
        /// <summary>
        /// Ear icon decoded by SetColor and rescaled to a 2·radius square by DrawGridOnCanvas.
        /// </summary>
        private Bitmap _bitmapHeard;
        protected HIGraphCanvasView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) 
            : base(javaReference, transfer)
        {
            InitializePaint();
        }

        public HIGraphCanvasView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            InitializePaint();
        }

        public HIGraphCanvasView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            InitializePaint();
        }

        public HIGraphCanvasView(Context context) : base(context)
        {
            InitializePaint();
        }

        private void InitializePaint()
        {
            // Runs in every constructor and switches the view to a software layer before the paths
            // and paints are made.
            SetLayerType(LayerType.Software, null);
            _path = new Path();
            _region = new Path();
            _secondRegion = new Path();
            _thirdRegion = new Path();

            _paintLine = new Paint();
            _paintLine.Color = Color.Gray;
            _paintLine.StrokeWidth = 1;
            _paintLine.SetStyle(Paint.Style.Stroke);

            _paintDottedLine = new Paint();
            _paintDottedLine.Color = Color.Gray;
            _paintDottedLine.StrokeWidth = 1;
            _paintDottedLine.SetStyle(Paint.Style.Stroke);
            // Dotted grid lines: 2 px dash, 4 px gap, phase 50.
            _paintDottedLine.SetPathEffect(new DashPathEffect(new float[] { 2, 4 }, 50));

            _paintText = new Paint();
            _paintText.Color = Color.Black;
            _paintText.SetStyle(Paint.Style.FillAndStroke);
            _paintText.SetTypeface(FontManager.Instance.Body);
            _paintText.TextSize = (int)Resources.GetDimension(Resource.Dimension.FF_ListingTitle);

            _paintPath = new Paint();
            _paintPath.SetStyle(Paint.Style.Stroke);
            _paintPath.StrokeJoin = Paint.Join.Round;
            _paintPath.StrokeWidth = 2;

            _paintRegion = new Paint();
            _paintRegion.Color = Color.LightGray;
            _paintRegion.SetStyle(Paint.Style.FillAndStroke);
            _paintRegion.StrokeJoin = Paint.Join.Round;
            _paintRegion.StrokeWidth = 2;

            _paintSecondRegion = new Paint();
            _paintSecondRegion.Color = Color.LightGray;
            _paintSecondRegion.SetStyle(Paint.Style.FillAndStroke);
            _paintSecondRegion.StrokeJoin = Paint.Join.Round;
            _paintSecondRegion.StrokeWidth = 2;

            _painThirdReigon = new Paint();
            _painThirdReigon.Color = Color.Argb(255, 239, 206, 199);
            _painThirdReigon.SetStyle(Paint.Style.FillAndStroke);
            _painThirdReigon.StrokeJoin = Paint.Join.Round;
            _painThirdReigon.StrokeWidth = 2;
        }

        /// <summary>
        /// Sets up six columns and six dB rows of 20 dB each. E.g. radius 10, Width 340, Height 190
        /// gives _startX 30, _endY 180, _actualHeight 160, _actualWidth 300, _stepLengthX 50 and
        /// _stepLengthY about 26.7.
        /// </summary>
        internal void DrawGridOnCanvas(int radius)
        {
            _radius = radius;
            _startX = 3 * radius;
            _startY = radius;
            _endY = Height - radius;

            _actualHeight = Height - (3 * radius);
            _actualWidth = Width - 4 * radius;

            _stepLengthX = _actualWidth / 6;
            _stepLengthY = _actualHeight / 6;

            _parametersSet = true;
            // Rescales the bitmap SetColor decoded, so SetColor must come first. A later SetColor
            // replaces the bitmap with an unscaled one until this runs again.
            _bitmapHeard = Bitmap.CreateScaledBitmap(_bitmapHeard, _radius * 2, _radius * 2, true);
        }

        internal void SetColor(EnumEarSide earSide)
        {
            _path.Reset();
            // Left uses the blue theme color and any other side cyan, for both the line and the
            // frame.
            _paintPath.Color = earSide == EnumEarSide.Left ? new Color(Android.Support.V4.Content.ContextCompat.GetColor(base.Context, Resource.Color.themecolor_blue)) : new Color(Android.Support.V4.Content.ContextCompat.GetColor(base.Context, Resource.Color.themecolor_cyan));
            _paintLine.Color = earSide == EnumEarSide.Left ? new Color(Android.Support.V4.Content.ContextCompat.GetColor(base.Context, Resource.Color.themecolor_blue)) : new Color(Android.Support.V4.Content.ContextCompat.GetColor(base.Context, Resource.Color.themecolor_cyan));
            if (earSide == EnumEarSide.Left)
            {
                _bitmapHeard = BitmapFactory.DecodeResource(Resources,Resource.Drawable.left_minishoe);
            }
            else
            {
                _bitmapHeard = BitmapFactory.DecodeResource(Resources, Resource.Drawable.right_minishoe);
            }
        }

        protected override void OnDraw(Canvas canvas)
        {
            if (_parametersSet)
            {
                // Regions paint first so the grid and data sit on top; the third region is drawn
                // over the first, and the second region over both.
                if (_region != null)
                {
                    canvas.DrawPath(_region, _paintRegion);
                    canvas.DrawPath(_thirdRegion, _painThirdReigon);
                }
                if (_secondRegion != null)
                {
                    canvas.DrawPath(_secondRegion, _paintSecondRegion);
                }
                canvas.DrawLine(_startX, 0, _startX, _endY - 1, _paintLine);
                // Column centers are offset by half a radius; with the example sizes the 250 Hz
                // line is at 30 + 25 + 5 = 60, and each next one is 50 px further right.
                var startPointX = _startX + (_stepLengthX * 0.5f) + _radius * 0.5f;

                var counter = 0;
            
                // Stops once a line would fall within half a column of the right edge (60 to 310
                // in the example). Counters 0 to 5 label 250 Hz to 8 kHz, and any further index
                // gets an empty label.
                while (startPointX <= Width - ((_stepLengthX * 0.5f) - 1))
                {
                    canvas.DrawLine(startPointX, 0, startPointX, _endY - 1, _paintDottedLine);
                    var text = "";
                    switch (counter)
                    {
                        case 0:
                            text = "250";
                            break;
                        case 1:
                            text = "500";
                            break;
                        case 2:
                            text = "1k";
                            break;
                        case 3:
                            text = "2k";
                            break;
                        case 4:
                            text = "4k";
                            break;
                        case 5:
                            text = "8k";
                            break;
                    }
                    canvas.DrawText(text, startPointX - _radius, Height, _paintText);
                    startPointX += _stepLengthX;
                    counter++;
                }

                canvas.DrawLine(Width - 1, 0, Width - 1, _endY - 1, _paintLine);
                canvas.DrawText("Hz", (int)(Width - 1.5 * _radius), Height, _paintText);
                canvas.DrawLine(_startX, 0, Width - 1, 0, _paintLine);

                var startPointY = (float) _radius;
                var counter1 = 0;

                // Rows start at _startY and step by _actualHeight / 6, so counters 0 to 6 label 0
                // to 120 dB in 20 dB steps, the last at Height - 2·radius.
                while (startPointY <= _endY + 1)
                {
                    var number = counter1*20;

                    canvas.DrawLine(_startX, startPointY + 1, Width, startPointY + 1, _paintDottedLine);
                    // 0 is written as "dB 0"; values below 100 are padded with two spaces and
                    // start at x 2, while 100 and up start at x 0.
                    if (number == 0)
                    {
                        canvas.DrawText("dB " + number.ToString(), 0, startPointY + _radius / 2, _paintText);
                    }
                    else if (number < 100)
                    {
                        canvas.DrawText("  " + number.ToString(), 2, startPointY + _radius / 2, _paintText);
                    }
                    else
                    {
                        canvas.DrawText(number.ToString(), 0, startPointY + _radius / 2, _paintText);
                    }
                    startPointY += _stepLengthY;
                    counter1++;
                }
                canvas.DrawLine(_startX, _endY - 1, Width - 1, _endY - 2, _paintLine);

                // The info icon is decoded on every draw and placed at the position
                // DrawPathOnCanvas stored for 500 Hz.
                if (_isFunFast)
                {
                    var bitmap = BitmapFactory.DecodeResource(Resources,Resource.Drawable.ic_info);
                    canvas.DrawBitmap(bitmap, _iconX + 1, _iconY + 1, null);
                } 

                if (_dataPoints != null && _dataPoints.Count() > 0)
                {
                    foreach (var point in _dataPoints)
                    {
                        // Each ear bitmap, a 2·radius square, is centered on its data point.
                        canvas.DrawBitmap(_bitmapHeard, point.X - _radius, point.Y - _radius, null);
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
        /// Records a position only when _isFunFast is already true. DrawRegionOnCanvas with
        /// isFunFast must therefore come before DrawPathOnCanvas, or the icon stays at its default
        /// (0, 0).
        /// </summary>
        public void DrawIconOnCanavas(float x, float y)
        {
            if (!_isFunFast)
            {
                return;
            }

            _iconX = x;
            _iconY = y;
        }

        /// <summary>
        /// Ignored until DrawGridOnCanvas has run. A value of -1 skips that frequency, and the line
        /// joins the remaining points in order, so a gap is bridged by one straight segment.
        /// </summary>
        internal void DrawPathOnCanvas(Audiogram audiogram)
        {
            if (_parametersSet)
            {
                _path.Reset();
                int[] data = { audiogram.Frequency250Hz, audiogram.Frequency500Hz, audiogram.Frequency1KHz, audiogram.Frequency2KHz, audiogram.Frequency4KHz, audiogram.Frequency8KHz };
                _dataPoints = new List<PointF>();
                var isFirstPointCalculated = false;
                for (var i = 0; i < data.Length; i++)
                {
                    if (data[i] != -1)
                    {
                        var x = _startX + (_stepLengthX * i) + _stepLengthX / 2 + _radius * 0.5f;
                        // data[i] / 5 is integer division, so 47 dB and 45 dB both give 9 and y =
                        // _startY + 9/24 of _actualHeight; 120 dB reaches the bottom row.
                        var y = _startY + _actualHeight / 24f * (data[i] / 5);

                        // The 500 Hz point hands its x and the chart top over as the info icon
                        // position.
                        if (i == 1)
                        {
                            DrawIconOnCanavas(x,_startY);
                        }

                        _dataPoints.Add(new PointF(x, y));

                        if (!isFirstPointCalculated)
                        {
                            _path.MoveTo(x, y);
                            isFirstPointCalculated = true;
                        }
                        else
                        {
                            _path.LineTo(x, y);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a shaded band between topRange and bottomRange (in dB) over the 500 Hz to 4 kHz
        /// columns. Without secondRegion it fills _region, plus _thirdRegion from 0 dB down to
        /// topRange when isFunFast is set; with secondRegion it fills _secondRegion instead. Each
        /// call overwrites _isFunFast.
        /// </summary>
        internal void DrawRegionOnCanvas(float[] topRange, float[] bottomRange, bool secondRegion = false, bool isFunFast = false)
        {
            _isFunFast = isFunFast;
            // The flag recolors _paintRegion, which is the first region's paint. The path built
            // with secondRegion goes to _secondRegion, which keeps its own light gray paint.
            _paintRegion.Color = secondRegion ? Color.DimGray : Color.LightGray;
            float[] currentX = new float[4];
            for (int i = 0; i < currentX.Length; i++)
            {
                // Column centers use i + 1, so index 0 is 500 Hz and index 3 is 4 kHz, matching
                // the x values in DrawPathOnCanvas.
                currentX[i] = _startX + _stepLengthX * (i + 1) + _stepLengthX / 2 + _radius * 0.5f;
            }
            if (!secondRegion)
            {
                SetRegion(topRange, bottomRange, currentX, _region);
                if (isFunFast)
                {
                    // A top row of zeros is the 0 dB line, so this fills from the chart top down
                    // to the first region's upper edge.
                    SetRegion(new float[4], topRange, currentX, _thirdRegion);
                }
            }
            else
            {
                SetRegion(topRange, bottomRange, currentX, _secondRegion);
            }
        }

        /// <summary>
        /// Traces a closed polygon along topRange left to right, back along bottomRange right to
        /// left, then to the first top point. Neither array may be longer than currentX's four
        /// entries. y uses float division, so 47 dB maps to 9.4/24 of _actualHeight.
        /// </summary>
        private void SetRegion(float[] topRange, float[] bottomRange, float[] currentX, Path currentRegion)
        {
            currentRegion.Reset();
            float y;
            for (var i = 0; i < topRange.Length; i++)
            {
                y = _startY + _actualHeight / 24f * (topRange[i] / 5.0f);
                if (i == 0)
                {
                    currentRegion.MoveTo(currentX[i], y);
                }
                else
                {
                    currentRegion.LineTo(currentX[i], y);
                }
            }

            for (var i = bottomRange.Length - 1; i >= 0; i--)
            {
                y = _startY + _actualHeight / 24f * (bottomRange[i] / 5.0f);
                currentRegion.LineTo(currentX[i], y);
            }
            y = _startY + _actualHeight / 24f * (topRange[0] / 5.0f);
            currentRegion.LineTo(currentX[0], y);
        }
    }
}
