// Stands in for Android (Xamarin.Android.Support.Core.UI): Android.Support.V4.View.ViewPager.
// Android is a host that is not rebuilt: the pager holds the current page only (the one it leaves is given
// back to the adapter's DestroyItem); page views the adapter keeps are hidden while they are not current.
// As on Android, a pager shows its first page once it hangs in a window (not while a fragment is still making its view).
using System;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.View
{
    public class ViewPager : ViewGroup
    {
        private PagerAdapter _adapter;
        private Java.Lang.Object _currentObject;

        public ViewPager(Context context) : base(context)
        {
        }

        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<PageSelectedEventArgs> PageSelected;

        public int CurrentItem { get; private set; }

        public int OffscreenPageLimit { get; set; } = 1;

        public PagerAdapter Adapter
        {
            get => _adapter;
            set
            {
                Leave();
                _adapter = value;
                CurrentItem = 0;
                if (IsAttachedToWindow)
                {
                    Show();
                }
            }
        }

        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (_adapter == null || item < 0 || item >= _adapter.Count || item == CurrentItem)
            {
                return;
            }
            Leave();
            CurrentItem = item;
            Show();
            PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
        }

        private void Leave()
        {
            if (_adapter != null && _currentObject != null)
            {
                _adapter.DestroyItem(this, CurrentItem, _currentObject);
            }
            _currentObject = null;
        }

        private void Show()
        {
            if (_adapter == null || _adapter.Count == 0)
            {
                return;
            }
            _currentObject = _adapter.InstantiateItem(this, CurrentItem);
            for (var i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                child.Visibility = _adapter.IsViewFromObject(child, _currentObject) ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        internal override void DispatchAttachedToWindow()
        {
            if (_currentObject == null)
            {
                Show();
            }
            base.DispatchAttachedToWindow();
        }

        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position)
            {
                Position = position;
            }

            public int Position { get; }
        }
    }
}
