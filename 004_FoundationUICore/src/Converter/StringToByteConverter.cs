/*
 * Turns a string binding value into a byte and returns a bindable fallback when the text does not
 * parse.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace FoundationUI.Core.Converter
{
    public class StringToByteConverter : BindableObject, Xamarin.Forms.IValueConverter
    {
        public BindableProperty ValueIfInvalidProperty = BindableProperty.Create("ValueIfInvalid",
            typeof (byte), typeof (StringToByteConverter), (byte) 0, BindingMode.OneWay);

        public byte ValueIfInvalid
        {
            get { return (byte) GetValue(ValueIfInvalidProperty); }
            set { SetValue(ValueIfInvalidProperty, value); }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is string))
                return ValueIfInvalid;

            byte number = 0;

            // For example "200" gives 200, while "256" overflows and "-1" or "abc" fail to parse,
            // so each of them returns ValueIfInvalid, which starts at 0; non-string input gets the
            // same fallback.
            return byte.TryParse(value.ToString(), out number) ? number : ValueIfInvalid;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
