/*
 * A horizontal scroll view that never takes touches from its children and ignores its own touches
 * while disabled. After every scroll change it reports through OnScrollStopped whether it sits at
 * the left end, the right end or in between.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace MobileFitting.Droid.Views.Audiogram
{
    public class AudiogramInputScroller : HorizontalScrollView
    {
        public event ScrollStopped OnScrollStopped;
        public delegate void ScrollStopped(ScrollStopStates scrollStopStates);

        public enum ScrollStopStates
        {
            Prev,
            Next,
            Both
        }

        protected AudiogramInputScroller(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public AudiogramInputScroller(Context context) : base(context)
        {
        }

        public AudiogramInputScroller(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public AudiogramInputScroller(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public AudiogramInputScroller(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        #region Overriden Methods

        /// <summary>
        /// Returning false leaves touch events with the children; the scroller moves only from
        /// touches that reach its own OnTouchEvent.
        /// </summary>
        public override bool OnInterceptTouchEvent(MotionEvent ev) => false;

        public override bool OnTouchEvent(MotionEvent e) => Enabled && base.OnTouchEvent(e);

        #endregion Overriden Methods

        #region Protected Methods

        /// <summary>
        /// Fires on every scroll change, not only when motion ends. Example: a 1200 px child in a
        /// 400 px view gives a maximum of 800. It reports Prev at 0, Next at 800 and Both
        /// otherwise. It reads the first child, so the view must contain one.
        /// </summary>
        protected override void OnScrollChanged(int curScrollX, int curScrollY, int prevScrollX, int prevScrollY)
        {
            base.OnScrollChanged(curScrollX, curScrollY, prevScrollX, prevScrollY);

            var maxScroll = GetChildAt(0).MeasuredWidth - MeasuredWidth;
            if (OnScrollStopped != null)
            {
                if (ScrollX == 0)
                    OnScrollStopped(ScrollStopStates.Prev);
                else if (ScrollX == maxScroll)
                    OnScrollStopped(ScrollStopStates.Next);
                else OnScrollStopped(ScrollStopStates.Both);
            }
        }

        #endregion Protected Methods
    }
}
