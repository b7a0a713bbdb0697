/*
 * Grid of sound profile cells laid out in a fixed two columns. When its layout changes, it resets
 * SoundProfileItemView's shared row-height table and has the adapter measure every item at the
 * column width. Each row then takes the height of its tallest cell. The adapter must be a
 * SoundProfileListAdapter, because it is cast to that type.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Basic.Droid.UILayer
{
    public class SoundProfileGridView : GridView
    {
        private global::Android.Content.Context _context;

        /// <summary>
        /// Constructor used by the Xamarin runtime to wrap an existing Java object.
        /// </summary>
        protected SoundProfileGridView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public SoundProfileGridView(Android.Content.Context context) : base(context)
        {
            _context = context;
        }

        public SoundProfileGridView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _context = context;
        }

        public SoundProfileGridView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            _context = context;
        }

        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            // Runs only when size or position changed, so the row table is not reset on every
            // layout pass.
            if (changed)
            {
                var adapter = (SoundProfileListAdapter)Adapter;
                var numColumns = 2;
                SoundProfileItemView.InitItemLayout(numColumns, adapter.Count);
                if (numColumns > 1)
                {
                    // Full measured width split evenly; for example, 720 px gives 360 px per
                    // column.
                    var columnWidth = MeasuredWidth/numColumns;
                    adapter.MeasureItems(columnWidth);
                }
            }

            base.OnLayout(changed, left, top, right, bottom);
        }
    }
}
