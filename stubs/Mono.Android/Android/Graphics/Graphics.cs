// Stands in for Android (Mono.Android): Android.Graphics. A renderer is not rebuilt: colors, paints, paths and
// shapes keep their values; Canvas and Bitmap draw nothing.
using System;
using System.Globalization;
using Android.Content.Res;

namespace Android.Graphics
{
    public struct Color
    {
        private readonly int _argb;

        public Color(int argb)
        {
            _argb = argb;
        }

        public Color(int r, int g, int b) : this(255, r, g, b, true)
        {
        }

        public Color(int r, int g, int b, int a) : this(a, r, g, b, true)
        {
        }

        private Color(int a, int r, int g, int b, bool unused)
        {
            _argb = (a & 0xff) << 24 | (r & 0xff) << 16 | (g & 0xff) << 8 | (b & 0xff);
        }

        public byte A => (byte)(_argb >> 24);
        public byte R => (byte)(_argb >> 16);
        public byte G => (byte)(_argb >> 8);
        public byte B => (byte)_argb;

        public int ToArgb() => _argb;

        public static Color Black => new Color(unchecked((int)0xff000000));
        public static Color White => new Color(unchecked((int)0xffffffff));
        public static Color Gray => new Color(unchecked((int)0xff888888));
        public static Color DarkGray => new Color(unchecked((int)0xff444444));
        public static Color LightGray => new Color(unchecked((int)0xffcccccc));
        public static Color Red => new Color(unchecked((int)0xffff0000));
        public static Color Green => new Color(unchecked((int)0xff00ff00));
        public static Color Blue => new Color(unchecked((int)0xff0000ff));
        public static Color Yellow => new Color(unchecked((int)0xffffff00));
        public static Color Transparent => new Color(0);

        /// <summary>"#RRGGBB", "#AARRGGBB", "#RGB" or "#ARGB".</summary>
        public static Color ParseColor(string text)
        {
            // This stub strips any leading '#' and doubles each digit of a three- or four-digit
            // form, so "#F80" becomes "FF8800" and then 0xFFFF8800. It knows no color names.
            // Android needs the '#' (or a name such as "red") and rejects the short forms with
            // IllegalArgumentException.
            var hex = text.TrimStart('#');
            if (hex.Length <= 4)
            {
                hex = string.Concat(Array.ConvertAll(hex.ToCharArray(), c => new string(c, 2)));
            }
            var value = uint.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return new Color(unchecked((int)(hex.Length == 6 ? value | 0xff000000 : value)));
        }

        public static int GetAlphaComponent(int color) => (color >> 24) & 0xff;
        public static int GetRedComponent(int color) => (color >> 16) & 0xff;
        public static int GetGreenComponent(int color) => (color >> 8) & 0xff;
        public static int GetBlueComponent(int color) => color & 0xff;
        public static Color Argb(int a, int r, int g, int b) => new Color(r, g, b, a);
        public static Color Rgb(int r, int g, int b) => new Color(r, g, b);

        public static implicit operator int(Color color) => color._argb;

        public override string ToString() => "#" + ((uint)_argb).ToString("X8");

        public static Color DimGray => new Color(unchecked((int)0xff696969));
    }

    [Flags]
    public enum PaintFlags
    {
        AntiAlias = 1,
        FilterBitmap = 2,
        Dither = 4,
        UnderlineText = 8,
        StrikeThruText = 16,
        FakeBoldText = 32
    }

    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldItalic = 3
    }

    public class Paint : Java.Lang.Object
    {
        public Paint()
        {
        }

        public Paint(PaintFlags flags)
        {
            Flags = flags;
        }

        public PaintFlags Flags { get; set; }
        public Color Color { get; set; } = Color.Black;
        public float StrokeWidth { get; set; }
        public Join StrokeJoin { get; set; }
        public Cap StrokeCap { get; set; }
        public bool Dither { get; set; }
        public bool AntiAlias { get; set; }
        public float TextSize { get; set; } = 12f;
        public int Alpha { get; set; } = 255;
        public Typeface Typeface { get; set; }
        public Align TextAlign { get; set; }
        public Style PaintStyle { get; private set; } = Style.Fill;
        public Shader Shader { get; private set; }
        public PathEffect PathEffect { get; private set; }

        public void SetStyle(Style style) => PaintStyle = style;
        public Shader SetShader(Shader shader) => Shader = shader;
        public PathEffect SetPathEffect(PathEffect effect) => PathEffect = effect;
        public void SetARGB(int a, int r, int g, int b) => Color = new Color(r, g, b, a);
        public Typeface SetTypeface(Typeface typeface) => Typeface = typeface;

        /// <summary>No fonts are measured here: a character is taken as half the text size wide.</summary>
        public float MeasureText(string text) => (text ?? string.Empty).Length * TextSize / 2;

        public sealed class Style
        {
            public static readonly Style Fill = new Style();
            public static readonly Style Stroke = new Style();
            public static readonly Style FillAndStroke = new Style();
        }

        public sealed class Join
        {
            public static readonly Join Miter = new Join();
            public static readonly Join Round = new Join();
            public static readonly Join Bevel = new Join();
        }

        public sealed class Cap
        {
            public static readonly Cap Butt = new Cap();
            public static readonly Cap Round = new Cap();
            public static readonly Cap Square = new Cap();
        }

        public sealed class Align
        {
            public static readonly Align Left = new Align();
            public static readonly Align Center = new Align();
            public static readonly Align Right = new Align();
        }
    }

    public class Path : Java.Lang.Object
    {
        public bool IsEmpty { get; private set; } = true;

        public void Reset() => IsEmpty = true;
        public void MoveTo(float x, float y) => IsEmpty = false;
        public void LineTo(float x, float y) => IsEmpty = false;
        public void QuadTo(float x1, float y1, float x2, float y2) => IsEmpty = false;
        public void CubicTo(float x1, float y1, float x2, float y2, float x3, float y3) => IsEmpty = false;
        public void Close()
        {
        }
    }

    public class Shader : Java.Lang.Object
    {
        public sealed class TileMode
        {
            public static readonly TileMode Clamp = new TileMode();
            public static readonly TileMode Repeat = new TileMode();
            public static readonly TileMode Mirror = new TileMode();
        }
    }

    public class LinearGradient : Shader
    {
        public LinearGradient(float x0, float y0, float x1, float y1, Color color0, Color color1, TileMode tile)
        {
        }

        public LinearGradient(float x0, float y0, float x1, float y1, int[] colors, float[] positions, TileMode tile)
        {
        }
    }

    public class PathEffect : Java.Lang.Object
    {
    }

    public class DashPathEffect : PathEffect
    {
        public DashPathEffect(float[] intervals, float phase)
        {
        }
    }

    /// <summary>Draws nothing: a renderer is not rebuilt.</summary>
    public class Canvas : Java.Lang.Object
    {
        public Canvas()
        {
        }

        public Canvas(Bitmap bitmap)
        {
        }

        /// <summary>
        /// Both dimensions are 0 here, even for a canvas made on a bitmap. Android reports the
        /// backing bitmap's size.
        /// </summary>
        public int Width => 0;
        public int Height => 0;

        public void DrawRect(float left, float top, float right, float bottom, Paint paint)
        {
        }

        public void DrawRect(Rect rect, Paint paint)
        {
        }

        public void DrawLine(float startX, float startY, float stopX, float stopY, Paint paint)
        {
        }

        public void DrawPath(Path path, Paint paint)
        {
        }

        public void DrawCircle(float cx, float cy, float radius, Paint paint)
        {
        }

        public void DrawText(string text, float x, float y, Paint paint)
        {
        }

        public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint)
        {
        }

        public void DrawColor(Color color)
        {
        }

        /// <summary>
        /// Always returns 1 here. Android returns the save count, which grows with each nested
        /// Save.
        /// </summary>
        public int Save() => 1;

        public void Restore()
        {
        }

        public void Rotate(float degrees)
        {
        }

        public void Rotate(float degrees, float px, float py)
        {
        }

        public void Translate(float dx, float dy)
        {
        }

        public void DrawColor(Color color, PorterDuff.Mode mode)
        {
        }
    }

    public class Bitmap : Java.Lang.Object
    {
        private Bitmap(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }
        public int Height { get; }
        public bool IsRecycled { get; private set; }

        /// <summary>
        /// Any size is accepted here, including 0 or negative ones, and the config is ignored.
        /// Android throws IllegalArgumentException when the width or height is not positive.
        /// </summary>
        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap(width, height);

        public void Recycle() => IsRecycled = true;

        public sealed class Config
        {
            public static readonly Config Argb8888 = new Config();
            public static readonly Config Rgb565 = new Config();
        }

        /// <summary>
        /// The source and the filter flag are ignored here; only the requested size is kept.
        /// </summary>
        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) => new Bitmap(dstWidth, dstHeight);
    }

    public static class BitmapFactory
    {
        /// <summary>
        /// Gives an empty 0×0 bitmap whatever the id or path. Android gives the decoded image, or
        /// null when it cannot decode one.
        /// </summary>
        public static Bitmap DecodeResource(Resources resources, int id) => Bitmap.CreateBitmap(0, 0, Bitmap.Config.Argb8888);
        public static Bitmap DecodeFile(string path) => Bitmap.CreateBitmap(0, 0, Bitmap.Config.Argb8888);
    }

    /// <summary>A font; none is loaded here (the name of the asset is kept).</summary>
    public class Typeface : Java.Lang.Object
    {
        private Typeface(string name, TypefaceStyle style)
        {
            Name = name;
            Style = style;
        }

        public string Name { get; }
        public TypefaceStyle Style { get; }

        public static Typeface Default { get; } = new Typeface("default", TypefaceStyle.Normal);
        public static Typeface DefaultBold { get; } = new Typeface("default", TypefaceStyle.Bold);

        public static Typeface CreateFromAsset(Android.Content.Res.AssetManager assets, string path) => new Typeface(path, TypefaceStyle.Normal);
        public static Typeface Create(Typeface family, TypefaceStyle style) => new Typeface(family?.Name ?? "default", style);
        public static Typeface Create(string familyName, TypefaceStyle style) => new Typeface(familyName, style);
    }

    public struct Point
    {
        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; set; }
        public int Y { get; set; }
    }

    public class PointF : Java.Lang.Object
    {
        public PointF()
        {
        }

        public PointF(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; set; }
        public float Y { get; set; }
    }

    public class Rect : Java.Lang.Object
    {
        public Rect()
        {
        }

        public Rect(int left, int top, int right, int bottom)
        {
            Set(left, top, right, bottom);
        }

        public int Left { get; set; }
        public int Top { get; set; }
        public int Right { get; set; }
        public int Bottom { get; set; }

        public int Width() => Right - Left;
        public int Height() => Bottom - Top;
        public float ExactCenterX() => (Left + Right) * 0.5f;
        public float ExactCenterY() => (Top + Bottom) * 0.5f;

        public void Set(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }

    public class RectF : Java.Lang.Object
    {
        public RectF(float left, float top, float right, float bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public float Left { get; set; }
        public float Top { get; set; }
        public float Right { get; set; }
        public float Bottom { get; set; }
    }

    public static class PorterDuff
    {
        public sealed class Mode
        {
            public static readonly Mode SrcIn = new Mode();
            public static readonly Mode SrcAtop = new Mode();
            public static readonly Mode Multiply = new Mode();
            public static readonly Mode Clear = new Mode();
            public static readonly Mode Darken = new Mode();
        }
    }
}

namespace Android.Text
{
    public class TextPaint : Android.Graphics.Paint
    {
        public int[] DrawableState { get; set; }
    }
}
