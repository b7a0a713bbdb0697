// Stands in for Xamarin.Forms: an element that would be drawn; it keeps its resources, behaviors and colour.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Xamarin.Forms
{
    /// <summary>
    /// Keeps bindable colour and visibility values, and attaches or detaches each behavior as it is
    /// added or removed.
    /// </summary>
    public abstract class VisualElement : Element
    {
        public static readonly BindableProperty BackgroundColorProperty =
            BindableProperty.Create("BackgroundColor", typeof(Color), typeof(VisualElement));

        public static readonly BindableProperty IsVisibleProperty =
            BindableProperty.Create("IsVisible", typeof(bool), typeof(VisualElement), true);

        private readonly BehaviorCollection _behaviors;

        protected VisualElement()
        {
            _behaviors = new BehaviorCollection(this);
        }

        public Color BackgroundColor
        {
            get { return (Color)GetValue(BackgroundColorProperty); }
            set { SetValue(BackgroundColorProperty, value); }
        }

        public bool IsVisible
        {
            get { return (bool)GetValue(IsVisibleProperty); }
            set { SetValue(IsVisibleProperty, value); }
        }

        public ResourceDictionary Resources { get; set; }

        public IList<Behavior> Behaviors
        {
            get { return _behaviors; }
        }

        /// <summary>
        /// Clear detaches nothing in this stub, unlike Xamarin.Forms, which detaches each behavior.
        /// </summary>
        private sealed class BehaviorCollection : Collection<Behavior>
        {
            private readonly VisualElement _owner;

            public BehaviorCollection(VisualElement owner)
            {
                _owner = owner;
            }

            protected override void InsertItem(int index, Behavior item)
            {
                base.InsertItem(index, item);
                item.AttachTo(_owner);
            }

            protected override void RemoveItem(int index)
            {
                var item = this[index];
                base.RemoveItem(index);
                item.DetachFrom(_owner);
            }
        }
    }
}
