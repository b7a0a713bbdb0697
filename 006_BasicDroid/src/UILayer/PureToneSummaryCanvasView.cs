/*
 * Draws a read-only summary chart of a pure tone result. It has four frequency columns from 500 Hz
 * to 4 kHz, dB rows scaled from a configured maximum, a shaded reference band, a heard or
 * not-heard icon per result, and a line joining the heard results. Each constructor resolves the
 * configuration manager from the Autofac container and builds the paints. SetColor must come
 * before DrawGridOnCanvas, because the grid step rescales the icon bitmaps that SetColor decodes.
 * DrawPathOnCanvas and DrawRegionOnCanvas then use the geometry the grid step stored, and OnDraw
 * paints only after the grid is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

using Autofac;

using Basic.Core.BusinessLayer.DataStructures;
using Basic.Core.BusinessLayer.DBManager;
using Basic.Droid.ApplicationLayer.Managers;

using Foundation.Core.BusinessLayer;

using MobileFitting.Core.BusinessLayer.Configuration;

namespace Basic.Droid.UILayer
{
    public class PureToneSummaryCanvasView : View
    {
        #region Private Fields
        private float _actualHeight;
        private float _actualWidth;
        private List<PointF> _dataPoints;

        /// <summary>
        /// Bottom of the plot area; the bottom border and the vertical lines stop here.
        /// </summary>
        private float _endY;

        private Paint _paintDottedLine;
        private Paint _paintLine;
        private Paint _paintPath;
        private Paint _paintText;
        private Paint _paintRegion;

        private bool _parametersSet;
        private Path _path;
        private Path _region;
        private int _radius;
        private float _startX;
        private float _startY;
        private float _stepLengthX;
        private float _stepLengthY;
        /// <summary>
        /// Row two steps below the top, the 20 dB row, since each row is 10 dB; OnDraw gives it the
        /// accent color.
        /// </summary>
        private float _YAt20dB;
        private Bitmap _bitmapHeard;
        private Bitmap _bitmapNotHeard;
        /// <summary>
        /// Number of 10 dB rows in the plot, derived from the configured maximum in
        /// DrawGridOnCanvas.
        /// </summary>
        private int _maxValue;
        /// <summary>
        /// Positions in _dataPoints whose values exceeded 90 dB; these get the not-heard icon.
        /// </summary>
        private List<int> _unheardIcons;

        private IConfigurationManager _configurationManager;

        #endregion Private Fields

        /// <summary>
        /// Resolves inside a short-lived lifetime scope and keeps only the resolved reference in
        /// the field.
        /// </summary>
        private void ResolveContainerObjects()
        {
            using (var lifetimeScope = Foundation.Core.BusinessLayer.Configuration.AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                _configurationManager = lifetimeScope.Resolve<IConfigurationManager>();
            }
        }

        #region Public Constructors

        protected PureToneSummaryCanvasView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) => 
            InitializePaint();

        public PureToneSummaryCanvasView(Context context, IAttributeSet attrs) : base(context, attrs) =>
            InitializePaint();

        public PureToneSummaryCanvasView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) =>
            InitializePaint();

        public PureToneSummaryCanvasView(Context context) : base(context) =>
            InitializePaint();

        #endregion Public Constructors

        #region Private Methods

        /// <summary>
        /// Runs from every constructor, so the configuration manager is available before
        /// DrawGridOnCanvas asks it for the grid maximum.
        /// </summary>
        private void InitializePaint()
        {
            ResolveContainerObjects();
            SetLayerType(LayerType.Software, null);
            _path = new Path();
            _region = new Path();
            _paintLine = new Paint { Color = Color.Gray };
            _paintLine.StrokeWidth = 1;
            _paintLine.SetStyle(Paint.Style.Stroke);
            _paintDottedLine = new Paint { Color = Color.Gray };
            _paintDottedLine.StrokeWidth = 1;
            _paintDottedLine.SetStyle(Paint.Style.Stroke);
            // Dashes of 2 px on and 4 px off, starting at phase 50.
            _paintDottedLine.SetPathEffect(new DashPathEffect(new float[] { 2, 4 }, 50));
            _paintText = new Paint { Color = Color.Black };
            _paintText.SetStyle(Paint.Style.FillAndStroke);
            _paintText.SetTypeface(FontManager.Instance.Body);
            // The Body dimension resource, truncated to whole pixels.
            _paintText.TextSize = (int)Resources.GetDimension(Resource.Dimension.Body);

            _paintPath = new Paint(PaintFlags.AntiAlias);
            _paintPath.SetStyle(Paint.Style.Stroke);
            _paintPath.StrokeJoin = Paint.Join.Round;
            _paintPath.Dither = true;
            _paintPath.StrokeWidth = 2;

            _paintRegion = new Paint();
            _paintRegion.Color = Color.LightGray;
            _paintRegion.SetStyle(Paint.Style.FillAndStroke);
            _paintRegion.StrokeJoin = Paint.Join.Round;
            _paintRegion.StrokeWidth = 2;
        }

        #endregion Private Methods

        #region Internal Methods

        /// <summary>
        /// Example: Width 400, Height 300, radius 10 give _startX 30 (room for dB labels), _startY
        /// 10, _endY 290, _actualHeight 270, _actualWidth 360 and 90 px columns. A configured
        /// maximum of 120 gives 12 rows of 22.5 px and _YAt20dB 55.
        /// </summary>
        internal void DrawGridOnCanvas(int radius)
        {
            _radius = radius;

            _startX = 3 * radius;
            _startY = radius;
            _endY = Height - radius;
            _actualHeight = Height - 3 * radius;
            _actualWidth = Width - 4 * radius;

            _stepLengthX = (_actualWidth) / 4;

            int maxValue = _configurationManager.GetAudiogramGridMaxValue();
            // A configured value of 0 falls back to 9 rows. Otherwise integer division counts
            // tenths, so 125 also gives 12 rows.
            _maxValue = maxValue == 0 ? 9 : maxValue / 10;
            _stepLengthY = _actualHeight / _maxValue;

            _YAt20dB = _startY + 2 * _stepLengthY;

            _parametersSet = true;

            // Icons are scaled to a square of 2 × radius, so drawing them at a point minus the
            // radius centers them. The bitmaps come from SetColor, which must have run first.
            _bitmapHeard = Bitmap.CreateScaledBitmap(_bitmapHeard, _radius * 2, _radius * 2, true);
            _bitmapNotHeard = Bitmap.CreateScaledBitmap(_bitmapNotHeard, _radius * 2, _radius * 2, true);
        }

        /// <summary>
        /// Resets the path but keeps the data points. It colors both the path and the solid axis
        /// lines for the ear, and decodes that ear's icons at full resource size. DrawGridOnCanvas
        /// scales those icons, so a SetColor call after it leaves unscaled icons until the grid is
        /// set again.
        /// </summary>
        internal void SetColor(EnumEarSide earSide)
        {
            _path.Reset();
            _paintPath.Color = earSide == EnumEarSide.Left ? new Color(Android.Support.V4.Content.ContextCompat.GetColor(Context, Resource.Color.LeftEar)) : new Color(Android.Support.V4.Content.ContextCompat.GetColor(Context, Resource.Color.RightEar));
            _paintLine.Color = earSide == EnumEarSide.Left ? new Color(Android.Support.V4.Content.ContextCompat.GetColor(Context, Resource.Color.LeftEar)) : new Color(Android.Support.V4.Content.ContextCompat.GetColor(Context, Resource.Color.RightEar));

            if(earSide == EnumEarSide.Left)
            {
                _bitmapNotHeard = BitmapFactory.DecodeResource(this.Resources, Resource.Drawable.x_done_end_test_left);
                _bitmapHeard = BitmapFactory.DecodeResource(this.Resources, Resource.Drawable.wavefile_done_end_test_left);
            }
            else
            {
                _bitmapNotHeard = BitmapFactory.DecodeResource(this.Resources, Resource.Drawable.x_done_end_test_right);
                _bitmapHeard = BitmapFactory.DecodeResource(this.Resources, Resource.Drawable.wavefile_done_end_test_right);
            }
        }

        protected override void OnDraw(Canvas canvas)
        {
            if (_parametersSet)
            {
                canvas.DrawColor(Color.White, PorterDuff.Mode.Darken);
                // The reference band is filled first, so the grid, icons and path are drawn over
                // it.
                if (_region != null)
                    canvas.DrawPath(_region, _paintRegion);
                canvas.DrawLine(_startX, 0, _startX, _endY, _paintLine);

                // Column lines sit at column centers shifted right by half a radius, matching the
                // x positions DrawPathOnCanvas uses. Example: 80, 170, 260, 350; 440 passes 400 −
                // 44 = 356, which ends the loop. Only the first and fourth columns get text
                // labels, placed one radius left of the line with the baseline at the view's
                // bottom edge.
                var firstPosX = _startX + (_stepLengthX * 0.5f) + (_radius * 0.5f);
                for (float posX = firstPosX, iStepper = 0; posX <= Width - ((_stepLengthX * 0.5) - 1); posX += _stepLengthX, iStepper++)
                {
                    canvas.DrawLine(posX, 0, posX, _endY, _paintDottedLine);
                    if (iStepper == 0)
                    {
                        canvas.DrawText("500", posX - _radius, Height, _paintText);
                    }
                    else if (iStepper == 3)
                    {
                        canvas.DrawText("4k", posX - _radius, Height, _paintText);
                    }

                }

                canvas.DrawLine((Width - 1), 0, (Width - 1), _endY, _paintLine);
                canvas.DrawText("Hz", (int)(Width - (1.5 * _radius)), Height, _paintText);

                canvas.DrawLine(_startX, 1, Width - 1, 1, _paintLine);

                // Rows run from _radius, equal to _startY, one step at a time while posY + 1 stays
                // within _endY.
                for (float posY = _radius, iStepper = 0; posY + 1 <= _endY; posY += _stepLengthY, iStepper++)
                {
                    // Both sides are truncated to int, so the row at the threshold matches even
                    // when float steps leave fractions.
                    if ((int)posY == ((int)_YAt20dB))
                    {
                        _paintDottedLine.Color = new Color(Android.Support.V4.Content.ContextCompat.GetColor(Context, Resource.Color.accent));
                        _paintDottedLine.StrokeWidth = 2;
                    }
                    else _paintDottedLine.Color = Color.Gray;

                    canvas.DrawLine(_startX, posY, Width, posY, _paintDottedLine);
                    // Every second row is labeled, i.e. every 20 dB, up to 120. The top label
                    // reads "dB 0". Values under 100 get two leading spaces and x = 2, and the
                    // baseline sits a third of a row below the line.
                    if (iStepper % 2 == 0 && iStepper * 10 <= 120)
                    {
                        var value = (int)(iStepper * 10);
                        if (iStepper == 0)
                        {
                            canvas.DrawText("dB " + value, 0, posY + (_stepLengthY / 3), _paintText);
                        }
                        else if (value < 100)
                        {
                            canvas.DrawText("  " + value, 2, posY + (_stepLengthY / 3), _paintText);
                        }
                        else
                        {
                            canvas.DrawText(value + "", 0, posY + (_stepLengthY / 3), _paintText);
                        }
                    }
                }

                canvas.DrawLine(_startX, _endY - 1, Width - 1, _endY - 1, _paintLine);

                if (_dataPoints != null && _dataPoints.Count() > 0)
                {
                    foreach (var pt in _dataPoints)
                    {
                        // IndexOf gives the point's position in the list. The points lie in
                        // different columns, so each one is found at its own position.
                        if(_unheardIcons != null && _unheardIcons.Count > 0 && _unheardIcons.Contains(_dataPoints.IndexOf(pt)))
                        {
                            canvas.DrawBitmap(_bitmapNotHeard, pt.X - _radius, pt.Y - _radius, null);
                        }
                        else
                        {
                            canvas.DrawBitmap(_bitmapHeard, pt.X - _radius, pt.Y - _radius, null);
                        }   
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
        /// Values of -1 are skipped entirely. Values above 90 are clamped to 90, recorded as not
        /// heard and drawn with the not-heard icon, and the line joins only the heard values.
        /// Example: _actualHeight 270 with 12 rows gives 11.25 px per 5 dB, so 45 dB lands at 10 +
        /// 9 × 11.25 = 111.25. Integer division puts 47 there too. Does nothing before the grid is
        /// set.
        /// </summary>
        internal void DrawPathOnCanvas(Audiogram audiogram)
        {
            if (_parametersSet)
            {
                _path.Reset();
                _unheardIcons = new List<int>();
                _dataPoints = new List<PointF>();

                var audiogramValue = new int[] { audiogram.Frequency500Hz, audiogram.Frequency1KHz,
                    audiogram.Frequency2KHz, audiogram.Frequency4KHz };
                float pixelsPer5dB = _actualHeight / (_maxValue * 2);

                bool pathStarted = false;
                for (int i = 0; i < audiogramValue.Length; i++)
                {
                    float posX = _startX + _stepLengthX * i + (_stepLengthX / 2) + (_radius * 0.5f);
                    int value;
                    if (audiogramValue[i] == -1)
                        continue;
                    if(audiogramValue[i] > 90)
                    {
                        value = 90;
                        // Records the index the point is about to take in _dataPoints, which is
                        // how OnDraw pairs icons with points.
                        _unheardIcons.Add(_dataPoints.Count);
                    }
                    else
                    {
                        value = audiogramValue[i];
                    }

                    float posY = _startY + (pixelsPer5dB * (value / 5));
                    _dataPoints.Add(new PointF(posX, posY));
                    if (audiogramValue[i] != -1 && audiogramValue[i] <= 90)
                    {
                        if (!pathStarted)
                        {
                            _path.MoveTo(posX, posY);
                            pathStarted = true;
                        }
                        else _path.LineTo(posX, posY);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a closed polygon. The top edge runs left to right through topRange, the bottom
        /// edge runs back through bottomRange, and the last segment returns to the first top point.
        /// Float division keeps values such as 7.5 dB exact. There are only four column positions,
        /// so neither array may hold more than four values. topRange needs at least one value,
        /// because its first entry closes the shape. It does not check the grid flag, so it must
        /// follow DrawGridOnCanvas.
        /// </summary>
        internal void DrawRegionOnCanvas(float[] topRange, float[] bottomRange)
        {
            var posX = new float[4];
            float pixelsPer5dB = _actualHeight / (_maxValue * 2);
            float posY;

            for(int i = 0; i < posX.Length; i++)
            {
                posX[i] = _startX + _stepLengthX * i + (_stepLengthX / 2) + (_radius * 0.5f);
            }

            _region.Reset();
            for (int i = 0; i < topRange.Length; i++)
            {
                posY = _startY + (pixelsPer5dB * (topRange[i] / 5f));
                if (i == 0)
                {
                    _region.MoveTo(posX[i], posY);
                }
                else _region.LineTo(posX[i], posY);
            }

            for(int i = bottomRange.Length-1; i >= 0; i--)
            {
                posY = _startY + (pixelsPer5dB * (bottomRange[i] / 5f));
                _region.LineTo(posX[i], posY);
            }

            posY = _startY + (pixelsPer5dB * (topRange[0] / 5f));
            _region.LineTo(posX[0], posY);

        }
        #endregion Internal Methods
    }
}
