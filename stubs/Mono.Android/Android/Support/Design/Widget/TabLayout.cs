// Stands in for Android (Mono.Android): Android.Support.Design.Widget.TabLayout, a row of tabs. The tabs are the
// TabItems of its layout XML; selecting one raises TabUnselected for the old one and TabSelected for it.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Support.Design.Widget
{
    public class TabLayout : ViewGroup
    {
        private readonly List<Tab> _tabs = new List<Tab>();
        private Tab _selected;

        public TabLayout(Context context) : base(context)
        {
        }

        public TabLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<TabSelectedEventArgs> TabSelected;
        public event EventHandler<TabUnselectedEventArgs> TabUnselected;

        public int TabCount => _tabs.Count;

        public Tab GetTabAt(int index) => index >= 0 && index < _tabs.Count ? _tabs[index] : null;

        public override void AddView(View child, int index)
        {
            if (child is TabItem item)
            {
                // Only the text is taken from the TabItem, and no tab gets selected here;
                // Android's TabLayout also takes the icon and custom layout and selects the first
                // tab added.
                _tabs.Add(new Tab(this, _tabs.Count) { Text = item.Text });
                return;
            }
            base.AddView(child, index);
        }

        private void Select(Tab tab)
        {
            if (_selected == tab)
            {
                // Selecting the selected tab again raises nothing here, where Android's TabLayout
                // reports a reselection.
                return;
            }
            var old = _selected;
            _selected = tab;
            if (old != null)
            {
                TabUnselected?.Invoke(this, new TabUnselectedEventArgs(old));
            }
            TabSelected?.Invoke(this, new TabSelectedEventArgs(tab));
        }

        public class Tab : Java.Lang.Object
        {
            private readonly TabLayout _parent;

            internal Tab(TabLayout parent, int position)
            {
                _parent = parent;
                Position = position;
            }

            public int Position { get; }
            public string Text { get; set; }
            public View CustomView { get; private set; }
            public bool IsSelected => _parent._selected == this;

            public Tab SetCustomView(View view)
            {
                CustomView = view;
                return this;
            }

            public void Select() => _parent.Select(this);
        }

        public class TabSelectedEventArgs : EventArgs
        {
            public TabSelectedEventArgs(Tab tab)
            {
                Tab = tab;
            }

            public Tab Tab { get; }
        }

        public class TabUnselectedEventArgs : EventArgs
        {
            public TabUnselectedEventArgs(Tab tab)
            {
                Tab = tab;
            }

            public Tab Tab { get; }
        }
    }
}
