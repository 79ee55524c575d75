using System.Globalization;
using System.Windows.Data;

namespace RoomsHost.Common.Converters;

/// <summary>
/// True gives full opacity, false dims to half.
/// </summary>
public class BoolToOpacityConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value is true ? 1.0 : 0.5;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value is double opacity && opacity >= 1.0;
    }
}
