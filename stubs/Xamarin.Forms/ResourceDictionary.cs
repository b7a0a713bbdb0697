// Stands in for Xamarin.Forms: resources by key; a style added without key is the implicit style of its type.
using System;
using System.Collections.Generic;

namespace Xamarin.Forms
{
    public sealed class ResourceDictionary : Dictionary<string, object>
    {
        public void Add(Style implicitStyle)
        {
            Add(implicitStyle.TargetType.FullName, implicitStyle);
        }

        internal bool TryGetImplicitStyle(Type type, out Style style)
        {
            object value;
            style = TryGetValue(type.FullName, out value) ? value as Style : null;
            return style != null;
        }
    }
}
