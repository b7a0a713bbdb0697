// Stands in for Xamarin.Forms: an element of the page tree. Children take the parent's binding context
// and the implicit styles found in the resources of their ancestors.
using System.Collections.Generic;

namespace Xamarin.Forms
{
    public abstract class Element : BindableObject
    {
        public static readonly BindableProperty AutomationIdProperty =
            BindableProperty.Create("AutomationId", typeof(string), typeof(Element));

        private readonly List<Element> _logicalChildren = new List<Element>();
        private Element _parent;
        private bool _implicitStyleApplied;

        public string AutomationId
        {
            get { return (string)GetValue(AutomationIdProperty); }
            set { SetValue(AutomationIdProperty, value); }
        }

        public Element Parent
        {
            get { return _parent; }
            set
            {
                _parent = value;
                if (value != null)
                {
                    SetInheritedBindingContext(value.BindingContext);
                    OnAncestorChanged();
                }
            }
        }

        public IReadOnlyList<Element> LogicalChildren
        {
            get { return _logicalChildren; }
        }

        /// <summary>
        /// Puts a new child in the place of the one the field holds.
        /// </summary>
        protected void SetLogicalChild<T>(ref T field, T value) where T : Element
        {
            RemoveLogicalChild(field);
            field = value;
            AddLogicalChild(value);
        }

        protected void AddLogicalChild(Element child)
        {
            if (child == null)
            {
                return;
            }

            _logicalChildren.Add(child);
            child.Parent = this;
        }

        protected void RemoveLogicalChild(Element child)
        {
            if (child == null || !_logicalChildren.Remove(child))
            {
                return;
            }

            child.Parent = null;
        }

        protected override void OnBindingContextChanged()
        {
            foreach (var child in _logicalChildren.ToArray())
            {
                child.SetInheritedBindingContext(BindingContext);
            }

            base.OnBindingContextChanged();
        }

        private void OnAncestorChanged()
        {
            ApplyImplicitStyle();
            foreach (var child in _logicalChildren.ToArray())
            {
                child.OnAncestorChanged();
            }
        }

        /// <summary>
        /// Applied at most once, from the nearest ancestor's resources; Xamarin.Forms also looks in
        /// the application's resources and restyles an element when it moves.
        /// </summary>
        private void ApplyImplicitStyle()
        {
            if (_implicitStyleApplied)
            {
                return;
            }

            for (var element = this; element != null; element = element.Parent)
            {
                var resources = (element as VisualElement)?.Resources;
                Style style;
                if (resources != null && resources.TryGetImplicitStyle(GetType(), out style))
                {
                    style.ApplyTo(this);
                    _implicitStyleApplied = true;
                    return;
                }
            }
        }
    }
}
