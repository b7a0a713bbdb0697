// Stands in for Xamarin.Forms: one binding applied to one property of one object. It reads the path
// from the source, follows the source's PropertyChanged and, two-way, writes the target's value back.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Xamarin.Forms
{
    internal sealed class BindingExpression
    {
        private readonly Binding _binding;
        private readonly BindableObject _target;
        private readonly BindableProperty _property;
        private readonly List<INotifyPropertyChanged> _observed = new List<INotifyPropertyChanged>();
        private object _context;
        private bool _applying;

        public BindingExpression(Binding binding, BindableObject target, BindableProperty property)
        {
            _binding = binding;
            _target = target;
            _property = property;
        }

        private BindingMode Mode
        {
            get { return _binding.Mode == BindingMode.Default ? _property.DefaultBindingMode : _binding.Mode; }
        }

        private string[] PathParts
        {
            get
            {
                var path = _binding.Path;
                // The path is split only on dots, so unlike Xamarin.Forms, an indexer step such as
                // Items[0] is looked up as a property name and reads null.
                return string.IsNullOrEmpty(path) || path == "." ? new string[0] : path.Split('.');
            }
        }

        public void Apply(object context)
        {
            Detach();
            _context = context;
            var source = _binding.Source ?? context;
            var parts = PathParts;
            var current = source;
            for (var i = 0; i < parts.Length && current != null; i++)
            {
                Observe(current);
                current = ReadProperty(current, parts[i]);
            }

            if (source == null)
            {
                return;
            }

            var value = current;
            if (_binding.Converter != null)
            {
                value = _binding.Converter.Convert(value, _property.ReturnType, _binding.ConverterParameter, CultureInfo.CurrentCulture);
            }

            if (_binding.StringFormat != null)
            {
                value = string.Format(_binding.StringFormat, value);
            }

            object converted;
            if (!TryConvert(value, _property.ReturnType, out converted))
            {
                return;
            }

            _applying = true;
            try
            {
                _target.SetValueFromBinding(_property, converted ?? _property.DefaultValue);
            }
            finally
            {
                _applying = false;
            }
        }

        public void PushToSource(object value)
        {
            if (_applying || Mode != BindingMode.TwoWay)
            {
                return;
            }

            var parts = PathParts;
            if (parts.Length == 0)
            {
                return;
            }

            var owner = _binding.Source ?? _context;
            for (var i = 0; i < parts.Length - 1 && owner != null; i++)
            {
                owner = ReadProperty(owner, parts[i]);
            }

            var property = owner?.GetType().GetProperty(parts[parts.Length - 1]);
            if (property == null || !property.CanWrite)
            {
                return;
            }

            if (_binding.Converter != null)
            {
                value = _binding.Converter.ConvertBack(value, property.PropertyType, _binding.ConverterParameter, CultureInfo.CurrentCulture);
            }

            object converted;
            if (TryConvert(value, property.PropertyType, out converted))
            {
                property.SetValue(owner, converted);
            }
        }

        public void Detach()
        {
            foreach (var observed in _observed)
            {
                observed.PropertyChanged -= OnSourcePropertyChanged;
            }

            _observed.Clear();
        }

        private void Observe(object source)
        {
            var notifying = source as INotifyPropertyChanged;
            if (notifying == null)
            {
                return;
            }

            notifying.PropertyChanged += OnSourcePropertyChanged;
            _observed.Add(notifying);
        }

        private void OnSourcePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.PropertyName) || PathParts.Contains(e.PropertyName))
            {
                Apply(_context);
            }
        }

        private static object ReadProperty(object source, string name)
        {
            var property = source.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            return property?.GetValue(source);
        }

        private static bool TryConvert(object value, Type type, out object converted)
        {
            converted = value;
            if (value == null || type.IsInstanceOfType(value))
            {
                return true;
            }

            if (type == typeof(string))
            {
                converted = value.ToString();
                return true;
            }

            var implicitOperator = type.GetMethods(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(method => method.Name == "op_Implicit" && method.ReturnType == type
                    && method.GetParameters()[0].ParameterType.IsInstanceOfType(value));
            if (implicitOperator != null)
            {
                converted = implicitOperator.Invoke(null, new[] { value });
                return true;
            }

            try
            {
                converted = Convert.ChangeType(value, Nullable.GetUnderlyingType(type) ?? type, CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception exception) when (exception is FormatException || exception is InvalidCastException || exception is OverflowException)
            {
                return false;
            }
        }
    }
}
