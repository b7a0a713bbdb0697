// Stands in for Android (Mono.Android): Android.Views.ViewGroup, a view holding child views.
// Android is a host that is not rebuilt.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public class ViewGroup : View, IViewParent
    {
        private readonly List<View> _children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// defStyleAttr is ignored here; Android takes default attribute values from the theme
        /// style it names.
        /// </summary>
        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs)
        {
        }

        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int ChildCount => _children.Count;

        public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;

        public virtual void AddView(View child) => AddView(child, -1);

        public virtual void AddView(View child, int index)
        {
            if (child.Parent != null)
            {
                // Android throws IllegalStateException with this message; this stub throws the
                // plain Java.Lang.Exception, so a catch of IllegalStateException would not see it.
                throw new Java.Lang.Exception("The specified child already has a parent. You must call removeView() on the child's parent first.");
            }
            child.Parent = this;
            child.LayoutParameters = child.LayoutParameters ?? GenerateLayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
            // A negative index appends, as on Android, but so does one past the end, where Android
            // throws IndexOutOfBoundsException.
            if (index < 0 || index > _children.Count)
            {
                _children.Add(child);
            }
            else
            {
                _children.Insert(index, child);
            }
            if (IsAttachedToWindow)
            {
                child.DispatchAttachedToWindow();
            }
        }

        public virtual void AddView(View child, LayoutParams layoutParams)
        {
            child.LayoutParameters = layoutParams;
            AddView(child);
        }

        public virtual void AddView(View child, int index, LayoutParams layoutParams)
        {
            child.LayoutParameters = layoutParams;
            AddView(child, index);
        }

        public virtual void AddView(View child, int width, int height) => AddView(child, new LayoutParams(width, height));

        public virtual void RemoveView(View child)
        {
            if (_children.Remove(child))
            {
                child.Parent = null;
            }
        }

        public void RemoveViewAt(int index) => RemoveView(_children[index]);

        public virtual void RemoveAllViews()
        {
            foreach (var child in _children)
            {
                child.Parent = null;
            }
            _children.Clear();
        }

        /// <summary>The layout parameters of this kind of group (LinearLayout.LayoutParams...), as the inflater gives children.</summary>
        internal virtual LayoutParams GenerateLayoutParams(int width, int height) => new MarginLayoutParams(width, height);

        internal override View FindViewTraversal(int id)
        {
            if (id == Id)
            {
                return this;
            }
            foreach (var child in _children)
            {
                var found = child.FindViewTraversal(id);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        internal override View FindViewWithTagTraversal(Java.Lang.Object tag)
        {
            var found = base.FindViewWithTagTraversal(tag);
            for (var i = 0; found == null && i < _children.Count; i++)
            {
                found = _children[i].FindViewWithTagTraversal(tag);
            }
            return found;
        }

        public override bool DispatchTouchEvent(MotionEvent e)
        {
            // Android first offers a touch that is not intercepted to the children under the
            // finger; this method looks at no child and passes such a touch to View's own
            // dispatch.
            return OnInterceptTouchEvent(e) ? OnTouchEvent(e) : base.DispatchTouchEvent(e);
        }

        public virtual bool OnInterceptTouchEvent(MotionEvent e) => false;

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int FillParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public LayoutParams(LayoutParams source) : this(source.Width, source.Height)
            {
            }

            public int Width { get; set; }
            public int Height { get; set; }

            /// <summary>Takes the layout_ attributes of a layout XML element (margins, weight, gravity, rules).</summary>
            internal virtual void Apply(AttributeSet attrs)
            {
            }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            public MarginLayoutParams(LayoutParams source) : base(source)
            {
                if (source is MarginLayoutParams margins)
                {
                    SetMargins(margins.LeftMargin, margins.TopMargin, margins.RightMargin, margins.BottomMargin);
                }
            }

            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
            public int MarginStart { get; set; }
            public int MarginEnd { get; set; }

            /// <summary>
            /// Start, end, horizontal and vertical margins are not read from the XML here, though
            /// Android's MarginLayoutParams also takes layout_marginStart, layout_marginEnd,
            /// layout_marginHorizontal and layout_marginVertical.
            /// </summary>
            internal override void Apply(AttributeSet attrs)
            {
                var all = Margin(attrs, "layout_margin", 0);
                SetMargins(Margin(attrs, "layout_marginLeft", all), Margin(attrs, "layout_marginTop", all),
                    Margin(attrs, "layout_marginRight", all), Margin(attrs, "layout_marginBottom", all));
            }

            private static int Margin(AttributeSet attrs, string name, int defaultValue)
            {
                var value = attrs.Android(name);
                return value == null ? defaultValue : (int)Android.Content.Res.Resources.ParseDimension(value);
            }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
                BottomMargin = bottom;
            }
        }

        /// <summary>A child asks its parents not to take the touches it handles (nothing intercepts here).</summary>
        public void RequestDisallowInterceptTouchEvent(bool disallowIntercept)
        {
        }

        public int IndexOfChild(View child) => _children.IndexOf(child);

        internal override void DispatchAttachedToWindow()
        {
            base.DispatchAttachedToWindow();
            foreach (var child in _children.ToArray())
            {
                child.DispatchAttachedToWindow();
            }
        }
    }
}
