/*
 * Two WPF converters for the share guide layout: one shows the pair code column when either code
 * exists, the other centers the name column when that column is collapsed.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows;

namespace RoomsHost.UserControls.ShareGuide {
    public class ShowPairCodeColumnCoverter : IMultiValueConverter {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            if (values == null || values.Length != 2) return Visibility.Collapsed;

            // Both values must be strings and a null is not a string, so (null, "ABC") gives
            // Collapsed while ("", "ABC") gives Visible.
            if (values[0] is string wiredPaircode && values[1] is string wirelessShareCode) {
                if (!string.IsNullOrEmpty(wiredPaircode) || !string.IsNullOrEmpty(wirelessShareCode)) return Visibility.Visible;
            }

            return Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            return null;
        }
    }

    public class NameColumnHorizontalAlignmentCoverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // Only Collapsed centers; Visible, Hidden or a value that is not a Visibility all
            // yield Left.
            if (value is Visibility visibility) {
                if(visibility == Visibility.Collapsed) return HorizontalAlignment.Center;
            }

            return HorizontalAlignment.Left;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            return Visibility.Collapsed;
        }
    }
}
