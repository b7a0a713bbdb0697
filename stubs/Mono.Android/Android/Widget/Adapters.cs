// Stands in for Android (Mono.Android): adapters and the adapter views (lists, grids, spinners).
// Android is a host that is not rebuilt: an adapter view asks its adapter for every row's view (GetView) whenever
// the adapter is set or its data changes, keeps them as children, and raises ItemClick/ItemSelected.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Database;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public interface IAdapter
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
        void RegisterDataSetObserver(DataSetObserver observer);
        void UnregisterDataSetObserver(DataSetObserver observer);
    }

    public interface IListAdapter : IAdapter
    {
    }

    public interface ISpinnerAdapter : IAdapter
    {
        View GetDropDownView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        private readonly List<DataSetObserver> _observers = new List<DataSetObserver>();

        protected BaseAdapter()
        {
        }

        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);
        public virtual bool IsEmpty => Count == 0;
        public virtual bool HasStableIds => false;
        public virtual int ViewTypeCount => 1;
        public virtual int GetItemViewType(int position) => 0;
        public virtual bool IsEnabled(int position) => true;

        public void RegisterDataSetObserver(DataSetObserver observer) => _observers.Add(observer);
        public void UnregisterDataSetObserver(DataSetObserver observer) => _observers.Remove(observer);

        public virtual void NotifyDataSetChanged()
        {
            foreach (var observer in _observers.ToArray())
            {
                observer.OnChanged();
            }
        }

        /// <summary>
        /// Observers get OnChanged, not OnInvalidated as in Android, so an adapter view rebuilds
        /// its rows instead of treating the data as gone.
        /// </summary>
        public virtual void NotifyDataSetInvalidated() => NotifyDataSetChanged();
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }

        public override Java.Lang.Object GetItem(int position) => Java.Lang.Object.Box(this[position]);
    }

    /// <summary>An adapter over a list; rows are the item's ToString in the row layout's TextView.</summary>
    public class ArrayAdapter : BaseAdapter
    {
        private readonly int _resource;
        private readonly int _textViewResourceId;
        private int _dropDownResource;

        public ArrayAdapter(Context context, int resource) : this(context, resource, 0, new List<object>())
        {
        }

        public ArrayAdapter(Context context, int resource, System.Collections.IList objects) : this(context, resource, 0, objects)
        {
        }

        public ArrayAdapter(Context context, int resource, int textViewResourceId, System.Collections.IList objects)
        {
            Context = context;
            _resource = resource;
            _dropDownResource = resource;
            _textViewResourceId = textViewResourceId;
            Items = objects ?? new List<object>();
        }

        public Context Context { get; }

        internal System.Collections.IList Items { get; private set; }

        public override int Count => Items.Count;

        public override Java.Lang.Object GetItem(int position) => Java.Lang.Object.Box(Items[position]);

        public override long GetItemId(int position) => position;

        public int GetPosition(object item) => Items.IndexOf(item);

        public void SetDropDownViewResource(int resource) => _dropDownResource = resource;

        public void Add(object item)
        {
            Writable().Add(item);
            NotifyDataSetChanged();
        }

        public void Insert(object item, int index)
        {
            Writable().Insert(index, item);
            NotifyDataSetChanged();
        }

        public void Remove(object item)
        {
            Writable().Remove(item);
            NotifyDataSetChanged();
        }

        public void Clear()
        {
            Writable().Clear();
            NotifyDataSetChanged();
        }

        public static ArrayAdapter CreateFromResource(Context context, int textArrayResId, int textViewResId)
        {
            return new ArrayAdapter(context, textViewResId, context.Resources.GetStringArray(textArrayResId).Cast<object>().ToList());
        }

        public override View GetView(int position, View convertView, ViewGroup parent) => RowView(_resource, position, convertView, parent);

        public override View GetDropDownView(int position, View convertView, ViewGroup parent) => RowView(_dropDownResource, position, convertView, parent);

        private View RowView(int resource, int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? (Resource.IsFramework(resource)
                ? new TextView(Context) { Id = Resource.Id.Text1 }
                : LayoutInflater.From(Context).Inflate(resource, parent, false));
            var text = _textViewResourceId != 0 ? view.FindViewById<TextView>(_textViewResourceId) : view as TextView ?? view.FindViewById<TextView>(Resource.Id.Text1);
            // A row with no TextView is returned with its text unset; Android's ArrayAdapter
            // throws IllegalStateException in that case.
            if (text != null)
            {
                text.Text = Items[position]?.ToString();
            }
            return view;
        }

        private System.Collections.IList Writable()
        {
            // A fixed-size list, such as an array, is copied into a new list before the first
            // change, so later changes no longer reach the caller's list; Android's ArrayAdapter
            // over an array throws on add, insert, remove or clear instead.
            if (Items.IsFixedSize)
            {
                Items = new List<object>(Items.Cast<object>());
            }
            return Items;
        }
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int resource) : base(context, resource, new List<T>())
        {
        }

        public ArrayAdapter(Context context, int resource, IList<T> objects) : base(context, resource, (System.Collections.IList)objects)
        {
        }

        public ArrayAdapter(Context context, int resource, T[] objects) : base(context, resource, new List<T>(objects))
        {
        }

        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList<T> objects)
            : base(context, resource, textViewResourceId, (System.Collections.IList)objects)
        {
        }

        public new T GetItem(int position) => (T)Items[position];

        public void Add(T item) => base.Add(item);
        public void AddAll(ICollection<T> items)
        {
            foreach (var item in items)
            {
                base.Add(item);
            }
        }

        public void Insert(T item, int index) => base.Insert(item, index);
        public void Remove(T item) => base.Remove(item);
        public int GetPosition(T item) => base.GetPosition(item);
    }

    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public const int InvalidPosition = -1;

        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public event EventHandler<NothingSelectedEventArgs> NothingSelected;

        public int SelectedItemPosition { get; private set; } = InvalidPosition;

        public int Count => RawAdapter?.Count ?? 0;

        /// <summary>
        /// Every row counts as visible, from 0 to Count - 1; Android reports only the rows on
        /// screen.
        /// </summary>
        public int FirstVisiblePosition => 0;

        public int LastVisiblePosition => Count - 1;

        public Java.Lang.Object SelectedItem => SelectedItemPosition >= 0 && SelectedItemPosition < Count ? RawAdapter.GetItem(SelectedItemPosition) : null;

        internal abstract IAdapter RawAdapter { get; }

        public Java.Lang.Object GetItemAtPosition(int position) => RawAdapter?.GetItem(position);

        public long GetItemIdAtPosition(int position) => RawAdapter?.GetItemId(position) ?? -1;

        /// <summary>A tap on a row: raises ItemClick; false if nothing listens.</summary>
        public bool PerformItemClick(View view, int position, long id)
        {
            if (ItemClick == null)
            {
                return false;
            }
            lock (App.AndroidHost.UiLock)
            {
                ItemClick(this, new ItemClickEventArgs(this, view, position, id));
            }
            return true;
        }

        /// <summary>Selects a row (spinners): raises ItemSelected when it changes.</summary>
        public virtual void SetSelection(int position)
        {
            if (position == SelectedItemPosition || position < 0 || position >= Count)
            {
                return;
            }
            SelectedItemPosition = position;
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, GetChildAt(position), position, RawAdapter.GetItemId(position)));
        }

        /// <summary>Asks the adapter for every row's view again.</summary>
        internal void BuildRows()
        {
            RemoveAllViews();
            var adapter = RawAdapter;
            for (var i = 0; adapter != null && i < adapter.Count; i++)
            {
                // No view is recycled: convertView is always null and a view is built for every
                // row, while Android builds only the rows on screen and passes old ones back for
                // reuse.
                var row = adapter.GetView(i, null, this);
                if (row != null)
                {
                    row.Parent?.RemoveFromParent(row);
                    base.AddView(row, -1);
                }
            }
            if (SelectedItemPosition >= Count)
            {
                SelectedItemPosition = InvalidPosition;
            }
        }

        internal void Watch(IAdapter oldAdapter, IAdapter newAdapter)
        {
            oldAdapter?.UnregisterDataSetObserver(_observer);
            newAdapter?.RegisterDataSetObserver(_observer ?? (_observer = new RowsObserver(this)));
            BuildRows();
        }

        private RowsObserver _observer;

        private sealed class RowsObserver : DataSetObserver
        {
            private readonly AdapterView _view;

            public RowsObserver(AdapterView view)
            {
                _view = view;
            }

            public override void OnChanged() => _view.BuildRows();
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public class ItemLongClickEventArgs : ItemClickEventArgs
        {
            public ItemLongClickEventArgs(bool handled, AdapterView parent, View view, int position, long id) : base(parent, view, position, id)
            {
                Handled = handled;
            }

            public bool Handled { get; set; }
        }

        public class ItemSelectedEventArgs : ItemClickEventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) : base(parent, view, position, id)
            {
            }
        }

        public class NothingSelectedEventArgs : EventArgs
        {
            public NothingSelectedEventArgs(AdapterView parent)
            {
                Parent = parent;
            }

            public AdapterView Parent { get; }
        }

        /// <summary>The position of the row that holds the view (the row itself or a view in it).</summary>
        public int GetPositionForView(View view)
        {
            for (var v = view; v != null; v = v.Parent as View)
            {
                if (v.Parent == this)
                {
                    return IndexOfChild(v);
                }
            }
            return InvalidPosition;
        }

        protected AdapterView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        private T _adapter;

        protected AdapterView(Context context) : base(context)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public virtual T Adapter
        {
            get => _adapter;
            set
            {
                var old = _adapter;
                _adapter = value;
                Watch(old, value);
            }
        }

        internal override IAdapter RawAdapter => _adapter;

        protected AdapterView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public enum ChoiceMode
    {
        None = 0,
        Single = 1,
        Multiple = 2
    }

    public abstract class AbsListView : AdapterView<IListAdapter>
    {
        protected AbsListView(Context context) : base(context)
        {
        }

        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ChoiceMode ChoiceMode { get; set; }
        public bool SmoothScrollbarEnabled { get; set; }

        /// <summary>
        /// Checked state is not recorded here; Android keeps it for the list's choice mode.
        /// </summary>
        public void SetItemChecked(int position, bool value)
        {
        }

        public void SmoothScrollToPosition(int position)
        {
        }

        protected AbsListView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>Raised when the list starts or stops scrolling (nothing scrolls here unless the host raises it).</summary>
        public event EventHandler<ScrollStateChangedEventArgs> ScrollStateChanged;

        public void RaiseScrollStateChanged(ScrollState scrollState) =>
            ScrollStateChanged?.Invoke(this, new ScrollStateChangedEventArgs(this, scrollState));

        public enum ScrollState
        {
            Idle = 0,
            TouchScroll = 1,
            Fling = 2
        }

        public class ScrollStateChangedEventArgs : EventArgs
        {
            public ScrollStateChangedEventArgs(AbsListView view, ScrollState scrollState)
            {
                View = view;
                ScrollState = scrollState;
            }

            public AbsListView View { get; }
            public ScrollState ScrollState { get; }
        }
    }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context)
        {
        }

        public ListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public int DividerHeight { get; set; }

        /// <summary>
        /// The view is dropped; Android shows it as a row above the adapter's rows.
        /// </summary>
        public void AddHeaderView(View view)
        {
        }

        /// <summary>
        /// Dropped too; Android shows it below the adapter's rows.
        /// </summary>
        public void AddFooterView(View view)
        {
        }

        public Android.Graphics.Drawables.Drawable Divider { get; set; }
    }

    public class GridView : AbsListView
    {
        public GridView(Context context) : base(context)
        {
        }

        public GridView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public int NumColumns { get; set; }

        public GridView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs)
        {
        }

        protected GridView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public class Spinner : AdapterView<ISpinnerAdapter>
    {
        public Spinner(Context context) : base(context)
        {
        }

        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public void SetSelection(int position, bool animate) => SetSelection(position);

        /// <summary>A spinner shows its first item once it has an adapter.</summary>
        public override ISpinnerAdapter Adapter
        {
            get => base.Adapter;
            set
            {
                base.Adapter = value;
                if (value != null && value.Count > 0 && SelectedItemPosition < 0)
                {
                    SetSelection(0);
                }
            }
        }
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1
    }

    /// <summary>A short message; shown toasts are kept in AndroidHost.Toasts for the host to print.</summary>
    public class Toast : Java.Lang.Object
    {
        private Toast(string text)
        {
            Text = text;
        }

        public string Text { get; }

        /// <summary>
        /// The context and duration are ignored; only the text is kept for Show.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        public static Toast MakeText(Context context, int resId, ToastLength duration) => new Toast(context.Resources.GetString(resId));

        /// <summary>
        /// Gravity and offsets are ignored; Android uses them to place the toast.
        /// </summary>
        public void SetGravity(GravityFlags gravity, int xOffset, int yOffset)
        {
        }

        public void Show() => App.AndroidHost.ShowToast(Text);
    }
}

namespace Android.Database
{
    public abstract class DataSetObserver : Java.Lang.Object
    {
        public virtual void OnChanged()
        {
        }

        public virtual void OnInvalidated()
        {
        }
    }
}
