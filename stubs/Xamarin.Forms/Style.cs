// Stands in for Xamarin.Forms: a style, a list of setters for elements of one type.
using System;
using System.Collections.Generic;

namespace Xamarin.Forms
{
    public sealed class Style
    {
        public Style(Type targetType)
        {
            TargetType = targetType;
            Setters = new List<Setter>();
        }

        public Type TargetType { get; private set; }

        public IList<Setter> Setters { get; private set; }

        /// <summary>
        /// Sets each property the element has not set itself: a binding as a binding, else the value.
        /// </summary>
        internal void ApplyTo(BindableObject target)
        {
            foreach (var setter in Setters)
            {
                if (target.IsSetOrBound(setter.Property))
                {
                    continue;
                }

                var binding = setter.Value as BindingBase;
                if (binding != null)
                {
                    target.SetBinding(setter.Property, binding);
                }
                else
                {
                    target.SetValue(setter.Property, setter.Value);
                }
            }
        }
    }

    public sealed class Setter
    {
        public BindableProperty Property { get; set; }

        public object Value { get; set; }
    }
}
