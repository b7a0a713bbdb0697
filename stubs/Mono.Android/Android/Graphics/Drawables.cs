// Stands in for Android (Mono.Android): Android.Graphics.Drawables. A renderer is not rebuilt: drawables are
// blank and keep the values set on them.
using Android.Content.Res;

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        /// <summary>The resource name this drawable was loaded by (null for one made in code).</summary>
        public string Name { get; internal set; }

        public Rect Bounds { get; private set; } = new Rect();
        /// <summary>
        /// Every drawable reports 0 in this stub, while Android's base Drawable and ColorDrawable
        /// report -1, meaning no intrinsic size.
        /// </summary>
        public virtual int IntrinsicWidth => 0;
        public virtual int IntrinsicHeight => 0;
        public virtual int Alpha { get; set; } = 255;
        public int Level { get; private set; }

        public void SetBounds(int left, int top, int right, int bottom) => Bounds.Set(left, top, right, bottom);
        public Drawable Mutate() => this;
        /// <summary>
        /// This stub always returns true. Android returns true only when the level actually changed
        /// and the drawable's appearance changed with it.
        /// </summary>
        public bool SetLevel(int level)
        {
            Level = level;
            return true;
        }

        public void SetColorFilter(Color color, PorterDuff.Mode mode)
        {
        }

        public void ClearColorFilter()
        {
        }

        public void SetTint(int tintColor)
        {
        }

        public virtual void Draw(Canvas canvas)
        {
        }

        /// <summary>The view the drawable tells to redraw; nothing is drawn here, the callback is only kept.</summary>
        public ICallback Callback { get; private set; }

        public void SetCallback(ICallback callback) => Callback = callback;

        public interface ICallback
        {
        }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable()
        {
        }

        public ColorDrawable(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public BitmapDrawable(Resources resources, Bitmap bitmap) : this(bitmap)
        {
        }

        public Bitmap Bitmap { get; }
    }

    public class ShapeDrawable : Drawable
    {
    }

    public class GradientDrawable : Drawable
    {
        public void SetCornerRadius(float radius)
        {
        }

        public void SetStroke(int width, Color color)
        {
        }

        public void SetColor(Color color)
        {
        }

        public void SetShape(ShapeType shape)
        {
        }
    }

    public enum ShapeType
    {
        Rectangle = 0,
        Oval = 1,
        Line = 2,
        Ring = 3
    }

    public class StateListDrawable : Drawable
    {
        public void AddState(int[] stateSet, Drawable drawable)
        {
        }
    }

    public class ClipDrawable : Drawable
    {
    }

    public class LayerDrawable : Drawable
    {
        public LayerDrawable(Drawable[] layers)
        {
        }
    }
}
