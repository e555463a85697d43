/*
 * Inverts a bool in both binding directions, so Convert and ConvertBack are the same; a null or
 * non-bool value makes the unboxing cast throw.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace WeldeNorHelper.View
{
    public class NegateBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(bool)value;
        }
    }
}
