using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace RoomsHost.UserControls.Controls.Predefined
{
    /// <summary>
    /// True shows, false collapses; one shared instance for XAML ({x:Static ...Default}).
    /// </summary>
    public class BooleanToCollapsedVisibilityConverter : IValueConverter
    {
        public static BooleanToCollapsedVisibilityConverter Default { get; } = new BooleanToCollapsedVisibilityConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a boxed true shows; false, null and any value that is not a bool collapse.
            return value is true ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Hidden converts back to false, the same as Collapsed.
            return value is Visibility visibility && visibility == Visibility.Visible;
        }
    }
}
