/*
 * Holds the HDMI share-guide page and a one-way converter. The converter turns a non-empty string
 * into 75.0 and anything else into 40.0.
 */
using System.Windows.Data;
using RoomsHost.UserControls.Base;

namespace RoomsHost.UserControls.ShareGuide;

public class StepNumHealthConvertor : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, System.Globalization.CultureInfo culture)
    {
        return (value is string text && !string.IsNullOrEmpty(text)) ? 75.0 : 40.0;
    }

    public object? ConvertBack(object? value, Type targetType, object? parameter, System.Globalization.CultureInfo culture)
    {
        // One-way only; converting back always gives null.
        return null;
    }
}
public partial class ShareGuideContentHDMI : RoomsUserControlBase
{
    public ShareGuideContentHDMI()
    {
        InitializeComponent();
    }
}
