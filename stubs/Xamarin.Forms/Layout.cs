// Stands in for Xamarin.Forms: a view holding child views.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Xamarin.Forms
{
    /// <summary>
    /// Children is a collection in which inserting a view also makes it a logical child of this
    /// layout, and removing one undoes that.
    /// </summary>
    public abstract class Layout<T> : View where T : View
    {
        private readonly ChildCollection _children;

        protected Layout()
        {
            _children = new ChildCollection(this);
        }

        public IList<T> Children
        {
            get { return _children; }
        }

        private sealed class ChildCollection : Collection<T>
        {
            private readonly Layout<T> _owner;

            public ChildCollection(Layout<T> owner)
            {
                _owner = owner;
            }

            protected override void InsertItem(int index, T item)
            {
                base.InsertItem(index, item);
                _owner.AddLogicalChild(item);
            }

            protected override void RemoveItem(int index)
            {
                var item = this[index];
                base.RemoveItem(index);
                _owner.RemoveLogicalChild(item);
            }
        }
    }
}
