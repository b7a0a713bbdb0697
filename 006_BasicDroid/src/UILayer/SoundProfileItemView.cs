/*
 * Grid cell that stretches its measured height to the tallest height yet recorded for its row. The
 * column count and the row-height table are static, so all instances share them, and
 * InitItemLayout sets them. Each instance finds its row from the position given by SetPosition.
 * Until InitItemLayout runs with more than one column, the base measurement is left unchanged.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Basic.Droid.UILayer
{
    internal class SoundProfileItemView : LinearLayout
    {
        /// <summary>
        /// One slot per item, which is more than the number of rows needs. InitItemLayout replaces
        /// it with a zeroed array.
        /// </summary>
        private static int[] mMaxRowHeight;
        private static int mNumColumns;
        private int mPosition;
        private Android.Content.Context _context;

        protected SoundProfileItemView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public SoundProfileItemView(Android.Content.Context context) : base(context)
        {
            _context = context;
        }

        public SoundProfileItemView(Android.Content.Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _context = context;
        }

        public SoundProfileItemView(Android.Content.Context context, IAttributeSet attrs,int defStyle) : base(context, attrs, defStyle)
        {
            _context = context;
        }

        internal static void InitItemLayout(int numColumns, int itemCount)
        {
            mNumColumns = numColumns;
            mMaxRowHeight = new int[itemCount];
        }

        public void SetPosition(int position)
        {
            mPosition = position;
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);

            if (mNumColumns <= 1 || (mMaxRowHeight == null))
            {
                return;
            }

            // Position 5 with 2 columns falls in row 2. Recorded heights only grow until
            // InitItemLayout resets the table, so a cell can end up taller than its own content.
            var row = mPosition/mNumColumns;
            var height = MeasuredHeight;
            if (height > mMaxRowHeight[row])
            {
                mMaxRowHeight[row] = height;
            }

            SetMeasuredDimension(MeasuredWidth, mMaxRowHeight[row]);
        }
    }
}
