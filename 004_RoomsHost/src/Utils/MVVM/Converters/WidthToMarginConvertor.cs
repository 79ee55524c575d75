/*
 * Turns a width into a right-hand margin that leaves a gap of 5 beyond it.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace RoomsHost.Utils.MVVM.Converters
{
    public class WidthToMarginConvertor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // For example, a width of 120 gives Thickness(0, 0, 125, 0), while a non-double value
            // gives a right margin of just 5.
            if (value is double width)
            {
                return new Thickness(0, 0, width + 5, 0);
            }

            return new Thickness(0, 0, 5, 0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
