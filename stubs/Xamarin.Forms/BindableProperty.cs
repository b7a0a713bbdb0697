// Stands in for Xamarin.Forms: a property of a BindableObject that can hold a value or a binding.
using System;

namespace Xamarin.Forms
{
    public sealed class BindableProperty
    {
        public delegate bool ValidateValueDelegate(BindableObject bindable, object value);

        public delegate void BindingPropertyChangedDelegate(BindableObject bindable, object oldValue, object newValue);

        public string PropertyName { get; private set; }
        public Type ReturnType { get; private set; }
        public Type DeclaringType { get; private set; }
        public object DefaultValue { get; private set; }
        public BindingMode DefaultBindingMode { get; private set; }

        internal ValidateValueDelegate ValidateValue { get; private set; }
        internal BindingPropertyChangedDelegate PropertyChanged { get; private set; }

        /// <summary>
        /// Unlike Xamarin.Forms, which throws for a null name or type and for a defaultValue that
        /// does not fit returnType, this stub checks neither.
        /// </summary>
        public static BindableProperty Create(string propertyName, Type returnType, Type declaringType,
            object defaultValue = null, BindingMode defaultBindingMode = BindingMode.OneWay,
            ValidateValueDelegate validateValue = null, BindingPropertyChangedDelegate propertyChanged = null)
        {
            if (defaultValue == null && returnType.IsValueType)
            {
                defaultValue = Activator.CreateInstance(returnType);
            }

            return new BindableProperty
            {
                PropertyName = propertyName,
                ReturnType = returnType,
                DeclaringType = declaringType,
                DefaultValue = defaultValue,
                DefaultBindingMode = defaultBindingMode == BindingMode.Default ? BindingMode.OneWay : defaultBindingMode,
                ValidateValue = validateValue,
                PropertyChanged = propertyChanged
            };
        }

        public static BindableProperty CreateAttached(string propertyName, Type returnType, Type declaringType,
            object defaultValue = null)
        {
            return Create(propertyName, returnType, declaringType, defaultValue);
        }

        public override string ToString()
        {
            return PropertyName;
        }
    }
}
