// Stands in for Xamarin.Forms: a list of rows, one cell a item of ItemsSource made from ItemTemplate
// (or the template a DataTemplateSelector picks), with the item as the cell's binding context.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Xamarin.Forms
{
    public class ListView : View
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create("ItemsSource", typeof(IEnumerable), typeof(ListView),
                propertyChanged: (bindable, oldValue, newValue) => ((ListView)bindable).OnItemsSourceChanged(oldValue, newValue));

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create("ItemTemplate", typeof(DataTemplate), typeof(ListView),
                propertyChanged: (bindable, oldValue, newValue) => ((ListView)bindable).MakeCells());

        /// <summary>
        /// Xamarin.Forms defaults this to OneWayToSource; this stub uses TwoWay.
        /// </summary>
        public static readonly BindableProperty SelectedItemProperty =
            BindableProperty.Create("SelectedItem", typeof(object), typeof(ListView), null, BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) =>
                    ((ListView)bindable).ItemSelected?.Invoke(bindable, new SelectedItemChangedEventArgs(newValue)));

        public static readonly BindableProperty HasUnevenRowsProperty =
            BindableProperty.Create("HasUnevenRows", typeof(bool), typeof(ListView));

        private readonly List<Cell> _cells = new List<Cell>();

        public event EventHandler<SelectedItemChangedEventArgs> ItemSelected;

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public bool HasUnevenRows
        {
            get { return (bool)GetValue(HasUnevenRowsProperty); }
            set { SetValue(HasUnevenRowsProperty, value); }
        }

        /// <summary>
        /// The rows, one a item.
        /// </summary>
        public IReadOnlyList<Cell> TemplatedItems
        {
            get { return _cells; }
        }

        private void OnItemsSourceChanged(object oldValue, object newValue)
        {
            var oldCollection = oldValue as INotifyCollectionChanged;
            if (oldCollection != null)
            {
                oldCollection.CollectionChanged -= OnCollectionChanged;
            }

            var newCollection = newValue as INotifyCollectionChanged;
            if (newCollection != null)
            {
                newCollection.CollectionChanged += OnCollectionChanged;
            }

            MakeCells();
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Every collection change rebuilds all cells here, so rows are new objects after each
            // change; Xamarin.Forms updates only the affected rows.
            MakeCells();
        }

        private void MakeCells()
        {
            foreach (var cell in _cells)
            {
                RemoveLogicalChild(cell);
            }

            _cells.Clear();
            // With no ItemTemplate this stub makes no cells; Xamarin.Forms shows each item's
            // ToString text in a TextCell.
            if (ItemsSource == null || ItemTemplate == null)
            {
                return;
            }

            foreach (var item in ItemsSource)
            {
                var selector = ItemTemplate as DataTemplateSelector;
                var template = selector != null ? selector.SelectTemplate(item, this) : ItemTemplate;
                var cell = (Cell)template.CreateContent();
                cell.BindingContext = item;
                _cells.Add(cell);
                AddLogicalChild(cell);
            }
        }
    }
}
