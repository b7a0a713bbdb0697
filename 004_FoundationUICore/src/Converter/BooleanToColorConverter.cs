/*
 * Maps a boolean binding value to one of two colors, which are themselves bindable properties so
 * they can be set or bound in XAML.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace FoundationUI.Core.Converter
{
    public class BooleanToColorConverter : BindableObject, IValueConverter
    {
        /// <summary>
        /// Backing store for ColorIfFalse, read and written through GetValue and SetValue in the
        /// wrapper property below; both colors start at default(Color).
        /// </summary>
        public static readonly BindableProperty ColorIfFalseProperty = BindableProperty.Create("ColorIfFalse",
            typeof (Color), typeof (BooleanToColorConverter), default (Color), BindingMode.OneWay);

        public static readonly BindableProperty ColorIfTrueProperty = BindableProperty.Create("ColorIfTrue",
                    typeof(Color), typeof(BooleanToColorConverter), default(Color), BindingMode.OneWay);

        public Color ColorIfFalse
        {
            get { return (Color) GetValue(ColorIfFalseProperty); }
            set { SetValue(ColorIfFalseProperty, value); }
        }

        public Color ColorIfTrue
        {
            get { return (Color) GetValue(ColorIfTrueProperty); }
            set { SetValue(ColorIfTrueProperty, value); }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything that is not a boxed bool, null included, falls back to ColorIfFalse, so a
            // missing value shows the false color.
            if (!(value is bool))
                return ColorIfFalse;

            return (bool) value ? ColorIfTrue : ColorIfFalse;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
