/*
 * Draws a four-band equalizer chart in one of two modes chosen by DrawGridOnCanvas. The read-only
 * mode has dB labels, an ear-colored frame, column lines and band points with stems; the editable
 * mode is a backdrop of white horizontal lines and four thick vertical tracks. DrawGridOnCanvas
 * must run once Width and Height are known, because it sets the geometry that DrawPointsOnCanvas
 * uses to turn band gains into pixel points. OnDraw then paints from those cached fields and draws
 * nothing before the grid call. SetColor sets the frame, circle and stem color. None of these
 * methods invalidates the view, so the caller triggers redraws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Basic.Core.BusinessLayer.DataStructures;
using Basic.Droid.ApplicationLayer.Managers;

namespace Basic.Droid.UILayer
{
    public class FourBandCanvasView : View
    {
        /// <summary>
        /// Plot width to the right of the label gutter, split into four band columns by
        /// _stepLengthX.
        /// </summary>
        private int _actualWidth;
        private List<PointF> _dataPoints;
        private float _density;
        private int _endY;
        private Paint _paintLine;
        private Paint _paintText;
        private Paint _paintLineSeekbarBg;
        private Paint _paintLineThick;
        private Paint _paintPath;
        private bool _parametersSet;
        private int _radius;
        private bool _readOnlyCanvas;
        private int _startX;
        private int _startY;
        private int _stepLengthX;
        /// <summary>
        /// Height of one of six row gaps. OnDraw recomputes it on each draw, so DrawPointsOnCanvas
        /// uses whatever value the last draw or grid call left.
        /// </summary>
        private float _stepLengthY;
        protected FourBandCanvasView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) 
            : base(javaReference, transfer)
        {
            InitializePaint();
        }

        public FourBandCanvasView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            InitializePaint();
        }

        public FourBandCanvasView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            InitializePaint();
        }

        public FourBandCanvasView(Context context) : base(context)
        {
            InitializePaint();
        }

        /// <summary>
        /// Shared by every constructor, including the JNI one, so the paints exist before any draw;
        /// text size comes from the FF_ListingTitle dimension.
        /// </summary>
        private void InitializePaint()
        {
            _paintLine = new Paint();
            _paintLine.StrokeWidth = 1;
            _paintLine.SetStyle(Paint.Style.Stroke);
            
            _paintLineThick = new Paint();
            _paintLineThick.StrokeWidth = 2;
            _paintLineThick.SetStyle(Paint.Style.Stroke);
          

            _paintText = new Paint();
            _paintText.Color = Color.Black;
            _paintText.SetStyle(Paint.Style.FillAndStroke);
            _paintText.SetTypeface(FontManager.Instance.Body);
            _paintText.TextSize = (int)Resources.GetDimension(Resource.Dimension.FF_ListingTitle);

            _paintPath = new Paint();
            _paintPath.SetStyle(Paint.Style.Stroke);
            _paintPath.StrokeJoin = Paint.Join.Round;
            _paintPath.StrokeWidth = 2;
        }

        /// <summary>
        /// Reads Width and Height, so it must run after layout. E.g. radius 10, Width 300, Height
        /// 140 gives _startX 50, _actualWidth 250, _stepLengthX 62 by integer division and
        /// _stepLengthY (140 - 20) / 6 = 20. density only affects the editable mode's track
        /// offsets.
        /// </summary>
        internal void DrawGridOnCanvas(int radius, bool readOnlyCanvas = false, float density = 0)
        {
            _radius = radius;
            _startX = radius*5;
            _startY = radius;
            _actualWidth = Width - _startX;

            _stepLengthX = _actualWidth/4;
            var innerPart = 2*_radius;
            _stepLengthY = (Height - innerPart)/6f;

            _endY = Height - radius;
            _readOnlyCanvas = readOnlyCanvas;
            _parametersSet = true;
            _density = density;
        }

        internal void SetColor(Color earSideColor)
        {
            _paintPath.Color = earSideColor;
        }

        /// <summary>
        /// Draws nothing until DrawGridOnCanvas has set _parametersSet.
        /// </summary>
        protected override void OnDraw(Canvas canvas)
        {
            if (_parametersSet)
            {
                float startPointY = 0;
                // Read-only rows start one radius down and span Height - 2·radius. Editable rows
                // start half a radius down and span Height - radius, so editable row 3 lands at
                // Height / 2.
                if (_readOnlyCanvas)
                {
                    startPointY = _radius;
                    _stepLengthY = (Height - 2*_radius)/6f;
                }
                else
                {
                    startPointY = _radius/2f;
                    _stepLengthY = (Height - _radius)/6f;
                }
                var counter = 0;

                // Each pass draws one horizontal row and advances one step; with the example
                // sizes, rows fall at y 10, 30 … 130, counter 0 to 6.
                while (startPointY <= Height)
                {
                    if (_readOnlyCanvas)
                    {
                        // Turns the row index into a label in 3 dB steps from the top: counter 0
                        // gives +9, 3 gives 0 and 6 gives -9.
                        var number = 3*(3- counter);
                        string numberString = "";
                        var tabIndexToIncrease = 0;

                        if (number == 0)
                        {
                            numberString = "+/- " + number.ToString() + " dB";
                        }
                        else if (number > 0)
                        {
                            tabIndexToIncrease = 7;
                            numberString = "  +" + number.ToString() + " dB";
                        }
                        else
                        {
                            tabIndexToIncrease = 7;
                            numberString = "  " + number.ToString() + " dB";
                        }
                        _paintLine.Color = Color.Gray;
                        // The label baseline sits half a radius below the row line; _radius/2 is
                        // integer division.
                        canvas.DrawText(numberString, tabIndexToIncrease, startPointY + _radius/2 , _paintText);
                        canvas.DrawLine(_startX, startPointY + 1, Width, startPointY + 1, _paintLine);
                    }
                    else
                    {
                        _paintLine.Color = Color.White;
                        _paintLineThick.Color = Color.White;
                        // The fourth row, the middle one, uses the 2 px paint.
                        if (counter == 3)
                        {
                            canvas.DrawLine(0, startPointY + 1, Width, startPointY + 1, _paintLineThick);
                        }
                        else
                        {
                            canvas.DrawLine(0, startPointY + 1, Width, startPointY + 1, _paintLine);
                        }
                    }
                    startPointY += _stepLengthY;
                    counter++;
                }  
                if (_readOnlyCanvas)
                {
                    // Vertical lines start at the center of the first band column and repeat every
                    // _stepLengthX; with the example sizes they fall at x 81, 143, 205 and 267.
                    var startPointX = _startX + _stepLengthX*0.5f;

                    // Frames the plot area to the right of the label gutter in the ear color.
                    canvas.DrawLine(_startX, 0, _startX, Height - 1, _paintPath);
                    canvas.DrawLine(Width - 1, 0, Width - 1, Height - 1, _paintPath);
                    canvas.DrawLine(_startX, 1, Width - 1, 1, _paintPath);
                    canvas.DrawLine(_startX, Height - 1, Width - 1, Height - 1, _paintPath);

                    var counter1 = 0;
                    while (startPointX <= Width)
                    {
                        canvas.DrawLine(startPointX, 0, startPointX, Height - 1, _paintLine);
                        startPointX += _stepLengthX;
                        counter1++;
                    }
                    if (_dataPoints != null && _dataPoints.Count() > 0)
                    {
                        // The fifth entry is the fixed 0 dB point added by DrawPointsOnCanvas, and
                        // previousPoint stays on it. Each stem therefore runs vertically from the
                        // 0 dB level to its point.
                        PointF previousPoint = _dataPoints[4];
                        foreach (var point in _dataPoints)
                        {
                            canvas.DrawCircle(point.X, point.Y, _radius - 2, _paintPath);
                            canvas.DrawLine(point.X, previousPoint.Y, point.X, point.Y, _paintPath);
                        }
                    }
                }
                else
                {
                    // Editable mode draws four 10 px white tracks at Width/8, 3·Width/8, 5·Width/8
                    // and 7·Width/8, the centers of four equal columns, each shifted by centerPos.
                    var eachIntervalLength = Width / 8f;
                    var connectLength = eachIntervalLength;
                    var startXY = 0f;
                    var endXY = Height;

                    _paintLineSeekbarBg = new Paint();
                    _paintLineSeekbarBg.SetStyle(Paint.Style.Stroke);
                    _paintLineSeekbarBg.Color = Color.White;
                    _paintLineSeekbarBg.StrokeWidth = 10;
                    var centerPos = 0f;
                    for (var i = 0; i <= 3; i++)
                    {
                        canvas.DrawLine(connectLength + centerPos, startXY, connectLength + centerPos, endXY, _paintLineSeekbarBg);
                        connectLength = connectLength + eachIntervalLength * 2;

                        // centerPos is chosen after a track is drawn, so it shifts the next track.
                        // The first track always has offset 0, and the fourth uses the value
                        // chosen at i = 2.
                        var density = _density;

                        // Offsets depend on an exact match of the density passed to
                        // DrawGridOnCanvas and, at 1.5, on two resource booleans. The default
                        // density 0 falls to the last branch with offset 1.
                        if (density == 1.5f)
                        {
                            var isPresbyopic = MFApplication.AppInstance.Resources.GetBoolean(Resource.Boolean.isPresbyopicEarPhone);

                            if (isPresbyopic == false)
                            {
                                centerPos = i == 2 ? 1f : 0.35f;
                            }
                            else
                            {
                                var isFunFast = MFApplication.AppInstance.Resources.GetBoolean(Resource.Boolean.isFunFastEarPhone);

                                if (isFunFast == false)
                                {
                                    centerPos = i >= 1 ? 3.15f : 1f;
                                    centerPos = i == 2 ? 5.15f : centerPos;
                                }
                                else
                                {
                                    centerPos = 0.37f;
                                }
                            }
                        }
                        else if (density == 1f)
                        {
                            centerPos = 1.1f;
                            if (i == 2)
                            {
                                centerPos = 3f;
                            }
                            if (i == 1)
                            {
                                centerPos = 2f;
                            }
                        }
                        else
                        {
                            centerPos = 1f;
                            if (_density > 1f && _density < 1.5)
                            {
                                centerPos = 1.45f;
                                if (i >= 2)
                                {
                                    centerPos = 1.55f;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts the four band gains into points and appends a fifth, 0, used as the stem base;
        /// it does nothing before DrawGridOnCanvas. Each gain is integer-divided by 3: -6 gives row
        /// 3 + (-2) = 1 and y = _startY + _stepLengthY, while 4 lands on the same row as 3. x is
        /// the band's column center, e.g. 50 + 62·i + 31.
        /// </summary>
        internal void DrawPointsOnCanvas(SoundComfort soundComfort)
        {
            if (_parametersSet)
            {
                _dataPoints = new List<PointF>();

                int[] data = { soundComfort.EqualizerBand1, soundComfort.EqualizerBand2, soundComfort.EqualizerBand3, soundComfort.EqualizerBand4, 0 };
                for (var i = 0; i < data.Length; i++)
                {
                    var x = _startX + _stepLengthX * i + _stepLengthX / 2;
                    var y = _startY + _stepLengthY * (3 + data[i] / 3);
                    _dataPoints.Add(new PointF(x, y));
                }
            }
        }
    }
}
