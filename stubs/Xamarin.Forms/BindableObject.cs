// Stands in for Xamarin.Forms: an object whose bindable properties keep values and follow bindings
// evaluated against its BindingContext.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Xamarin.Forms
{
    public abstract class BindableObject : INotifyPropertyChanged
    {
        public static readonly BindableProperty BindingContextProperty =
            BindableProperty.Create("BindingContext", typeof(object), typeof(BindableObject));

        private readonly Dictionary<BindableProperty, object> _values = new Dictionary<BindableProperty, object>();
        private readonly Dictionary<BindableProperty, BindingExpression> _bindings = new Dictionary<BindableProperty, BindingExpression>();
        private object _bindingContext;
        private bool _bindingContextSetHere;
        private object _inheritedBindingContext;

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler BindingContextChanged;

        public object BindingContext
        {
            get { return _bindingContext; }
            set
            {
                _bindingContextSetHere = true;
                ChangeBindingContext(value);
            }
        }

        public object GetValue(BindableProperty property)
        {
            if (property == BindingContextProperty)
            {
                return BindingContext;
            }

            object value;
            return _values.TryGetValue(property, out value) ? value : property.DefaultValue;
        }

        public void SetValue(BindableProperty property, object value)
        {
            SetValueCore(property, value, true);
        }

        public void SetBinding(BindableProperty property, BindingBase binding)
        {
            RemoveBinding(property);
            // Only Binding is accepted, so other BindingBase kinds that Xamarin.Forms takes, such
            // as MultiBinding, fail this cast.
            var expression = new BindingExpression((Binding)binding, this, property);
            _bindings[property] = expression;
            expression.Apply(ContextForBinding(property));
        }

        public void RemoveBinding(BindableProperty property)
        {
            BindingExpression expression;
            if (_bindings.TryGetValue(property, out expression))
            {
                expression.Detach();
                _bindings.Remove(property);
            }
        }

        internal bool IsSetOrBound(BindableProperty property)
        {
            return _values.ContainsKey(property) || _bindings.ContainsKey(property);
        }

        internal void SetValueFromBinding(BindableProperty property, object value)
        {
            SetValueCore(property, value, false);
        }

        private void SetValueCore(BindableProperty property, object value, bool pushToSource)
        {
            if (property == BindingContextProperty)
            {
                BindingContext = value;
                return;
            }

            if (property.ValidateValue != null && !property.ValidateValue(this, value))
            {
                throw new ArgumentException($"Value is an invalid value for {property.PropertyName}", nameof(value));
            }

            // Unlike Xamarin.Forms, no PropertyChanging event is raised before the change, and no
            // value coercion is applied.
            var oldValue = GetValue(property);
            _values[property] = value;
            if (Equals(oldValue, value))
            {
                return;
            }

            OnPropertyChanged(property.PropertyName);
            property.PropertyChanged?.Invoke(this, oldValue, value);

            BindingExpression expression;
            if (pushToSource && _bindings.TryGetValue(property, out expression))
            {
                expression.PushToSource(value);
            }
        }

        /// <summary>
        /// Takes the context of the parent, unless a context was set on this object itself.
        /// </summary>
        internal void SetInheritedBindingContext(object context)
        {
            _inheritedBindingContext = context;
            BindingExpression contextBinding;
            if (_bindings.TryGetValue(BindingContextProperty, out contextBinding))
            {
                contextBinding.Apply(context);
                return;
            }

            if (!_bindingContextSetHere)
            {
                ChangeBindingContext(context);
            }
        }

        private object ContextForBinding(BindableProperty property)
        {
            return property == BindingContextProperty ? _inheritedBindingContext : BindingContext;
        }

        private void ChangeBindingContext(object context)
        {
            if (ReferenceEquals(_bindingContext, context))
            {
                return;
            }

            _bindingContext = context;
            foreach (var binding in _bindings.Where(pair => pair.Key != BindingContextProperty).ToList())
            {
                binding.Value.Apply(context);
            }

            OnPropertyChanged(nameof(BindingContext));
            OnBindingContextChanged();
        }

        protected virtual void OnBindingContextChanged()
        {
            BindingContextChanged?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
