// Stands in for Xamarin.Forms: converts a bound value on its way to the target and back.
using System;
using System.Globalization;

namespace Xamarin.Forms
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }
}
