// Stands in for Xamarin.Forms: child views in columns; each child keeps its column number.
using System.Collections.Generic;

namespace Xamarin.Forms
{
    public enum GridUnitType
    {
        Absolute,
        Star,
        Auto
    }

    public struct GridLength
    {
        public GridLength(double value, GridUnitType gridUnitType)
        {
            Value = value;
            GridUnitType = gridUnitType;
        }

        public double Value { get; }

        public GridUnitType GridUnitType { get; }
    }

    public sealed class ColumnDefinition
    {
        public GridLength Width { get; set; }
    }

    public class Grid : Layout<View>
    {
        /// <summary>
        /// Xamarin.Forms rejects negative columns with a validateValue check; this stub accepts any
        /// int.
        /// </summary>
        public static readonly BindableProperty ColumnProperty =
            BindableProperty.CreateAttached("Column", typeof(int), typeof(Grid), 0);

        public Grid()
        {
            ColumnDefinitions = new List<ColumnDefinition>();
        }

        public IList<ColumnDefinition> ColumnDefinitions { get; private set; }

        public static int GetColumn(BindableObject bindable)
        {
            return (int)bindable.GetValue(ColumnProperty);
        }

        public static void SetColumn(BindableObject bindable, int value)
        {
            bindable.SetValue(ColumnProperty, value);
        }
    }
}
